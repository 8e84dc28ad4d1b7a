/*
 * Resource flow direction where Source is one and Sink is two, so zero has no name.
 */
namespace GameAnalyticsSDK
{
    public enum GAResourceFlowType
    {
        Source = 1,
        Sink = 2,
    }
}
