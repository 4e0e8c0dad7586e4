// Stand-in for the in-app billing plug-in: a catalogue of PurchasableItems and a purchase call that
// answers at once. Every purchase answers unpaid unless a test sets Billing.paysPurchases.
using System;
using System.Collections.Generic;

/// <summary>
/// A product as the billing service describes it.
/// </summary>
public class PurchasableItem
{
    public PurchasableItem(string id, string localizedTitle, string localizedDescription, string localizedPriceString)
    {
        Id = id;
        this.localizedTitle = localizedTitle;
        this.localizedDescription = localizedDescription;
        this.localizedPriceString = localizedPriceString;
    }

    public string Id { get; private set; }
    public string localizedTitle { get; private set; }
    public string localizedDescription { get; private set; }
    public string localizedPriceString { get; private set; }
}

public static class Billing
{
    /// <summary>
    /// Whether purchases are paid. False (no payment can be made here); only a test may set it.
    /// </summary>
    public static bool paysPurchases = false;

    private static readonly Dictionary<string, PurchasableItem> catalogue = new Dictionary<string, PurchasableItem>();

    /// <summary>
    /// Makes the products purchasable.
    /// </summary>
    public static void Initialise(PurchasableItem[] items)
    {
        foreach (PurchasableItem item in items) catalogue[item.Id] = item;
    }

    /// <summary>
    /// Answers at once: onPaid when paid, else onFailed with a reason.
    /// </summary>
    public static void Purchase(PurchasableItem item, Action<PurchasableItem> onPaid, Action<PurchasableItem, string> onFailed)
    {
        if (!catalogue.ContainsKey(item.Id)) onFailed(item, "The item is not available.");
        else if (!paysPurchases) onFailed(item, "The payment was not made.");
        else onPaid(item);
    }
}
