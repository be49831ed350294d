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
        public void RemoveListener(UnityAction call) => calls.Remove(call);
        public void RemoveAllListeners() => calls.Clear();
        public void Invoke() { foreach (var c in calls.ToArray()) c(); }
    }
    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => calls.Add(call);
        public void RemoveListener(UnityAction<T0> call) => calls.Remove(call);
        public void RemoveAllListeners() => calls.Clear();
        public void Invoke(T0 arg) { foreach (var c in calls.ToArray()) c(arg); }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;
        public RectTransform rectTransform => (RectTransform)transform;
    }
    public class MaskableGraphic : Graphic { }
    public class Image : MaskableGraphic
    {
        public enum Type { Simple, Sliced, Tiled, Filled }
        Sprite s = Sprite.Create(new Texture2D(2, 2), new Rect(0, 0, 2, 2), new Vector2(0.5f, 0.5f));
        // A blank placeholder has a blank sprite, never a null one.
        public Sprite sprite { get => s; set => s = value; }
        public Sprite overrideSprite { get => s; set => s = value; }
        public float fillAmount = 1f;
        public Type type;
        public void SetNativeSize() { }
    }
    public class RawImage : MaskableGraphic { public Texture texture = new Texture2D(2, 2); }
    public enum FontStyle { Normal, Bold }
    public class Text : MaskableGraphic
    {
        string t = "";
        public string text { get => t; set => t = value ?? ""; }
        public int fontSize = 14;
        public FontStyle fontStyle;
    }
    public class Selectable : Behaviour { public bool interactable = true; public Graphic targetGraphic; }
    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick { get; private set; } = new ButtonClickedEvent();
    }
    public class Toggle : Selectable { public bool isOn; public UnityEvent<bool> onValueChanged = new UnityEvent<bool>(); }
    public class Slider : Selectable
    {
        float v;
        public float minValue = 0f, maxValue = 1f;
        public bool wholeNumbers;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();
        public float value
        {
            get => v;
            set { float n = Mathf.Clamp(value, minValue, maxValue); if (wholeNumbers) n = Mathf.Round(n); if (n == v) return; v = n; onValueChanged.Invoke(v); }
        }
    }
    public class ScrollRect : Behaviour
    {
        RectTransform c;
        // The content of a placeholder scroll view is its "Viewport/Content" child.
        public RectTransform content { get => c ?? (c = (RectTransform)transform.Find("Viewport/Content")); set => c = value; }
        public float verticalNormalizedPosition = 1f, horizontalNormalizedPosition;
        public bool vertical = true, horizontal;
    }
    public class ContentSizeFitter : Behaviour { }
    public class GridLayoutGroup : Behaviour { public Vector2 cellSize, spacing; }
    public class VerticalLayoutGroup : Behaviour { public float spacing; }
    public class CanvasScaler : Behaviour { public Vector2 referenceResolution = new Vector2(1080, 1920); public float matchWidthOrHeight; }
}
