/*
 * Drives the application screens from layer 0 of the Animator on its object. Start maps each
 * ApplicationStateHandler in the scene by the hash of its state name. On a state change, Update
 * first lets the previous handler finish deactivating and then activates the handler for the new
 * state. The remaining methods read and write Animator parameters so that other objects can
 * trigger transitions.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ApplicationController : MonoBehaviour {

	private Animator stateMachine;
	private Dictionary<int, ApplicationStateHandler> stateToHandlerMap = new Dictionary<int, ApplicationStateHandler>();
	private int lastState = Animator.StringToHash(string.Empty);
	
	// Use this for initialization
	public void Awake () {
		Screen.orientation = ScreenOrientation.AutoRotation;
	}

	private IEnumerator NullifyCursor() {
		yield return new WaitForSeconds(0.1f);
		Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);
	}

	public void Start() {
		stateMachine = gameObject.GetComponent<Animator>();
		
		ApplicationStateHandler[] handlers = (ApplicationStateHandler[]) FindObjectsOfType(typeof(ApplicationStateHandler) );
		
		foreach(ApplicationStateHandler handler in handlers) {
			// Two handlers with the same state name make Add throw.
			stateToHandlerMap.Add(Animator.StringToHash(handler.state), handler);
		}
	}
	
	// Update is called once per frame
	public void Update () {
		
		AnimatorStateInfo currentState = stateMachine.GetCurrentAnimatorStateInfo(0);
		
		if(lastState == currentState.nameHash) return;
		
		ApplicationStateHandler previous;
		
		// Returning without updating lastState makes this check repeat every frame until the
		// previous handler reports inactive; Deactivate starts OnDeactivate only once, so the
		// repeated calls just wait.
		if(stateToHandlerMap.TryGetValue(lastState, out previous)) {
			if(previous.IsActive()) {
				previous.Deactivate();
				return;
			}
		}
		
		ApplicationStateHandler current;
		
		if(stateToHandlerMap.TryGetValue(currentState.nameHash, out current)) {
			current.Activate();
		} else {
			Debug.LogError("Unhandled State with hash " + currentState.nameHash + " encountered.");
		}
		
		lastState = currentState.nameHash;
	}
	
	public void SetBooleanToTrue(string name) {
		stateMachine.SetBool(name, true);
	}
	
	public void SetBooleanToFalse(string name) {
		stateMachine.SetBool(name, false);
	}
	
	public void DecrementValue(string name) {
		// There is no lower bound: 3 becomes 2, and 0 becomes -1.
		int value = stateMachine.GetInteger(name);
		value--;
		stateMachine.SetInteger(name, value);
	}
		
	public int GetIntParameter(string name) {
		return stateMachine.GetInteger(name);
	}
	
	public bool GetBoolParameter(string name) {
		return stateMachine.GetBool(name);
	}
	
	public void SetParameter(string name, bool value) {
		stateMachine.SetBool(name, value);
	}
	
	public void SetParameter(string name, int value) {
		stateMachine.SetInteger(name, value);
	}
	
	/// <summary>
	/// Takes a single array so it can be sent as one message argument: args[0] is the parameter
	/// name and args[1] the value, dispatched on its exact runtime type; any other type is ignored.
	/// </summary>
	public void SetParameterMessage(object[] args) {
		if(args[1].GetType() == typeof(int)) {
			stateMachine.SetInteger( (string) args[0], (int) args[1]);
		} else if(args[1].GetType() == typeof(bool)) {
			stateMachine.SetBool( (string) args[0], (bool) args[1]);
		} else if(args[1].GetType() == typeof(float)) {
			stateMachine.SetFloat( (string) args[0], (float) args[1]);
		}
	}
}
