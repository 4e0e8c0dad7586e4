using UnityEngine;

/// <summary>
/// A horizontal drag slider. The thumb moves along the background's width, and its position maps
/// inversely to a value, left end maxValue and right end minValue. A SliderAction on the same
/// object supplies the start value and receives every change.
/// </summary>
public class Slider : MonoBehaviour
{
    public float minValue = 5f;
    public float maxValue = 10f;
    public GameObject thumb;
    public GameObject background;

    private Vector3 screenPoint;
    private Vector3 offset;
    private float minXPos;
    private float maxXPos;
    private SliderAction action;

    void Start()
    {
        // assumption: background is well defined
        float halfWidth = background.GetComponent<MeshFilter>().mesh.bounds.extents.x
                             * background.transform.localScale.x;
        // Start works in local space: mesh half-width times scale either side of the background's
        // local x.
        minXPos = background.transform.localPosition.x - halfWidth;
        maxXPos = background.transform.localPosition.x + halfWidth;

        action = gameObject.GetComponent<SliderAction>();
        if (action != null)
        {
            // Places the thumb from the current value; with 5..10, a value of 6.25 gives 0.75,
            // three quarters from the left.
            float val = 1f - ((action.GetValue() - minValue) / (maxValue - minValue));
            float newX = Mathf.Lerp(minXPos, maxXPos, val);
            thumb.transform.localPosition = new Vector3(newX, thumb.transform.localPosition.y, 
                                                        thumb.transform.localPosition.z);
        }
    }

    void OnMouseDown()
    {
        // Drags compare world positions, so the limits are redone in world space from the rendered
        // bounds.
        minXPos = background.renderer.bounds.center.x - background.renderer.bounds.extents.x;
        maxXPos = background.renderer.bounds.center.x + background.renderer.bounds.extents.x;
        // Keeps the thumb's depth from the camera, and the offset keeps the grab point under the
        // pointer.
        screenPoint = Camera.main.WorldToScreenPoint(thumb.transform.position);
        offset = thumb.transform.position - Camera.main.ScreenToWorldPoint(
                     new Vector3(Input.mousePosition.x, Input.mousePosition.y, 
                                 Camera.main.WorldToScreenPoint(thumb.transform.position).z));
    }

    void OnMouseDrag()
    {
        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint);
        Vector3 finalPosition = curPosition + offset;

        // Moves only strictly inside the limits, so a fast drag past an end leaves the thumb where
        // it last was.
        if (finalPosition.x > minXPos && finalPosition.x < maxXPos)
        {
            if (action != null)
            {
                // The inverse of Start's mapping: three quarters from the left on 5..10 gives
                // 6.25.
                action.SetValue(Mathf.Lerp(minValue, maxValue, 1f - ((finalPosition.x - minXPos)) / (maxXPos - minXPos)));
            }

            thumb.transform.position = new Vector3(finalPosition.x, thumb.transform.position.y, 
                                                   thumb.transform.position.z);
        }
    }
}
