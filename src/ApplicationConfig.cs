/*
 * Keeps the most recently awakened instance in a static for global access, and on Awake asks Unity
 * for a 60 fps frame rate target.
 */
using UnityEngine;

public class ApplicationConfig : MonoBehaviour {

    private static ApplicationConfig instance;

    /** SWITCH */
    public bool appModeLite = false;

    public static ApplicationConfig Instance { 
        get { 
            return instance; 
        } 
    }

    public void Awake() {
        instance = this;
        // force 60 fps on all devices
        Application.targetFrameRate = 60;
    }
}
