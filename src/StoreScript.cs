/*
 * Store state. Start initializes the Store singleton. Activation opens the store and shows the
 * "store" or "storeLite" scene under this object without waiting for the fade in. Deactivation
 * closes the store and reports completion after a fade to black. CloseStore clears "DisplayStore".
 */
using UnityEngine;
using System.Collections;

public class StoreScript : MatchingApplicationStateHandler
{
	protected override void Start()
	{
		base.Start();
		Store.Instance.Init();
	}
	
	protected override void OnActivate()
	{
		base.OnActivate();
		GA.API.Design.NewEvent("Store Launch", 1.0f);
		Store.Instance.Open();
		// The scene chosen follows the lite mode flag, and the returned object is parented to this
		// state.
		SceneManager.GetInstance().ActivateScene(ApplicationConfig.Instance.appModeLite ? "storeLite" : "store").transform.parent = transform;
		FadeFromBlack(0.5f);
	}
	
	protected override void OnDeactivate()
	{
		base.OnDeactivate();
		Store.Instance.Close();
		StartCoroutine(RenderDeactivate());
	}
	
	private IEnumerator RenderDeactivate() 
	{
		yield return new WaitForSeconds(FadeToBlack(0.5f));
		SetDeactivationComplete();
	}
	
	public void CloseStore()
	{
		SetParameter("DisplayStore", false);
	}
}
