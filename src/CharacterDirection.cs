/// <summary>
/// Four direction values, LEFT, RIGHT, UP and DOWN, numbered zero through three.
/// </summary>
public enum CharacterDirection
{
    LEFT,
    RIGHT,
    UP,
    DOWN
}
