/*
 * Shows one round button of the current quest. It hides itself when the quest has no such round;
 * otherwise it shows the unlocked state and stars from QuestManager. On click it sets animator
 * parameters on ApplicationController, either to select the round or to go back to quest
 * selection.
 */
using UnityEngine;
using GA;

public class RoundSelection : PelnozoMonoBehaviour {

	public GameObject availableIndicator;
	public GameObject unavailableIndicator;
	public GameObject art;
	public StarRatingDisplay starRatingDisplay;
	public int roundNumber;

	private bool available = false;

	protected override void Start () {
		// Round numbers count from 0: a quest with 3 rounds shows rounds 0 to 2 and hides round 3.
		if(roundNumber < ((MatchingGameController)GetGameController()).GetCurrentQuest().rounds.Length) {
			gameObject.SetActive(true);
			SetAvailable(isAvailable());
		} else {
			gameObject.SetActive(false);
		}
		
		starRatingDisplay.ShowNumStars(QuestManager.GetNumRoundStars(((MatchingGameController)GetGameController()).GetCurrentQuestName(), roundNumber));
	}

	protected void SetAvailable(bool available) {
		this.available = available;
		availableIndicator.SetActive(available);
		// The unavailable indicator is optional, and the art is dimmed only when the indicator
		// exists.
		if(unavailableIndicator != null) {
			unavailableIndicator.SetActive(!available);
			DimArt(!available);
		}
	}

	protected bool isAvailable() {
		return QuestManager.IsUnlocked(
				((MatchingGameController)GetGameController()).GetCurrentQuestName(),
				roundNumber
			);
	}

   	public void OnMouseDown() {
		OnRoundSelected();
    }

	protected void OnRoundSelected() {
		// Sets the integer parameter to this round's number so the state machine can move on.
		if(!available) return;
		((ApplicationController) FindObjectOfType(typeof(ApplicationController)))
			.SetParameter("SelectedRound", roundNumber);
	}

	protected void OnBackButton() {
		if(!available) return;
		((ApplicationController) FindObjectOfType(typeof(ApplicationController)))
			.SetParameter("SelectQuest", true);
	}

	/// <summary>
	/// Tints the art's mesh grey when locked, white when open, as QuestSelection does.
	/// </summary>
	protected void DimArt(bool dim) {
		if(art == null) return;
		Mesh artMesh = art.GetComponent<MeshFilter>().mesh;
		Color[] colors = new Color[artMesh.vertices.Length];
		for(int i = 0; i < colors.Length; i++) {
			colors[i] = dim ? Color.grey : Color.white;
		}
		artMesh.colors = colors;
	}
}
