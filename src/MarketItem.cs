/// <summary>
/// Adapts a PurchasableItem to StoreItem, passing through its id, description and localized price,
/// while Price is 0, Equippable is false and MutexItems is empty.
/// </summary>
public class MarketItem : StoreItem
{
	public MarketItem(PurchasableItem item)
	{
		this.item = item;
		
		if (!string.IsNullOrEmpty(item.localizedTitle))
		{
			// Drops a trailing parenthesized part, e.g. "Gold (Extra)" becomes "Gold "; a null or
			// empty title leaves name null.
			name = googleAddingFuckedUpShit.Replace(item.localizedTitle,string.Empty);
		}
	}
	
	private PurchasableItem item;
	
	public string Id { get { return item.Id; } }
	private string name;
	public string Name { get { return name; } }
	public string Description { get { return item.localizedDescription; } }
	public int Price { get { return 0; } }
	public bool Equippable { get { return false; } }
	public string LocalizedPriceString { get { return item.localizedPriceString; } }
	public string[] MutexItems { get {return new string[0]; } }
	
	private static System.Text.RegularExpressions.Regex googleAddingFuckedUpShit= new System.Text.RegularExpressions.Regex(@"\(.*\)$");
}
