/*
 * Checks once a second whether the first non-consumable has been bought and hides the remove
 * button if so. When offline, Remove shows the no-internet notice for three seconds instead of
 * starting the purchase.
 */
using UnityEngine;

public class HPRemove : MonoBehaviour {

	public GameObject RemoveBtn;
	public GameObject NoInet;

	// Use this for initialization
	void Start () {
		InvokeRepeating("Check", 0f, 1f);
	}
	

	public void Check ()
	{
		// After the button has been hidden, the next tick takes the else branch and stops the
		// polling.
		if (RemoveBtn.activeSelf)
		{
			if (DDDStoreManager.Instance != null)
			{
				if (DDDStoreManager.Instance.inited)
				{
					if (DDDStoreManager.Instance.nonconsumables[0].bought)
					{
						RemoveBtn.SetActive(false);
						return;
					}
				}
			}
		} else
		CancelInvoke("Check");
	}

	public void Remove ()
	{
		if (!AMUtils.AMNetwork.IsConnected())
		  {
			RemoveBtn.SetActive(false);
			NoInet.SetActive(true);
			// OnRemove restores the button three seconds later.
			Invoke("OnRemove", 3f);
			  return;
		  }

		InAppSubway.Instance.BuyNoADS();
	}

	void OnRemove ()
	{
		NoInet.SetActive(false);
		RemoveBtn.SetActive(true);
	}
}
