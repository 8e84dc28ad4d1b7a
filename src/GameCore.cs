/// <summary>
/// The game's shared state: slow motion, and the player's data and the sound settings, each made at its
/// first use.
/// </summary>
public static class GameCore
{
    private static IPlayer player;
    private static IGameSettings gameSettings;

    public static bool IsSlowMotion { get; set; }

    public static IPlayer Player
    {
        get
        {
            if (player == null)
                player = new PlayerData();
            return player;
        }
    }

    public static IGameSettings GameSettings
    {
        get
        {
            // Made on first use, when its constructor applies the stored switches to the sound.
            if (gameSettings == null)
                gameSettings = new global::GameSettings();
            return gameSettings;
        }
    }
}
