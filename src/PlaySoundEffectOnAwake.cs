/*
 * Plays the assigned clip through the shared Audio instance on Start.
 */
using UnityEngine;

public class PlaySoundEffectOnAwake : MonoBehaviour {

    public AudioClip sound;

	void Start () {
        Audio.GetInstance().PlayEffect(sound);
	}
}
