// Stand-in for Unity's engine: legacy Animation component tracking which clips play and for how long.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Placeholder art: a name and a length in seconds.</summary>
    public class AnimationClip : Object
    {
        public float length { get; set; }
    }

    public class Animation : Behaviour
    {
        [SerializeField] List<string> m_Names = new List<string>();
        [SerializeField] List<AnimationClip> m_Clips = new List<AnimationClip>();
        [System.NonSerialized] Dictionary<string, float> started;         // playing clip name -> Time.time it started

        Dictionary<string, float> Started() { return started ?? (started = new Dictionary<string, float>()); }

        public void AddClip(AnimationClip clip, string newName)
        {
            int i = m_Names.IndexOf(newName);
            if (i >= 0) m_Clips[i] = clip;
            else { m_Names.Add(newName); m_Clips.Add(clip); }
        }

        public AnimationClip GetClip(string name)
        {
            int i = m_Names.IndexOf(name);
            return i >= 0 ? m_Clips[i] : null;
        }

        /// <summary>Stops every other clip and plays this one from the start.</summary>
        public bool Play(string animation)
        {
            if (!Has(animation)) return false;
            Started().Clear();
            started[animation] = Time.time;
            return true;
        }

        /// <summary>The fade is instant here; the other clips keep playing.</summary>
        public void Blend(string animation, float targetWeight = 1f, float fadeLength = 0.3f)
        {
            if (!Has(animation)) return;
            if (targetWeight <= 0f) Started().Remove(animation);
            else if (!IsPlaying(animation)) Started()[animation] = Time.time;
        }

        public void Stop() { Started().Clear(); }

        public bool IsPlaying(string name)
        {
            float t;
            var clip = GetClip(name);
            return clip != null && Started().TryGetValue(name, out t) && Time.time - t < clip.length;
        }

        bool Has(string animation)
        {
            if (GetClip(animation) != null) return true;
            Debug.LogError("The animation state " + animation + " could not be played because it couldn't be found!");
            return false;
        }
    }
}
