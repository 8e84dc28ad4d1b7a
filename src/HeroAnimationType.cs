/// <summary>
/// Seven hero animation values, numbered implicitly from zero (Attack1) to six (Intro).
/// </summary>
public enum HeroAnimationType
{ 
    Attack1,
    Attack2,
    Attack3,
    Dead,
    Alive,
    Slam,
    Intro
}
