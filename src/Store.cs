using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's store: coins (item id "silly_currency"), items bought with coins and the coin packs
/// sold through the billing plug-in. Balances live in CryptoPlayerPrefs under the item id and the
/// equip state under "&lt;id&gt;.equipped"; both are read on every call, so a reset of the prefs
/// shows at once. Listeners hear of every change by item id.
/// </summary>
public class Store
{
    public const string SILLY_CURRENCY = "silly_currency";

    private static Store instance;

    /// <summary>
    /// Created on first use, so characters can ask for their items before the store scene starts.
    /// </summary>
    public static Store Instance { get { if (instance == null) instance = new Store(); return instance; } }

    private Dictionary<string, StoreItem> items = new Dictionary<string, StoreItem>();
    private Dictionary<string, PurchasableItem> products = new Dictionary<string, PurchasableItem>();
    private Dictionary<string, int> packCoins = new Dictionary<string, int>();
    private List<StoreEventListener> listeners = new List<StoreEventListener>();
    private bool initialised;

    private Store()
    {
        Add(new VirtualItem("dungee_beard", "Beard", "A bushy pirate beard for Dungee.", 150, true));
        Add(new VirtualItem("dungee_eyePatch", "Eye Patch", "Every pirate captain needs one.", 100, true));
        // Squirt wears one thing on his head: the hat and the do-rag exclude each other.
        Add(new VirtualItem("squirt_hat", "Pirate Hat", "A captain's hat for Squirt.", 100, true, new string[] { "squirt_doRag" }));
        Add(new VirtualItem("squirt_doRag", "Do-Rag", "A red do-rag for Squirt.", 75, true, new string[] { "squirt_hat" }));
        // A negative price shows the bubble packs as coming soon.
        Add(new VirtualItem("bubble_pack_numbers", "Numbers", "Number bubbles. Coming soon!", -1, false));
        Add(new VirtualItem("bubble_pack_colors", "Colors", "Color bubbles. Coming soon!", -1, false));
        Add(new VirtualItem("bubble_pack_animals", "Animals", "Animal bubbles. Coming soon!", -1, false));
        AddPack("com.dallaro.dungeesadventure.small_coin_pack", "Small Coin Pack", "$0.99", 100);
        AddPack("com.dallaro.dungeesadventure.med_coin_pack", "Medium Coin Pack", "$1.99", 300);
        AddPack("com.dallaro.dungeesadventure.large_coin_pack", "Large Coin Pack", "$4.99", 1000);
    }

    private void Add(StoreItem item) { items[item.Id] = item; }

    private void AddPack(string id, string title, string price, int coins)
    {
        PurchasableItem product = new PurchasableItem(id, title, "A bag of " + coins + " coins.", price);
        products[id] = product;
        packCoins[id] = coins;
        Add(new MarketItem(product));
    }

    /// <summary>
    /// Hands the coin packs to the billing plug-in; later calls do nothing.
    /// </summary>
    public void Init()
    {
        if (initialised) return;
        initialised = true;
        Billing.Initialise(new List<PurchasableItem>(products.Values).ToArray());
    }

    public void Open() { Init(); Notify(SILLY_CURRENCY); }

    /// <summary>
    /// Leaving the store takes down the purchase mask and any message on it.
    /// </summary>
    public void Close() { HideMask(null, null); }

    public void RegisterListener(StoreEventListener listener) { if (!listeners.Contains(listener)) listeners.Add(listener); }

    public void DeregisterListener(StoreEventListener listener) { listeners.Remove(listener); }

    /// <summary>
    /// Null for an unknown id.
    /// </summary>
    public StoreItem GetStoreItem(string itemId)
    {
        StoreItem item;
        items.TryGetValue(itemId, out item);
        return item;
    }

    public int GetPrice(string itemId) { StoreItem item = GetStoreItem(itemId); return item == null ? -1 : item.Price; }

    public string GetPriceString(string itemId) { StoreItem item = GetStoreItem(itemId); return item == null ? string.Empty : item.LocalizedPriceString; }

    public bool IsEquippable(string itemId) { StoreItem item = GetStoreItem(itemId); return item != null && item.Equippable; }

    /// <summary>
    /// How many of the item the player holds; for "silly_currency" the number of coins.
    /// </summary>
    public int GetBalance(string itemId) { return CryptoPlayerPrefs.GetInt(itemId, 0); }

    public bool IsEquipped(string itemId) { return GetBalance(itemId) > 0 && CryptoPlayerPrefs.GetInt(itemId + ".equipped", 0) == 1; }

    public int GetSillyCoins() { return GetBalance(SILLY_CURRENCY); }

    public void GiveSillyCoins(int coins) { SetBalance(SILLY_CURRENCY, GetSillyCoins() + coins); }

    /// <summary>
    /// Coin packs go through billing under the store mask; other items cost coins and throw
    /// InsufficientFundsException when the coins are short. Items coming soon cannot be bought.
    /// </summary>
    public void BuyItem(string itemId)
    {
        StoreItem item = GetStoreItem(itemId);
        if (item is MarketItem)
        {
            StoreMask mask = StoreMask.GetInstance();
            if (mask != null) mask.Show();
            Billing.Purchase(products[itemId], OnPackPaid, OnPackFailed);
            return;
        }
        if (item == null || item.Price < 0) return;
        int coins = GetSillyCoins();
        if (coins < item.Price) throw new InsufficientFundsException(itemId, item.Price, coins);
        SetBalance(SILLY_CURRENCY, coins - item.Price);
        SetBalance(itemId, item.Equippable ? 1 : GetBalance(itemId) + 1);
    }

    /// <summary>
    /// Equipping an item takes off the items it excludes; only owned, equippable items equip.
    /// </summary>
    public void Equip(string itemId)
    {
        if (!IsEquippable(itemId) || GetBalance(itemId) <= 0) return;
        foreach (string other in GetStoreItem(itemId).MutexItems) SetEquipped(other, false);
        SetEquipped(itemId, true);
    }

    public void Unequip(string itemId) { SetEquipped(itemId, false); }

    /// <summary>
    /// Tells every listener of every item, e.g. after the prefs were deleted by a reset.
    /// </summary>
    public void RefreshPurchases()
    {
        Notify(SILLY_CURRENCY);
        foreach (string itemId in new List<string>(items.Keys)) Notify(itemId);
    }

    private void OnPackPaid(PurchasableItem product)
    {
        GiveSillyCoins(packCoins[product.Id]);
        HideMask(null, null);
    }

    private void OnPackFailed(PurchasableItem product, string reason) { HideMask("Purchase failed", reason); }

    private static void HideMask(string line1, string line2)
    {
        StoreMask mask = StoreMask.GetInstance();
        if (mask != null) mask.Hide(line1, line2);
    }

    private void SetBalance(string itemId, int balance)
    {
        CryptoPlayerPrefs.SetInt(itemId, balance);
        Notify(itemId);
    }

    private void SetEquipped(string itemId, bool equipped)
    {
        if (IsEquipped(itemId) == equipped) return;
        CryptoPlayerPrefs.SetInt(itemId + ".equipped", equipped ? 1 : 0);
        Notify(itemId);
    }

    private void Notify(string itemId)
    {
        foreach (StoreEventListener listener in listeners.ToArray()) listener.OnStoreItemChanged(itemId);
    }
}
