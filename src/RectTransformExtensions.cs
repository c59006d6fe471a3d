using System.Collections;
using UnityEngine;

public static class RectTransformExtensions
{
    public static Vector2 GetSize(this RectTransform rectTransform)
    {
        return rectTransform.rect.size;
    }

    public static float GetWidth(this RectTransform rectTransform)
    {
        return rectTransform.rect.width;
    }

    public static float GetHeight(this RectTransform rectTransform)
    {
        return rectTransform.rect.height;
    }

    /// <summary>
    /// Resizes around the pivot, keeping the anchors.
    /// </summary>
    public static void SetSize(this RectTransform rectTransform, Vector2 size)
    {
        rectTransform.SetWidth(size.x);
        rectTransform.SetHeight(size.y);
    }

    public static void SetWidth(this RectTransform rectTransform, float width)
    {
        rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, width);
    }

    public static void SetHeight(this RectTransform rectTransform, float height)
    {
        rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, height);
    }

    public static void MultiplyHeight(this RectTransform rectTransform, int factor)
    {
        rectTransform.SetHeight(rectTransform.GetHeight() * factor);
    }

    /// <summary>
    /// Lerps the size from the present one to size over duration seconds, one step a frame, and
    /// ends on size exactly; a duration of 0 sets it at once.
    /// </summary>
    public static IEnumerator ChangingSizeOverTime(this RectTransform rectTransform, Vector2 size, float duration)
    {
        Vector2 initial = rectTransform.GetSize();
        float currentTime = 0f;
        while (currentTime < duration)
        {
            rectTransform.SetSize(Vector2.Lerp(initial, size, currentTime / duration));
            yield return null;
            currentTime += Time.deltaTime;
        }
        rectTransform.SetSize(size);
    }

    /// <summary>
    /// The local position in a canvas of canvasSize, pivot at its centre, where camera sees
    /// position, moved by offset: the centre of the view gives offset, its top right corner
    /// canvasSize / 2 + offset.
    /// </summary>
    public static Vector3 WorldToUI(Vector3 position, Vector2 canvasSize, Vector2 offset, Camera camera)
    {
        Vector3 viewport = camera.WorldToViewportPoint(position);
        return new Vector3(
            (viewport.x - 0.5f) * canvasSize.x + offset.x,
            (viewport.y - 0.5f) * canvasSize.y + offset.y,
            0f);
    }
}
