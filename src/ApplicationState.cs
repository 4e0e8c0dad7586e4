using UnityEngine;

/// <summary>
/// An Application State Handler does not manage state, it is dependent on the behavior of an Animator State Machine as
/// it's authority and source of state change.
/// </summary>
public class ApplicationState : MonoBehaviour {

	private Animator stateMachine;


	// Use this for initialization
	void Start () {

		stateMachine = gameObject.GetComponent<Animator>();
	}

	public bool getBool(string name) {
		return stateMachine.GetBool(name);
	}

	public void SetBool(string name, bool value) {
		stateMachine.SetBool(name, value);		
	}
	
	public int GetInt(string name) {
		return stateMachine.GetInteger(name);
	}
	
	public void SetInteger(string name, int value) {
		stateMachine.SetInteger(name, value);		
	}
}
