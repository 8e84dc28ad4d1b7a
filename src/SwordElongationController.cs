using System.Collections;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Grows one hero model's sword from its short intro length to its long fighting length.
/// </summary>
public class SwordElongationController : MonoBehaviour
{
    public Transform sword;
    public Vector3 smallScale;
    public Vector3 longScale;
    public float growDuration;

    public void SmallSword()
    {
        sword.localScale = smallScale;
    }

    public void LongSword(float delay)
    {
        StartCoroutine(GrowSword(delay));
    }

    IEnumerator GrowSword(float delay)
    {
        yield return new WaitForSeconds(delay);
        MAController.PlaySFX(SFXList.sfx_swordstretch);
        sword.DOScale(longScale, growDuration);
    }
}
