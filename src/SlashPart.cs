/// <summary>
/// Three slash parts, Slash, Sparks and Linger, numbered zero to two.
/// </summary>
public enum SlashPart
{
    Slash,
    Sparks,
    Linger
}
