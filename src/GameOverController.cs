using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// The white flash at the hero's death, and the game-over screen with the round's score, the best score
/// and the round's coins, which go to the player's coins.
/// </summary>
public class GameOverController : MonoBehaviour
{
    public GameObject holder;
    public Image flash;
    public float flashDuration;
    public Text scoreText;
    public Text bestScoreText;
    public Text coinText;

    // Singleton of this class
    private static GameOverController instance = null;
    public static GameOverController Instance { get { return instance; } }

    void Awake()
    {
        instance = this;
    }

    public void FlashEffectShow()
    {
        flash.gameObject.SetActive(true);
        flash.color = new Color(1, 1, 1, 1);
        flash.DOColor(new Color(1, 1, 1, 0), flashDuration).OnComplete(OnCompleteFlash);
    }

    void OnCompleteFlash()
    {
        flash.gameObject.SetActive(false);
    }

    public void Show()
    {
        holder.SetActive(true);
        scoreText.text = GameCore.Player.Score.ToString();
        bestScoreText.text = GameCore.Player.BestScore.ToString();
        coinText.text = GameplayManager.GameCoin.ToString();
        GameCore.Player.Coin += GameplayManager.GameCoin;
    }

    public void Hide()
    {
        holder.SetActive(false);
    }
}
