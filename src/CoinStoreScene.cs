using UnityEngine;

/// <summary>
/// Scene for the store centered around purchase of coins.
/// </summary>
public class CoinStoreScene : StoreScene
{
    public GameObject smallCurrencyPackPrefab;

    public GameObject mediumCurrencyPackPrefab;

    public GameObject largeCurrencyPackPrefab;


    public GameObject confirmationPrefab;

    protected override void Start()
    {
        // The base call builds the background first, so the title and coin count exist before the
        // packs are added.
        base.Start();

        //small coin pack
        GameObject pack10small = (GameObject)Instantiate(sellableObjectPrefab.gameObject);
        //set the parent transform of this item to Pack3
        pack10small.transform.parent = transform.Find("Accessories/Pack3");
        // Each pack is centred on its named slot; a missing slot path gives a null parent and the
        // pack lands at the scene root.
        pack10small.transform.localPosition = Vector3.zero;

        // Fields are set right after Instantiate and before the object's Start runs, which reads
        // them to build the preview and fetch store data.
        SellableObject pack3SellableObject = pack10small.GetComponent<SellableObject>();
        pack3SellableObject.itemPrefab = smallCurrencyPackPrefab;
        pack3SellableObject.storeItemId = "com.dallaro.dungeesadventure.small_coin_pack";

        //medium coin pack
        GameObject packMedium = (GameObject)Instantiate(sellableObjectPrefab.gameObject);
        //set the parent transform of this item to Pack1.
        packMedium.transform.parent = transform.Find("Accessories/Pack1");
        packMedium.transform.localPosition = Vector3.zero;

        SellableObject pack1SellableObject = packMedium.GetComponent<SellableObject>();
        pack1SellableObject.itemPrefab = mediumCurrencyPackPrefab;
        pack1SellableObject.storeItemId = "com.dallaro.dungeesadventure.med_coin_pack";

        //large coin pack
        GameObject packLarge = (GameObject)Instantiate(sellableObjectPrefab.gameObject);
        //set the parent transform of this item to Pack2.
        packLarge.transform.parent = transform.Find("Accessories/Pack2");
        packLarge.transform.localPosition = Vector3.zero;

        SellableObject pack2SellableObject = packLarge.GetComponent<SellableObject>();
        pack2SellableObject.itemPrefab = largeCurrencyPackPrefab;
        pack2SellableObject.storeItemId = "com.dallaro.dungeesadventure.large_coin_pack";

        //hide more coins button
        EnableMoreCoinsButton(false);
        // The confirmation dialog opens on top of the packs, keeping the prefab's own local
        // position within this scene.
        GameObject confirmation = (GameObject)Instantiate(confirmationPrefab);
        confirmation.transform.parent = gameObject.transform;
        confirmation.transform.localPosition = confirmationPrefab.transform.localPosition;
    }
}
