/*
 * Keeps one active scene object under this transform. ActivateScene destroys the previous scene,
 * then takes a prefab registered under the name or else loads one from a fixed Resources folder.
 * It instantiates the prefab at the origin and unloads unused assets both before and after.
 */
using UnityEngine;
using System.Collections.Generic;

public class SceneManager : MonoBehaviour {
	
	private Dictionary<string, GameObject> allScenes = new Dictionary<string, GameObject>();
	private GameObject activeScene;
	private static SceneManager instance;
	
	// Use this for initialization
	void Awake () {
		
		if(instance != null) {
			// Only this component is removed, not its GameObject.
			Destroy(this);
		} else {
			instance = this;
		}
	}
	
	public static SceneManager GetInstance() {
		return instance;
	}
	
	public void RegisterScene(string name, GameObject scenePrefab) {
		// Add throws if the name is already registered.
		allScenes.Add(name, scenePrefab);
	}
	
	public GameObject ActivateScene(string name) {		
		
		if(activeScene != null) {
			// Destroyed immediately so that the following UnloadUnusedAssets can release the
			// assets it used.
			DestroyImmediate(activeScene);
		}
		
		Resources.UnloadUnusedAssets();
		
		GameObject scenePrefab;
		
		if(!allScenes.TryGetValue(name, out scenePrefab)) {
			string assetName = "Worlds/PirateAdventure/Prefabs/" + name;
			
			scenePrefab = (GameObject) Resources.Load(assetName, typeof(GameObject));
		}
		
		GameObject scene = (GameObject) GameObject.Instantiate(scenePrefab);
		scene.transform.parent = transform;
		scene.transform.position = Vector3.zero;
		
		activeScene = scene;
	
		Resources.UnloadUnusedAssets();
		
		return activeScene;
	}
}
