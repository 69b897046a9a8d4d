/*
 * Scrolls a content transform upward on its own while nobody is touching it, and jumps it back to
 * its start position once it has risen far enough. Update drives the movement from two timers:
 * auto-scroll first starts startMoveDelay seconds after launch, and again touchReturnMoveDelay
 * seconds after each release. The pointer handlers are the only code that changes isInTouch, and
 * releasing also stops the motion and restarts the wait.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ScrollRectMovement : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IEventSystemHandler
{
    public ScrollRect scrollRect;

    /// <summary>
    /// Seconds of real time before the first auto-scroll; Awake copies it into autoMoveDelay.
    /// </summary>
    public float startMoveDelay = 5f;

    /// <summary>
    /// Seconds to wait after a touch ends before scrolling resumes; OnPointerUp swaps it into
    /// autoMoveDelay.
    /// </summary>
    public float touchReturnMoveDelay = 2f;

    public float autoMoveSpeed = 100f;

    private float autoMoveDelay;

    /// <summary>
    /// The anchored y at which content snaps back to its start; compared against rectTransform,
    /// while the motion is applied to this object's own transform.
    /// </summary>
    private float topContentMovementHigh = 2500f;

    private bool isAutoMove;

    private bool isInTouch;

    public RectTransform rectTransform;

    private Transform mTransform;

    public Transform groupTransform;

    private float startTranslateTimeControl;

    private Vector3 initContentPos;

    private void Awake()
    {
        mTransform = base.transform;
        isAutoMove = false;
        isInTouch = false;
        autoMoveDelay = startMoveDelay;
        // World position captured before any movement, and restored by OnMoveOutScrollView.
        initContentPos = mTransform.position;
    }

    private void Update()
    {
        if (!isInTouch)
        {
            // startTranslateTimeControl begins at 0, so the first pass succeeds once
            // realtimeSinceStartup reaches startMoveDelay; later passes only restart the timer,
            // because isAutoMove is already true.
            if (Time.realtimeSinceStartup - startTranslateTimeControl >= autoMoveDelay)
            {
                startTranslateTimeControl = Time.realtimeSinceStartup;
                isAutoMove = true;
            }
            if (isAutoMove)
            {
                // Multiplying by Time.deltaTime makes autoMoveSpeed a rate in units per second,
                // e.g. 100 gives about 100 units up per second.
                mTransform.Translate(autoMoveSpeed * Vector3.up * Time.deltaTime);
                if (rectTransform.anchoredPosition.y >= topContentMovementHigh)
                {
                    Debug.Log("mTransform.position.y" + mTransform.position.y);
                    Debug.Log("topContentMovementHigh" + topContentMovementHigh);
                    // isAutoMove stays true after the reset, so scrolling starts again at once
                    // from the start position.
                    OnMoveOutScrollView();
                }
            }
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        isInTouch = true;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        isInTouch = false;
        isAutoMove = false;
        // Restarts the wait from the moment of release, so Update resumes scrolling
        // touchReturnMoveDelay seconds later.
        startTranslateTimeControl = Time.realtimeSinceStartup;
        autoMoveDelay = touchReturnMoveDelay;
    }

    private void OnMoveOutScrollView()
    {
        mTransform.position = initContentPos;
    }
}
