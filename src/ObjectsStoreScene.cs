/*
 * Fills the objects store with three sellable packs once the base scene has built its background.
 * Each pack copies the shared sellable prefab, parents it under its own slot in the "Accessories"
 * child, zeroes its local position, and then sets the item prefab and store id on its
 * SellableObject. Those fields are set before that object's own Start runs, which reads the id to
 * fetch the price, name and description.
 */
using UnityEngine;

/// <summary>
/// Scene for the objects store.
/// </summary>
public class ObjectsStoreScene : StoreScene
{

    public GameObject numberPackPrefab;

    public GameObject colorPackPrefab;

    public GameObject animalPackPrefab;

    protected override void Start()
    {
        base.Start();

        // Numbers pack.
        GameObject pack1 = (GameObject)Instantiate(sellableObjectPrefab.gameObject);
        pack1.transform.parent = transform.Find("Accessories/Pack1");
        pack1.transform.localPosition = Vector3.zero;

        SellableObject pack1SellableObject = pack1.GetComponent<SellableObject>();
        pack1SellableObject.itemPrefab = numberPackPrefab;
        // This id is looked up in the store, so it has to match an item the store knows.
        pack1SellableObject.storeItemId = "bubble_pack_numbers";

        // Colors pack.
        GameObject pack2 = (GameObject)Instantiate(sellableObjectPrefab.gameObject);
        pack2.transform.parent = transform.Find("Accessories/Pack2");
        pack2.transform.localPosition = Vector3.zero;

        SellableObject pack2SellableObject = pack2.GetComponent<SellableObject>();
        pack2SellableObject.itemPrefab = colorPackPrefab;
        pack2SellableObject.storeItemId = "bubble_pack_colors";

        // Animals pack.
        GameObject pack3 = (GameObject)Instantiate(sellableObjectPrefab.gameObject);
        pack3.transform.parent = transform.Find("Accessories/Pack3");
        pack3.transform.localPosition = Vector3.zero;

        SellableObject pack3SellableObject = pack3.GetComponent<SellableObject>();
        pack3SellableObject.itemPrefab = animalPackPrefab;
        pack3SellableObject.storeItemId = "bubble_pack_animals";
    }
}
