/*
 * Quest-selection state. Activation shows the "questSelection" scene and fades in. Deactivation
 * records the total round count when a quest was selected, clears the selection flags and reports
 * completion after a half-second fade to black.
 */
using UnityEngine;
using System.Collections;

public class MainSceneScript : MatchingApplicationStateHandler
{
	protected override void Start()
	{
		base.Start();
		QuestManager.UnlockFirstQuest();
	}
	
	protected override void OnActivate()
	{
		base.OnActivate();
		StartCoroutine(RenderActivate());
	}
	
	protected override void OnDeactivate()
	{
		if(GetBoolParameter("QuestSelected"))
		{
			// Read before QuestSelected is cleared, so the round total belongs to the quest that
			// was chosen.
			SetParameter("TotalNumberOfRounds", GetMatchingGameController().GetTotalNumberOfRounds());
			SetParameter("QuestSelected", false);
		}
        SetParameter("AbortQuestSelection", false);
		StartCoroutine(RenderDeactivate());
		base.OnDeactivate();
	}
	
	private IEnumerator RenderActivate() 
	{
		SceneManager.GetInstance().ActivateScene("questSelection");
		yield return new WaitForSeconds(FadeFromBlack(0.5f));
	}

	private IEnumerator RenderDeactivate() 
	{
		yield return new WaitForSeconds(FadeToBlack(0.5f));
		SetDeactivationComplete();
	}
}
