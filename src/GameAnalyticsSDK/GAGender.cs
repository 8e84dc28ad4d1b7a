/*
 * Two gender values numbered one and two, so a default-initialised field holds an unnamed zero.
 */
namespace GameAnalyticsSDK
{
    public enum GAGender
    {
        Male = 1,
        Female = 2,
    }
}
