/*
 * Holds one item, made from a prefab and placed at the socket's local origin.
 */
using UnityEngine;

public class Socket : MonoBehaviour {

	public int index;
	public GameObject socketItemPrefab;
	private GameObject socketItem;
	
	public void Reload() {
		
		// The item is created only once; later reloads reuse it.
		if(socketItemPrefab != null && socketItem == null) {
			socketItem = (GameObject) GameObject.Instantiate(socketItemPrefab);
			socketItem.transform.parent = transform;
			socketItem.transform.localPosition = Vector3.zero;
		}
		
		if(socketItem != null) {
			// Spawn is sent on every reload, and the item need not handle it.
			socketItem.SendMessage("Spawn", SendMessageOptions.DontRequireReceiver);
		}
	}
}
