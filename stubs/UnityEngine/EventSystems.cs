// Stand-in for UnityEngine.EventSystems: the pointer handler interfaces and PointerEventData; the
// host's clicks and drags go to the first object up the hierarchy that handles each event, as
// Unity's EventSystem sends them; a dragged pointer enters and leaves the UI under it (a plain
// GraphicRaycaster); a press selects a Selectable and the arrow keys step a selected slider.
using System;
using System.Linq;

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }

    public partial class UIBehaviour : MonoBehaviour { }

    public partial class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
        public bool used { get; private set; }
        public void Use() { used = true; }
    }

    public partial class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
        public Vector2 position { get; set; }
        public Vector2 delta { get; set; }
        public Vector2 pressPosition { get; set; }
        public GameObject pointerPress { get; set; }
        public GameObject pointerEnter { get; set; }
    }

    public partial class EventSystem : UIBehaviour
    {
        public static EventSystem current { get; set; }

        /// <summary>The object a press selected last (a Selectable).</summary>
        internal static GameObject selected;

        /// <summary>Left and right arrow keys move the selected slider, as Unity's input module sends them.</summary>
        internal static void SendMove()
        {
            int direction = Input.GetKeyDown(KeyCode.RightArrow) ? 1 : Input.GetKeyDown(KeyCode.LeftArrow) ? -1 : 0;
            if (direction == 0 || selected == null || !selected.activeInHierarchy) return;
            foreach (UI.Slider slider in selected.GetComponents<UI.Slider>()) slider.Step(direction);
        }

        /// <summary>Host side: a click on that object in the next frame: down, up, then click.</summary>
        public static void Click(GameObject target)
        {
            Input.QueuePointerEvent(() =>
            {
                if (target == null || !target.activeInHierarchy) return;
                var data = new PointerEventData(current) { pointerPress = target, pointerEnter = target };
                Send<IPointerEnterHandler>(target, h => h.OnPointerEnter(data));
                Send<IPointerDownHandler>(target, h => h.OnPointerDown(data));
                Send<IPointerUpHandler>(target, h => h.OnPointerUp(data));
                Send<IPointerClickHandler>(target, h => h.OnPointerClick(data));
                Send<IPointerExitHandler>(target, h => h.OnPointerExit(data));
            });
        }

        /// <summary>Host side: a drag of that object from one screen point to another in the next frame;
        /// as the pointer moves, the objects it leaves and enters get pointer exit and enter.</summary>
        public static void Drag(GameObject target, Vector2 from, Vector2 to, int steps = 5)
        {
            Input.QueuePointerEvent(() =>
            {
                if (target == null || !target.activeInHierarchy) return;
                var data = new PointerEventData(current) { pointerPress = target, position = from, pressPosition = from };
                Hover(data);
                Send<IPointerDownHandler>(target, h => h.OnPointerDown(data));
                Send<IBeginDragHandler>(target, h => h.OnBeginDrag(data));
                for (int i = 1; i <= steps; i++)
                {
                    Vector2 p = Vector2.Lerp(from, to, (float)i / steps);
                    data.delta = p - data.position;
                    data.position = p;
                    Send<IDragHandler>(target, h => h.OnDrag(data));
                    Hover(data);
                }
                Send<IEndDragHandler>(target, h => h.OnEndDrag(data));
                Send<IPointerUpHandler>(target, h => h.OnPointerUp(data));
            });
        }

        /// <summary>The object the pointer is over, kept between pointer moves.</summary>
        static GameObject hovered;

        /// <summary>Pointer exit to the object the pointer left and enter to the one it is now over.</summary>
        static void Hover(PointerEventData data)
        {
            GameObject over = RaycastUI(data.position);
            if (over == hovered) return;
            if (hovered != null && hovered.activeInHierarchy) Send<IPointerExitHandler>(hovered, h => h.OnPointerExit(data));
            hovered = data.pointerEnter = over;
            if (over != null) Send<IPointerEnterHandler>(over, h => h.OnPointerEnter(data));
        }

        /// <summary>The object under a screen point, as Unity's GraphicRaycaster finds it: the Graphic drawn
        /// last (latest in hierarchy order) that is an active raycast target whose rectangle holds the
        /// point, outside any CanvasGroup that lets raycasts through.</summary>
        static GameObject RaycastUI(Vector2 point)
        {
            return Object.FindObjectsOfType<UI.Graphic>()
                .Where(g => g.raycastTarget && g.isActiveAndEnabled && Holds(g.rectTransform, point)
                    && g.GetComponentsInParent<CanvasGroup>().All(c => c.blocksRaycasts))
                .OrderBy(g => HierarchyOrder(g.transform), StringComparer.Ordinal)
                .Select(g => g.gameObject).LastOrDefault();
        }

        static bool Holds(RectTransform r, Vector2 point)
        {
            Rect rect = r.rect;
            Vector3 min = r.TransformPoint(rect.min), max = r.TransformPoint(rect.max);
            return new Rect(min.x, min.y, max.x - min.x, max.y - min.y).Contains(point);
        }

        static string HierarchyOrder(Transform t) =>
            (t.parent == null ? string.Empty : HierarchyOrder(t.parent)) + t.GetSiblingIndex().ToString("D6");

        /// <summary>Calls the handlers of the first object, from the target up, that has any.</summary>
        static void Send<T>(GameObject target, Action<T> call) where T : IEventSystemHandler
        {
            for (Transform t = target.transform; t != null; t = t.parent)
            {
                var handlers = t.gameObject.GetComponents<T>()
                    .Where(h => !(h is Behaviour b) || b.isActiveAndEnabled).ToArray();
                if (handlers.Length == 0) continue;
                foreach (T h in handlers)
                {
                    try { call(h); }
                    catch (Exception e) { Debug.LogException(e); }
                }
                return;
            }
        }
    }
}
