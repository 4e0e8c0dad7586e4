using System;
using UnityEngine;

[Serializable]
public class CharacterAsset {
    public string name;
    public AnimationClip animation;
    public AudioClip audio;
    public bool vocal = true;

    /**
	 * Returns the combined duration of the animation and the audio
	 */
    public float GetDurationSeconds() {
        // Lengths are added, not overlapped. A 2 s clip with 1.5 s audio gives 3.5 s, and missing
        // parts count as 0.
        float duration = 0;
        if(animation != null) {
            duration = animation.length;
        }
        if(audio != null) {
            duration += audio.length;
        }
        return duration;
    }
}
