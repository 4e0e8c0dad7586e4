/*
 * Declares the read-only data every store entry exposes: identity, text, price and equippability.
 */
using UnityEngine;

public interface StoreItem  {

	string Id { get; }
	string Name { get; }
	string Description { get; }
	int Price { get; }
	bool Equippable { get; }
	string LocalizedPriceString { get; }
	string[] MutexItems { get; }

}
