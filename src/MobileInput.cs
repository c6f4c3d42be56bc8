using UnityEngine;

/// <summary>
/// Reads screen swipes (or mouse drags) for gameplay: a mostly vertical swipe is up or down, a
/// mostly horizontal swipe to the left is back. Each flag is true for the one frame of its swipe.
/// </summary>
public class MobileInput : MonoBehaviour
{
    public static MobileInput instance { get; set; }

    //Deadzone for swipe reading.
    private const float DEADZONE = 50.0f;

    private Vector2 swipeDelta;
    private Vector2 startTouch;

    public bool SwipeUp { get; private set; }

    public bool SwipeDown { get; private set; }

    public bool SwipeBack { get; private set; }

    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Reads the swipe as SelectionScreenMobile does, then sorts it by direction
    /// </summary>
    private void Update()
    {
        SwipeUp = SwipeDown = SwipeBack = false;
        if (Input.GetMouseButtonDown(0))
        {
            startTouch = Input.mousePosition;
        }
        else if (Input.GetMouseButtonUp(0))
        {
            startTouch = swipeDelta = Vector2.zero;
        }

        // Checks for first touch
        if (Input.touches.Length != 0)
        {
            if (Input.touches[0].phase == TouchPhase.Ended || Input.touches[0].phase == TouchPhase.Canceled)
            {
                startTouch = swipeDelta = Vector2.zero;
            }
        }

        //Walks through input to fill delta.
        swipeDelta = Vector2.zero;
        if (startTouch != Vector2.zero)
        {
            if (Input.touches.Length != 0)
            {
                swipeDelta = Input.touches[0].position - startTouch;
            }
            else if (Input.GetMouseButton(0))
            {
                swipeDelta = (Vector2)Input.mousePosition - startTouch;
            }
        }

        // A swipe past the deadzone is sorted by its larger axis; a swipe to the right does nothing.
        if (swipeDelta.magnitude > DEADZONE)
        {
            if (System.Math.Abs(swipeDelta.y) > System.Math.Abs(swipeDelta.x))
            {
                if (swipeDelta.y > 0)
                {
                    SwipeUp = true;
                }
                else
                {
                    SwipeDown = true;
                }
            }
            else if (swipeDelta.x < 0)
            {
                SwipeBack = true;
            }
            // Clearing startTouch ends the gesture, so one drag yields at most one swipe.
            startTouch = swipeDelta = Vector2.zero;
        }
    }
}
