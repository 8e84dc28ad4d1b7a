using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The power bar on the HUD. Each kill fills it; when it is full the super runs: slow motion and the
/// hero's slam, then every enemy on the field dies, and the bar is empty again.
/// </summary>
public class PowerupController : MonoBehaviour
{
    public Image powerBar;
    public int killsToFill;
    public GameObject superEffect;
    public float slamDuration;

    private int power = 0;
    private bool isSuperRunning = false;

    // Singleton of this class
    private static PowerupController instance = null;
    public static PowerupController Instance { get { return instance; } }

    void Awake()
    {
        instance = this;
    }

    public void IncreasePower()
    {
        // The super's own kills do not fill the bar.
        if (isSuperRunning)
            return;

        power += 1;
        powerBar.fillAmount = (float)power / killsToFill;

        if (power >= killsToFill)
        {
            MAController.PlaySFX(SFXList.sfx_barfull);
            StartCoroutine(Super());
        }
    }

    IEnumerator Super()
    {
        isSuperRunning = true;
        GameCore.IsSlowMotion = true;
        PlayerCharacter.Instance.SetAnimation(HeroAnimationType.Slam);
        superEffect.SetActive(true);

        yield return new WaitForSeconds(slamDuration);

        // Still in slow motion here, so every kill drops a coin.
        GameplayManager.Instance.KillAllEnemies();
        MAController.PlaySFX(SFXList.sfx_explosion);
        superEffect.SetActive(false);
        GameCore.IsSlowMotion = false;
        ResetPower();
    }

    /// <summary>
    /// Empties the bar; a new round starts with it empty.
    /// </summary>
    public void ResetPower()
    {
        power = 0;
        isSuperRunning = false;
        powerBar.fillAmount = 0;
    }
}
