using UnityEngine;

/// <summary>
/// This game object is critical to the correct functionality of in app purchases. 
/// Don't mess with it unless you are sure you know what you're doing..
/// 
/// </summary>
public class StoreMask : MonoBehaviour
{
    private static StoreMask instance;

    public NotificationPopup popup;
    public GameObject mask;
    public GameObject busyIndicator;

    /// <summary>
    /// Returns null until some StoreMask has run Awake; the last one to wake wins.
    /// </summary>
    public static StoreMask GetInstance() {
        return instance;
    }
	void Awake () 
	{
        instance = this;
		// Starts hidden, also closing any popup.
		Hide(null, null);
	}

    public void Show()
    {
        mask.SetActive(true);
        busyIndicator.SetActive(true);
		busyIndicator.GetComponent<CoinScript>().Spin();
    }

    /// <summary>
    /// With no first line the mask hides at once; with a message the mask stays up and the popup
    /// shows, and only its OK clears the mask.
    /// </summary>
    public void Hide(string messageLine1 = null, string messageLine2 = null)
    {
       

        
        if (messageLine1 == null)
        {
            mask.SetActive(false);
            busyIndicator.SetActive(false);
            popup.Hide();
        }
        else
        {
            
            Debug.Log(messageLine1);
            popup.ShowMessage(messageLine1, messageLine2, null);

        }
    }

    public void OnNotificationPopupOk()
    {
        mask.SetActive(false);
        busyIndicator.SetActive(false);
    }
}
