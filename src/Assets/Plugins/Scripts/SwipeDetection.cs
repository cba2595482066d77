/*
 * Detects swipes that start inside this UI element's rectangle and raises a direction event when
 * the mouse button or touch is released. Update switches on isTouching: a press records the start
 * position and time, and a release measures the stroke and checks it against four direction rules,
 * each of which can fire on its own.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class SwipeDetection : MonoBehaviour {

    float startTime;
    Vector2 startPos;
    RectTransform rectTransform;
    bool isTouching;

    /// <summary>
    /// Largest horizontal drift, in screen pixels, still allowed for an up or down swipe;
    /// comfortZoneHorizontalSwipe is the vertical drift allowed for left or right.
    /// </summary>
    public float comfortZoneVerticalSwipe = 500f;
    public float comfortZoneHorizontalSwipe = 500f;
    public float minSwipeDistance = 14f;
    public float maxSwipeTime = 1f;

    public event Action           OnSwipeLeft;
    public event Action           OnSwipeRight;
    public event Action           OnSwipeUp;
    public event Action           OnSwipeDown;

    void Start() {
        // The cast throws InvalidCastException unless this object has a RectTransform.
        rectTransform = (RectTransform)transform;
    }
    void Update()
    {
        if (isTouching == false)
        {
            if (Input.GetMouseButton(0))
            {
                // This is set even when the press lands outside the rectangle, so that press is
                // ignored until release instead of being tested again on every frame.
                isTouching = true;

                if (RectTransformUtility.RectangleContainsScreenPoint(rectTransform, Input.mousePosition, Camera.main))
                {
                    this.startPos = Input.mousePosition;
                    this.startTime = Time.time;
                }
                else
                {
                    // A start time of negative infinity makes swipeInterval positive infinity on
                    // release, so maxSwipeTime > swipeInterval fails and no event fires.
                    this.startTime = float.NegativeInfinity;
                }
            }
        }
        else
        {
            if(Input.GetMouseButton(0) == false)
            {
                isTouching = false;
                Vector2 endPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
                float endTime = Time.time;

                float swipeInterval = endTime - this.startTime;
                float swipeDistance = (endPos - this.startPos).magnitude;
                // The four checks are independent, so a diagonal stroke can raise two events: from
                // (0,0) to (100,-50) it passes the down test (|dx| 100 < 500) and the right test
                // (|dy| 50 < 500). Up and right need a strict > 0, while down and left need
                // Mathf.Sign < 0; Mathf.Sign(0) is 1, so a zero offset on an axis fires neither
                // direction on that axis.
                if (Mathf.Abs(endPos.x - this.startPos.x) < comfortZoneVerticalSwipe &&
                maxSwipeTime > swipeInterval &&
                swipeDistance > minSwipeDistance &&
                endPos.y - this.startPos.y > 0 &&
                this.OnSwipeUp != null)
                {
                    this.OnSwipeUp();
                }

                if (Mathf.Abs(endPos.x - this.startPos.x) < comfortZoneVerticalSwipe &&
                maxSwipeTime > swipeInterval &&
                swipeDistance > minSwipeDistance &&
                Mathf.Sign(endPos.y - this.startPos.y) < 0 &&
                this.OnSwipeDown != null)
                {
                    this.OnSwipeDown();
                }

                if (Mathf.Abs(endPos.y - this.startPos.y) < comfortZoneHorizontalSwipe &&
                maxSwipeTime > swipeInterval &&
                swipeDistance > minSwipeDistance &&
                Mathf.Sign(endPos.x - this.startPos.x) < 0 &&
                this.OnSwipeLeft != null)
                {
                    this.OnSwipeLeft();
                }

                if (Mathf.Abs(endPos.y - this.startPos.y) < comfortZoneHorizontalSwipe &&
                maxSwipeTime > swipeInterval &&
                swipeDistance > minSwipeDistance &&
                endPos.x - this.startPos.x > 0 &&
                this.OnSwipeRight != null)
                {
                    this.OnSwipeRight();
                }
            }
        }
    }
}
