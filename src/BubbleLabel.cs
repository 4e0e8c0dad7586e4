/*
 * Shows a text label that starts fully transparent and stays hidden until Explode is called.
 * Explode writes the stored text into the TextMesh. If an explode asset with an animation is
 * assigned, it plays that asset and then destroys the label. Otherwise it runs a coroutine that
 * grows and fades the label, then destroys it.
 */
using UnityEngine;
using System.Collections;

public class BubbleLabel : PelnozoMonoBehaviour {

    public float   duration = 2.5f;
    public float   scale    = 5f;
    public CharacterAsset explodeAsset;

    private string text;
    private TextMesh mesh;

    /// <summary>
    /// Sets the material alpha to zero so the label is invisible until Explode. Boom later sets the
    /// alpha back to 1 on its first step.
    /// </summary>
    protected override void Start () {
        mesh = this.GetComponent<TextMesh>();
        Color c = mesh.renderer.material.color;
        c.a = 0f;
        mesh.renderer.material.color = c;
    }

    public void SetText (string text) {
        this.text = text;
    }

    /// <summary>
    /// The text set by SetText only appears here. Setting text earlier changes nothing on screen.
    /// </summary>
    public void Explode () {
        mesh.text = text;

        if (explodeAsset != null && explodeAsset.animation != null) {
            this.PlayThenDestroy(explodeAsset, gameObject);
        } else {
            StartCoroutine(Boom());
        }
    }

    /// <summary>
    /// Scales the label by `scale` in x and y, leaving z unchanged. Over `duration` seconds it
    /// fades alpha from 1 to 0. With the defaults, a 1×1 label ends up 5×5 after 2.5 seconds.
    /// </summary>
    IEnumerator Boom () {
        float startTime = Time.time;
        Vector3 startSize = gameObject.transform.localScale;
        Vector3 targetSize = Vector3.Scale(startSize, new Vector3(scale, scale, 1f));

        TextMesh mesh = this.GetComponent<TextMesh>();
        Color c = mesh.renderer.material.color;

        while(true) {
            // Normalised elapsed time. With duration 2.5, 1.25 seconds in gives 0.5. Clamping
            // keeps the eased input at 1 once the duration has passed.
            float time = (Time.time - startTime) / duration;
            float percentComplete = ObjectUtil.EaseInOut(Mathf.Clamp(time, 0f, 1f));

            // Transition between start & end size
            gameObject.transform.localScale = Vector3.Lerp(startSize, targetSize, percentComplete);

            // Transition fade
            c.a = Mathf.Lerp(1f, 0f, percentComplete);
            mesh.renderer.material.color = c;

            if (percentComplete >= 1.0) {
                Destroy(gameObject);
                break;
            } else {
                yield return new WaitForFixedUpdate();
            }
        }
    }
}
