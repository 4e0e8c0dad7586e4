/*
 * On click, sends the named message with its string argument to destination, or to this object
 * when none is set.
 */
using UnityEngine;

public class SendMessageWhenClicked : MonoBehaviour {
    public GameObject destination;
    public string method;
    public string argument;

    /// <summary>
    /// A null destination falls back to this object.
    /// </summary>
    public void OnMouseDown() {
        (destination == null ? gameObject : destination).SendMessage(method, argument);
    }
}
