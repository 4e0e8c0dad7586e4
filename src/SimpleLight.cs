/*
 * Fades this light out to zero or back to its intensity from Start, over a given time, and then
 * messages a target. Each fade starts from the current intensity, so there is no jump. Starting a
 * fade while one runs first notifies the earlier fade's target. For example, fading in from 1
 * toward 2 over one second gives 1.5 halfway through.
 */
using UnityEngine;

public class SimpleLight : MonoBehaviour {
    private float startTime;
    private bool isFading;
    private bool fadeOut = true;
    private float initialIntensity;
    private float duration;
    private string message;
    private GameObject target;
    private float basisIntensity;

    void Start () {
        initialIntensity = gameObject.light.intensity;
    }

    void Update () {
        if (!isFading) {
            return;
        }
        float percent = (Time.time - startTime) / duration;

        if (fadeOut)
        {
            // Lerp clamps, so the final frame sets the exact end value.
            gameObject.light.intensity = Mathf.Lerp(basisIntensity, 0, percent);
        }
        else
        {
            gameObject.light.intensity = Mathf.Lerp(basisIntensity, initialIntensity, percent);
        }

        if (percent >= 1) {
            isFading = false;
            notifyFadeComplete();
        }
    }

    public void Fade(bool fadeOut, float time, GameObject target, string method)
    {
        if (isFading)
        {
            // This must run before target and message are replaced, or the earlier caller is never
            // told.
            notifyFadeComplete();
        }
        basisIntensity = gameObject.light.intensity;
        startTime = Time.time;
        duration = time;
        this.fadeOut = fadeOut;
        isFading = true;
        this.target = target;
        this.message = method;
    }

    public void FadeOut(float time, GameObject target = null, string method = null)
    {
        Fade(true, time, target, method);
    }

    public void FadeIn(float time, GameObject target = null, string method = null)
    {
        Fade(false, time, target, method);
    }

    void notifyFadeComplete()
    {
        if (target != null && message != null)
        {
            target.SendMessage(message);
        }
    }
}
