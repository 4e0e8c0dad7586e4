using UnityEngine;

// An ApplicationStateHandler responds to events that are created by its associated animator state.
// It is NOT responsible for transitioning between states, only for realizing all of the visual elements contained within the state
// and making them available for interaction.  One application state maps to one state handler instance.
public class ApplicationStateHandler : PelnozoMonoBehaviour {
	
	private static ApplicationController controller;
	
	public string state;
	
	private bool deactivating = false;
	private bool currentState = false;

	/// <summary>
	/// Subclasses must call this when their deactivation work has finished; until they do, the
	/// controller keeps waiting.
	/// </summary>
	protected virtual void SetDeactivationComplete() {
		if(deactivating) {
			currentState = false;
			deactivating = false;
			OnInactive();	
		} else {
			Debug.Log(GetType().Name + " Calling DeactivationComplete and the state is not deactivating");
		}
	}


	public void Activate() {
		
		if(!currentState) {
			currentState = true;
			OnActivate();
		}
		
		//in the event a deactivate started before the load completed finish the load and cancel deactivation.
		deactivating = false;
		
	}



	public void Deactivate() {
		if(!deactivating) {
			deactivating = true;
			OnDeactivate();
		}
	}

	
	protected virtual void OnInactive() {
		
	}
	
	protected virtual void OnActivate() {
	}
	
	protected virtual void OnDeactivate() {
	}
	
	public bool IsActive() {
		return currentState;
	}
	
	public bool IsDeactivating() {
		return deactivating;	
	}
	
	/// <summary>
	/// Forwards animator messages only while the state is active.
	/// </summary>
	public void OnCharacterMessage(string message) {
		if(IsActive()) {
			gameObject.SendMessage(message, null, SendMessageOptions.DontRequireReceiver);
		}
	}
	
	protected ApplicationController GetController() {
		// The cached controller is static, so it is shared by every handler.
		if(controller == null) {
			controller = (ApplicationController) FindObjectOfType(typeof(ApplicationController));
		}		
		
		return controller;
	}
	
	
	public int GetIntParameter(string name) {
		return GetController().GetIntParameter(name);
	}
	
	public bool GetBoolParameter(string name) {
		return GetController().GetBoolParameter(name);
	}
	
	public void SetParameter(string name, bool value) {
		GetController().SetParameter(name, value);
	}
	
	public void SetParameter(string name, int value) {
		GetController().SetParameter(name, value);
	}	
}
