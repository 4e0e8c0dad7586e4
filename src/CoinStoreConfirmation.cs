using System.Collections;
using UnityEngine;

/// <summary>
/// The CoinStore loads this prefab which asks you whether you're sure you want to play the purchase coins animation.
/// </summary>
public class CoinStoreConfirmation : PelnozoMonoBehaviour
{


    /// <summary>
    /// Asset to play when the buttons are clicked.
    /// </summary>
    public CharacterAsset buttonClickedAsset;

    /// <summary>
    /// How many times the accept button has been tapped.
    /// </summary>
    private int numTaps=0;


    /// <summary>
    /// Notifies the parent before destroying itself so the view controller can pop the coin scene.
    /// </summary>
    public void OnCancel()
    {
        gameObject.SendMessageUpwards("OnBackButtonClicked");
        Destroy(gameObject);
    }

    /// <summary>
    /// Only the fifth tap starts the accept sequence; taps before it do nothing and later taps are
    /// ignored.
    /// </summary>
    public void OnAccept()
    {
        numTaps++;
        if (numTaps == 5)
        {
            StartCoroutine(HandleAccept());
        }
    }

    private IEnumerator HandleAccept()
    {
        // Waits for the click asset to finish before removing the dialog.
        yield return new WaitForSeconds(Play(buttonClickedAsset));
        Destroy(gameObject);
    }
}
