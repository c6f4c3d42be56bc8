// Stand-in for the Unity engine: the UI's texts, images and buttons.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    /// <summary>
    /// Something drawn on the UI, with a colour.
    /// </summary>
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    /// <summary>
    /// A text on the UI.
    /// </summary>
    public class Text : Graphic
    {
        public string text = "";
    }

    /// <summary>
    /// An image on the UI, filled from 0 to 1.
    /// </summary>
    public class Image : Graphic
    {
        public float fillAmount = 1;
    }

    /// <summary>
    /// A UI element that can be turned off for the user.
    /// </summary>
    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;

        public bool IsInteractable() => interactable;
    }

    /// <summary>
    /// A button whose click calls its onClick listeners.
    /// </summary>
    public class Button : Selectable
    {
        /// <summary>
        /// The event a click raises.
        /// </summary>
        [System.Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }
}
