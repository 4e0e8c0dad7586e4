/*
 * Title state. It plays looping music and shows the "title" or "titleLite" scene, depending on the
 * lite mode flag, fading in without waiting. Deactivation clears "TitleComplete" and reports
 * completion after a half-second fade to black.
 */
using UnityEngine;
using System.Collections;

public class TitleSceneScript : MatchingApplicationStateHandler
{
	public AudioClip backgroundMusic;

    protected override void OnActivate()
    {
        base.OnActivate();
        Audio.GetInstance().PlayBackgroundMusic(backgroundMusic, true);
		SceneManager.GetInstance().ActivateScene(ApplicationConfig.Instance.appModeLite ? "titleLite" : "title");
		FadeFromBlack(0.5f);
    }

	protected override void OnDeactivate()
	{
		base.OnDeactivate();
		SetParameter("TitleComplete", false);
		StartCoroutine(RenderSceneEnd());
	}
	
	private IEnumerator RenderSceneEnd()
	{
		yield return new WaitForSeconds(FadeToBlack(0.5f));
		SetDeactivationComplete();
	}
}
