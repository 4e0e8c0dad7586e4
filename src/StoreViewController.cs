using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The store view controller says what the first panel you're going to get is, and then it maintains a stack (FILO)
/// structure of the last screens presented to the user. The more you interact with the store, you go
/// further in, until you exit and go back to where you started. Does not play sounds, treat clicks, or interact with the
/// store otherwise in any other way.
/// </summary>
public class StoreViewController : MonoBehaviour
{
	public GameObject storeMainPrefab;
	public GameObject storeSquirtPrefab;
	public GameObject storeDungeePrefab;
	public GameObject storeObjectsPrefab;
	public GameObject storeCoinsPrefab;

	/// <summary>
	/// The top of the stack is the only active scene; the ones beneath are hidden, not destroyed.
	/// </summary>
	private Stack<StoreScene> scenes = new Stack<StoreScene>();
	
	// Use this for initialization
	void Start () 
	{
		ShowNewScene(storeMainPrefab);
	}

	/// <summary>
	/// Popping the last scene asks the parent to close the store and leaves that scene for the
	/// parent to remove.
	/// </summary>
	private void OnBackButtonClicked()
	{
		StoreScene lastScene = scenes.Pop();
		if (scenes.Count == 0)
		{
			gameObject.SendMessageUpwards("CloseStore");
		}
		else
		{
			Destroy(lastScene.gameObject);
			
			// The scene below is shown again and its coin count refreshed, since purchases may
			// have happened above it.
			lastScene = scenes.Peek();
			lastScene.gameObject.SetActive(true);
			lastScene.SetTotalCoins(Store.Instance.GetSillyCoins());
		}
	}

	/// <summary>
	/// Anything other than squirt or dungee, including objectPacks, opens the objects scene.
	/// </summary>
	private void OnCategorySelected(string category)
	{
		GameObject scenePrefab = null;

		if ("squirt".Equals(category))
		{
			scenePrefab = storeSquirtPrefab;
		}
		else if ("dungee".Equals(category))
		{
			scenePrefab = storeDungeePrefab;
		}
		else 
		{
			scenePrefab = storeObjectsPrefab;
		}

		ShowNewScene(scenePrefab);
	}

	private void ShowNewScene(GameObject scenePrefab)
	{
		// Hides the current scene so only the new one is active.
		if (scenes.Count > 0)
		{
			scenes.Peek().gameObject.SetActive(false);
		}
		GameObject viewObject = (GameObject)Instantiate(scenePrefab);
		viewObject.transform.parent = transform;
		viewObject.transform.localPosition = Vector3.zero;
		StoreScene storeScene = viewObject.GetComponent<StoreScene>();
		// Coins are set before the scene's Start runs, which is why StoreScene stores the value
		// when there is no background yet.
		storeScene.SetTotalCoins(Store.Instance.GetSillyCoins());
		scenes.Push(storeScene);
	}

	/// <summary>
	/// Pushed like any other scene, so back returns to the screen that ran short of coins.
	/// </summary>
	private void OnNeedMoreCoins()
	{
		ShowNewScene(storeCoinsPrefab);
	}
}
