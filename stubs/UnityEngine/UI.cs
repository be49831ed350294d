// Engine stand-in for UnityEngine.UI and UnityEngine.Events: the UI components hold their state;
// a Button is clicked by the host through onClick.Invoke().
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) => calls.Add(call);
        public void Invoke() { foreach (var c in calls.ToArray()) c(); }
    }
    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => calls.Add(call);
        public void Invoke(T0 arg) { foreach (var c in calls.ToArray()) c(arg); }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }
    public class Image : Graphic
    {
        Sprite s = Sprite.Create(new Texture2D(2, 2), new Rect(0, 0, 2, 2), new Vector2(0.5f, 0.5f));
        // A blank placeholder has a blank sprite, never a null one.
        public Sprite sprite { get => s; set => s = value; }
    }
    public class Text : Graphic
    {
        string t = "";
        public string text { get => t; set => t = value ?? ""; }
        public int fontSize = 14;
    }
    public class Selectable : Behaviour { public bool interactable = true; }
    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick { get; private set; } = new ButtonClickedEvent();
    }
    public class Slider : Selectable
    {
        float v;
        public float minValue = 0f, maxValue = 1f;
        public float value
        {
            get => v;
            set => v = Mathf.Clamp(value, minValue, maxValue);
        }
    }
    public class ScrollRect : Behaviour
    {
        RectTransform c;
        // The content of a placeholder scroll view is its "Viewport/Content" child.
        public RectTransform content { get => c ?? (c = (RectTransform)transform.Find("Viewport/Content")); set => c = value; }
    }
}
