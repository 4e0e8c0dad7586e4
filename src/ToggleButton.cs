using UnityEngine;

/// <summary>
/// Represents a button which can toggle between two distinct states. The important point about this button is that rather than simply sending
/// a message to do something when it is pressed, it sends a message indicating whether it has been selected or not. This means that the receiving
/// object does not have to maintain state itself - great, because it makes that object less complicated, but also if this button had two actions,
/// one for on and one for off, then when they were switched, the object would not know what state to be. This approach instead passes a parameter,
/// in other words binds the states of the two together, so that the object on the receiving side is always synchronized with the button.
/// There appear to be many ways you could go about doing this, but I found this to be the simplest.
/// </summary>
public class ToggleButton : Button
{
    public GameObject selectedObject;
    public GameObject unSelectedObject;
    public bool selected;


    /// <summary>
    /// Start applies the inspector value so both child objects agree with the flag before the first
    /// click.
    /// </summary>
    protected override void Start()
    {
        SetSelected(selected);
    }


    /// <summary>
    /// Exactly one of the two objects is active at any time; both references must be assigned or
    /// this throws.
    /// </summary>
    public void SetSelected(bool isSelected)
    {
        selectedObject.SetActive(isSelected);
        unSelectedObject.SetActive(!isSelected);
        selected = isSelected;
    }

    /// <summary>
    /// The state flips before the message is sent, so the receiver gets the new selected value as
    /// its argument rather than having to track state.
    /// </summary>
    public override void OnMouseDown()
    {
        SetSelected(!selected);
        gameObject.SendMessageUpwards(onClickMessage, selected);
    }
}
