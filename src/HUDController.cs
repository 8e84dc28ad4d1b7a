using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The in-round display: the round's score and coins, kept current while it shows; it hides at game over.
/// </summary>
public class HUDController : MonoBehaviour
{
    public GameObject holder;
    public Text scoreText;
    public Text coinText;

    // Singleton of this class
    private static HUDController instance = null;
    public static HUDController Instance { get { return instance; } }

    void Awake()
    {
        instance = this;
    }

    void OnEnable()
    {
        GameCore.Player.OnScoreChangedAddListener(UpdateTexts);
    }

    void OnDisable()
    {
        GameCore.Player.OnScoreChangedRemoveListener(UpdateTexts);
    }

    void Start()
    {
        // The event belongs to the scene's GameplayManager, which wakes in the same scene.
        GameplayManager.Instance.onChangeGameCoin.AddListener(UpdateTexts);
    }

    void Update()
    {
        if (GameplayManager.IsGameOver && holder.activeSelf)
            holder.SetActive(false);
    }

    public void Show()
    {
        holder.SetActive(true);
        UpdateTexts();
    }

    void UpdateTexts()
    {
        scoreText.text = GameCore.Player.Score.ToString();
        coinText.text = GameplayManager.GameCoin.ToString();
    }
}
