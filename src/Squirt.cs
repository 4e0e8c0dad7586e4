/*
 * Keeps Squirt's hat socket in step with two Store items. Both items share that one socket, so a
 * change to either re-checks both: squirt_hat wins when both are equipped, and the socket is
 * emptied when neither is.
 */
using System;
using UnityEngine;

public class Squirt : Sidekick, StoreEventListener {
	
    public GameObject pirateHatPrefab;
    public GameObject doRagPrefab;
	
    public void OnEnable() {
        Store.Instance.RegisterListener(this);
        OnStoreItemChanged("squirt_hat");
        OnStoreItemChanged("squirt_doRag");

    }
	
    public void OnDestroy() {
        Store.Instance.DeregisterListener(this);
    }
	
    public void OnStoreItemChanged(string itemId) {
        if("squirt_hat".Equals(itemId) || "squirt_doRag".Equals(itemId)) {
            if(Store.Instance.IsEquipped("squirt_hat")) {
                EquipHat(pirateHatPrefab);
            } else if(Store.Instance.IsEquipped("squirt_doRag")) {
                EquipHat(doRagPrefab);
            } else {
                EquipHat(null);
            }
        }
    }
}
