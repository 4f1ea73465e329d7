// Stand-in for Unity's UI module (UnityEngine.UI: Graphic, Image, Text, Selectable, Button) and
// its event system (UnityEngine.EventSystems.EventSystem). Nothing is drawn: the components keep
// what the scripts set, and the event system answers from the host's pointer (see Input).
using System;

namespace UnityEngine.UI
{
    public abstract class Graphic : MonoBehaviour
    {
        public Color color { get; set; } = Color.white;
        public bool raycastTarget { get; set; } = true;
    }

    public class Image : Graphic
    {
        private float _fillAmount = 1f;

        public Sprite sprite { get; set; }

        /// <summary>Kept between 0 and 1, as Unity does.</summary>
        public float fillAmount
        {
            get { return _fillAmount; }
            set { _fillAmount = Mathf.Clamp01(value); }
        }

        /// <summary>There is no layout to resize: nothing to do.</summary>
        public void SetNativeSize()
        {
        }
    }

    public class Text : Graphic
    {
        public string text { get; set; } = "";
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable { get; set; } = true;
    }

    public class Button : Selectable
    {
    }
}

namespace UnityEngine.EventSystems
{
    /// <summary>The scene's event system; the enabled one is <c>current</c>. The pointer is over
    /// a button only while a press the host queued as over a button is in progress.</summary>
    public class EventSystem : MonoBehaviour
    {
        private static EventSystem _current;

        public static EventSystem current
        {
            get { return _current; }
            set { _current = value; }
        }

        static EventSystem()
        {
            Engine.Resetting += () => _current = null;
        }

        private void OnEnable()
        {
            _current = this;
        }

        private void OnDisable()
        {
            if (_current == this) _current = null;
        }

        /// <summary>Pointer -1 is the mouse, 0 the first touch; the host drives both with the
        /// same press. There is never a second touch.</summary>
        public bool IsPointerOverGameObject(int pointerId)
        {
            return (pointerId == -1 || pointerId == 0) && Input.PointerOverButton;
        }
    }
}
