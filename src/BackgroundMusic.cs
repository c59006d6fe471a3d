/*
 * Switches the background track by fading the current one out, loading the next clip's settings
 * and fading it in, all inside a coroutine run on the SoundManager. The stored routine handle
 * doubles as the busy flag. The last distinct track id is kept so a change can be undone.
 */
using System.Collections;
using UnityEngine;

public class BackgroundMusic : MonoBehaviour
{
    private static BackgroundMusic _instance;

    public static BackgroundMusic instance
    {
        get
        {
            // Lazily borrows the reference held by SoundManager, so this property needs
            // SoundManager.instance to exist.
            if (_instance == null)
            {
                _instance = SoundManager.instance.backgroundMusic;
            }

            return _instance;
        }
    }

    private AudioSource _audioCource;

    public AudioSource audioSource
    {
        get
        {
            if (_audioCource == null)
            {
                _audioCource = GetComponent<AudioSource>();
            }

            return _audioCource;
        }
    }

    private string lastMusic;
    private string currentMusic;
    private float originalVol = 0.5f;

    public void FadeOutMusic()
    {
        // The volume is captured before fading so FadeInMusic can restore it; before any fade out,
        // FadeInMusic targets 0.5.
        originalVol = audioSource.volume;
        SoundManager.instance.FadeAudioOut(audioSource, 0.5f, true, true);
    }

    public void FadeInMusic()
    {
        SoundManager.instance.FadeAudioIn(audioSource, 0.5f, originalVol, true, true);
    }

    public void StopBackgroundMusic()
    {
        FadeOutMusic();
    }

    public void ChangeBackgroundMusic(string id)
    {
        // Only one change runs at a time: a pending one is stopped mid-fade, and the new id starts
        // from the beginning.
        if (IsChanging)
        {
            StopChanging();
        }

        changingRoutine = ChangingBackgroundMusic(id);
        SoundManager.instance.StartCoroutine(changingRoutine);
    }

    private IEnumerator changingRoutine;

    public bool IsChanging
    {
        get { return changingRoutine != null; }
    }

    public void StopChanging()
    {
        if (changingRoutine != null)
        {
            SoundManager.instance.StopCoroutine(changingRoutine);
            changingRoutine = null;
        }
    }

    IEnumerator ChangingBackgroundMusic(string id)
    {
        // null also differs from string.Empty, so the very first change fades out and waits 0.5 s
        // too.
        if (lastMusic != string.Empty)
        {
            Debug.Log("Changing background music from=" + lastMusic);
            FadeOutBackgroundMusic();

            yield return new WaitForSeconds(0.5f);
        }

        Debug.Log("Changing background music to id=" + id);
     
        // Repeating the current id leaves lastMusic alone. Example: playing A then B gives
        // lastMusic A and current B; UndoChangeBackgroundMusic then plays A and sets lastMusic to
        // B.
        if (currentMusic != null && currentMusic != id)
        {
            lastMusic = currentMusic;
        }
        currentMusic = id;

        var data = SoundManager.GetAudioData(currentMusic);
        // For an unknown id nothing is set up or faded in, but currentMusic still holds that id.
        if (data != null)
        {
            data.Setup(audioSource);
            FadeInBackgroundMusic();
          
            yield return new WaitForSeconds(0.5f);
        }
        changingRoutine = null;
    }

    public void UndoChangeBackgroundMusic()
    {
        ChangeBackgroundMusic(lastMusic);
    }

    public void PlayScenarioMusic()
    {
        ChangeBackgroundMusic(ScenarioManager.currentLocation.ToString());
    }

    public void FadeInBackgroundMusic()
    {
        SoundManager.instance.FadeAudioIn(audioSource, 0.5f, 0.5f, false, false);
    }

    public void FadeOutBackgroundMusic()
    {
        SoundManager.instance.FadeAudioOut(audioSource, 0.5f, false, false);
    }
}
