/*
 * A curtain character: the Open bool drives the animator, and entering each state sends listeners
 * a method name such as OnStageCurtainOpen.
 */
using UnityEngine;

public class Stage : AnimatorBasedCharacter {
	
	// Use this for initialization
	protected override void Start () {
		base.Start();	
	}
	
	public void OpenCurtain() {
		SetBool("Open", true);
	}
	
	public void CloseCurtain() {
		SetBool("Open", false);
	}
	
	public bool IsCurtainOpen() {
		// False while the curtain is opening or closing; true only once it is fully open.
		return IsInState("CurtainOpen");
	}

	protected override string[] GetStateNames()
	{
		return new string[] {"Base Layer.CurtainOpen","Base Layer.CurtainClosed","Base Layer.CurtainOpening","Base Layer.CurtainClosing"};
	}
}
