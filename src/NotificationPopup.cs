using UnityEngine;

/// <summary>
/// A two-line message with an OK: tapping the popup is the OK. It hides the popup and tells the
/// target given to ShowMessage, or else the StoreMask, through "OnNotificationPopupOk".
/// </summary>
public class NotificationPopup : MonoBehaviour
{
    public TextMesh line1TextMesh;
    public TextMesh line2TextMesh;

    private GameObject target;

    public void ShowMessage(string line1, string line2, GameObject target)
    {
        this.target = target;
        if (line1TextMesh != null) line1TextMesh.text = line1 ?? string.Empty;
        if (line2TextMesh != null) line2TextMesh.text = line2 ?? string.Empty;
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void OnMouseDown()
    {
        Hide();
        if (target != null)
        {
            target.SendMessage("OnNotificationPopupOk", SendMessageOptions.DontRequireReceiver);
        }
        else if (StoreMask.GetInstance() != null)
        {
            StoreMask.GetInstance().OnNotificationPopupOk();
        }
    }
}
