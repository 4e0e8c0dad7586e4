/*
 * On request, eases the parent to the stored world position over the given seconds.
 */
using UnityEngine;

public class MoveParentObject : MonoBehaviour {
    public Vector3 position;

    public void MoveIntoPosition(float timePeriod) {
        StartCoroutine(ObjectUtil.Move(gameObject.transform.parent.transform, position, null, timePeriod, true));
    }
}
