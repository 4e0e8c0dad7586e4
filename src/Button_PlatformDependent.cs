using UnityEngine;

/// <summary>
/// Removes this object at start when showOnMobile is off and the mobile flag is set.
/// </summary>
public class Button_PlatformDependent : MonoBehaviour {

	bool mobile;
	public bool showOnMobile = true;
	
	void Start () {
        Debug.Log("Stand Alone Windows");
		
		// check if we need to destroy this GUI
		if(!showOnMobile && mobile)
			Destroy(gameObject);
	}
}
