/// <summary>
/// Three super variants, Super1 to Super3, numbered zero to two.
/// </summary>
public enum SuperType
{
    Super1,
    Super2,
    Super3
}
