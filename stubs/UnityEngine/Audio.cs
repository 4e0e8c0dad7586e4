// Stand-in for Unity's engine: audio sources and clips that keep time but make no sound.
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

        [System.NonSerialized] float clipStart, oneShotEnd = -1f;
        [System.NonSerialized] bool playing;

        public float volume { get { return m_Volume; } set { m_Volume = Mathf.Clamp01(value); } }

        /// <summary>The clip most recently started by Play or PlayOneShot (host-facing, for tests).</summary>
        public AudioClip lastPlayed { get; private set; }

        public void Play()
        {
            if (clip == null) return;
            lastPlayed = clip;
            clipStart = Time.time;
            playing = true;
        }

        public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
        {
            if (clip == null) return;
            lastPlayed = clip;
            oneShotEnd = Mathf.Max(oneShotEnd, Time.time + Duration(clip));
        }

        public void Stop() { playing = false; oneShotEnd = -1f; }

        /// <summary>True until the clip's length has passed at the current pitch (always while looping).</summary>
        public bool isPlaying
        {
            get
            {
                bool main = playing && clip != null && (loop || Time.time < clipStart + Duration(clip));
                return main || Time.time < oneShotEnd;
            }
        }

        float Duration(AudioClip c) { return pitch == 0f ? float.PositiveInfinity : c.length / Mathf.Abs(pitch); }
    }
}
