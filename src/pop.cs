/*
 * Clicking this object spawns popPrefab at its position and rotation, then optionally destroys
 * itself.
 */
using UnityEngine;

public class pop : MonoBehaviour {

	public GameObject popPrefab;

	public bool shouldKill = true;

	public void OnMouseDown() {
    // With no prefab assigned, a click does nothing, not even destroy.
    if(popPrefab != null) {
      Instantiate(popPrefab, transform.position, transform.rotation);
			if(shouldKill) Destroy(gameObject);
		}
	}

}
