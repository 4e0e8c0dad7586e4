using UnityEngine;

/// <summary>
/// Scene for the squirt store. This is different from the imaginative store layout.
/// </summary>
public class SquirtStoreScene : StoreScene
{

    /// <summary>
    /// The hat object for the new hat squirt.
    /// </summary>
    public GameObject squirtHatPrefab;

    /// <summary>
    /// The do rag object for the new do rag squirt.
    /// </summary>
    public GameObject squirtDoRagPrefab;

    protected override void Start()
    {
        base.Start();

        GameObject hat = (GameObject)Instantiate(sellableObjectPrefab.gameObject);
        hat.transform.parent = transform.Find("Accessories/Hat");
        hat.transform.localPosition = Vector3.zero;
        SellableObject sellableHat = hat.GetComponent<SellableObject>();
        sellableHat.itemPrefab = squirtHatPrefab;
        sellableHat.storeItemId = "squirt_hat";

        GameObject doRag = (GameObject)Instantiate(sellableObjectPrefab.gameObject);
        doRag.transform.parent = transform.Find("Accessories/Beard");
        doRag.transform.localPosition = Vector3.zero;
        SellableObject sellableDoRag = doRag.GetComponent<SellableObject>();
        sellableDoRag.itemPrefab = squirtDoRagPrefab;
        sellableDoRag.storeItemId = "squirt_doRag";

        GameObject squirtObject = (GameObject)Instantiate(squirtPrefab);
        squirtObject.transform.parent = transform.Find("CharacterPreview");
        squirtObject.transform.localPosition = Vector3.zero;

    }
}
