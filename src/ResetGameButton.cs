/*
 * A click wipes saved progress and refreshes purchases, then unlocks the first quest again.
 */
using UnityEngine;

public class ResetGameButton : MonoBehaviour {
	public void OnMouseDown() {
		CryptoPlayerPrefs.DeleteAll();
		Store.Instance.RefreshPurchases();
		QuestManager.UnlockFirstQuest();
	}
}
