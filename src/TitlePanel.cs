/*
 * Slides a title holder vertically with DOTween between its starting local Y, recorded in Start,
 * and the configured hidePosition. Show waits for SlashEffectHandler's delay, then rises from the
 * hide height and turns on the flame camera and MenuController's red flames. Hide drops at once,
 * turns both off and closes settings. The holder is deactivated only when the hide tween
 * completes, and Instance points at the last panel to run Awake.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class TitlePanel : MonoBehaviour
{
    public GameObject holder;
    public float tweenSpeed;
    public Ease ease;
    public float hidePosition;
    float showPosition;

    public SettingsController settingsController;

    public GameObject TitleFlameCamera;

    static TitlePanel instance = null;
    public static TitlePanel Instance
    {
        get
        {
            return instance;
        }
    }
    void Awake()
    {
        instance = this;
    }
    void Start()
    {
        // This value must be captured before any Show or Hide, because both tween toward or away
        // from it; before Start runs it is zero.
        showPosition = holder.transform.localPosition.y;
        Show();
    }
    public void Show()
    {
        StartCoroutine(ShowDelay());
    }
    IEnumerator ShowDelay()
    {
        yield return new WaitForSeconds(SlashEffectHandler.Instance.DelayTime);
        holder.SetActive(true);
        // Snapping to hidePosition first makes the rise always begin from the hide height,
        // whatever the holder's current Y.
        holder.transform.localPosition = new Vector2(holder.transform.localPosition.x, hidePosition);
        holder.transform.DOLocalMoveY(showPosition, tweenSpeed).OnComplete(OnCompleteShow).SetEase(ease);
        TitleFlameCamera.SetActive(true);
        MenuController.Instance.redflames.gameObject.SetActive(true);
    }
    public void Hide()
    {
        holder.SetActive(true);
        holder.transform.localPosition = new Vector2(holder.transform.localPosition.x, showPosition);
        holder.transform.DOLocalMoveY(hidePosition, tweenSpeed).OnComplete(OnCompleteHide).SetEase(ease);
        TitleFlameCamera.SetActive(false);
        settingsController.HideSettings();
        MenuController.Instance.redflames.gameObject.SetActive(false);
    }
    IEnumerator HideDelay()
    {
        yield return new WaitForSeconds(SlashEffectHandler.Instance.DelayTime);
        holder.SetActive(true);
        holder.transform.localPosition = new Vector2(holder.transform.localPosition.x, showPosition);
        holder.transform.DOLocalMoveY(hidePosition, tweenSpeed).OnComplete(OnCompleteHide).SetEase(ease);
        TitleFlameCamera.SetActive(false);
        settingsController.HideSettings();
        MenuController.Instance.redflames.gameObject.SetActive(false);
    }
    public void OnCompleteShow()
    {

    }
    /// <summary>
    /// Completion callback for the hide tween, so the holder stays active and visible for the whole
    /// slide down.
    /// </summary>
    public void OnCompleteHide()
    {
        holder.SetActive(false);
    }

    public void TV5Button()
    {
        Application.OpenURL("http://www.broadcaster.example");
    }

}
