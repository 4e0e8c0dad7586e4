/*
 * A click unlocks every quest and round through QuestManager.
 */
using UnityEngine;

public class UnlockAllLevelsButton : MonoBehaviour {
	
	public void OnMouseDown() {
		QuestManager.UnlockAllQuestsAndRounds();
	}
}
