// Stand-in for the Unity engine (not Unity; it draws nothing): events, pointer events and the UI
// pieces the game's scripts call, as plain data.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray()) call();
        }
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) => listeners.Add(call);

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in listeners.ToArray()) call(arg0);
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position;
    }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IDragHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
        /// <summary>The height its text needs; the stand-in lays out no text, so the scene gives it.</summary>
        public float preferredHeight;
    }

    public class Image : Graphic
    {
        public enum Type { Simple, Sliced }

        public Sprite sprite;
        public Type type;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public UnityEvent onClick = new UnityEvent();
    }

    /// <summary>A new value, kept within minValue..maxValue, is sent to onValueChanged, as in the engine.</summary>
    public class Slider : Behaviour
    {
        float current;
        public float minValue, maxValue = 1;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();

        public float value
        {
            get => current;
            set
            {
                value = Mathf.Clamp(value, minValue, maxValue);
                if (current == value) return;
                current = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    /// <summary>Choosing an option writes its text into the caption, as in the engine.</summary>
    public class Dropdown : Behaviour
    {
        public class OptionData
        {
            public string text;

            public OptionData(string text) { this.text = text; }
        }

        int current;
        public List<OptionData> options = new List<OptionData>();
        public Text captionText;

        public int value
        {
            get => current;
            set
            {
                current = value;
                if (captionText != null && value >= 0 && value < options.Count) captionText.text = options[value].text;
            }
        }
    }

    public class Scrollbar : Behaviour
    {
        public float value;
    }

    public class ScrollRect : Behaviour
    {
        public RectTransform content;
        public Scrollbar verticalScrollbar;
    }

    public class ContentSizeFitter : Behaviour
    {
    }

    public static class LayoutRebuilder
    {
        /// <summary>An active text with an enabled ContentSizeFitter takes its preferred height.</summary>
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot)
        {
            ContentSizeFitter fitter = layoutRoot.GetComponent<ContentSizeFitter>();
            Text text = layoutRoot.GetComponent<Text>();
            if (layoutRoot.gameObject.activeInHierarchy && fitter != null && fitter.enabled && text != null)
                layoutRoot.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, text.preferredHeight);
        }
    }
}
