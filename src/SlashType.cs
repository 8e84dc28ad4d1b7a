/// <summary>
/// Three slash variants, Slash1 to Slash3, numbered zero to two.
/// </summary>
public enum SlashType
{
    Slash1,
    Slash2,
    Slash3
}
