/*
 * Raises or lowers a sign by setting the Animator bool SignDown, reports whether it has reached
 * the Down state, and keeps at most one content object parented under signContentHost.
 */
using UnityEngine;

public class Sign : AnimatorBasedCharacter {

	public GameObject signContentHost;
	private GameObject currentContent;

	// Use this for initialization
	protected override void Start () {
		base.Start ();
	
	}

	public void Raise(){
		SetBool ("SignDown", false);
	}
	
	public void Lower(){
		SetBool ("SignDown", true);
	}

	public bool IsDown(){
		return IsInState ("Down");
	}

	public void SetContent(GameObject prefab){
		// Any earlier content is destroyed first, so a second call replaces the content rather
		// than stacking it.
		if (currentContent != null) {
			Destroy(currentContent);
			currentContent = null;
		}

		currentContent = Instantiate(prefab, Vector3.zero, Quaternion.identity) as GameObject;
		currentContent.transform.parent = signContentHost.transform;
		// Content sits at the host's origin, pushed 0.15 along the host's local z axis.
		currentContent.transform.localPosition = new Vector3 (0.0f, 0.0f, 0.15f);
	}

	protected override string[] GetStateNames (){
		return new string[] {"Base Layer.Up", "Base Layer.Raising", "Base Layer.Lowering", "Base Layer.Down"};
	}
}
