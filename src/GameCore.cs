/// <summary>
/// The game's shared state: slow motion, and the player's data and the sound settings, both made at the
/// first use of GameCore, when the settings' constructor applies the stored switches to the sound.
/// </summary>
public static class GameCore
{
    public static bool IsSlowMotion { get; set; }

    public static IPlayer Player { get; private set; }

    public static IGameSettings GameSettings { get; private set; }

    static GameCore()
    {
        Player = new PlayerData();
        GameSettings = new global::GameSettings();
    }
}
