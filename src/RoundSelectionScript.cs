/*
 * Round-map state. It unlocks the quest's first round, then shows the map only when the quest has
 * more than one round; a single-round quest selects round 0 directly. On deactivation, a selection
 * of 0 or above is passed to the game controller, and SelectedRound returns to -1 before the fade
 * out.
 */
using UnityEngine;
using System.Collections;

public class RoundSelectionScript : MatchingApplicationStateHandler
{
	public GameObject signContent;
	
	protected override void Start()
	{
		base.Start();
	}
	
	protected override void OnActivate()
	{
		base.OnActivate();
		
		QuestManager.UnlockFirstRound(GetMatchingGameController().GetCurrentQuestName());
		
		if(GetMatchingGameController().GetTotalNumberOfRounds() > 1)
			StartCoroutine(RenderActivate());
		else
			SetParameter("SelectedRound", 0);
	}
	
	protected override void OnDeactivate()
	{
		base.OnDeactivate();
		
		int selectedRound = GetIntParameter("SelectedRound");
		
		// A value of -1 means no round was picked, so the controller's current round is left as it
		// is.
		if(selectedRound >= 0)
			GetMatchingGameController().SelectRound(GetIntParameter("SelectedRound"));
		
		SetParameter("SelectedRound", -1);
		SetParameter("AbortRoundSelection", false);
		StartCoroutine(RenderDeactivate());
		
	}
	
	private IEnumerator RenderActivate() 
	{
		SceneManager.GetInstance().ActivateScene(GetMatchingGameController().GetCurrentQuest().roundMapPrefabName);
		yield return new WaitForSeconds(FadeFromBlack(0.5f));
	}
	
	private IEnumerator RenderDeactivate() 
	{
		yield return new WaitForSeconds(FadeToBlack(0.5f));
		SetDeactivationComplete();
	}
}
