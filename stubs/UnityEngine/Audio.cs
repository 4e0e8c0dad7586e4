// Stand-in for Unity's engine: audio sources and clips that make no sound.
namespace UnityEngine
{
    /// <summary>Placeholder art: a name and a length in seconds (settable by the host and the loader).</summary>
    public class AudioClip : Object
    {
        public float length { get; set; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float pitch = 1f;
        [SerializeField] float m_Volume = 1f;

        public float volume { get { return m_Volume; } set { m_Volume = Mathf.Clamp01(value); } }

        /// <summary>The clip most recently started by Play or PlayOneShot (host-facing, for tests).</summary>
        public AudioClip lastPlayed { get; private set; }

        public void Play()
        {
            if (clip == null) return;
            lastPlayed = clip;
        }

        public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
        {
            if (clip == null) return;
            lastPlayed = clip;
        }

        public void Stop() { }
    }
}
