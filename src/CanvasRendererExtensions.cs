/*
 * Coroutines that step CanvasRenderer alpha from an initial to a final value: one for a list in
 * scaled time, one for a single renderer in unscaled time with a completion callback. Each ends by
 * setting the exact final alpha.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class CanvasRendererExtensions
{
    /// <summary>
    /// Fades the specified canvas renderers.
    /// </summary>
    /// <param name="canvasRenderers">Canvas renderers.</param>
    /// <param name="duration">Duration.</param>
    /// <param name="initial">Initial.</param>
    /// <param name="final">Final.</param>
    /// <param name="deltaTime">Delta time.</param>
    public static IEnumerator FadingCanvasRenderers(
        this List<CanvasRenderer> canvasRenderers,
        float duration = 1f,
        float initial = 0f,
        float final = 1f,
        float deltaTime = 0.05f)
    {
        var current = 0f;
        var alpha = 0f;
        while (true)
        {
            // Time advances before the first set, so the first alpha is already deltaTime/duration
            // of the way along, not initial.
            current += deltaTime;
            alpha = Mathf.Lerp(initial, final, current / duration);
            canvasRenderers.ForEach((c) => { c.SetAlpha(alpha); });
            if (current > duration)
            {
                canvasRenderers.ForEach((c) => { c.SetAlpha(Mathf.Lerp(initial, final, 1f)); });
                break;
            }
            yield return new WaitForSeconds(deltaTime);
        }
    }

    public static IEnumerator FadingCanvasRenderer(
        this CanvasRenderer canvasRenderer,
        float duration,
        float initial,
        float final,
        float deltaTime = 0.03f,
        System.Action onComplete = null)
    {
        var current = 0f;
        var alpha = 0f;
        while (true)
        {
            alpha = Mathf.Lerp(initial, final, current / duration);
            canvasRenderer.SetAlpha(alpha);

            current += deltaTime;

            // Example: duration 0.1 and deltaTime 0.03 set 0, 30, 60 and 90 percent of the way,
            // then current reaches 0.12 and the final alpha is set.
            if (current >= duration)
            {
                canvasRenderer.SetAlpha(Mathf.Lerp(initial, final, 1f));
                break;
            }
            // Unscaled, so the fade still runs while Time.timeScale is 0.
            yield return new WaitForSecondsRealtime(deltaTime);
        }
        if (onComplete != null)
        {
            onComplete();
        }
    }
}
