/*
 * Shows the tutorial's animated hand and prompt text for the four swipe steps in the order left,
 * right, up, down. It also stores the prompted direction that ScreenTouchController and
 * GameplayManager read. Each step loops by calling itself when its tween completes, tagged with an
 * id, and the next step kills the previous id. Steps must therefore come in that order for each
 * loop to stop.
 */
using UnityEngine;
using DarkTonic.MasterAudio;
using DG.Tweening;
using UnityEngine.UI;

public class TutorialManager : MonoBehaviour
{
    public Vector2 swipeLeftFrom;
    public Vector2 swipeLeftTo;

    public Vector2 swipeRightFrom;
    public Vector2 swipeRightTo;

    public Vector2 swipeUpFrom;
    public Vector2 swipeUpTo;

    public Vector2 swipeDownFrom;
    public Vector2 swipeDownTo;

    public Vector3 downRotation;
    public Vector3 upRotation;

    public float speed;

    public Transform hand;
    public Text swipeText;

    // Singleton of this class
    private static TutorialManager instance = null;
    public static TutorialManager Instance { get { return instance; } }

    public SwipeDirection swipeDirection;

    void Awake()
    {
        instance = this;
    }

    public void SwipeLeft()
    {
        // Only the first step turns the hand and the text on. DoneTutorial turns them off.
        hand.gameObject.SetActive(true);
        swipeText.gameObject.SetActive(true);
        swipeDirection = SwipeDirection.LEFT;
        // Formats the enum name, giving text such as Swipe LEFT.
        swipeText.text = string.Format("Swipe {0}", swipeDirection);
        hand.localPosition = swipeLeftFrom;
        // After the hand jumps to the start point, only its X coordinate is tweened. OnComplete
        // calls this method again, which forms the loop until SwipeRight kills the id.
        hand.DOLocalMoveX(swipeLeftTo.x, speed).OnComplete(SwipeLeft).SetId("SwipeLeft");
    }

    public void SwipeRight()
    {
        DOTween.Kill("SwipeLeft");
        swipeDirection = SwipeDirection.RIGHT;
        swipeText.text = string.Format("Swipe {0}", swipeDirection);
        hand.localPosition = swipeRightFrom;
        hand.DOLocalMoveX(swipeRightTo.x, speed).OnComplete(SwipeRight).SetId("SwipeRight");
    }

    public void SwipeUp()
    {
        DOTween.Kill("SwipeRight");
        swipeDirection = SwipeDirection.UP;
        swipeText.text = string.Format("Swipe {0}", swipeDirection);
        // Vertical steps also rotate the hand; horizontal steps keep whatever rotation it already
        // had.
        hand.localRotation = Quaternion.Euler(upRotation);
        hand.localPosition = swipeUpFrom;
        hand.DOLocalMoveY(swipeUpTo.y, speed).OnComplete(SwipeUp).SetId("SwipeUp");
    }

    public void SwipeDown()
    {
        DOTween.Kill("SwipeUp");
        swipeDirection = SwipeDirection.DOWN;
        swipeText.text = string.Format("Swipe {0}", swipeDirection);
        hand.localRotation = Quaternion.Euler(downRotation);
        hand.localPosition = swipeDownFrom;
        hand.DOLocalMoveY(swipeDownTo.y, speed).OnComplete(SwipeDown).SetId("SwipeDown");

    }

    public void DoneTutorial()
    {
        // Stops the last looping step before hiding the hand, so no tween keeps running on it.
        DOTween.Kill("SwipeDown");
        hand.gameObject.SetActive(false);
        swipeText.gameObject.SetActive(false);
    }
}
