/// <summary>
/// Sound effect identifiers, numbered implicitly from zero in declaration order, with numbered
/// variants such as fleshcut1 to fleshcut8 kept next to each other. Inserting a member shifts the
/// number of every later member.
/// </summary>
public enum SFXList
{
    sfx_attackVO1,
    sfx_attackVO2,
    sfx_attackVO3,
    sfx_barfull,
    sfx_buttontap,
    sfx_buybuttontap,
    sfx_coinappear,
    sfx_enemydead1,
    sfx_enemydead2,
    sfx_enemydead3,
    sfx_enemydead4,
    sfx_enemydead5,
    sfx_explosion,
    sfx_fleshcut1,
    sfx_fleshcut2,
    sfx_fleshcut3,
    sfx_fleshcut4,
    sfx_fleshcut5,
    sfx_fleshcut6,
    sfx_fleshcut7,
    sfx_fleshcut8,   
    sfx_hurtVO1,
    sfx_hurtVO2,
    sfx_jumpdown,
    sfx_jumpup,
    sfx_swordstretch,
    sfx_swordswing1,
    sfx_swordswing2,
    sfx_swordswing3,
    sfx_swordswing4,
    sfx_swordswing5,
    sfx_swordswing6,
    sfx_rain
}
