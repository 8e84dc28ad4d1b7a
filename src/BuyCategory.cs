/// <summary>
/// Names four purchasable kinds, numbered zero to three in declaration order.
/// </summary>
public enum BuyCategory
{
    SlashParticle,
    DeathParticle,
    Supah,
    DeathSlot
}
