/*
 * Platform choice where zero is None, iOS is one and Android is two.
 */
namespace GameAnalyticsSDK
{
    public enum GAPlatform
    {
        None = 0,
        iOS = 1,
        Android = 2,
    }
}
