using UnityEngine;

/// <summary>
/// Represents a hidden inside the treasure chest object that the player can discover and interact with.
/// </summary>
public class Treasure : MonoBehaviour
{


    /// <summary>
    /// The prefab for the item displayed inside the chest.
    /// </summary>
    public GameObject prefab;

    /// <summary>
    /// Screen point used to convert mouse screen position to world point.
    /// </summary>
    private Vector3 screenPoint;

    /// <summary>
    /// Offset of the cursor from the world position of the component.
    /// </summary>
    private Vector3 offset;

    /// <summary>
    /// Holder of the position of the original position of the toy when it is clicked. (This is to prevent it from spinning when it's dragged.)
    /// </summary>
    private Vector3 originalPos;

    /// <summary>
    /// Whether the treasure is new and not collected yet.
    /// </summary>
    public bool newTreasure;

    // Use this for initialization
    void Start()
    {
        // Keeps the prefab's scale and rotation because re-parenting would otherwise change them.
        GameObject obj = (GameObject)Instantiate(prefab);
        obj.transform.parent = transform;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localScale = prefab.transform.localScale;
        obj.transform.localEulerAngles = prefab.transform.localEulerAngles;
        // The monochrome component marks the displayed item with its own look.
        obj.AddComponent<MakeTextureMonochrome>();
    }

}
