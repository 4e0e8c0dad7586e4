/*
 * Shows the coins just earned and the running total as text meshes.
 */
using UnityEngine;

public class ChallengeReward : MonoBehaviour {

	public TextMesh totalCoinsText;
	public TextMesh newCoinsText;
	
	public void UpdateValues(int newCoins, int totalCoins) {
		UpdateNewCoins(newCoins);
		UpdateTotalCoins(totalCoins);
	}
	
	public void UpdateNewCoins(int val) {
		newCoinsText.text = "" + val;
	}
	
	public void UpdateTotalCoins(int val) {
		totalCoinsText.text = "" + val;
	}
	
	public void TestUpdateNewCoins(string arg) {
		// Convert.ToInt32 throws FormatException on non-numeric text and returns 0 for null.
		UpdateNewCoins(System.Convert.ToInt32(arg));
	}
	
	public void TestUpdateTotalCoins(string arg) {
		UpdateTotalCoins(System.Convert.ToInt32(arg));
	}
}
