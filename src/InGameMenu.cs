/*
 * Plays the reveal animation when the menu starts. On Dispose it plays the conceal animation,
 * waits the duration Play returns, and then destroys the menu object.
 */
using UnityEngine;
using System.Collections;

public class InGameMenu : PelnozoMonoBehaviour {

	public CharacterAsset revealMenu;
	public CharacterAsset concealMenu;
	
	public GameObject grossMotionObject;
	
	// Use this for initialization
	protected override void Start () {
		Play(revealMenu, grossMotionObject);
	}
	
	public void Dispose() {
		StartCoroutine(ConcealAndDie());
	}	

	private IEnumerator ConcealAndDie() {
		yield return new WaitForSeconds(Play(concealMenu, grossMotionObject));
		GameObject.Destroy(gameObject);
	}
	
}
