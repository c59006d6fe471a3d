// Stand-in for UnityEngine.RectTransform, Rect, RectTransformUtility, Canvas, CanvasGroup and
// CanvasRenderer: the layout state is kept, nothing is drawn.
using System;
using System.Globalization;

namespace UnityEngine
{
    [Serializable]
    public partial struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        public Rect(Vector2 position, Vector2 size) : this(position.x, position.y, size.x, size.y) { }
        public Vector2 position { get => new Vector2(x, y); set { x = value.x; y = value.y; } }
        public Vector2 size { get => new Vector2(width, height); set { width = value.x; height = value.y; } }
        public Vector2 center => new Vector2(x + width / 2f, y + height / 2f);
        public Vector2 min => new Vector2(xMin, yMin);
        public Vector2 max => new Vector2(xMax, yMax);
        public float xMin => Math.Min(x, x + width);
        public float xMax => Math.Max(x, x + width);
        public float yMin => Math.Min(y, y + height);
        public float yMax => Math.Max(y, y + height);
        public bool Contains(Vector2 point) => point.x >= xMin && point.x < xMax && point.y >= yMin && point.y < yMax;
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", x, y, width, height);
    }

    public partial class RectTransform : Transform
    {
        public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);

        public Vector2 anchoredPosition
        {
            // anchoredPosition is simply localPosition's x and y, with no offset from the anchors;
            // in Unity the two differ unless the anchor point sits at the parent's pivot.
            get { return new Vector2(localPosition.x, localPosition.y); }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        public Vector3 anchoredPosition3D
        {
            get { return localPosition; }
            set { localPosition = value; }
        }

        /// <summary>The rectangle in local space; with stretched anchors the size comes from the parent's.</summary>
        public Rect rect
        {
            get
            {
                Vector2 size = sizeDelta;
                if (parent is RectTransform p && anchorMin != anchorMax)
                {
                    Vector2 parentSize = p.rect.size;
                    size += Vector2.Scale(anchorMax - anchorMin, parentSize);
                }
                return new Rect(-Vector2.Scale(pivot, size), size);
            }
        }

        /// <summary>The four corners of rect in local space, clockwise from bottom left.</summary>
        public void GetLocalCorners(Vector3[] fourCornersArray)
        {
            Rect r = rect;
            fourCornersArray[0] = new Vector3(r.xMin, r.yMin, 0f);
            fourCornersArray[1] = new Vector3(r.xMin, r.yMax, 0f);
            fourCornersArray[2] = new Vector3(r.xMax, r.yMax, 0f);
            fourCornersArray[3] = new Vector3(r.xMax, r.yMin, 0f);
        }

        /// <summary>
        /// offsetMin and offsetMax are stored values only, not tied to sizeDelta or
        /// anchoredPosition as they are in Unity.
        /// </summary>
        public Vector2 offsetMin { get; set; }
        public Vector2 offsetMax { get; set; }

        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            Vector2 s = sizeDelta;
            // The size goes into sizeDelta as it stands, so with stretched anchors rect ends up
            // larger than size, unlike Unity.
            if (axis == Axis.Horizontal) s.x = size; else s.y = size;
            sizeDelta = s;
        }

        public enum Axis { Horizontal = 0, Vertical = 1 }

        internal override void CopyTransformFrom(Transform source, bool takePlace = true)
        {
            base.CopyTransformFrom(source, takePlace);
            if (source is RectTransform r)
            {
                anchorMin = r.anchorMin;
                anchorMax = r.anchorMax;
                pivot = r.pivot;
                sizeDelta = r.sizeDelta;
                offsetMin = r.offsetMin;
                offsetMax = r.offsetMax;
            }
        }
    }

    public static partial class RectTransformUtility
    {
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint) =>
            cam == null ? new Vector2(worldPoint.x, worldPoint.y) : (Vector2)cam.WorldToScreenPoint(worldPoint);
    }

    [RequireComponent(typeof(RectTransform))]
    public partial class Canvas : Behaviour
    {
    }

    public partial class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
    }

    public partial class CanvasRenderer : Component
    {
        float alphaValue = 1f;
        public float GetAlpha() => alphaValue;
        public void SetAlpha(float alpha) { alphaValue = alpha; }
        public Color GetColor() => new Color(1f, 1f, 1f, alphaValue);
        /// <summary>
        /// Only the alpha is kept and GetColor always returns white RGB, unlike Unity, which keeps
        /// the whole colour.
        /// </summary>
        public void SetColor(Color color) { alphaValue = color.a; }
    }
}
