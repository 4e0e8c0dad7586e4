/*
 * Sorts sockets by ascending index and shows or hides an X marker on each.
 */
using UnityEngine;
using System.Collections;


//Compares by index
public class OrderedSockets : System.Collections.Generic.IComparer<FailureSocket> {
	public int Compare(FailureSocket x, FailureSocket y) {
		// The result is negative when x comes first: index 2 against 5 gives -3.
		return x.index - y.index;
	}
}

public class FailureSocket : PelnozoMonoBehaviour {

	public int index;
	
	public CharacterAsset showX;
	public CharacterAsset concealX;
	
	public bool showing = false;
	
	public float Activate() {
		showing = true;

		return Play(showX);
	}
	
	public float CleanUp() {
		if (showing) {
			showing = false;
			return Play(concealX);
		} else {
			// With nothing to conceal, callers that wait on the result do not wait.
			return 0f;
		}		
	}
}
