/// <summary>
/// Two behaviours, with SwitchLeftRight as zero and FlowTheSameWay as one.
/// </summary>
public enum eCloudFlowBehavior
{
    SwitchLeftRight,
    FlowTheSameWay
}
