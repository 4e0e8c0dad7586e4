using UnityEngine;

/// <summary>
/// Scene for the dungee store. This is different from the imaginative store layout.
/// </summary>
public class DungeeStoreScene : StoreScene
{


    /// <summary>
    /// The eye patch object for eye patch dungee.
    /// </summary>
    public GameObject eyePatchPrefab;

     /// <summary>
      /// The beard object for the new beard dungee.
      /// </summary>
    public GameObject beardPrefab;

    protected override void Start()
    {
        // The base call builds the background before the accessories are added.
        base.Start();
        //beard first

        GameObject beards = (GameObject)Instantiate(sellableObjectPrefab.gameObject);
        // Accessories are placed in named slots under Accessories; Start on each sellable object
        // runs later with these fields already set.
        beards.transform.parent = transform.Find("Accessories/Beard");
        beards.transform.localPosition = Vector3.zero;

        SellableObject sellableBeard = beards.GetComponent<SellableObject>();
        sellableBeard.itemPrefab = beardPrefab;
        // These ids must match store item ids, since the sellable object looks up its price, name
        // and description by them.
        sellableBeard.storeItemId = "dungee_beard";

        //eyepatch second
        GameObject hook = (GameObject)Instantiate(sellableObjectPrefab.gameObject);
        hook.transform.parent = transform.Find("Accessories/Hook");
        hook.transform.localPosition = Vector3.zero;

        SellableObject sellableEyePatch = hook.GetComponent<SellableObject>();
        sellableEyePatch.itemPrefab = eyePatchPrefab;
        sellableEyePatch.storeItemId = "dungee_eyePatch";

        // A character preview is shown beside the accessories using the shared dungee prefab.
        GameObject dungeeObject = (GameObject)Instantiate(dungeePrefab);
        dungeeObject.transform.parent = transform.Find("CharacterPreview");
        dungeeObject.transform.localPosition = Vector3.zero;
    }
}
