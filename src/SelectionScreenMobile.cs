/*
 * Turns touch or mouse drags into one-frame left and right swipe flags for character selection,
 * and loads the Desert level on Escape. Update clears both flags, records a start point on press
 * and measures the drag from it. Once the drag exceeds 50 pixels, it sets one flag and resets the
 * start, so a single drag yields one swipe. Other scripts must read SwipeLeft and SwipeRight in
 * the same frame, and PlayAd disables this component while its purchase panel is open.
 */
using UnityEngine;

/// <summary>
/// Uses screen swipe to scroll list of characters in selection screen for mobile gameplay.
/// </summary>
public class SelectionScreenMobile : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so the last instance to wake is the one held here.
    /// </summary>
    public static SelectionScreenMobile instance { get; set; }

    public bl_SceneLoader loader;

    //Deadzone for swipe reading.
    private const float DEADZONE = 50.0f;

    private bool swipeRight;
    private bool swipeLeft;
    private Vector2 swipeDelta;
    private Vector2 startTouch;

    public Vector2 SwipeDelta
    {
        get
        {
            return swipeDelta;
        }
    }

    public bool SwipeRight
    {
        get
        {
            return swipeRight;
        }
    }

    public bool SwipeLeft
    {
        get
        {
            return swipeLeft;
        }
    }

    private void Awake()
    {
        instance = this;
    }

    private void Update()
    {
        if (Input.GetKey(KeyCode.Escape))
        {
            loader.LoadLevel("Desert");
        }

        //Reads swipe or mouse movement.
        swipeLeft = swipeRight = false;
        // Touches also start a drag here, because Unity by default simulates mouse input from the
        // first touch.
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
        // A zero start point means no drag is in progress, so a press exactly at the screen origin
        // is ignored.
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

        // Checks value
        if (swipeDelta.magnitude > DEADZONE)
        {
            float x = swipeDelta.x;
            // Only the sign of x decides direction, so a mostly vertical drag of 60 pixels still
            // counts as a left or right swipe.
            if (x < 0)
            {
                swipeLeft = true;
            }
            else
            {
                swipeRight = true;
            }
            // Resetting the start means the user must press again before another swipe can
            // register.
            startTouch = swipeDelta = Vector2.zero;
        }
    }
}
