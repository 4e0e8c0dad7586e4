/*
 * With two touches down, rotates the main camera by a tenth of how far the touches' midpoint has
 * moved from where the gesture began. It also shows that offset and the distance between the
 * fingers in a label. With fewer touches the label is empty.
 */
using UnityEngine;


public class TouchControl : MonoBehaviour
{


    private Vector2 startPoint = Vector2.zero;
    private const float MAX_DIFFERENCE = 10;

    /// <summary>
    /// A gesture starts when the second touch begins while the first is beginning, resting or
    /// moving.
    /// </summary>
    private static bool IsBegun(Touch touch1, Touch touch2)
    {
        return (touch1.phase == TouchPhase.Began && touch2.phase == TouchPhase.Began)
                || (touch1.phase == TouchPhase.Stationary && touch2.phase == TouchPhase.Began)
                || (touch1.phase == TouchPhase.Moved && touch2.phase == TouchPhase.Began);
    }

    private Vector2 GetMidpoint(Touch touch1, Touch touch2)
    {
        return Vector2.Lerp(touch1.position, touch2.position, 0.5f);
    }



    private string GetInputRange()
    {
        if (Input.touchCount < 2)
        {
            return string.Empty;
        }

        Touch touch0 = Input.GetTouch(0);
        Touch touch1 = Input.GetTouch(1);
        Vector2 currentPoint = GetMidpoint(touch0, touch1);

        if (IsBegun(touch0, touch1))
        {
            startPoint = currentPoint;
        }

        // For example, a start of (100,100) and a current point of (80,100) give (2,0), so the
        // camera turns 2 degrees about x on each call.
        Vector2 deltaInput = startPoint - currentPoint;
        deltaInput.Scale(new Vector2(0.1f, 0.1f));
        float dist = Vector2.Distance(touch0.position, touch1.position);

        Camera.main.transform.Rotate(new Vector3(deltaInput.x, deltaInput.y, 0));

        return string.Empty + deltaInput + " " + dist;
    }

    void OnGUI()
    {
        GUI.Label(new Rect(100, 100, 200, 200), GetInputRange());
    }



}
