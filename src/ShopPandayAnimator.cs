using UnityEngine;

/// <summary>
/// The hero on the shop screen, who shows the slash previews.
/// </summary>
public class ShopPandayAnimator : MonoBehaviour
{
    public Animator animator;

    // Singleton of this class
    private static ShopPandayAnimator instance = null;
    public static ShopPandayAnimator Instance { get { return instance; } }

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// The Animator's "animation" parameter holds the HeroAnimationType to play, as on the hero in play.
    /// </summary>
    public void SetAnimation(HeroAnimationType heroAnimationType)
    {
        animator.SetInteger("animation", (int)heroAnimationType);
    }
}
