/*
 * Shows one quest button. Start reads from QuestManager whether the quest is unlocked and how many
 * stars it has, toggles the indicators and greys the art when locked. A click on an unlocked quest
 * stores it as current and sets the QuestSelected animator flag, which ApplicationController
 * follows to the next state.
 */
using UnityEngine;

public class QuestSelection : PelnozoMonoBehaviour {

	public GameObject availableIndicator;
	public GameObject unavailableIndicator;
	public GameObject art;
	public StarRatingDisplay starRatingDisplay;

	public string questName;

	private bool available = false;

	private Mesh artMesh;

	protected override void Start () {
		if (art != null) {
			// Cached once so that DimArt can recolour it.
			artMesh = art.GetComponent<MeshFilter> ().mesh;
		}

		SetAvailable(isAvailable());
		starRatingDisplay.ShowNumStars(QuestManager.GetNumQuestStars(questName));
	}

	protected void SetAvailable(bool available) {
		this.available = available;
		availableIndicator.SetActive(available);
		unavailableIndicator.SetActive(!available);
		DimArt(!available);
	}

	protected bool isAvailable() {
		return QuestManager.IsUnlocked(questName);
	}

	protected void OnButtonClicked() {
		// Clicks on a locked quest are ignored.
		if(!available) return;
		((MatchingGameController)GetGameController()).SetCurrentQuest(questName);
		((ApplicationController) FindObjectOfType(typeof(ApplicationController)))
			.SetParameter("QuestSelected", true);
	}

	protected void DimArt(bool dim) {
		if(artMesh == null) return;
		Color tint = Color.white;
		if(dim) tint = Color.grey;

		Vector3[] verts = artMesh.vertices;
		// One colour per vertex, as Mesh.colors requires.
		Color[] colors = new Color[verts.Length];
	
		for(int i = 0; i < verts.Length; i++) {
			colors[i] = tint;
		}
		
		artMesh.colors = colors;
	}
}
