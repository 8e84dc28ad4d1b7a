/*
 * Slides a shop panel vertically with DOTween and switches which skill-related objects are
 * visible. Show waits for SlashEffectHandler's delay, puts the panel at hidePosition and tweens it
 * to showPosition. Hide runs the reverse tween and deactivates the panel when it finishes. A back
 * press, from a button or from Escape while the panel is active, waits 0.3 seconds, restores the
 * slot view, hides the shop, and shows the title, the menu and the panday position. The
 * isGoingBack flag is set on back and cleared in OnCompleteHide, so only one back sequence runs at
 * a time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class ShopController : MonoBehaviour
{
    public GameObject ShopObject, panday, portrait, SkillSlots, SlashShop, SuperShop, AttackButton, SlotLayouts, DeathSlotLayout, TutorialCanvas;
    /// <summary>
    /// Awake sets this to the most recent instance, so other scripts should read Instance only
    /// after Awake has run.
    /// </summary>
    static ShopController instance = null;
    public static ShopController Instance
    {
        get { return instance; }
    }

    public float tweenSpeed;
    public Ease ease;
    /// <summary>
    /// Start sets these tween endpoints in local Y: hidePosition is 1550 and showPosition is 0.
    /// </summary>
    float hidePosition, showPosition;
    bool isGoingBack;

    private void Awake()
    {
        instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        hidePosition = 1550;
        showPosition = 0;
    }

    public void OnClickSlashSlot()
    {
        StartCoroutine(OnClickSlashSlotDelay());
    }

    IEnumerator OnClickSlashSlotDelay()
    {
        // This waits the same delay that Show uses, then switches to the list view and turns on
        // the slash list.
        yield return new WaitForSeconds(SlashEffectHandler.Instance.DelayTime);
        HandleShowSkillListGameObjects();
        SlashShop.SetActive(true);
        MAController.PlaySFX(SFXList.sfx_buttontap);
    }

    public void OnClickSuperSlot()
    {
        HandleShowSkillListGameObjects();
        SuperShop.SetActive(true);
    }

    void HandleShowSkillSlotGameObjects()
    {
        SkillSlots.SetActive(true);
        SlashShop.SetActive(false);
        SuperShop.SetActive(false);
        AttackButton.SetActive(false);
        SlotLayouts.SetActive(false);
        DeathSlotLayout.SetActive(false);
        panday.SetActive(false);
        portrait.SetActive(false);
    }

    void HandleShowSkillListGameObjects()
    {
        SkillSlots.SetActive(false);
        SlashShop.SetActive(false);
        SuperShop.SetActive(false);
        AttackButton.SetActive(true);
        SlotLayouts.SetActive(true);
        DeathSlotLayout.SetActive(false);
        panday.SetActive(true);
        portrait.SetActive(true);
    }

    public void OnBackClick()
    {
        // A back press while the shop is already going back is dropped.
        if (isGoingBack)
            return;
        isGoingBack = true;
        StartCoroutine(OnBackClickDelay());
    }

    IEnumerator OnBackClickDelay()
    {
        yield return new WaitForSeconds(0.3f);
        HandleShowSkillSlotGameObjects();
        Hide();
        TitlePanel.Instance.Show();
        MenuController.Instance.Show();
        ScreenTouchController.Instance.ShowPandayPosition();
    }

    public void Show()
    {
        StartCoroutine(ShowDelay());
    }

    IEnumerator ShowDelay()
    {
        yield return new WaitForSeconds(SlashEffectHandler.Instance.DelayTime);
        ShopObject.SetActive(true);
        // The panel snaps to hidePosition first, so the slide always starts from there whatever Y
        // it had before.
        ShopObject.transform.localPosition = new Vector2(ShopObject.transform.localPosition.x, hidePosition);
        ShopObject.transform.DOLocalMoveY(showPosition, tweenSpeed).OnComplete(OnCompleteShow)
        .SetEase(ease);
    }

    public void Hide()
    {
        ShopObject.SetActive(true);
        ShopObject.transform.localPosition = new Vector2(ShopObject.transform.localPosition.x, showPosition);
        ShopObject.transform.DOLocalMoveY(hidePosition, tweenSpeed).OnComplete(OnCompleteHide)
        .SetEase(ease);
    }

    public void ShowTutorial()
    {
        TutorialCanvas.SetActive(true);
    }

    public void OnCompleteShow()
    {

    }

    public void OnCompleteHide()
    {
        ShopObject.SetActive(false);
        isGoingBack = false;
    }

    // Update is called once per frame
    void Update()
    {
        // Escape is handled only while the panel is active.
        if (!ShopObject.activeSelf)
        {
            return;
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            OnBackClick();
        }
    }
}
