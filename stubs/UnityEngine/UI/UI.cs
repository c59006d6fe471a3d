// Stand-in for UnityEngine.UI: the UI classes keep their state (text, colour, sprite, values,
// listeners); CrossFadeAlpha reaches its alpha after its duration; nothing is drawn. Button and
// Toggle answer pointer clicks as Unity's do; a pressed Selectable is selected, and a selected
// Slider steps with the arrow keys.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    [RequireComponent(typeof(CanvasRenderer))]
    public abstract partial class Graphic : UIBehaviour
    {
        [SerializeField] Color colorValue = Color.white;
        public virtual Color color { get { return colorValue; } set { colorValue = value; } }
        public bool raycastTarget { get; set; } = true;
        public virtual Material material { get; set; }
        public RectTransform rectTransform => transform as RectTransform;
        public CanvasRenderer canvasRenderer => GetComponent<CanvasRenderer>();

        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) =>
            Fades.Start(this, canvasRenderer.GetAlpha(), alpha, duration, ignoreTimeScale, a => canvasRenderer.SetAlpha(a));

        /// <summary>
        /// In this stub only the renderer's alpha fades, and only with useAlpha; RGB never changes,
        /// unlike Unity, which tweens the renderer's whole colour.
        /// </summary>
        public void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha)
        {
            Color from = canvasRenderer.GetColor();
            Fades.Start(this, 0f, 1f, duration, ignoreTimeScale, t =>
            {
                Color c = Color.Lerp(from, targetColor, t);
                canvasRenderer.SetAlpha(useAlpha ? c.a : canvasRenderer.GetAlpha());
            });
        }

        /// <summary>
        /// useRGB is ignored in this stub; in Unity it decides whether the RGB channels fade, and a
        /// call with neither useRGB nor useAlpha does nothing.
        /// </summary>
        public void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha, bool useRGB) =>
            CrossFadeColor(targetColor, duration, ignoreTimeScale, useAlpha);

    }

    /// <summary>The running cross-fades: each reaches its end value after its duration.</summary>
    static class Fades
    {
        class Fade
        {
            public Graphic target;
            public float from, to, duration, elapsed;
            public bool unscaled;
            public Action<float> apply;
        }

        static readonly List<Fade> running = new List<Fade>();
        static bool hooked;

        public static void Start(Graphic target, float from, float to, float duration, bool unscaled, Action<float> apply)
        {
            running.RemoveAll(f => f.target == (object)target);
            if (duration <= 0f)
            {
                apply(to);
                return;
            }
            if (!hooked)
            {
                hooked = true;
                Engine.SystemsStep += Step;
                Engine.ResetHooks += running.Clear;
            }
            running.Add(new Fade { target = target, from = from, to = to, duration = duration, unscaled = unscaled, apply = apply });
        }

        static void Step()
        {
            foreach (Fade f in running.ToArray())
            {
                if (f.target == null) { running.Remove(f); continue; }
                f.elapsed += f.unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
                float t = Mathf.Clamp01(f.elapsed / f.duration);
                f.apply(Mathf.Lerp(f.from, f.to, t));
                if (t >= 1f) running.Remove(f);
            }
        }
    }

    public abstract partial class MaskableGraphic : Graphic { }

    public partial class Text : MaskableGraphic
    {
        [SerializeField] string textValue = string.Empty;
        public virtual string text { get { return textValue; } set { textValue = value ?? string.Empty; } }
    }

    public partial class Image : MaskableGraphic
    {
        public enum Type { Simple = 0, Sliced = 1, Tiled = 2, Filled = 3 }
        public Sprite sprite { get; set; }
        public Type type { get; set; }
    }

    public partial class RawImage : MaskableGraphic
    {
        public Texture texture { get; set; }
    }

    public partial class Selectable : UIBehaviour, IPointerDownHandler
    {
        [SerializeField] bool interactableValue = true;
        public bool interactable { get { return interactableValue; } set { interactableValue = value; } }
        public Graphic targetGraphic { get; set; }
        public Image image { get { return targetGraphic as Image; } set { targetGraphic = value; } }
        public virtual bool IsInteractable() => interactableValue && isActiveAndEnabled;
        /// <summary>
        /// Select does nothing in this stub, unlike Unity, where it makes this the event system's
        /// selected object; here only a pointer press selects.
        /// </summary>
        public virtual void Select() { }

        /// <summary>A press selects it, as Unity's Selectable does; the arrow keys then move the selection's value.</summary>
        void IPointerDownHandler.OnPointerDown(PointerEventData eventData)
        {
            if (IsInteractable()) EventSystem.selected = gameObject;
        }
    }

    public partial class Button : Selectable, IPointerClickHandler
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }

        [SerializeField] ButtonClickedEvent clickEvent = new ButtonClickedEvent();
        public ButtonClickedEvent onClick { get { return clickEvent; } set { clickEvent = value; } }

        /// <summary>
        /// Any pointer button clicks here, and the same holds for Toggle below; Unity's Button and
        /// Toggle answer only the left button.
        /// </summary>
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (IsInteractable()) clickEvent.Invoke();
        }
    }

    public partial class Toggle : Selectable, IPointerClickHandler
    {
        [Serializable] public class ToggleEvent : UnityEvent<bool> { }

        [SerializeField] bool isOnValue = true;
        public ToggleEvent onValueChanged = new ToggleEvent();

        public bool isOn
        {
            get { return isOnValue; }
            set
            {
                if (isOnValue == value) return;
                isOnValue = value;
                onValueChanged.Invoke(value);
            }
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (IsInteractable()) isOn = !isOn;
        }
    }

    public partial class Slider : Selectable
    {
        [Serializable] public class SliderEvent : UnityEvent<float> { }

        [SerializeField] float sliderValue;
        /// <summary>
        /// Setting minValue or maxValue in this stub leaves value untouched, unlike Unity's Slider,
        /// which clamps the value again into the new range.
        /// </summary>
        public float minValue { get; set; }
        public float maxValue { get; set; } = 1f;
        public bool wholeNumbers { get; set; }
        public SliderEvent onValueChanged = new SliderEvent();

        public float value
        {
            get { return sliderValue; }
            set
            {
                float v = Mathf.Clamp(value, minValue, maxValue);
                if (wholeNumbers) v = Mathf.Round(v);
                if (sliderValue == v) return;
                sliderValue = v;
                onValueChanged.Invoke(v);
            }
        }

        /// <summary>An arrow key on the selected slider: a tenth of its range, or one with whole numbers, as Unity's Slider steps.</summary>
        internal void Step(int direction)
        {
            if (IsInteractable()) value += direction * (wholeNumbers ? 1f : (maxValue - minValue) * 0.1f);
        }

        public float normalizedValue
        {
            get { return Mathf.Approximately(minValue, maxValue) ? 0f : Mathf.InverseLerp(minValue, maxValue, value); }
            set { this.value = Mathf.Lerp(minValue, maxValue, value); }
        }
    }

    public partial class Scrollbar : Selectable
    {
        [Serializable] public class ScrollEvent : UnityEvent<float> { }
        [SerializeField] float scrollValue;
        public float size { get; set; } = 0.2f;
        public ScrollEvent onValueChanged = new ScrollEvent();

        public float value
        {
            get { return scrollValue; }
            set
            {
                float v = Mathf.Clamp01(value);
                if (scrollValue == v) return;
                scrollValue = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    public partial class ScrollRect : UIBehaviour
    {
        public RectTransform content { get; set; }
        public Vector2 velocity { get; set; }
        public Scrollbar verticalScrollbar { get; set; }
    }
}
