/*
 * Shows or hides a reef set by setting the Animator bool ShowSet. It counts as on stage only once
 * the idle_revealed state is reached.
 */
using UnityEngine;

public class WreckReef : AnimatorBasedCharacter {
	public GameObject clueLocation;

	// Use this for initialization
	protected override void Start () {
		base.Start ();
	}

	public void Enter(){
		Debug.Log ("WreckReef.Enter()");
		SetBool ("ShowSet", true);
	}
	
	public void Exit(){
		SetBool ("ShowSet", false);
	}
	
	public bool IsOnStage (){
		return IsInState ("idle_revealed");
	}
	
	public void SetClueText(string text){
	}
	
	protected override string[] GetStateNames (){
		return new string[] {"Base Layer.idle_hidden", "Base Layer.hide", "Base Layer.reveal", "Base Layer.idle_revealed"};
	}
}
