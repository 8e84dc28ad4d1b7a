/*
 * Reads touch or mouse swipes, turns each into one of four directions and passes it to
 * GameplayManager through Slash. It also moves the camera this component sits on, for the intro
 * close-up, the zoom out to play and the screen shake. A drag arms on press and may fire one slash
 * while touchTimeCounter stays above zero; only the next press arms it again. isCrosswise, which
 * GameplayManager.ChangeView keeps in step with the active camera, picks the direction mapping.
 * Input is ignored while the game is over or in slow motion.
 */
using System.Collections;
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using UnityEngine;
using DG.Tweening;

public class ScreenTouchController : MonoBehaviour
{    
    // Singleton of this class
    private static ScreenTouchController instance = null;
    public static ScreenTouchController Instance { get { return instance; } }

    void Awake()
    {
        instance = this;
    }

    public LayerMask layermask;

    Touch touch;

    /// <summary>
    /// Budget for one drag. Each Moved event that tries to read a swipe subtracts
    /// touchTimeCounterSpeed, and release refills it to maxTouchTimeCounter. With a max of 10 and a
    /// speed of 2, checks happen at 10, 8, 6, 4 and 2, so five Moved events can try.
    /// </summary>
    public float touchTimeCounter;
    public float touchTimeCounterSpeed;
    public float maxTouchTimeCounter;

    private bool isTouching = false;

    Vector2 touchLoc;

    public Camera crossCameraView;
    public Camera normalCameraView;

    [Header("Zoom Out Values")]
    public Vector3 closeUpPosition;
    public Vector3 closeUpRotation;
    public float zoomOutDuration; 

    public Vector3 originalPosition;
    public Quaternion originalRotation;

    public SwordElongationController shortHairPanday;
    public SwordElongationController longHairPanday;
    public SwordElongationController presentHairPanday;
    public SwordElongationController currentSwordElongationController;

    /// <summary>
    /// Cleared by Slash so one drag cannot slash twice, and set again on each Began.
    /// </summary>
    private bool isOkToSlash = true;
    public bool isCrosswise = true;

    enum InputPhase
    {
        Began,
        Moved,
        Ended
    }

    void Start()
    {
        touchTimeCounter = maxTouchTimeCounter;
        ShowPandayPosition();
    }

    public void ShowPandayPosition()
    {
        // Must come first: RandomizeEnvironment assigns the animator and
        // currentSwordElongationController that the following lines use.
        EnvironmentController.Instance.RandomizeEnvironment();
        PlayerCharacter.Instance.SetAnimation(HeroAnimationType.Intro);
        PlayerCharacter.Instance.animator.speed = 1;
        
        // The camera starts at the close-up pose. StartTweenToOriginalPosition later moves it back
        // to originalPosition and originalRotation.
        transform.localPosition = closeUpPosition;
        transform.localRotation = Quaternion.Euler(closeUpRotation);

        // The range indicator stays hidden until TweenToOriginalPositionComplete runs after the
        // zoom out.
        GameplayManager.Instance.rangeSpriteRenderer.enabled = false;
        currentSwordElongationController.SmallSword();
    }

    public void TweenToOriginalPosition(bool withDelay)
    {
        // The sword grows with 1.7 while the game over holder is hidden and with 0.25 while it is
        // shown. The three-second delay also applies only while the holder is hidden.
        if (!GameOverController.Instance.holder.activeSelf)
        {
            currentSwordElongationController.LongSword(1.7f);
        }
        else
        {
            currentSwordElongationController.LongSword(0.25f);
        }

        if (withDelay && !GameOverController.Instance.holder.activeSelf)
        {
            // StartCoroutine needs an active GameObject, so on an inactive one the delayed zoom
            // out is not started.
            if (gameObject.activeSelf)
                StartCoroutine(TweenToOriginalPosition());
        }
        else
        {
            StartTweenToOriginalPosition();
        }
    }

    public IEnumerator TweenToOriginalPosition()
    {
        yield return new WaitForSeconds(3);
        StartTweenToOriginalPosition();
    }

    void StartTweenToOriginalPosition()
    {
        transform.DOLocalMove(originalPosition, zoomOutDuration);
        // Only the rotation tween carries the completion callback. Both tweens share
        // zoomOutDuration, so they finish together.
        transform.DORotateQuaternion(originalRotation, zoomOutDuration).OnComplete(TweenToOriginalPositionComplete);
    }

    void TweenToOriginalPositionComplete()
    {
        GameplayManager.Instance.rangeSpriteRenderer.enabled = true;
        HUDController.Instance.Show();
    }

    void Update()
    {
        if (GameplayManager.IsGameOver || GameCore.IsSlowMotion)
            return;

        // Touches are read only when exactly one finger is down, so a multi-touch gesture produces
        // no swipe.
        for (int i = Input.touchCount - 1; i >= 0; i--)
        {
            if (Input.touchCount == 1)
            {
                touch = Input.GetTouch(i);

                if (touch.phase == TouchPhase.Began)
                {
                    ProcessInput(touch.position, InputPhase.Began);
                }
                else if (touch.phase == TouchPhase.Ended)
                {
                    ProcessInput(touch.position, InputPhase.Ended);
                }
                else if (touch.phase == TouchPhase.Moved)
                {
                    ProcessInput(touch.position, InputPhase.Moved);
                }
            }
        }

        // Mouse input is read only when at most one touch is down.
        if (Input.touchCount <= 1)
        {
            if (Input.GetMouseButtonDown(0))
            {
                ProcessInput(Input.mousePosition, InputPhase.Began);
            }
            else if (Input.GetMouseButtonUp(0))
            {
                ProcessInput(Input.mousePosition, InputPhase.Ended);
            }
            else if (Input.GetMouseButton(0))
            {
                ProcessInput(Input.mousePosition, InputPhase.Moved);
            }
        }
    }

    void ProcessInput(Vector3 inputPosition, InputPhase phase)
    {
        ProcessInput(new Vector2(inputPosition.x, inputPosition.y), phase);
    }

    void ProcessInput(Vector2 inputPosition, InputPhase phase)
    {
        Ray ray = Camera.main.ScreenPointToRay(inputPosition);

        if (phase == InputPhase.Began)
        {
            touchLoc = inputPosition;
            isOkToSlash = true;
        }
        else if (phase == InputPhase.Ended)
        {
            touchTimeCounter = maxTouchTimeCounter;
        }
        else if (phase == InputPhase.Moved)
        {
            // Each Moved event measures from the press point, not from the previous position, so
            // the distance grows over the drag until a threshold is crossed.
            if (touchTimeCounter > 0 && isOkToSlash)
            {
                if (isCrosswise)
                {
                    CrossSwipe(inputPosition);
                }
                else
                {
                    NotCrossSwipe(inputPosition);
                }

                touchTimeCounter -= touchTimeCounterSpeed;
            }
        }
    }

    public void Slash(CharacterDirection characterDirection, SwipeDirection swipeDirection)
    {
        // Animate Player                        
        PlayerCharacter.Instance.Turn(characterDirection);

        // Pass to game handler
        GameplayManager.Instance.OnSwipe(swipeDirection);

        isOkToSlash = false;
    }

    public void CameraShake(float duration, float strength, int vibrato)
    {
        transform.DOShakePosition(duration, strength, vibrato);
    }

    void NotCrossSwipe(Vector2 inputPosition)
    {
        // Values are start minus current. A positive horizontal value means the finger moved left,
        // and a positive vertical value means it moved down on screen.
        float swipeDistanceHorizontal = touchLoc.x - inputPosition.x; // Get the horizontal value
        float swipeDistanceVertical = touchLoc.y - inputPosition.y; // Get the vertical value

        // Horizontal wins only past 5 pixels and only when it exceeds the vertical motion;
        // otherwise the vertical branch runs with its much smaller thresholds. Example: start
        // (100, 200) and now (40, 210) give 60 and -10, a LEFT slash.
        if (Mathf.Abs(swipeDistanceHorizontal) > 5 && Mathf.Abs(swipeDistanceHorizontal) > Mathf.Abs(swipeDistanceVertical))
        {
            if (swipeDistanceHorizontal > 0.0185f)
            {
                // In the tutorial, a swipe in any direction other than the prompted one returns
                // without disarming, so the player can keep dragging.
                if (GameplayManager.IsTutorial && TutorialManager.Instance.swipeDirection != SwipeDirection.LEFT)
                    return;

                Slash(CharacterDirection.LEFT, SwipeDirection.LEFT);
            }

            if (swipeDistanceHorizontal < -0.0185f)
            {
                if (GameplayManager.IsTutorial && TutorialManager.Instance.swipeDirection != SwipeDirection.RIGHT)
                    return;

                Slash(CharacterDirection.RIGHT, SwipeDirection.RIGHT);
            }
        }
        else
        {
            if (swipeDistanceVertical > 0.0165f)
            {
                if (GameplayManager.IsTutorial && TutorialManager.Instance.swipeDirection != SwipeDirection.DOWN)
                    return;

                Slash(CharacterDirection.DOWN, SwipeDirection.DOWN);
            }

            if (swipeDistanceVertical < -0.0165f)
            {
                if (GameplayManager.IsTutorial && TutorialManager.Instance.swipeDirection != SwipeDirection.UP)
                    return;

                Slash(CharacterDirection.UP, SwipeDirection.UP);
            }     
        }


    }

    void CrossSwipe(Vector2 inputPosition)
    {
        float swipeDistanceX = touchLoc.x - inputPosition.x; // Get the horizontal value
        float swipeDistanceY = touchLoc.y - inputPosition.y; // Get the vertical value

        // Cross view maps diagonals. Example: start (100, 100) and now (80, 130) give X 20 and Y
        // -30, up and to the left on screen, which is read as UP.
        if (swipeDistanceX >= 0.01 && swipeDistanceY <= -0.1)
        {
            Slash(CharacterDirection.UP, SwipeDirection.UP);
        }
        else if (swipeDistanceX <= -0.01 && swipeDistanceY <= -0.1)
        {
            Slash(CharacterDirection.RIGHT, SwipeDirection.RIGHT);
        }
        else if (swipeDistanceX >= 0.01 && swipeDistanceY >= 0.1)
        {
            Slash(CharacterDirection.LEFT, SwipeDirection.LEFT);
        }
        else if (swipeDistanceX <= -0.01 && swipeDistanceY >= 0.1)
        {
            Slash(CharacterDirection.DOWN, SwipeDirection.DOWN);
        }
    }
}
