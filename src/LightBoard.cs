/*
 * Animates this object's light from its state at Start toward a target setting over a scene's
 * duration. Here the target is intensity 5 over 5 seconds, with position and rotation unchanged.
 * Update lerps by elapsed fraction until the end is reached; for example, at 2.5 seconds an
 * intensity of 1 has become 3.
 */
using UnityEngine;

/// <summary>
/// A timed step of the light; its duration is the time taken to reach its settings.
/// </summary>
class LightScene {
    public float duration;
    public LightSetting[] settings;
}

/// <summary>
/// One light's target intensity and pose.
/// </summary>
class LightSetting {
    public float intensity;
    public Vector3 position;
    public Quaternion rotation;

    public LightSetting(float intensity, Vector3 position, Quaternion rotation) {
        this.intensity = intensity;
        this.position = position;
        this.rotation = rotation;
    }
}


public class LightBoard : MonoBehaviour
{
    private LightScene begin = new LightScene();
    private LightScene next = new LightScene();
    private float startTime;
    private bool complete;
    public Light testLight;

    void Start()
    {
        begin.duration = 0;
        begin.settings = new LightSetting[] {
            new LightSetting(gameObject.light.intensity,
                            gameObject.transform.position, gameObject.transform.localRotation)
        };

        next.duration = 5.0f;
        next.settings = new LightSetting[] {
            new LightSetting(5.0f, 
                             gameObject.transform.position, gameObject.transform.localRotation)
        };

        startTime = Time.time;
    }
    
    void Update()
    {
        if (complete) {
            return;
        }
        // Only the next scene's duration and each scene's first setting are used.
        float fraction = (Time.time - startTime) / next.duration;
        if (fraction >= 1) {
            // The frame that reaches the end still applies the setting; Lerp clamps the fraction
            // to 1.
            complete = true;
        }
        ApplySetting(gameObject.light, begin.settings[0], next.settings[0], fraction);
    }

    void ApplySetting(Light light, LightSetting start, LightSetting end, float fraction) {
        // An end intensity of -1 or lower leaves intensity as it is.
        if (end.intensity > -1) {
            light.intensity = Mathf.Lerp(start.intensity, end.intensity, fraction);
        }
        light.transform.position = Vector3.Lerp(start.position, end.position, fraction);
        light.transform.localRotation = Quaternion.Lerp(start.rotation, end.rotation, fraction);
    }

}
