/// <summary>
/// Settings contract exposing read-write on/off flags for sound effects and music.
/// </summary>
public interface IGameSettings
{
    bool SFX { get; set; }

    bool Music { get; set; }
}
