using System;
using UnityEngine;

/// <summary>
/// Represents an object which can be bought or sold.
/// </summary>
public class SellableObject : PelnozoMonoBehaviour, StoreEventListener
{
    public GameObject itemPrefab;
    public GameObject itemSocket;
    public GameObject buyButton;
    public GameObject equipButton;
    public GameObject unequipButton;
    public GameObject notEnoughCoinsButton;
    public GameObject comingSoonMask;
    public GameObject buttonRoot;
    public CharacterAsset buttonClickAsset;
    public GameObject myGameObject;
    public Price priceObject;
    public TextMesh title;
    public TextMesh description;

    /// <summary>
    /// Id of the item in the store.
    /// </summary>
    public string storeItemId;



    /// <summary>
    /// The state in which this asset is currently in. Originally, these assets are available in this state in order to animate a hover
    /// event and display an option for purchase, or not. Originally once they are purchased they are in the UNOWNED mode in which they are
    /// interactable, but the surrounding mechanism for entering equipped mode and unequipping does not yet exist. It's the same with animations
    /// for equipping and unequipping speficially, whereas we have a PRESENT animation which can be used for selecting asset objects regardless
    /// of whether the purchase has been made, or equipping an item has occurred.
    /// </summary>
    public State state;

    /// <summary>
    /// COMING_SOON applies when the price is negative; NOT_OWNED also covers items that are not
    /// equippable, whatever their balance.
    /// </summary>
    public enum State
    {
        COMING_SOON, NOT_OWNED, EQUIPPED, NOT_EQUIPPED
    }


    /// <summary>
    /// Caching the object here lets the store change handler tell whether Awake has run yet.
    /// </summary>
    private void Awake()
    {
        myGameObject = gameObject;
    }





    /// <summary>
    /// Fields such as itemPrefab and storeItemId are set by the creating scene right after
    /// Instantiate, before this runs.
    /// </summary>
    protected override void Start()
    {
        if(itemPrefab != null)
        {
            GameObject item = (GameObject)Instantiate(itemPrefab);
            item.transform.parent = itemSocket.transform;
            item.transform.localPosition = Vector3.zero;
            // Copies the prefab scale because re-parenting into the socket would otherwise change
            // its size.
            item.transform.localScale=itemPrefab.transform.localScale;
        }
        StoreItem storeItem = Store.Instance.GetStoreItem(storeItemId);
        SetPrice(storeItem.LocalizedPriceString);
        title.text = storeItem.Name;
        description.text = storeItem.Description;
        // Sets the buttons for the current ownership state once the item text is filled in.
        OnStoreItemChanged(storeItemId);
    }

    /// <summary>
    /// Sets the price as a string. This is the method signature which is expected to be called by the store event listener system.
    /// </summary>
    /// <param name="price">Localized price string.</param>
    public void SetPrice(string price)
    {
        if (priceObject != null)
        {
            priceObject.SetLocalizedPriceString(price);
        }
    }

    /// <summary>
    /// Sets the state of the object.
    /// </summary>
    /// <param name="state">State.</param>
    public void SetState(State state)
    {
        // Every branch sets all five controls, so the state fully decides which button shows.
        switch (state)
        {
            case State.COMING_SOON:
                buyButton.SetActive(false);
                equipButton.SetActive(false);
                unequipButton.SetActive(false);
                priceObject.gameObject.SetActive(false);
                comingSoonMask.SetActive(true);
                notEnoughCoinsButton.SetActive(false);
                break;
            case State.NOT_OWNED:
                priceObject.gameObject.SetActive(true);
                // The buy button only shows when the coin balance covers the price; otherwise the
                // not enough coins button replaces it.
                if (Store.Instance.GetSillyCoins() >= Store.Instance.GetStoreItem(storeItemId).Price)
                {
                    buyButton.SetActive(true);
                    equipButton.SetActive(false);
                    unequipButton.SetActive(false);
                    comingSoonMask.SetActive(false);
                    notEnoughCoinsButton.SetActive(false);
                }
                else
                {
                    buyButton.SetActive(false);
                    equipButton.SetActive(false);
                    unequipButton.SetActive(false);
                    comingSoonMask.SetActive(false);
                    notEnoughCoinsButton.SetActive(true);
                }
                break;
            case State.EQUIPPED:
                buyButton.SetActive(false);
                equipButton.SetActive(false);
                unequipButton.SetActive(true);
                priceObject.gameObject.SetActive(false);
                comingSoonMask.SetActive(false);
                notEnoughCoinsButton.SetActive(false);
                break;
            case State.NOT_EQUIPPED:
                buyButton.SetActive(false);
                equipButton.SetActive(true);
                unequipButton.SetActive(false);
                priceObject.gameObject.SetActive(false);
                comingSoonMask.SetActive(false);
                notEnoughCoinsButton.SetActive(false);
                break;
        }
        // The field is stored after the visuals so it always matches what is displayed.
        this.state = state;
    }


    /// <summary>
    /// Called when the buy button is clicked.
    /// </summary>
    public void OnBuyClicked()
    {
        // The click plays before the purchase attempt, so it sounds even if the purchase fails.
        Play(buttonClickAsset, buttonRoot);
        try
        {
            Store.Instance.BuyItem(storeItemId);
            //if it's hats, clothes, or animal adornments, set the object to equipped right away.
            if (Store.Instance.IsEquippable(storeItemId))
            {
                // Only equippable items are equipped and logged as a bought design event; other
                // purchases skip both.
                Store.Instance.Equip(storeItemId);
				GA.API.Design.NewEvent(storeItemId + " bought", 1);
            }
        }
        catch (InsufficientFundsException)
        {
            // A shortfall sends a message upwards, where the view controller pushes the coin
            // store.
            myGameObject.SendMessageUpwards("OnNeedMoreCoins");
        }
    }

    /// <summary>
    /// Called when the equip button is clicked.
    /// </summary>
    public void OnEquipClicked()
    {
        Play(buttonClickAsset, buttonRoot);
        Store.Instance.Equip(storeItemId);
    }

    /// <summary>
    /// Called when the unequip button is clicked.
    /// </summary>
    public void OnUnequipClicked()
    {
        Play(buttonClickAsset, buttonRoot);
        Store.Instance.Unequip(storeItemId);
    }
    /// <summary>
    /// Called when the attached game object is enabled.
    /// </summary>
    public void OnEnable()
    {
        // Registering on enable and refreshing right away keeps the buttons in sync even if store
        // changes happened while the object was inactive.
        Store.Instance.RegisterListener(this);
        OnStoreItemChanged(storeItemId);
    }
    /// <summary>
    /// Deregisters only on destroy, so a disabled object stays registered and still gets change
    /// calls.
    /// </summary>
    public void OnDestroy()
    {
        Store.Instance.DeregisterListener(this);
    }


    public void OnStoreItemChanged(string itemId)
    {
        // Ignores calls before Awake and changes for other items; storeItemId must be non-null
        // here or this throws.
        if(myGameObject == null || !storeItemId.Equals(itemId)){
            return;
        }
        SetPrice(Store.Instance.GetPriceString(storeItemId));
        bool equippable = Store.Instance.IsEquippable(storeItemId);
        // A negative price means the item is not yet for sale.
        if (Store.Instance.GetPrice(storeItemId) < 0)
        {
            SetState(SellableObject.State.COMING_SOON);
        }
        else if (!equippable || Store.Instance.GetBalance(storeItemId) <= 0)
        {
            SetState(SellableObject.State.NOT_OWNED);
        }
        else if (Store.Instance.IsEquipped(storeItemId))
        {
            SetState(SellableObject.State.EQUIPPED);
        }
        else
        {
            SetState(SellableObject.State.NOT_EQUIPPED);
        }
    }
}
