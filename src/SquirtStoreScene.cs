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

        GameObject watermelon = (GameObject)Instantiate(sellableObjectPrefab.gameObject);
        watermelon.transform.parent = transform.Find("Accessories/Beard");
        watermelon.transform.localPosition = Vector3.zero;
        SellableObject sellableWatermelon = watermelon.GetComponent<SellableObject>();
        sellableWatermelon.itemPrefab = squirtDoRagPrefab;
        sellableWatermelon.storeItemId = "squirt_doRag";

        GameObject squirtObject = (GameObject)Instantiate(squirtPrefab);
        squirtObject.transform.parent = transform.Find("CharacterPreview");
        squirtObject.transform.localPosition = Vector3.zero;

    }
}
