/*
 * Mirrors store readiness in a price label and a no-internet texture by polling CheckPrice every
 * second from Start. It forwards train, ad-removal and restore buttons to the store or to
 * InAppSubway. When the store is not ready or there is no network, it raises the HelperAlarm cross
 * alarm instead.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ShopBeijing : MonoBehaviour {

	public UILabel Price;
	public UITexture NoInternet;

	public GameObject RemoveBtn;

	void Start () {
		InvokeRepeating("CheckPrice", 0, 1f);
	}
	
	public void CheckPrice () {
		if (DDDStoreManager.Instance != null) {
			if (DDDStoreManager.Instance.inited) {
				Price.enabled = true;
				NoInternet.enabled = false;
				// Shows the price of nonconsumables[1], while the remove button hides on
				// nonconsumables[0].
				Price.text = "" + DDDStoreManager.Instance.nonconsumables[1].price;
				if (DDDStoreManager.Instance.nonconsumables[0].bought) {
					RemoveBtn.SetActive(false);
				}
			}

			else {
				Price.enabled = false;
				NoInternet.enabled = true;
			}
		}

		else {
			Price.enabled = false;
			NoInternet.enabled = true;
			return;
		}
	}

	public void BuyTrain () {
		SoundPlayer.Instance.PlayClick();
		if (DDDStoreManager.Instance != null) {
			if (DDDStoreManager.Instance.inited) {
				DDDItemBase item = DDDStoreManager.Instance.FindItemByID("train");
				// No failure callback is passed, so a failed purchase gets no response here.
				DDDStoreManager.Instance.BuyItem(item, OnSuccessTrain, null);
			}

			else {
				HelperAlarm.Instance.CrossAlarm();
			}
		}

		else {
			return;
		}
	}	

	public void BuyNoAds () {
		if (!AMUtils.AMNetwork.IsConnected()) {
			HelperAlarm.Instance.CrossAlarm();
		}
		else {
			InAppSubway.Instance.BuyNoADS();
		}
	}

	void OnSuccessTrain (DDDItemBase item) {
		// Stores "boughtTrain" as 1 and saves at once before refreshing MenuScores.
		PlayerPrefs.SetInt("boughtTrain", 1);
		PlayerPrefs.Save();
		MenuScores.Instance.CheckScores();
	}

	public void Restore()
    {
        if (DDDStoreManager.Instance.inited) {
        	DDDStoreManager.Instance.Restore();
        	SoundPlayer.Instance.PlayClick();
    	}

        else {
        	HelperAlarm.Instance.CrossAlarm();
        	SoundPlayer.Instance.PlayClick();
        	CDebug.Log("Не получилось вызвать Restore.");
            return;
        }
    }
}
