/*
 * Two platform values numbered from zero, unlike GAPlatform, which keeps zero for None.
 */
namespace GameAnalyticsSDK
{
    public enum GAPlatformSignUp
    {
        iOS = 0,
        Android = 1,
    }
}
