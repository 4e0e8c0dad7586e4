/*
 * On activation it loads the lite or full treasure room scene, fades in, logs a launch event and
 * starts its music. On deactivation it clears the enter and exit flags, fades to black and then
 * reports that deactivation is complete.
 */
using UnityEngine;
using System.Collections;

public class TreasureRoomScript : MatchingApplicationStateHandler {

	public AudioClip backgroundMusic;

	// Use this for initialization
	protected override void Start () {
		base.Start();

	}

	protected override void OnActivate() {
		base.OnActivate();
		StartCoroutine(RenderScene());
	}

	protected override void OnDeactivate() {
		SetParameter("EnterTreasureRoom", false);
		SetParameter("ExitTreasureRoom", false);
		base.OnDeactivate();
		StartCoroutine(RenderDeactivate());
	}

	private IEnumerator RenderScene() {

		SceneManager.GetInstance().ActivateScene(ApplicationConfig.Instance.appModeLite ? "treasureRoomLite" : "treasureRoom");

		yield return new WaitForSeconds(FadeFromBlack(0.5f));

		GA.API.Design.NewEvent("Treasure Room Launch", 1.0f);
		Audio.GetInstance().PlayBackgroundMusic(backgroundMusic, true);
	}

	private IEnumerator RenderDeactivate() {
		yield return new WaitForSeconds(FadeToBlack(0.5f));
		// The handler stays active until this call, so ApplicationController holds off activating
		// the next state until then.
		SetDeactivationComplete();
	}
}
