/*
 * Places the object between start and end, using each journey axis as its own fraction. It
 * rewrites the position only when journey changes.
 */
using UnityEngine;

public class MoveTo : MonoBehaviour
{
    public Vector3 startPosition;
    public Vector3 endPosition;
    public Vector3 journey;

    /// <summary>
    /// Caches the object's transform, hiding the inherited property of the same name.
    /// </summary>
    private Transform transform;
    private Vector3 lastJourney = Vector3.zero;

    void Start()
    {
        transform = gameObject.transform;
    }

    void Update()
    {
        if (journey != lastJourney)
        {
            transform.position = new Vector3(Mathf.Lerp(startPosition.x, endPosition.x, journey.x), 
                                             Mathf.Lerp(startPosition.y, endPosition.y, journey.y),
                                             Mathf.Lerp(startPosition.z, endPosition.z, journey.z));
            lastJourney = journey;
        }
    }
}
