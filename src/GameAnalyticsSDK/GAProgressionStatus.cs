/*
 * Progression states Start, Complete and Fail, numbered one to three, which leaves zero unnamed.
 */
namespace GameAnalyticsSDK
{
    public enum GAProgressionStatus
    {
        Start = 1,
        Complete = 2,
        Fail = 3
    }
}
