/*
 * Describes how one sound plays. Setup copies its clip, loop, volume and pitch onto the given
 * AudioSource, overwriting that source's earlier settings, and starts playback at once.
 */
using UnityEngine;

[CreateAssetMenu]
public class SoundData : ScriptableObject
{
    /// <summary>
    /// Sound names, used through ToString().
    /// </summary>
    public enum Key
    {
        Confirm,
        DarkTheme,
        Flies
    }

    public AudioClip clip;
    public bool loop;
    public bool replace = true;
    [Range(0, 1)]
    public float volume = 0.5f;
    [Range(0, 2)]
    public float pitch = 1f;
    
    public void Setup(AudioSource newAudioSource)
    {
        newAudioSource.clip = clip;
        newAudioSource.loop = loop;
        newAudioSource.volume = volume;
        newAudioSource.pitch = pitch;
        newAudioSource.Play();
    }
}
