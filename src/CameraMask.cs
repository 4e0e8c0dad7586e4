/*
 * Covers or uncovers the view by fading this renderer's material alpha toward opaque or clear.
 * FadeToBlack and FadeFromBlack each start the Fade coroutine only when the flag says the opposite
 * state is current, so a repeated call in the same direction does nothing.
 */
using UnityEngine;
using System.Collections;

public class CameraMask : MonoBehaviour {
    private bool isLight = true;

    public void FadeToBlack(float duration)
    {
        if (isLight)
        {
            gameObject.SetActive(true);
            StartCoroutine(Fade(false, duration));
            // The flag flips as soon as the fade starts, not when it ends.
            isLight = false;
        }
    }

    public void FadeFromBlack(float duration)
    {
        if (!isLight)
        {
            gameObject.SetActive(true);
            StartCoroutine(Fade(true, duration));
            isLight = true;
        }
    }

    IEnumerator Fade(bool light, float duration)
    {
        float startTime = Time.time;
        Material m = renderer.material;
        Color c = m.color;
        float startLevel = c.a;
        float newLevel = light ? 0 : 1f;

        while(true) {
            float percentComplete = ObjectUtil.EaseInOut(Mathf.Clamp((Time.time - startTime)/ duration, 0f, 1f));
            c.a = Mathf.Lerp(startLevel, newLevel, percentComplete);
            m.color = c; 

            if (percentComplete >= 1) {
                break;
            }

            yield return new WaitForFixedUpdate();
        }

        if (light)
        {
            // A fully clear mask is switched off; FadeToBlack switches it back on first.
            gameObject.SetActive(false);
        }
    }
}
