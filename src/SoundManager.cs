/*
 * Offers a static sound API over the singleton instance. Each playback gets a child GameObject
 * named after its sound id under a shared Sounds transform, and the fade and stop calls find it
 * again by that name. Sound settings come from the soundDatas list by matching name. Stage and
 * menu events received in OnEventRaised drive the background music and pause or resume looping
 * sounds.
 */
using System.Collections;
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

public class SoundManager : Singleton<SoundManager>
{
	public List<SoundData> soundDatas;

	public BackgroundMusic backgroundMusic;

	Transform _soundsParent;
    /// <summary>
    /// Reuses an existing child named Sounds, and otherwise creates one under this object, so every
    /// sound lookup searches the same parent.
    /// </summary>
    public Transform soundsParent
	{
		get
		{
			if (_soundsParent == null)
			{
				_soundsParent = transform.Find("Sounds");
			}

			if (_soundsParent == null)
			{
				_soundsParent = new GameObject("Sounds").transform;
				_soundsParent.SetParent(transform);
			}

			return _soundsParent;
		}
	}

	public static SoundData GetAudioData(string id)
	{
		// Returns the first entry whose name equals id; a missing id is logged and returns null.
		var soundData = instance.soundDatas.Find(s => s.name == id);
		if (soundData == null){
            Debug.Log("SoundData not found=" + id);
        }
		return soundData;
	}

	public static void PlayAnimalSound(Character animal = null,string nearestFrom = "", string[] toNearestNicknames = null)
	{
		// When nicknames are given, any animal argument is replaced by the nearest matching
		// character.
		if(toNearestNicknames != null)
		{
			var from = nearestFrom;
			animal = CharacterManager.GetNearestCharacter(default(Vector3),from, null, false, String.Empty, null, "", toNearestNicknames);
		}

		if(animal == null) return;

		// These checks are independent, so a nickname containing both words plays both sounds.
		if(animal.nickname.Contains("Horse"))
        {
            PlayAudio("Horse");
        }

        if (animal.nickname.Contains("Sheep"))
        {
            PlayAudio("Sheep");
        }
    }

	public static void PlayBackground(string id)
	{
        instance.backgroundMusic.ChangeBackgroundMusic(id);
    }

    /// <summary>
    /// Each PlayingAudio waits until its source stops, so the sound plays count times in sequence;
    /// a count of 0 or less plays nothing.
    /// </summary>
    public static IEnumerator PlayingMultipleAudio(string id, int count)
    {
        for(int i = 0; i < count; i++)
        {
            yield return PlayingAudio(id);
        }
    }

    public static void PlayAudios(string[] ids)
    {
        for(var i = 0; i < ids.Length; i++)
        {
            PlayAudio(ids[i]);
        }
    }

	/// <summary>
	/// The default volume here is 0.5 and always overrides the SoundData volume, whereas calling
	/// PlayingAudio directly with its default of -1 keeps the Setup volume.
	/// </summary>
	public static void PlayAudio(string id, Action<AudioSource> oncomplete = null, float volume = 0.5f, float pitch = -1)
	{
        instance.StartCoroutine(PlayingAudio(id, oncomplete, volume, pitch));
	}

	/// <summary>
	/// Yields until the source stops or is destroyed. It then calls oncomplete and removes one-shot
	/// sources shortly afterwards; looping sources are kept.
	/// </summary>
	public static IEnumerator PlayingAudio(string id, Action<AudioSource> oncomplete = null, float volume = -1, float pitch = -1)
	{
        var audioData = GetAudioData(id);
        if(audioData == null)
        {
            Debug.Log("Audio doenst exist id=" + id);
            yield break;
        }

        AudioSource newAudioSource = null;
        
        var oldAudioSource = instance.soundsParent.GetComponentInChildByName<AudioSource>(id);
        // A live source is reused only when the data asks for replacement; otherwise a new
        // same-named child is created, and several sources with one id can coexist.
        if (oldAudioSource != null && audioData.replace)
        {
            newAudioSource = oldAudioSource;
        }
         
        if (newAudioSource == null)
        {
            newAudioSource = new GameObject(id).AddComponent<AudioSource>();
            newAudioSource.transform.SetParent(instance.soundsParent);
        }

        audioData.Setup(newAudioSource);

		// A volume of 0 is applied because the test is >= 0, but a pitch of 0 is ignored because
		// that test is > 0; negative values keep the Setup settings.
		if(volume >= 0)
		{
            newAudioSource.volume = volume;
		}

        if (pitch > 0)
        {
            newAudioSource.pitch = pitch;
        }

        // The short delay comes before polling isPlaying, so a source that has not started yet is
        // not taken as finished.
        yield return new WaitForSeconds(0.1f);

		// The null check covers sources destroyed by StopAudio, StopAllAudios or a fade-out, which
		// end the wait early.
		yield return new WaitUntil(() => newAudioSource == null || !newAudioSource.isPlaying);

        if (oncomplete != null)
		{
			// The callback may receive a destroyed source if it was stopped externally.
			oncomplete(newAudioSource);
		}

        if (!audioData.loop && newAudioSource != null)
        {
            Destroy(newAudioSource.gameObject, 0.1f);
        }
	}

    public static void StopAllAudios()
    {
        // Without includeInactive, sources on inactive GameObjects are not found and survive.
        var audioSources = instance.soundsParent.GetComponentsInChildren<AudioSource>();
        foreach(var audioSource in audioSources)
        {
            Destroy(audioSource.gameObject);
        }
    }

    public static void FadeOutAudio(string id, float duration = 1f)
    {
        instance.StartCoroutine(FadingOutAudio(id, duration));
    }

    public static IEnumerator FadingOutAudio(string id, float duration = 1f)
    {
        var audioSource = instance.soundsParent.GetComponentInChildByName<AudioSource>(id);
        
        if (audioSource != null){
            // The fade time is scaled by the fast-mode modifier before fading, and the object is
            // destroyed only after the fade completes.
            yield return audioSource.FadingAudioOut(duration * PlaybackManager.GetFastModeModifier);
            Destroy(audioSource.gameObject);
        }
        else
        {
            Debug.Log("FadingOutAudio Failed id not found=" +id);
        }
        
    }

    public static void FadeInAudio(string id, float duration = 1f, float end = 1f)
    {
        // Arguments are reordered here because FadingInAudio takes end before duration.
        instance.StartCoroutine(FadingInAudio(id, end, duration));
    }

    public static IEnumerator FadingInAudio(string id, float end = 1f, float duration = 1f)
    {
        // Duration is scaled by the fast-mode modifier; the source is kept after fading in.
        duration *= PlaybackManager.GetFastModeModifier;
        var audioSource = instance.soundsParent.GetComponentInChildByName<AudioSource>(id);
        if (audioSource != null){
            yield return audioSource.FadingAudioIn(duration, end);
        }
        else
        {
            Debug.Log("FadingInAudio Failed id not found=" + id);
        }
        
    }

    public static void StopAudio(string id)
    {
        var audioSource = instance.soundsParent.GetComponentInChildByName<AudioSource>(id);
        if (audioSource != null)
        {
            Destroy(audioSource.gameObject);
        }
        else
        {
            Debug.Log("StopAudio Failed id not found=" +id);
        }
    }

	/// <summary>
	/// Calls the base handler first and then compares the event name against each case in turn.
	/// </summary>
	public override void OnEventRaised(CustomHash hash){
		base.OnEventRaised(hash); 
        if (hash.Get<string>("event") == "OnPreStage")
        {
            backgroundMusic.PlayScenarioMusic();
        }

        if (hash.Get<string>("event") == "OnFinishedStage")
        {
            StopAllAudios();
            backgroundMusic.StopBackgroundMusic();
        }
        if(hash.Get<string>("event") == "OnShowMenu")
        {
            backgroundMusic.FadeOutMusic();
            // Looping sources are disabled while the menu shows, including those on inactive
            // objects, and one-shot sounds keep playing.
            soundsParent.GetComponentsInChildren<AudioSource>(true).ToList().ForEach((s) => {
                if (s.loop)
                    s.enabled = false;
            });
        }
        if(hash.Get<string>("event") == "OnHideMenu")
        {
            backgroundMusic.FadeInMusic();
            soundsParent.GetComponentsInChildren<AudioSource>(true).ToList().ForEach((s) => {
                if (s.loop)
                    s.enabled = true;
            });
        }
	}
}
