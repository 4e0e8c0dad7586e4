/*
 * Plays a coin's spawn, spin and collect clips through the inherited Play. Any trigger overlap
 * plays the collect clip and then destroys the coin once the seconds Play returned have passed.
 */
using System.Collections;
using UnityEngine;

public class CoinScript : PelnozoMonoBehaviour {
    public CharacterAsset spinAsset;
    public CharacterAsset kachingAsset;
    public CharacterAsset spawnAsset;
    public GameObject grossMotionObject;

    public float Spawn() {
        return Play(spawnAsset, grossMotionObject);
    }

    public void KaChingThenDie() {
        StartCoroutine(WaitThenCommitSuidicide(Play(kachingAsset, grossMotionObject)));
    }

    public void Spin() {
        Play(spinAsset);
    }

    private IEnumerator WaitThenCommitSuidicide(float seconds) {
        yield return new WaitForSeconds(seconds);
        Destroy(gameObject);
    }

    private void OnTriggerEnter(Collider other) {
        KaChingThenDie();
    }
}
