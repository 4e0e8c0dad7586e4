using UnityEngine;

/// <summary>
/// A state handler of the matching game: reaches the game controller and the camera, and fades the
/// camera mask in and out.
/// </summary>
public class MatchingApplicationStateHandler : ApplicationStateHandler
{
	// The mask switches itself off once clear, where FindObjectOfType no longer sees it, so the
	// first one found is kept for every handler.
	private static CameraMask cameraMask;

	protected MatchingGameController GetMatchingGameController()
	{
		return (MatchingGameController)GetGameController();
	}

	protected CameraScript GetCamera()
	{
		return CameraScript.Instance;
	}

	/// <summary>
	/// Returns the fade's duration so callers can wait for it.
	/// </summary>
	protected float FadeToBlack(float seconds)
	{
		if(GetCameraMask() != null)
			cameraMask.FadeToBlack(seconds);
		return seconds;
	}

	protected float FadeFromBlack(float seconds)
	{
		if(GetCameraMask() != null)
			cameraMask.FadeFromBlack(seconds);
		return seconds;
	}

	private CameraMask GetCameraMask()
	{
		if(cameraMask == null)
			cameraMask = (CameraMask)FindObjectOfType(typeof(CameraMask));
		return cameraMask;
	}
}
