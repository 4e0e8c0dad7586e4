/*
 * Plays vocals, effects and background music through separate AudioSources and saves each volume
 * to PlayerPrefs. Background music alternates between two sources: a new clip starts silent on the
 * idle one, the flag swaps, and BlendAudio cross-fades over half a second before stopping and
 * clearing the old source. The play methods return clip lengths so callers can wait out the sound.
 */
using UnityEngine;
using System.Collections;

public class Audio : MonoBehaviour {
	
	public AudioSource vocals;
	public AudioSource backgroundMusicA;
	public AudioSource backgroundMusicB;
	public AudioSource effects;
	
	private static Audio instance = null;
	
	/// <summary>
	/// True when backgroundMusicA is the source carrying the music; every background operation
	/// picks its source from this flag.
	/// </summary>
	private bool backgroundAIsActive = true;
	private float backgroundVolume;	// the music level, which a source still fading in has not reached

    public void Awake() {
		// The defaults apply when no value has been saved yet.
		SetBackgroundVolume(PlayerPrefs.GetFloat("audio.background.volume", 0.48f));
		SetEffectsVolume(PlayerPrefs.GetFloat("audio.effects.volume", 1f));
		SetVocalsVolume(PlayerPrefs.GetFloat("audio.vocals.volume", 1f));
	}
	
	public static Audio GetInstance() {
		if (instance == null) {
			// The scene lookup repeats only until an instance is found; after that the cached one
			// is returned.
			instance = (Audio)FindObjectOfType(typeof(Audio));	
		}		
			
		return instance;
	}

	public void SetBackgroundSpeed(float speed) {
		// Only the active source is re-pitched, over 0.5 s; the next crossfade starts its incoming
		// source back at pitch 1.
		StartCoroutine(ChangePitch(backgroundAIsActive ? backgroundMusicA : backgroundMusicB, .5f, speed));
	}
	
	public void PlayBackgroundMusic(AudioClip clip, bool loop = true) {
		
		AudioSource activeSource = backgroundAIsActive ? backgroundMusicA : backgroundMusicB;
		
		// Clips are compared by name, so requesting the track that is already playing does
		// nothing.
		if(activeSource.clip == null || activeSource.clip.name != clip.name) {
			AudioSource newSource = !backgroundAIsActive ? backgroundMusicA : backgroundMusicB;
			newSource.pitch = 1;
			newSource.volume = 0;
			newSource.loop = loop;
			newSource.clip = clip;
			newSource.Play();
			// The flag flips before the blend starts, so the volume setter already sets the
			// incoming source.
			backgroundAIsActive = !backgroundAIsActive;
			StartCoroutine(BlendAudio(activeSource, newSource, .5f));
		}
	}
		
	public float SetBackgroundVolume(float volume) {
		
		if (backgroundAIsActive) {
			backgroundMusicA.volume = volume;
		} else {
			backgroundMusicB.volume = volume;
		}
		// The stored value is clamped to 0..1, and it is what GetBackgroundVolume reports and what
		// gets saved.
		backgroundVolume = Mathf.Clamp01(volume);
		PlayerPrefs.SetFloat("audio.background.volume", GetBackgroundVolume());
		return volume;
	}
	
	public float GetEffectsVolume() {
		return effects.volume;
	}
	
	public float SetEffectsVolume(float volume) {
		effects.volume = volume;

		PlayerPrefs.SetFloat("audio.effects.volume", GetEffectsVolume());
		return volume;
	}
	
	public float GetVocalsVolume() {
		return vocals.volume;
	}
	
	public float SetVocalsVolume(float volume) {
		vocals.volume = volume;

		PlayerPrefs.SetFloat("audio.vocals.volume", GetVocalsVolume());
		return volume;
	}
	
	public float GetBackgroundVolume() {
		return backgroundVolume;
	}
	
	public float PlayEffect(AudioClip clip) {
		effects.PlayOneShot(clip);
		return clip.length;
	}
	
	public float PlayVocal(AudioClip clip) {
		vocals.PlayOneShot(clip);
		return clip.length;
	}

	public float PlayChainedVocals(AudioClip[] clips) {
		return PlayChainedVocals(clips,null,null);
	}
	
	/// <summary>
	/// Returns the summed clip length, for example 1.2 s plus 0.8 s gives 2.0 s, so callers can
	/// wait for the chain to finish; the chain plays on the vocals source.
	/// </summary>
	public float PlayChainedVocals(AudioClip[] clips, GameObject target, string message) {
		float length = 0;
		
		foreach(AudioClip clip in clips) {
			length += clip.length;
		}
		
		StartCoroutine(InternalPlayChain(clips, vocals, target, message));
		return length;
	}
	
	private IEnumerator InternalPlayChain(AudioClip[] clips, AudioSource audioSource, GameObject target, string message) {
		
		for(int i = 0; i < clips.Length; i++) {
			audioSource.PlayOneShot(clips[i]);
			// Each clip starts only after the previous clip's length has elapsed, so the clips
			// play back to back.
			yield return new WaitForSeconds(clips[i].length);
		}
		
		// The completion message goes out only when both a target and a message are given.
		if(target != null && message != null) {
			target.SendMessage(message);
		}
		
	}
	
	private IEnumerator BlendAudio(AudioSource activeSource, AudioSource newSource, float duration) {
		
		// The outgoing source's volume becomes the level the incoming one fades up to; at 0.48, a
		// quarter second into a 0.5 s blend, both sources sit at 0.24.
		float desiredVolume = activeSource.volume;
		float startTime = Time.time;
		while (true)
		{
			float percentComplete = Mathf.Clamp((Time.time - startTime) / duration, 0, 1);
			activeSource.volume = Mathf.Lerp(desiredVolume, 0, percentComplete);
			newSource.volume = Mathf.Lerp(0, desiredVolume, percentComplete);
			if (percentComplete >= 1) 
			{
				// Clearing the clip makes a later name check on this source find no clip.
				activeSource.Stop();
				activeSource.clip = null;
				break;
			}
			yield return new WaitForFixedUpdate();
		}
	}
	
	private IEnumerator ChangePitch(AudioSource activeSource, float duration, float newPitch) {
		float startPitch = activeSource.pitch;
		float startTime = Time.time;
		while (true)
		{
			// Progress is based on elapsed time, so the change takes the same duration whatever
			// the step rate; the clamp holds the lerp at its end value.
			float percentComplete = Mathf.Clamp((Time.time - startTime) / duration, 0, 1);
			activeSource.pitch = Mathf.Lerp(startPitch, newPitch, percentComplete);
			if (percentComplete >= 1) 
			{
				break;
			}
			yield return new WaitForFixedUpdate();
		}
	}
}
