/*
 * Hooks a Slider reads and writes; subclasses override them to bind a real value.
 */
using UnityEngine;

public class SliderAction : MonoBehaviour
{
    public virtual float GetValue()
    {
        return 0f;
    }

    public virtual void SetValue (float val)
    {

    }
}
