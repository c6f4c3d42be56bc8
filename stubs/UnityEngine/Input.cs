// Stand-in for the Unity engine: keyboard, mouse and touch input, fed by the start.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// The keys the game reads.
    /// </summary>
    public enum KeyCode
    {
        Escape,
        P,
        R,
        S,
        W,
        UpArrow,
        DownArrow
    }

    /// <summary>
    /// The stage of a touch.
    /// </summary>
    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    /// <summary>
    /// A finger on the screen.
    /// </summary>
    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    /// <summary>
    /// The input of the current frame. The start holds keys and moves the mouse between frames.
    /// </summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> heldKeys = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> pressedKeys = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> keysThisFrame = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> keysDownThisFrame = new HashSet<KeyCode>();
        static bool mouseHeld;
        static bool mouseHeldNext;
        static bool mouseDown;
        static bool mouseUp;

        /// <summary>
        /// Always empty here: the start drives swipes with the mouse.
        /// </summary>
        public static Touch[] touches => new Touch[0];

        public static Vector3 mousePosition { get; private set; }

        public static bool GetKey(KeyCode key) => keysThisFrame.Contains(key);

        public static bool GetKeyDown(KeyCode key) => keysDownThisFrame.Contains(key);

        public static bool GetMouseButton(int button) => button == 0 && mouseHeld;

        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;

        public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;

        /// <summary>
        /// Host: the key goes down in the next frame and stays held until ReleaseKey.
        /// </summary>
        public static void HoldKey(KeyCode key)
        {
            heldKeys.Add(key);
            pressedKeys.Add(key);
        }

        /// <summary>
        /// Host: the key is up from the next frame on.
        /// </summary>
        public static void ReleaseKey(KeyCode key)
        {
            heldKeys.Remove(key);
        }

        /// <summary>
        /// Host: the state of mouse button 0 from the next frame on, and the mouse's position.
        /// </summary>
        public static void SetMouse(bool held, Vector3 position)
        {
            mouseHeldNext = held;
            mousePosition = position;
        }

        /// <summary>
        /// Takes in what the host set before the frame.
        /// </summary>
        internal static void BeginFrame()
        {
            keysThisFrame.UnionWith(heldKeys);
            keysDownThisFrame.UnionWith(pressedKeys);
            pressedKeys.Clear();
            mouseDown = mouseHeldNext && !mouseHeld;
            mouseUp = !mouseHeldNext && mouseHeld;
            mouseHeld = mouseHeldNext;
        }

        /// <summary>
        /// Ends the frame's key presses and mouse changes.
        /// </summary>
        internal static void EndFrame()
        {
            keysThisFrame.Clear();
            keysDownThisFrame.Clear();
            mouseDown = false;
            mouseUp = false;
        }

        /// <summary>
        /// Forgets all input.
        /// </summary>
        internal static void Reset()
        {
            EndFrame();
            heldKeys.Clear();
            pressedKeys.Clear();
            mouseHeld = false;
            mouseHeldNext = false;
            mousePosition = Vector3.zero;
        }
    }
}
