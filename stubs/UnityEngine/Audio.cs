// Stand-in for Unity's audio: AudioSource tracks its clip, volume and whether it is playing (a
// clip ends after its length unless it loops; a source with a clip plays when enabled if
// playOnAwake); nothing is heard.
namespace UnityEngine
{
    public partial class AudioSource : Behaviour
    {
        float startedAt = -1f;
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;
        public float time { get { return startedAt < 0f ? 0f : Time.time - startedAt; } set { startedAt = Time.time - value; } }

        public bool isPlaying
        {
            get
            {
                if (startedAt < 0f || !isActiveAndEnabled) return false;
                if (loop || clip == null) return true;
                return Time.time - startedAt < clip.length / Mathf.Max(0.01f, Mathf.Abs(pitch));
            }
        }

        public void Play() { startedAt = Time.time; }

        /// <summary>A one-shot source at that point, removed after the clip's length.</summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1f)
        {
            var go = new GameObject("One shot audio");
            go.transform.position = position;
            var source = go.AddComponent<AudioSource>();
            source.clip = clip;
            source.volume = volume;
            source.Play();
            Object.Destroy(go, clip == null ? 0f : clip.length);
        }
        public void Play(ulong delay) => Play();
        public void Stop() { startedAt = -1f; }

        internal override void OnEngineEnable() { if (playOnAwake && clip != null) Play(); }
        internal override void OnEngineDisable() { startedAt = -1f; }
    }

    public partial class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
        public static bool pause { get; set; }
    }
}
