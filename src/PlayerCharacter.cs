using UnityEngine;

/// <summary>
/// The hero in the middle of the field. EnvironmentController shows one of the three models and hands
/// its Animator here. The hero turns to each slash, dies, and returns to the start pose.
/// </summary>
public class PlayerCharacter : MonoBehaviour
{
    public GameObject desertPanday;
    public GameObject viganPanday;
    public GameObject presentPanday;
    public Animator animator;

    private bool isAlive = true;
    private Quaternion startRotation;

    // Singleton of this class
    private static PlayerCharacter instance = null;
    public static PlayerCharacter Instance { get { return instance; } }

    public bool IsAlive { get { return isAlive; } set { isAlive = value; } }

    void Awake()
    {
        instance = this;
        startRotation = transform.localRotation;
    }

    /// <summary>
    /// The Animator's "animation" parameter holds the HeroAnimationType to play.
    /// </summary>
    public void SetAnimation(HeroAnimationType heroAnimationType)
    {
        animator.SetInteger("animation", (int)heroAnimationType);
    }

    /// <summary>
    /// Faces the direction with one of the three attacks and a swing sound, and shows the slash.
    /// </summary>
    public void Turn(CharacterDirection characterDirection)
    {
        transform.localRotation = Quaternion.Euler(0, FacingAngle(characterDirection), 0);
        SetAnimation((HeroAnimationType)Random.Range((int)HeroAnimationType.Attack1, (int)HeroAnimationType.Attack3 + 1));
        MAController.PlaySFX((SFXList)Random.Range((int)SFXList.sfx_swordswing1, (int)SFXList.sfx_swordswing6 + 1));
        SlashParticleController.Instance.CreateSlash();
    }

    public void DeathAnimation()
    {
        SetAnimation(HeroAnimationType.Dead);
        MAController.PlaySFX((SFXList)Random.Range((int)SFXList.sfx_hurtVO1, (int)SFXList.sfx_hurtVO2 + 1));
    }

    public void ResetPosition()
    {
        transform.localRotation = startRotation;
        SetAnimation(HeroAnimationType.Alive);
    }

    // Up is the scene's forward axis; the angles turn clockwise from it.
    private static float FacingAngle(CharacterDirection characterDirection)
    {
        switch (characterDirection)
        {
            case CharacterDirection.RIGHT:
                return 90;
            case CharacterDirection.DOWN:
                return 180;
            case CharacterDirection.LEFT:
                return 270;
        }
        return 0;
    }
}
