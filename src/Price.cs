using UnityEngine;

/// <summary>
/// Represents an object which when you tell it to set a price on it, causes it to become visible, set its lable as the price, and appear below
/// the item actually representing the item on the store. 
/// </summary>
public class Price : MonoBehaviour
{


    /// <summary>
    /// Text mesh which the price gets set onto.
    /// </summary>
    public TextMesh textMesh;


    /// <summary>
    /// Sets the price as a double.
    /// </summary>
    /// <param name="price">Price.</param>
    public void SetPrice(double price)
    {
        // With no text mesh the price is silently dropped.
        if (textMesh != null)
        {
                // Uses the default number-to-string conversion, so no currency sign or fixed
                // decimals are added.
                textMesh.text = string.Empty + price;
        }
    }


    /// <summary>
    /// Sets the price as a string which has already been localized.. In practice the game does not support prices which are different on a per country or per language basis.
    /// However this method can be used for these putative purposes.
    /// </summary>
    /// <param name="price">Price.</param>
    public void SetLocalizedPriceString(string price)
    {
        // The string is shown as given, with no formatting applied.
        if (textMesh != null)
        {
            textMesh.text = price;
        }
    }
}
