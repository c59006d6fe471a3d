/*
 * Fades UI Image alpha or colour over time with coroutines. SetAlpha replaces only the alpha
 * channel. The FadingX iterators advance a timer by a fixed step (default 0.05 s), lerp toward the
 * target, then wait that long. FadingAlpha instead advances by Time.deltaTime after each frame.
 * Each loop sets the exact final value once the timer reaches duration. The FadeX methods start
 * these iterators on a given MonoBehaviour.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public static class ImageExtensions
{
    public static void SetAlpha(this Image image, float a)
    {
        // Color is a struct, so it is copied, changed and assigned back; writing image.color.a
        // directly would not compile.
        Color color = image.color;
        color.a = a;
        image.color = color;
    }

    public static IEnumerator FadingAlpha(Image image, float initial, float end, float duration) {
        float currentTime = 0f;
        while (true)
        {
            yield return new WaitForEndOfFrame();
            // The value is set before the time advances, so the first frame shows exactly initial.
            SetAlpha(image, Mathf.Lerp(initial, end, currentTime / duration));
            currentTime += Time.deltaTime;
            if (currentTime > duration)
            {
                SetAlpha(image, Mathf.Lerp(initial, end, 1f));
                break;
            }
        }       
    }

    public static IEnumerator FadingImage(this Image image, float duration, float initial, float final, float deltaTime = 0.05f, Action onComplete = null)
    {
        float current = 0f;
        float alpha = 0f;
        while(true)
        {
            // The timer advances before the first lerp, so initial itself is never applied: with
            // duration 1 and step 0.05, the first alpha is 5% of the way along and about 19 steps
            // pass before final is set.
            current = current + deltaTime;
            
            // Because this test uses >=, a duration of zero or less sets final at once without
            // yielding.
            if (current >= duration) {
                SetAlpha(image, final);
                break;
            }
            alpha = Mathf.Lerp(initial, final, current / duration);
            SetAlpha(image, alpha);
            yield return new WaitForSeconds(deltaTime);
        }

        // Runs only after final has been set.
        if (onComplete != null) onComplete();
    }

    public static IEnumerator FadingImage(this Image image, float duration, float final, float deltaTime = 0.05f, Action onComplete = null)
    {
        float current = 0f;
        // Iterator bodies run lazily, so this reads the alpha when the coroutine first steps, not
        // when it is created.
        float initial = image.color.a;
        float alpha = 0f;

        while (true)
        {
            current = current + deltaTime;
            if (current >= duration) { alpha = Mathf.Lerp(initial, final, 1f); SetAlpha(image, alpha); break; }

            alpha = Mathf.Lerp(initial, final, current / duration);
            SetAlpha(image, alpha);
            yield return new WaitForSeconds(deltaTime);
        }
        if (onComplete != null) onComplete();
    }

    /// <summary>
    /// Colours left out fall back to default(Color), with all four channels zero.
    /// </summary>
    public static IEnumerator FadingImage(this Image image, float duration, Color initial = default(Color), Color final = default(Color), float deltaTime = 0.05f, Action onComplete = null)
    {
        float current = 0f;
        Color color = default(Color);
        while(true)
        {
            current = current + deltaTime;
            if (current >= duration) { color = Color.Lerp(initial, final, 1f); image.color = color; break; }
            color = Color.Lerp(initial, final, current / duration);
            image.color = color;
            yield return new WaitForSeconds(deltaTime);
        }

        if (onComplete != null) onComplete();
    }

    public static IEnumerator FadingImageTo(this Image image, float duration, Color final = default(Color), float deltaTime = 0.05f, Action onComplete = null)
    {
        float current = 0f;
        // The full colour is captured, so RGB and alpha are lerped together.
        Color initial = image.color;
        Color color = default(Color);
        while (true)
        {
            current = current + deltaTime;
            if (current >= duration) { color = Color.Lerp(initial, final, 1f); image.color = color; break; }
            color = Color.Lerp(initial, final, current / duration);
            image.color = color;
            yield return new WaitForSeconds(deltaTime);
        }

        if (onComplete != null) onComplete();
    }

    public static IEnumerator FadingImages(this List<Image> images, float duration = 1f, float initial = 0f, float final = 1f, float deltaTime = 0.05f)
    {
        float current = 0f;
        float alpha = 0f;
        while (true)
        {
            current = current + deltaTime;
            // Because this test uses > rather than >=, a timer landing exactly on duration applies
            // t = 1 and waits one extra step before finishing.
            if (current > duration)
            {
                alpha = Mathf.Lerp(initial, final, 1f);
                images.ForEach(c => SetAlpha(c, alpha));
                break;
            }
            
            alpha = Mathf.Lerp(initial, final, current / duration);
            images.ForEach(c => SetAlpha(c, alpha));
            yield return new WaitForSeconds(deltaTime);
        }        
    }

    /// <summary>
    /// Starts FadingImage from initial to final alpha on a coroutine of mono.
    /// </summary>
    public static void FadeImage(this MonoBehaviour mono, Image image, float duration, float initial, float final)
    {
        // The named arguments pick the overload that takes both initial and final.
        mono.StartCoroutine(image.FadingImage(duration, initial: initial, final: final));
    }

    /// <summary>
    /// Waits initialDelay seconds, then fades the image's colour to color over time seconds, on a
    /// coroutine of mono.
    /// </summary>
    public static void FadeImageTo(this MonoBehaviour mono, Image image, float time, Color color, float initialDelay)
    {
        mono.StartCoroutine(mono.Chain(CoroutineUtils.WaitForSeconds(initialDelay), image.FadingImageTo(time, color)));
    }

    /// <summary>
    /// Starts FadingImages on a coroutine of mono.
    /// </summary>
    public static void FadeImages(this MonoBehaviour mono, List<Image> images, float duration, float initial, float final, float deltaTime)
    {
        mono.StartCoroutine(images.FadingImages(duration, initial, final, deltaTime));
    }
}
