/*
 * Five severity levels, numbered explicitly from one (Debug) to five (Critical), so no member has
 * value zero.
 */
namespace GameAnalyticsSDK
{
    public enum GAErrorSeverity
    {
        Debug = 1,
        Info = 2,
        Warning = 3,
        Error = 4,
        Critical = 5,
    }
}
