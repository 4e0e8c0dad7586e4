using System;

/// <summary>
/// Thrown by Store.BuyItem when the player's coins do not cover the price.
/// </summary>
public class InsufficientFundsException : Exception
{
    public InsufficientFundsException(string itemId, int price, int coins)
        : base(itemId + " costs " + price + " coins, but only " + coins + " are held") { }
}
