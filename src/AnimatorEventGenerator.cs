using System;
using UnityEngine;
using System.Collections.Generic;

[Serializable]
public class AnimatorEvent {
	public string state;
	public string method;
	public string argument;
}

/// <summary>
/// Generate events when a state is entered in an animator state machine.
/// </summary>
public class AnimatorEventGenerator : MonoBehaviour {
	
	public GameObject destination;
	public AnimatorEvent[] eventHandlers;
	
	private int lastState;
	private Dictionary<int, AnimatorEvent> stateToEventMap = new Dictionary<int, AnimatorEvent>();
	
	private Animator source;
	
	// Use this for initialization
	void Start () {
		// Duplicate state names in eventHandlers throw here.
		foreach(AnimatorEvent anEvent in eventHandlers) {
			stateToEventMap.Add(Animator.StringToHash(anEvent.state), anEvent);
		}
		
		source = gameObject.GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
		AnimatorStateInfo currentState = source.GetCurrentAnimatorStateInfo(0);
		
		if(lastState == currentState.nameHash) return;
		
		AnimatorEvent anEvent;
		
		// Skips the first state seen, since lastState starts at 0, so the initial state never
		// sends an event.
		if(lastState != 0 && stateToEventMap.TryGetValue(currentState.nameHash, out anEvent)) {
			Debug.Log("Sending Message:" + anEvent.method);
			destination.BroadcastMessage(anEvent.method, anEvent.argument, SendMessageOptions.DontRequireReceiver);
		}
		
		lastState = currentState.nameHash;
	}
}
