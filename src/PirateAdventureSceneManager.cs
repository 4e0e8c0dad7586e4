/*
 * A SceneManager subclass whose only member is an empty public Start method.
 */
using UnityEngine;

public class PirateAdventureSceneManager : SceneManager {



	public void Start(){
		
	}
}
