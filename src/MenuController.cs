using UnityEngine;

/// <summary>
/// The main menu under the title: its play button starts a round and its shop button opens the shop.
/// </summary>
public class MenuController : MonoBehaviour
{
    public GameObject holder;
    public ParticleSystem redflames;

    // Singleton of this class
    private static MenuController instance = null;
    public static MenuController Instance { get { return instance; } }

    void Awake()
    {
        instance = this;
    }

    public void Show()
    {
        holder.SetActive(true);
    }

    public void Hide()
    {
        holder.SetActive(false);
    }

    public void PlayButton()
    {
        TitlePanel.Instance.Hide();
        Hide();
        // Reads whether the game-over screen shows, so it runs before that screen hides.
        ScreenTouchController.Instance.TweenToOriginalPosition(true);
        GameplayManager.Instance.ResetAll();
        GameplayManager.IsGameOver = false;
        GameOverController.Instance.Hide();
        PowerupController.Instance.ResetPower();
        SlashParticleController.Instance.SetupSlash();

        if (GameplayManager.IsTutorial)
            EnemySpawner.Instance.SpawnEnemyLeft();
        else
            EnemySpawner.Instance.SpawnerEngineStart();
    }

    public void ShopButton()
    {
        TitlePanel.Instance.Hide();
        Hide();
        ShopController.Instance.Show();
    }
}
