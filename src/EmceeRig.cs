/*
 * Hides the speech bubble on start and sets its text on request. A mouse click on this object's
 * collider sends Poke to this object and its ancestors, where a method such as Character.Poke on a
 * parent can handle it.
 */
using UnityEngine;

public class EmceeRig : MonoBehaviour {
    public GameObject speechBubble;
    public TextMesh text;

    private void Start() {
        //Hide the speech bubble initially
        HideSpeechBubble();
    }
	
    private void OnMouseDown() {
        //Emcee is poked or something
        gameObject.SendMessageUpwards("Poke");
    }
    #region Speech Bubble Methods
    public void SetSpeechBubbleText(string textMessage) {
        text.text = textMessage;
    }

    private void ShowSpeechBubble() {
        //Show
        if(speechBubble) {
            speechBubble.SetActive(true);
        }
    }

    private void HideSpeechBubble() {
        //Hide
        if(speechBubble) {
            speechBubble.SetActive(false);
        }
    }
	#endregion
}
