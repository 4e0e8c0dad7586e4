/*
 * Reports changes of layer 0's state on the same object's Animator: when the new state is one
 * listed by GetStateNames, it records that state's short name and sends OnCharacterMessage, with a
 * method name, to every listener. Subclasses list the states and set bools through SetBool, which
 * keeps values until Start applies them.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class AnimatorBasedCharacter : MonoBehaviour {
	
	private List<GameObject> listeners = new List<GameObject>();
	private Dictionary<int, AnimatorEvent> stateToEventMap = new Dictionary<int, AnimatorEvent>();
	
	private int lastState;
	private string currentStateName = string.Empty;
	
	private Animator animator;
	
	private Dictionary<string, bool> prebakedBoolParams = new Dictionary<string, bool>();
	
	protected virtual void Start() {
		animator = gameObject.GetComponent<Animator>();

		// Applies SetBool calls that were made before Start found the Animator.
		foreach(KeyValuePair<string, bool> kvp in prebakedBoolParams) {
			animator.SetBool(kvp.Key, kvp.Value);
		}
		
		prebakedBoolParams.Clear();
		InitializeEventMap();
		
	}
	
	private void InitializeEventMap() {
		string[] names = GetStateNames();
		
		if(names != null && names.Length > 0) {
			foreach(string name in names) {
				int indexOfPeriod = name.IndexOf(".");
				// From "Base Layer.CurtainOpen" this keeps "CurtainOpen"; a name without a period
				// is kept whole, since IndexOf returns -1 and Substring(0) is the full string.
				string stateName = name.Substring(indexOfPeriod+1);
				
				AnimatorEvent anEvent = new AnimatorEvent();
				anEvent.state = stateName;
				// Uses the runtime type, so a Stage gets "OnStageCurtainOpen".
				anEvent.method = "On" + this.GetType().Name + stateName;
				
				stateToEventMap.Add(Animator.StringToHash(name), anEvent);
			}
		}
	}
	
	protected virtual string[] GetStateNames() {
		List<string> states = new List<string>();
		return states.ToArray();
	}

	// Update is called once per frame
	private void Update () {
		
		if(animator.layerCount == 0) {
			Debug.Log("No Layers");
		}
		
		AnimatorStateInfo currentState = animator.GetCurrentAnimatorStateInfo(0);
		
		if(lastState == currentState.nameHash) return;
		
		AnimatorEvent anEvent;
		
		if(stateToEventMap.TryGetValue(currentState.nameHash, out anEvent)) {
			currentStateName = anEvent.state;
			
			foreach(GameObject listener in listeners) {
				listener.SendMessage("OnCharacterMessage", anEvent.method, SendMessageOptions.RequireReceiver);
			}
		}
		
		// Set even for unlisted states, so each change of state is reported only once.
		lastState = currentState.nameHash;
		return;
	}
	
	public void AddListener(GameObject go) {
		listeners.Add(go);
	}
	
	protected bool IsInState(string name) {
		return name.Equals(currentStateName);
	}
	
	protected void SetBool(string name, bool value) {

		if(animator != null) {
			animator.SetBool(name, value);
		} else {
			prebakedBoolParams[name] = value;
		}
	}
}
