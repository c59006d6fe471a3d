/*
 * Coroutine that fades a particle system's start color to a target color over a duration scaled by
 * PlaybackManager's fast-mode modifier.
 */
using System.Collections;
using UnityEngine;

public static class ParticleSystemExtensions
{
    public static IEnumerator FadingColorTo(this ParticleSystem particle, Color end = default(Color), float duration = 1.0f)
    {
        duration *= PlaybackManager.GetFastModeModifier;

        ParticleSystem.MainModule main = particle.main;
        float time = 0;
        Color startColor = particle.main.startColor.color;

        while (true)
        {
            time += Time.deltaTime;

            // Lerp clamps time / duration to 1, so a last frame that overshoots still lands
            // exactly on the end color.
            main.startColor = Color.Lerp(startColor, end, time / duration);

            yield return new WaitForEndOfFrame();

            if (time > duration)
                break;
        }

    }
}
