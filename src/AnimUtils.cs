using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public static class AnimUtils
{
    /// <summary>
    /// Draws the eye to the object: its scale jumps up by the fraction amount (0.5: half again as
    /// big) and eases back to where it was over time seconds.
    /// </summary>
    public static void AnimateFocus(GameObject gameObject, float amount, float time = 0.5f)
    {
        iTween.ScaleFrom(gameObject, iTween.Hash(
            "scale", gameObject.transform.localScale * (1f + amount),
            "time", time));
    }

    public static void AnimateFocus(Button button, float amount, float time = 0.5f)
    {
        AnimateFocus(button.gameObject, amount, time);
    }

    /// <summary>
    /// Shows rect sliding in from the side dir, one full width (or height for Up and Down) away,
    /// in time real seconds. An already shown rect is left alone unless force.
    /// </summary>
    public static void AnimateIn(this MonoBehaviour mono, RectTransform rect, Direction dir, float time, bool force = false)
    {
        if (rect.gameObject.activeSelf && !force)
            return;

        rect.gameObject.SetActive(true);
        iTween.MoveFrom(rect.gameObject, iTween.Hash(
            "position", rect.localPosition + GetSlideOffset(rect, dir),
            "islocal", true,
            "time", time,
            "ignoretimescale", true));
    }

    /// <summary>
    /// Slides rect out toward dir in time real seconds, then hides it; mono waits for the slide to
    /// end. An already hidden rect is left alone unless force.
    /// </summary>
    public static void AnimateOut(this MonoBehaviour mono, RectTransform rect, Direction dir, float time, bool force = false)
    {
        if (!rect.gameObject.activeSelf && !force)
            return;

        iTween.MoveTo(rect.gameObject, iTween.Hash(
            "position", rect.localPosition + GetSlideOffset(rect, dir),
            "islocal", true,
            "time", time,
            "ignoretimescale", true));
        iTweenUtils.ExecuteOnCompleteTween(mono, rect.gameObject, () => rect.gameObject.SetActive(false));
    }

    private static Vector3 GetSlideOffset(RectTransform rect, Direction dir)
    {
        float length = (dir == Direction.Up || dir == Direction.Down) ? rect.GetHeight() : rect.GetWidth();
        return dir.ToVector2() * length;
    }

    /// <summary>
    /// Throws target along an arc: from its position raised by initialHeightOffset to distance
    /// along direction lowered to finalHeightOffset, peaking height above the straight line
    /// halfway. It takes time seconds, or distance / speed when a speed is
    /// given (not -1) and time is not 0; a time of 0 lands it at once.
    /// </summary>
    public static IEnumerator AnimatingParabola(Transform target, float height, float distance, Vector3 direction, float speed, float time, float initialHeightOffset, float finalHeightOffset)
    {
        Vector3 start = target.position + Vector3.up * initialHeightOffset;
        Vector3 end = target.position + direction.normalized * distance + Vector3.up * finalHeightOffset;
        float duration = (speed == -1 || time == 0) ? time : distance / speed;

        float current = 0f;
        while (current < duration)
        {
            float progress = current / duration;
            target.position = Vector3.Lerp(start, end, progress) + Vector3.up * height * 4f * progress * (1f - progress);
            yield return null;
            current += Time.deltaTime;
        }
        target.position = end;
    }

    /// <summary>
    /// Whether the animator has a parameter of that name.
    /// </summary>
    public static bool ContainsParam(Animator animator, string param)
    {
        for (int i = 0; i < animator.parameterCount; i++)
        {
            if (animator.GetParameter(i).name == param)
                return true;
        }
        return false;
    }
}
