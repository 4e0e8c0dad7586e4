using UnityEngine;

/// <summary>
/// Main store scene that shows all the categories in which shopping is possible. This is the first screen the user sees when they click
/// "shop" in the main menu.
/// </summary>
public class MainStoreScene : StoreScene
{

    protected override void Start()
    {
        // The base call builds the background before the category buttons are added.
        base.Start();

        // dungee button
        GameObject itemSocket = (GameObject)Instantiate(categoryPrefab.gameObject);
        itemSocket.transform.parent = transform.Find("Categories/Dungee");
        itemSocket.transform.localPosition = Vector3.zero;
        Category categoryDungee = itemSocket.GetComponent<Category>();
        categoryDungee.itemPrefab = dungeePrefab;
        categoryDungee.isComingSoon = false;
        // This name must match the string the view controller checks to open the dungee scene.
        categoryDungee.category = "dungee";

        // squirt button
        itemSocket = (GameObject)Instantiate(categoryPrefab.gameObject);
        itemSocket.transform.parent = transform.Find("Categories/Squirt");
        itemSocket.transform.localPosition = Vector3.zero;
        Category categorySquirt = itemSocket.GetComponent<Category>();
        categorySquirt.itemPrefab = squirtPrefab;
        categorySquirt.isComingSoon = false;
        // This name must match the string the view controller checks to open the squirt scene.
        categorySquirt.category = "squirt";

        // prison bubble buttons
        itemSocket = (GameObject)Instantiate(categoryPrefab.gameObject);
        itemSocket.transform.parent = transform.Find("Categories/ObjectPacks");
        itemSocket.transform.localPosition = Vector3.zero;
        Category categoryObjectPacks = itemSocket.GetComponent<Category>();
        categoryObjectPacks.itemPrefab = bubblePrefab;
        categoryObjectPacks.isComingSoon = false;
        // Any category name other than squirt or dungee opens the objects scene, so this value
        // reaches it by falling through.
        categoryObjectPacks.category = "objectPacks";



    }
}
