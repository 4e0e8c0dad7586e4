/// <summary>
/// Holds a coin-priced store item whose values are set once by the constructor.
/// </summary>
public class VirtualItem : StoreItem
{
	public VirtualItem(
		string id,
		string name,
		string description,
		int price,
		bool equippable,
		string[] mutexItems = null)
	{
		Id = id;
		Name = name;
		Description = description;
		Price = price;
		Equippable = equippable;
		// A null mutexItems becomes an empty array, so MutexItems is never null.
		MutexItems = (mutexItems == null) ? new string[0] : mutexItems;
	}
	
	public string Id { get; private set; }
	public string Name { get; private set; }
	public string Description { get; private set; }
	public int Price { get; private set; }
	public bool Equippable { get; private set; }
	/// <summary>
	/// Formats the price with a suffix, e.g. Price 150 gives "150 coins".
	/// </summary>
	public string LocalizedPriceString { get { return string.Empty + Price + " coins"; } }
	public string[] MutexItems { get; private set; }
}
