/// <summary>
/// Ten elements numbered zero to nine, with None set apart at 99.
/// </summary>
public enum SlashElement
{
    Fire,
    Shadow,
    Frost,
    Light,
    Earth,
    Water,
    Lightning,
    Arcane,
    Life,
    Storm,
    None = 99
}
