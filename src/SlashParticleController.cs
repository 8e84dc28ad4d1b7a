/*
 * Shows the purchased slash effect parts during play, through one shared instance set in Awake.
 * Each of the three parts (slash, sparks and linger) is picked from slashParticleItems by its own
 * Player index, so they can come from different items. CreateSlash turns each bought part off and
 * back on. SetupSlash and HideAll switch off every part of every item.
 */
using UnityEngine;
using static GameCore;

public class SlashParticleController : MonoBehaviour
{
    //The Instance of our Class
    static SlashParticleController instance = null;

    //A static Property that only has a Get Value
    public static SlashParticleController Instance { get { return instance; } }

    //Slash Element Particles
    public SlashParticleItem[] slashParticleItems;

    void Awake()
    {
        // The last instance to run Awake becomes Instance; before that it is null.
        instance = this;
    }

    public void CreateSlash()
    {
        //Hide All
        if (Player.IsSlashBought(Player.Slash, SlashPart.Slash))
        {
            // Turning parts off first means an already active part is re-enabled and starts over
            // instead of staying as it is.
            slashParticleItems[(int)Player.Slash].slash.gameObject.SetActive(false);
        }

        if (Player.IsSlashBought(Player.Sparks, SlashPart.Sparks))
        {
            slashParticleItems[(int)Player.Sparks].sparks.gameObject.SetActive(false);
        }

        if (Player.IsSlashBought(Player.Linger, SlashPart.Linger))
        {
            slashParticleItems[(int)Player.Linger].linger.gameObject.SetActive(false);
        }


        //Play Element Slash Particles
        if (Player.IsSlashBought(Player.Slash, SlashPart.Slash))
        {
            slashParticleItems[(int)Player.Slash].slash.gameObject.SetActive(true);
        }

        if (Player.IsSlashBought(Player.Sparks, SlashPart.Sparks))
        {
            slashParticleItems[(int)Player.Sparks].sparks.gameObject.SetActive(true);
        }

        if (Player.IsSlashBought(Player.Linger, SlashPart.Linger))
        {
            slashParticleItems[(int)Player.Linger].linger.gameObject.SetActive(true);
        }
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
