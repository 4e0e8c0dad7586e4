using UnityEngine;

/// <summary>
/// Prefabricated scene for any Level which follows the storefront pattern. For any scene in which you have a front panel which can be
/// clicked to navigate to any number of additional scenes including some where you can exit and get back to the main menu, we implement
/// a prefab in this format, which contains a background.
/// </summary>
public class StoreScene : MonoBehaviour, StoreEventListener
{
	/// <summary>
	/// The background prefab. Basically a screen with tap elements.
	/// </summary>
	public Background backgroundPrefab;

	/// <summary>
	/// The item prefab. Basically, a screen which sets up the infrastructure for a sellable object along with a tapped element, a price element,
	/// a perspective correct picture, and a buy button. It is the most complicated thing to implement for a new ObjectsPack and is what we consider to be
	/// the IAP overhead.
	/// </summary>
	public SellableObject sellableObjectPrefab;

	/// <summary>
	/// The category.
	/// </summary>
	public Category categoryPrefab;
	/// <summary>
	/// Character prefabs are shared so the main scene and the character scenes can show the same
	/// models.
	/// </summary>
	public GameObject dungeePrefab;
	public GameObject squirtPrefab;
	public GameObject bubblePrefab;
	public string title;


	private Background background;
	private Category category;
	/// <summary>
	/// Stays zero until SetTotalCoins is called; the view controller sets it right after
	/// instantiation, before Start uses it.
	/// </summary>
	private int totalCoins=0;

	// Use this for initialization
	protected virtual void Start () 
	{
		// Start runs after the controller's SetTotalCoins, so the background shows the count
		// stored then.
		GameObject viewObject = (GameObject)Instantiate(backgroundPrefab.gameObject);
		viewObject.transform.parent = transform;
		viewObject.transform.localPosition = Vector3.zero;
		background = viewObject.GetComponent<Background>();
		background.SetTitle(title);
		background.SetTotalCoins(string.Empty + totalCoins);
	}

	/// <summary>
	/// Before Start the background is null, so the value is only stored and applied later in Start.
	/// </summary>
	public void SetTotalCoins(int totalCoins)
	{
		this.totalCoins = totalCoins;
		if (background != null)
		{
			background.SetTotalCoins (string.Empty + totalCoins);
		}
	}

	/// <summary>
	/// Needs the background from Start; calling this earlier throws.
	/// </summary>
	public void EnableMoreCoinsButton(bool enable)
	{
		background.EnableMoreCoinsButton(enable);
	}
	
	/// <summary>
	/// Called when the attached game object is enabled. Registers this object with the store as an item listener so that it gets notifications
	/// about changes to items in the store.
	/// </summary>
	public void OnEnable()
	{
		// OnEnable runs before Start, so the immediate refresh only stores the coin count; the
		// display picks it up in Start.
		Store.Instance.RegisterListener(this);
		OnStoreItemChanged("silly_currency");
	}

	/// <summary>
	/// Called when the attached game object is destroyed. Deregisters this object from the store so that events are no longer sent to it.
	/// </summary>
	public void OnDestroy()
	{
		Store.Instance.DeregisterListener(this);
	}

	/// <summary>
	/// Called when an item in the store changes.
	/// </summary>
	/// <param name="itemId">If it is available, the associated store item id.</param>
	public void OnStoreItemChanged(string itemId)
	{
		// Only currency changes affect this screen; other item changes are ignored here.
		if(!"silly_currency".Equals(itemId)){
			return;
		}
		SetTotalCoins(Store.Instance.GetSillyCoins());
	}

}
