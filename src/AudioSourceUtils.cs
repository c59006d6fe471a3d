using System;
using System.Collections;
using UnityEngine;

public static class AudioSourceUtils
{
    public static void Play(
        this MonoBehaviour mono,
        AudioSource audio,
        float duration = 1f)
    {
        mono.StartCoroutine(audio.Playing(duration));
    }

    /// <summary>
    /// Plays, waits duration seconds of scaled time, then stops. This is the coroutine that Play
    /// starts on mono.
    /// </summary>
    public static IEnumerator Playing(
        this AudioSource audio,
        float duration = 1f)
    {
        audio.Play();
        yield return new WaitForSeconds(duration);
        audio.Stop();
    }

    /// <summary>
    /// Fades the audio out.
    /// </summary>
    /// <param name="mono">The MonoBehaviour object used to run the fading coroutine.</param>
    /// <param name="audio">The AudioSource component to adjust the volume of.</param>
    /// <param name="duration">The duration of the fading in seconds.</param>
    public static void FadeAudioOut(
        this MonoBehaviour mono,
        AudioSource audio,
        float duration,
        bool stopPlayingOnComplete = true,
        bool realtime = false)
    {
        // Fades from the current volume to zero. Passing true for startPlayingOnStart means a
        // stopped source is started and then fades out.
        mono.FadeAudio(
            audio,
            duration,
            audio.volume,
            0f,
            stopPlayingOnComplete,
            true,
            null,
            realtime);
    }

    /// <summary>
    /// Fades the audio in.
    /// </summary>
    /// <param name="mono">The MonoBehaviour object used to run the fading coroutine.</param>
    /// <param name="audio">The AudioSource component to adjust the volume of.</param>
    /// <param name="duration">The duration of the fading in seconds.</param>
    /// <param name="volume">The final volume of the audio when the fade is done.</param>
    public static void FadeAudioIn(
        this MonoBehaviour mono,
        AudioSource audio,
        float duration,
        float volume = 1f,
        bool startPlayingOnStart = true,
        bool realtime = false)
    {
        // A stopped source starts from silence. One already playing fades up from its present
        // volume, so there is no jump.
        audio.volume = audio.isPlaying
            ? audio.volume
            : 0f;

        mono.FadeAudio(
            audio,
            duration,
            audio.volume,
            volume,
            false,
            startPlayingOnStart,
            null,
            realtime);

    }

    /// <summary>
    /// Fades the audio.
    /// </summary>
    /// <param name="mono">The MonoBehaviour object used to run the fading coroutine.</param>
    /// <param name="audioSource">The AudioSource component to adjust the volume of.</param>
    /// <param name="duration">The duration of the fading in seconds.</param>
    /// <param name="start">The initial volume of the audio when the fade starts.</param>
    /// <param name="end">The final volume of the audio when the fade is done.</param>
    /// <param name="stopPlayingOnComplete">Indicates whether the audio should stop playing after the fade.</param>
    /// <param name="onEnd">Callback to execute after the function has finished.</param>
    public static void FadeAudio(
        this MonoBehaviour mono,
        AudioSource audioSource,
        float duration,
        float start,
        float end,
        bool stopPlayingOnComplete = false,
        bool startPlayingOnStart = true,
        Action onEnd = null,
        bool realtime = false)
    {
        mono.StartCoroutine(FadingAudio(audioSource, duration, start, end, stopPlayingOnComplete, startPlayingOnStart, onEnd, realtime));
    }

    public static IEnumerator FadingAudioIn(
        this AudioSource audioSource,
        float duration,
        float end = 1f,
        bool stopPlayingOnComplete = false,
        bool startPlayingOnStart = true,
        Action onEnd = null)
    {
        yield return FadingAudio(audioSource, duration, audioSource.volume, end, stopPlayingOnComplete, startPlayingOnStart, onEnd);
    }

    public static IEnumerator FadingAudioOut(
        this AudioSource audioSource,
        float duration,
        float end = 0f,
        bool stopPlayingOnComplete = false,
        bool startPlayingOnStart = true,
        Action onEnd = null,
        bool realtime = false)
    {
        yield return FadingAudio(audioSource, duration, audioSource.volume, end, stopPlayingOnComplete, startPlayingOnStart, onEnd, realtime);
    }

    /// <summary>
    /// Steps the volume every 0.05 s, so a duration of 1 gives about 20 steps. The fade runs on
    /// mono, or on whatever runs this enumerator.
    /// </summary>
    public static IEnumerator FadingAudio(
        this AudioSource audioSource,
        float duration,
        float start,
        float end,
        bool stopPlayingOnComplete = false,
        bool startPlayingOnStart = true,
        Action onEnd = null,
        bool realtime = false)
    {
        float delta = 0.05f;
        // The volume is set to start before Play, so the first audible frame is never at the old
        // volume.
        audioSource.volume = start;
        float current = 0f;
        if(!audioSource.isPlaying
            && startPlayingOnStart)
        {
            audioSource.Play();
        }

        while (true)
        {
            audioSource.volume = Mathf.Lerp(start, end, current / duration);

            // Realtime waits ignore Time.timeScale, so the fade still runs while the game is
            // paused at timeScale 0.
            if(realtime)
            {
                yield return new WaitForSecondsRealtime(delta);
            }
            else
            {
                yield return new WaitForSeconds(delta);
            }
            current += delta;
            if (current > duration)
            {
                break;
            }
        }
        // Float steps can stop the loop just short of t = 1, so the end volume is assigned exactly
        // here.
        audioSource.volume = end;
        if (stopPlayingOnComplete)
        {
            audioSource.Stop();
        }
        // onEnd runs only after the final volume is set and any Stop.
        if (onEnd != null){
            onEnd();
        }
    }

    public static void FadeAudioListener(
        MonoBehaviour mono,
        float start,
        float end,
        float duration)
    {
        mono.StartCoroutine(FadingAudioListener(start, end, duration));
    }

    /// <summary>
    /// Sets the global AudioListener volume. It advances by Time.deltaTime each frame, so it
    /// follows scaled time.
    /// </summary>
    public static IEnumerator FadingAudioListener(
        float start,
        float end,
        float duration)
    {
        var current = 0f;

        while(true)
        {
            AudioListener.volume = Mathf.Lerp(
                start,
                end,
                current / duration);

            // The check comes before the wait, so the lerp at t >= 1 is applied before leaving the
            // loop.
            if (current > duration)
            {
                break;
            }

            yield return new WaitForEndOfFrame();
            current += Time.deltaTime;
        }

        AudioListener.volume = end;
    }

}
