/*
 * Player contract that combines listener registration for coin, score and best-score changes with
 * read-write values for those counts and for the two audio volumes. It also holds purchase state
 * for slash parts and death particles, keyed by SlashElement.
 */
using UnityEngine;
using UnityEngine.Events;

public interface IPlayer
{
    // event processor
    void OnCoinChangedAddListener(UnityAction callback);
    void OnCoinChangedRemoveListener(UnityAction callback);
    void OnScoreChangedAddListener(UnityAction callback);
    void OnScoreChangedRemoveListener(UnityAction callback);
    void OnBestScoreChangedAddListener(UnityAction callback);
    void OnBestScoreChangedRemoveListener(UnityAction callback);

    int Coin { get; set; }
    int Score { get; set; }
    int BestScore { get; set; }

    float SFXVolume { get; set; }
    float BGMVolume { get; set; }


    // ability

    
    SlashElement Slash { get; set; }
    SlashElement Sparks { get; set; }
    SlashElement Linger { get; set; }
    SlashElement DeathParticle { get; set; }
    bool IsDeathSlotBought { get; set; }
    /// <summary>
    /// Buying and querying a slash both take the same SlashElement and SlashPart pair.
    /// </summary>
    void BuySlash(SlashElement slashElement,SlashPart slashPart);
    bool IsSlashBought(SlashElement slashElement,SlashPart slashPart);

    void BuyDeathParticle(SlashElement slashElement);
    bool IsDeathParticleBought(SlashElement slashElement);
}
