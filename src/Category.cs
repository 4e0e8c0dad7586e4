using UnityEngine;

/// <summary>
/// Represents a category in the store. Some categories have other categories within themselves, which means that find the game object within
/// the object to show as locked/unlocked, and then send a message to find the object one level higher to tell it that this category has been 
/// selected.
/// </summary>
public class Category : PelnozoMonoBehaviour
{


    /// <summary>
    /// The message to send when this category is clicked.
    /// </summary>
    public string category;

    /// <summary>
    /// The prefab of the object that gets to be the contents of the category object.
    /// </summary>
    public GameObject itemPrefab;

    /// <summary>
    /// The game object into which the prefabricated item gets inserted.
    /// </summary>
    public GameObject itemSocket;

    /// <summary>
    /// The game object which when enabled or disabled controls whether the game object is locked.
    /// </summary>
    public GameObject comingSoonMask;

    /// <summary>
    /// The asset to play when the button gets pressed. Plays its audio as a click effect.
    /// </summary>
    public CharacterAsset clickedAsset;

    /// <summary>
    /// Whether this object is one which can be interacted with at this time.
    /// </summary>
    public bool isComingSoon = true;

    // Use this for initialization
    protected override void Start()
    {
        // The item prefab is placed at the socket origin; its own scale is left as instantiation
        // gives it.
        GameObject item = (GameObject)Instantiate(itemPrefab);
        item.transform.parent = itemSocket.transform;
        item.transform.localPosition = Vector3.zero;
        // Runs after fields set by the creating scene, since Start comes after the Instantiate
        // call that assigned them.
        SetComingSoon(isComingSoon);
    }


    /// <summary>
    /// The mask shows whenever the category is not yet available.
    /// </summary>
    private void SetComingSoon(bool comingSoon)
    {
        comingSoonMask.SetActive(comingSoon);
        this.isComingSoon = comingSoon;
    }

    /// <summary>
    /// Sends the category name upwards, where the store view controller picks the scene to show;
    /// the click sound needs clickedAsset assigned.
    /// </summary>
    private void OnMouseDown()
    {
        Audio.GetInstance().PlayEffect(clickedAsset.audio);
        gameObject.SendMessageUpwards("OnCategorySelected", category);
    }

}
