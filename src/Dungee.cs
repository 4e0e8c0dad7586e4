/*
 * Keeps Dungee's beard and eye patch in step with the Store. On enable it registers as a listener
 * and applies both items' current equipped state, and each change notification fills or empties
 * the moustache or hat socket. Other item ids are ignored.
 */
using System;
using UnityEngine;

public class Dungee : Emcee, StoreEventListener {
    public GameObject facialHairPrefab;
    public GameObject eyePatchPrefab;
	
    public void OnEnable() {
        Store.Instance.RegisterListener(this);
        OnStoreItemChanged("dungee_beard");
        OnStoreItemChanged("dungee_eyePatch");
    }
	
    public void OnDestroy() {
        Store.Instance.DeregisterListener(this);
    }
	
    public void OnStoreItemChanged(string itemId) {
        if("dungee_beard".Equals(itemId)) {
            if(Store.Instance.IsEquipped(itemId)) {
                EquipMoustache(facialHairPrefab);
            } else {
                EquipMoustache(null);
            }
        } else if("dungee_eyePatch".Equals(itemId)) {
            if(Store.Instance.IsEquipped(itemId)) {
                EquipHat(eyePatchPrefab);
            } else {
                EquipHat(null);
            }
        }
    }
}
