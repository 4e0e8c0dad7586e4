/*
 * Passes the configured name and value to GA.API.Design.NewEvent whenever SendEvent is called.
 */
using UnityEngine;

public class EventHelper : MonoBehaviour {
    public string eventName = "MISSING_NAME";
    public float eventValue = 1;
    public void SendEvent() {
        GA.API.Design.NewEvent(eventName, eventValue);
    }
}
