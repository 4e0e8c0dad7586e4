/*
 * Reveals rating stars one at a time, a quarter second apart, placing each on a named child
 * socket.
 */
using UnityEngine;
using System.Collections;

public class StarRatingDisplay : MonoBehaviour {

	public GameObject starPrefab;

	public void ShowNumStars(int numStars) {
		StartCoroutine(InternalShowStars(numStars));
	}

	private IEnumerator InternalShowStars(int numStars) {
		// A count of zero or less shows nothing.
		for(int n = 1; n <= numStars; n++) {
			yield return new WaitForSeconds(0.25f);

			// For n = 3 the child looked up is socket_star03.
			GameObject socket = gameObject.transform.Find("socket_star0" + n).gameObject;
			
			GameObject star = (GameObject) GameObject.Instantiate (
				starPrefab,
				socket.transform.position,
				socket.transform.rotation
				);
			
			star.transform.parent = socket.transform;
			
			star.transform.localScale = new Vector3(2f, 2f, 1);
		}
	}
}
