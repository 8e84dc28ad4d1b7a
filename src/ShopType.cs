/// <summary>
/// Two shop values, with Slash as zero and Super as one.
/// </summary>
public enum ShopType
{
    Slash,
    Super
}
