/// <summary>
/// Swipe directions LEFT, RIGHT, UP and DOWN, numbered zero to three in the same order as
/// CharacterDirection.
/// </summary>
public enum SwipeDirection
{
    LEFT,
    RIGHT,
    UP,
    DOWN
}
