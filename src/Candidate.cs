using UnityEngine;

/// <summary>
/// The answer on a candidate prefab. A tap, or in Tappy a collision (which presses Buttons), goes up
/// to the carrier as OnClicked; the carrier reports the answer back through OnSelected, or
/// OnNotSelected when it floats away, and both go to the game controller.
/// </summary>
public class Candidate : Button
{
	// Set by the controller on each instance it hands out.
	internal bool bonus;
	internal int challenge;

	public override void OnMouseDown()
	{
		gameObject.SendMessageUpwards("OnClicked", SendMessageOptions.DontRequireReceiver);
	}

	public void OnSelected()
	{
		((MatchingGameController)GetGameController()).OnSelected(this);
	}

	public void OnNotSelected()
	{
		((MatchingGameController)GetGameController()).OnNotSelected(this);
	}
}
