/*
 * Provides an easing curve and a coroutine that moves, rotates and scales a transform over time,
 * then messages a target. Callers run Move through StartCoroutine, and it steps once per fixed
 * update.
 */
using System.Collections;
using UnityEngine;

public class ObjectUtil
{
    /// <summary>
    /// Nests one cosine ease inside another for a steeper middle; 0 gives 0, 0.5 gives 0.5, and 1
    /// gives 1.
    /// </summary>
    public static float EaseInOut(float num)
    {
        return - Mathf.Cos(((-Mathf.Cos(num * Mathf.PI)) / 2f + 0.5f) * Mathf.PI) / 2f + 0.5f;
    }

    /// <summary>
    /// Scale multiplies the current local scale rather than setting an absolute one.
    /// </summary>
    public static IEnumerator Move(Transform target, Vector3 position, Quaternion? rotation, 
                            float durationSeconds, bool easeInOut = false, float scale = 1f,
                            GameObject messageTarget = null, string message = null,
                            bool instant = false, float zDiff = 0f, GameObject callbackObj = null, string callbackMethod = null)
    {
        // zDiff moves the destination along z; callbackObj and callbackMethod name the message sent
        // on arrival; instant arrives at once and sends it even when nothing moves.
        position.z += zDiff;
        if (callbackObj != null) { messageTarget = callbackObj; message = callbackMethod; }
        if (instant)
        {
            target.position = position;
            if (rotation != null) target.rotation = rotation.Value;
            target.localScale = target.localScale * scale;
            if (messageTarget != null && message != null) messageTarget.SendMessage(message);
            yield break;
        }
        // When position, rotation (within 0.1 degree) and scale already match, nothing moves and
        // no message is sent.
        if (target.position - position != Vector3.zero || (rotation != null && Quaternion.Angle(target.rotation, rotation.Value) > .1f
                             || scale != 1f))
        {
            Vector3 startPosition = target.position;
            Quaternion startRotation = target.rotation;
            Vector3 startScale = target.localScale;
            Vector3? targetScale = null;
            if (scale != 1f) {
                targetScale = Vector3.Scale(startScale, new Vector3(scale, scale, scale));
            }

            float startTime = Time.time;
            while(true) {
                // The clamped fraction makes the last step land exactly on the target.
                float percentComplete = Mathf.Clamp((Time.time - startTime)/ durationSeconds, 0f, 1f);
                if (easeInOut)
                {
                    percentComplete = EaseInOut(percentComplete);
                }

                target.position = Vector3.Lerp(startPosition, position, percentComplete);
                if (rotation != null)
                {
                    target.rotation = Quaternion.Lerp(startRotation, rotation.Value, percentComplete);
                }
                if (targetScale != null)
                {
                    target.localScale = Vector3.Lerp(startScale, targetScale.Value, percentComplete);
                }

                if (percentComplete >= 1) {
                    break;
                }

                yield return new WaitForFixedUpdate();
            }
            
            // The message goes only after the final step.
            if (messageTarget != null && message != null)
            {
                messageTarget.SendMessage(message);
            }
        }
    }
}
