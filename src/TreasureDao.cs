/*
 * Saves treasure objects to PlayerPrefs under indexed keys and rebuilds them as GameObjects. Each
 * slot uses keys such as "Treasure[i].name" and "Treasure[i].new", plus per-axis floats for
 * position, localScale and localEulerAngles. Reads walk the slots from index 0 and stop at the
 * first empty name, so any slot after a gap is never read. Instance creates one shared object on
 * first access.
 */
using UnityEngine;
using System.Collections.Generic;

public class TreasureDao
{
	private static TreasureDao instance;

	private TreasureDao(){}

	public static TreasureDao Instance{
		get{
			if(instance == null){
				instance = new TreasureDao();
			}
			return instance;
		}
	}

	/// <summary>
	/// Writes three float keys; for example, root "Treasure[0].position" gives
	/// "Treasure[0].position.x", ".y" and ".z".
	/// </summary>
	private void StoreVector3(string rootKey, Vector3 values){
		SetFloatPref(rootKey + ".x", values.x);
		SetFloatPref(rootKey + ".y", values.y);
		SetFloatPref(rootKey + ".z", values.z);
	}

	/// <summary>
	/// Each axis falls back to its own default when its key is missing.
	/// </summary>
	private Vector3 LoadVector3(string rootKey, Vector3 defaults){
		float x = GetFloatPref(rootKey + ".x", defaults.x);
		float y = GetFloatPref(rootKey + ".y", defaults.y);
		float z = GetFloatPref(rootKey + ".z", defaults.z);
		
		return new Vector3(x,y,z);
	}

	public List<GameObject> LoadAllTreasure(){
		List<GameObject> TreasureList = new List<GameObject> ();

		int i = 0;
		while (true)
		{
			string root = "Treasure[" + i + "].";
			
			string name = GetStringPref(root + "name");
			
			if(string.IsNullOrEmpty(name))
			{
				break;
			}
			// A name with no matching candidate is skipped, but the index still advances, so later
			// slots still load.
			Candidate candidate = CandidateManager.Instance.FindByName(name);
			
			if(candidate != null)
			{
				GameObject newTreasure = CreateTreasure(candidate);
				
				// Position defaults to the origin, while scale and rotation default to the values
				// the new object already has.
				newTreasure.transform.position = LoadVector3(root + "position", Vector3.zero);
				newTreasure.transform.localScale = LoadVector3(root + "localScale", newTreasure.transform.localScale);
				newTreasure.transform.localEulerAngles = LoadVector3(root + "localEulerAngles", newTreasure.transform.localEulerAngles);
				
				// The flag is stored as 1 or 0; a missing key reads as 0, which means not new.
				newTreasure.GetComponent<Treasure>().newTreasure = (GetIntPref(root + "new", 0) == 1);
				
				TreasureList.Add(newTreasure);
			}			
			i++;
		}
		return TreasureList;
	}

	public GameObject CreateTreasure(Candidate candidate){
		// The object takes the candidate's name, which is the key StoreTreasure matches on when
		// saving.
		GameObject treasureObject = new GameObject (candidate.name);
		treasureObject.AddComponent<Treasure> ();
		treasureObject.AddComponent<BoxCollider> ();
		treasureObject.GetComponent<BoxCollider> ().size = new Vector3 (2.5f, 2.5f, 1f);
		treasureObject.GetComponent<Treasure> ().prefab = candidate.gameObject;
		return treasureObject;
	}

	public void StoreTreasure(GameObject o, bool storeGlobal = false){
		if (  o == null || o.GetComponent<Treasure> () == null ) {
			return;
		} 

		// Checks at most 100 slots and writes into the first one that is empty or already holds
		// this name. If all 100 hold other names, nothing is saved.
		for (int i = 0; i < 100; i++) {
			string root = "Treasure[" + i + "].";
			
			string name = GetStringPref(root + "name");
			if( string.IsNullOrEmpty(name) || name.Equals(o.name) ) {
				SetStringPref(root + "name", o.name);

				// A treasure stored globally (just granted) is new; one stored from the room is not.
				SetIntPref(root + "new", storeGlobal?1:0);
				StoreVector3(root + "position", o.transform.position);
				StoreVector3(root + "localScale", o.transform.localScale);
				StoreVector3(root + "localEulerAngles", o.transform.localEulerAngles);
				
				break; // exit for loop
			}
		} // end for loop
	} // end method

	/// <summary>
	/// Uses the same scan as LoadAllTreasure but does not look up candidates, so names with no
	/// matching candidate are still listed.
	/// </summary>
	public List<string> GetAllTreasureNames() {
		List<string> TreasureNameList = new List<string>();
		
		int i = 0;
		
		while (true)
		{
			string root = "Treasure[" + i + "].";
			
			string name = GetStringPref(root + "name");
			if(string.IsNullOrEmpty(name)) 
			{
				break;
			}
			TreasureNameList.Add(name);
			i++;
		}
		return TreasureNameList;
	}
	
	private float GetFloatPref(string name, float defaultValue){
		return PlayerPrefs.GetFloat (name, defaultValue);
	}
	
	/// <summary>
	/// PlayerPrefs.GetString returns an empty string for a missing key, and that empty string is
	/// what ends the slot scans.
	/// </summary>
	private string GetStringPref(string name){
		return PlayerPrefs.GetString (name);
	}
	
	private int GetIntPref(string name, int defaultValue){
		return PlayerPrefs.GetInt (name, defaultValue);
	}
	
	private void SetStringPref(string name, string value){
		PlayerPrefs.SetString (name, value);	
	}
	
	private void SetFloatPref(string name, float value){
		PlayerPrefs.SetFloat (name, value);
	}
	
	private void SetIntPref(string name, int value){
		PlayerPrefs.SetInt (name, value);
	}
}
