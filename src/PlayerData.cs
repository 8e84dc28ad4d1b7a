/*
 * Each persistent value is read from PlayerPrefs on every get, with no cache, and each change goes
 * through SetInt, which saves at once and fires the matching event only when the stored value
 * really differs. Score is the only value held in a field, so it is not saved. Setting Score can
 * raise BestScore, so one assignment can fire both the score and the best-score events.
 */
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// The player's data. Coin, best score, volumes, equipped elements and purchases are kept in PlayerPrefs,
/// as GameSettings keeps its switches; the score lives for one round. A listener fires when its value
/// changes.
/// </summary>
public class PlayerData : IPlayer
{
    private readonly UnityEvent onCoinChanged = new UnityEvent();
    private readonly UnityEvent onScoreChanged = new UnityEvent();
    private readonly UnityEvent onBestScoreChanged = new UnityEvent();
    /// <summary>
    /// Starts at zero for each new PlayerData and changes only through the Score setter.
    /// </summary>
    private int score;

    public void OnCoinChangedAddListener(UnityAction callback) { onCoinChanged.AddListener(callback); }
    public void OnCoinChangedRemoveListener(UnityAction callback) { onCoinChanged.RemoveListener(callback); }
    public void OnScoreChangedAddListener(UnityAction callback) { onScoreChanged.AddListener(callback); }
    public void OnScoreChangedRemoveListener(UnityAction callback) { onScoreChanged.RemoveListener(callback); }
    public void OnBestScoreChangedAddListener(UnityAction callback) { onBestScoreChanged.AddListener(callback); }
    public void OnBestScoreChangedRemoveListener(UnityAction callback) { onBestScoreChanged.RemoveListener(callback); }

    public int Coin
    {
        // A missing key reads as 0, so a new player starts with no coin.
        get { return PlayerPrefs.GetInt("Coin", 0); }
        set { SetInt("Coin", value, onCoinChanged); }
    }

    public int Score
    {
        get { return score; }
        set
        {
            // Setting the same value again fires nothing and leaves BestScore untouched.
            if (score == value)
                return;
            score = value;
            // Score listeners run before BestScore is raised, so they still see the old best: with
            // best 10 and score set to 11, onScoreChanged fires while BestScore is 10, then
            // BestScore becomes 11 and onBestScoreChanged fires.
            onScoreChanged.Invoke();
            // A score above the best raises the best.
            if (score > BestScore)
                BestScore = score;
        }
    }

    public int BestScore
    {
        get { return PlayerPrefs.GetInt("BestScore", 0); }
        set { SetInt("BestScore", value, onBestScoreChanged); }
    }

    public float SFXVolume
    {
        get { return PlayerPrefs.GetFloat("SFXVolume", 1); }
        // Volumes default to 1 and are saved on every set, with no change event and no check for
        // an unchanged value.
        set { PlayerPrefs.SetFloat("SFXVolume", value); PlayerPrefs.Save(); }
    }

    public float BGMVolume
    {
        get { return PlayerPrefs.GetFloat("BGMVolume", 1); }
        set { PlayerPrefs.SetFloat("BGMVolume", value); PlayerPrefs.Save(); }
    }

    // Unset, each slot holds the first element, Fire.
    public SlashElement Slash
    {
        get { return (SlashElement)PlayerPrefs.GetInt("Slash", 0); }
        set { SetInt("Slash", (int)value, null); }
    }

    public SlashElement Sparks
    {
        get { return (SlashElement)PlayerPrefs.GetInt("Sparks", 0); }
        set { SetInt("Sparks", (int)value, null); }
    }

    public SlashElement Linger
    {
        get { return (SlashElement)PlayerPrefs.GetInt("Linger", 0); }
        set { SetInt("Linger", (int)value, null); }
    }

    public SlashElement DeathParticle
    {
        get { return (SlashElement)PlayerPrefs.GetInt("DeathParticle", 0); }
        set { SetInt("DeathParticle", (int)value, null); }
    }

    public bool IsDeathSlotBought
    {
        // Only a stored 1 counts as bought; any other stored number reads as false.
        get { return PlayerPrefs.GetInt("IsDeathSlotBought", 0) == 1; }
        set { SetInt("IsDeathSlotBought", value ? 1 : 0, null); }
    }

    public void BuySlash(SlashElement slashElement, SlashPart slashPart)
    {
        // Each element and part pair has its own key, built from the enum names, such as
        // "SlashBought_Fire_" followed by the part's name; no member here clears it again.
        SetInt("SlashBought_" + slashElement + "_" + slashPart, 1, null);
    }

    public bool IsSlashBought(SlashElement slashElement, SlashPart slashPart)
    {
        return PlayerPrefs.GetInt("SlashBought_" + slashElement + "_" + slashPart, 0) == 1;
    }

    public void BuyDeathParticle(SlashElement slashElement)
    {
        SetInt("DeathParticleBought_" + slashElement, 1, null);
    }

    public bool IsDeathParticleBought(SlashElement slashElement)
    {
        return PlayerPrefs.GetInt("DeathParticleBought_" + slashElement, 0) == 1;
    }

    private void SetInt(string key, int value, UnityEvent onChanged)
    {
        // HasKey is checked first because GetInt gives 0 for a missing key. Without it, storing 0
        // under a new key would look unchanged and be skipped. For example, a new key with value 0
        // has HasKey false, so 0 is written, saved, and the event fires.
        if (PlayerPrefs.HasKey(key) && PlayerPrefs.GetInt(key) == value)
            return;
        PlayerPrefs.SetInt(key, value);
        PlayerPrefs.Save();
        // A null event skips notification; of the callers here, only Coin and BestScore pass one.
        if (onChanged != null)
            onChanged.Invoke();
    }
}
