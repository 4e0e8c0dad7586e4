/*
 * On click, converts the first non-empty of intVal or boolVal, or else floatVal, and sends it with
 * the parameter name to the ApplicationController found at Start.
 */
using UnityEngine;

public class ParameterSetter : MonoBehaviour {
	public string parameter;
    public string intVal;
    public string boolVal;
    public string floatVal;
	ApplicationController destination;

	// Use this for initialization
	void Start () {
		destination = (ApplicationController)FindObjectOfType(typeof(ApplicationController));
	}

	public void OnMouseDown() {
        object val = 
            !string.IsNullOrEmpty(intVal) ? System.Convert.ToInt32(intVal) : 
            (!string.IsNullOrEmpty(boolVal) ? (object)System.Convert.ToBoolean(boolVal) : System.Convert.ToSingle(floatVal));
		// Both values travel as one object array, since SendMessage takes a single argument.
		destination.SendMessage("SetParameterMessage", new object[]{parameter, val});

		if (gameObject.GetComponent<EventHelper>()) {
			gameObject.GetComponent<EventHelper>().SendEvent();
		}
	}
}
