using UnityEngine;
using System.Collections;
using static GameCore;

public class SlashParticleShopController : MonoBehaviour
{
    //The Instance of our Class
    static SlashParticleShopController instance = null;

    //A static Property that only has a Get Value
    public static SlashParticleShopController Instance { get { return instance; } }

    // Flag for making sure we don't spam the player with slashes
    private bool isOkToSlash = true;

    //Slash Element Particles
    public SlashParticleItem[] slashParticleItems;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Calls made while a slash is pending are dropped until the coroutine finishes.
    /// </summary>
    public void CreateSlash()
    {
        if (!isOkToSlash)
            return;

        // Prevent Spamming!
        isOkToSlash = false;

        // Play Attack2 Animation
        ShopPandayAnimator.Instance.SetAnimation(HeroAnimationType.Attack2);

        // Play Particles with delay
        StartCoroutine(PlaySlashParticleWithDelay(0.3f));
    }

    /// <summary>
    /// Plays the slash particle.
    /// </summary>
    /// <returns>The slash particle with delay.</returns>
    /// <param name="delay">Delay.</param>
    private IEnumerator PlaySlashParticleWithDelay(float delay)
    {
        yield return new WaitForSeconds(delay);

        //Hide All
        slashParticleItems[(int)Player.Slash].slash.gameObject.SetActive(false);

        // Unlike the game controller, purchase is not checked here, so previews play unbought
        // parts.
        slashParticleItems[(int)Player.Sparks].sparks.gameObject.SetActive(false);

        slashParticleItems[(int)Player.Linger].linger.gameObject.SetActive(false);

        //Play Element Slash Particles
        slashParticleItems[(int)Player.Slash].slash.gameObject.SetActive(true);

        slashParticleItems[(int)Player.Sparks].sparks.gameObject.SetActive(true);

        slashParticleItems[(int)Player.Linger].linger.gameObject.SetActive(true);

        // Enable Flag Back
        isOkToSlash = true;
    }

    /// <summary>
    /// Hide All Particle Items
    /// </summary>
    public void SetupSlash()
    {
        HideAll();
    }

    /// <summary>
    /// Hide All Particle Items
    /// </summary>
    public void HideAll()
    {
        foreach (SlashParticleItem slashParticleItem in slashParticleItems)
        {
            slashParticleItem.HideAllParticles();
        }
    }
}
