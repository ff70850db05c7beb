using System;
using UnityEngine;

/// <summary>
/// Kept across scene loads as a single instance; holds the items and runs purchases through its store.
/// The scene sets the prices of the items.
/// </summary>
public class DDDStoreManager : MonoBehaviour {

	public static DDDStoreManager Instance;

	public DDDItemNonconsumable[] nonconsumables = { new DDDItemNonconsumable("noads"), new DDDItemNonconsumable("train") };
	public DDDItemConsumable[] consumables = { new DDDItemConsumable("pack1"), new DDDItemConsumable("pack2"), new DDDItemConsumable("pack3") };

	[HideInInspector]
	public bool inited;
	public BillingStore store;

	void Awake () {
		if (Instance) {
			Destroy(gameObject);
			return;
		}
		Instance = this;
		DontDestroyOnLoad(gameObject);
		store = new BillingStore();
		store.onInit = (ok) => { inited = ok; };
		store.Init();
	}

	public DDDItemBase FindItemByID (string id) {
		foreach (DDDItemBase item in nonconsumables) {
			if (item.id == id) return item;
		}
		foreach (DDDItemBase item in consumables) {
			if (item.id == id) return item;
		}
		return null;
	}

	public void BuyItem (DDDItemBase item, Action<DDDItemBase> onSuccess, Action<DDDItemBase> onFail) {
		store.Buy(item, onSuccess, onFail);
	}

	public void Restore () {
		store.Restore();
	}
}
