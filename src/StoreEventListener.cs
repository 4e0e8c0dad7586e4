/*
 * Callback contract notified with the id of a changed store item.
 */
using UnityEngine;

public interface StoreEventListener
{
	void OnStoreItemChanged(string itemId);
}
