/*
 * Runs the in-game shop, covering Silver and Gold balances in Stats, real-money gold packs, ad
 * removal and restore. Start clamps negative balances, schedules the coin animation and repeats
 * UpdatePrices every second. Update also calls UpdatePrices every frame, so price labels follow
 * store readiness. ChangePrice records the selected item in current, which tryPaySilver and
 * tryPayGold charge for. BuyPack remembers numPack until the store's success callback credits gold
 * through AccessPack.
 */
using Components;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SceneManagement;

public class ShopSubway : MonoBehaviour {

	public static ShopSubway Instance;

	/// <summary>
	/// Index into pricesSilver and pricesGold set by ChangePrice; it is 0 until a selection is
	/// made.
	/// </summary>
	int current;

	[Header("Контент который отключается в платной версии:")]
	public GameObject ShopBtn;
	public Image PlusShop;

	[Header("Обозначения в интерфейсе:")]
	public Text[] SilverUI;
	public Text[] GoldUI;

	[Header("Ценники:")]
	public Text PriceSilver;	
	public Text PriceGold;

	/// <summary>
	/// Values the coin labels last showed; LerpCoins counts from them, so the first run counts up
	/// from 0.
	/// </summary>
	int lastSilver  = 0;
	int lastGold = 0;

	float duration = 2.0f;
	float durationColor = 0.5f;

	[Header("Здесь указываем цены на платный контент:")]
	public int Pack1;
	public int Pack2;
	public int Pack3;

	/// <summary>
	/// OnSuccessPack reads whatever value the latest BuyPack stored here.
	/// </summary>
	int numPack;
	
	[Header("Здесь указываем цены в серебре за игровой контент:")]
	public int[] pricesSilver;

	[Header("Здесь указываем цены в золоте за игровой контент:")]
	public int[] pricesGold;

	public Image SilverBtn;

	[Header("Окно Магазина:")]
	public GameObject ShopWindow;

	[Header("Ценники в магазине:")]
	public Text[] prices;

	[Header("Статус покупки ADS:")]
	public GameObject priceNoAds;
	public GameObject BuyedAds;

	public bool pushedNoAds;
	public bool bought;

	[Header("Контент который реагирует на интернет соединение:")]
	public GameObject[] NoInternet;

	void Awake () {
		Instance = this;
	}

	void Start () {
		// Screenshot builds hide the shop button and set fixed balances of 500 silver and 5000
		// gold on every Start.
		if (AMConfigsParser.AMBuildParamsInside.build_type == "screenshot") {
			PlusShop.enabled = false;
			ShopBtn.SetActive(false);
			Stats.Silver = 500;
			Stats.Gold = 5000;
			CDebug.Log("Платная или скриншотная версия.");
		}
	
		if (Stats.Silver < 0) {
			Stats.Silver = 0;
		}

	    if (Stats.Gold < 0) {
	    	Stats.Gold = 0;
	    }

		Invoke("AnimationCoins", 0.5f);

		InvokeRepeating("UpdatePrices", 1.0f, 1.0f);

		if (DDDStoreManager.Instance != null) {	
			if (DDDStoreManager.Instance.inited) {
        		UpdatePrices();
    		}

    		// Skipped when there is no store manager; UpdatePrices then shows the no-internet
    		// objects within a second.
    		foreach (GameObject noInternetItem in NoInternet) {
    			noInternetItem.SetActive(!DDDStoreManager.Instance.inited);
    		}
    	}		
	}

	// Обязательно
	void OnDisable () {
		CancelInvoke("UpdatePrices");
	}

	void Update () {
		UpdatePrices();
	}

	public void DisabledADS() {
		priceNoAds.SetActive(false);
		BuyedAds.SetActive(true);
	}

	// Открытие окна магазина.
	public void OpenShop () {
		ShopWindow.SetActive(true);
		SoundPlayer.Instance.PlayClick();
	}

	public void NoAds() {
		if (AMUtils.AMNetwork.IsConnected()) {
			InAppSubway.Instance.BuyNoADS();
		}
		else {
			HelperAlarm.Instance.CrossAlarm();
		}
	}

	// Логика кнопок.
	public void BuyPack(int i) {
		numPack = i;
		// The ID is built from the argument, so BuyPack(2) looks up "pack2"; the lookup happens
		// before the inited check.
		DDDItemBase itempack = DDDStoreManager.Instance.FindItemByID("pack" + numPack);
		if (DDDStoreManager.Instance.inited) {
	        DDDStoreManager.Instance.BuyItem(itempack, OnSuccessPack, null);
        }

        else {
        	HelperAlarm.Instance.CrossAlarm();
        }	 
	}

    void OnSuccessPack(DDDItemBase item) {
        AccessPack(numPack);
        CDebug.Log("Купили пак = " + numPack);
    }

	// Обновление цен и бонусов для покупки в игровом магазине.
	void UpdatePrices() {	
		if (DDDStoreManager.Instance != null) {
			if (DDDStoreManager.Instance.inited) {
				foreach (Text item in prices) {
					item.enabled = true;
				}
            	foreach (GameObject noInternetItem in NoInternet) {
            		noInternetItem.SetActive(false);
            	}
            	// prices holds at least four labels: ad removal, then store consumables 0, 1 and 2.
            	prices[0].text = DDDStoreManager.Instance.nonconsumables[0].price;
            	prices[1].text = DDDStoreManager.Instance.consumables[0].price;
            	prices[2].text = DDDStoreManager.Instance.consumables[1].price;
            	prices[3].text = DDDStoreManager.Instance.consumables[2].price;
            	if (DDDStoreManager.Instance.nonconsumables[0].bought) {
	                priceNoAds.SetActive(false);
	                BuyedAds.SetActive(true);
	            }
	        }
	        else {
	        	foreach (Text item in prices) {
					item.enabled = false;
				}
		    	foreach (GameObject noInternetItem in NoInternet) {
		    		noInternetItem.SetActive(true);
		    	}
	        }
        }
        else {
	        foreach (Text item in prices) {
				item.enabled = false;
			}
	    	foreach (GameObject noInternetItem in NoInternet) {
	    		noInternetItem.SetActive(true);
	    	}
        }
	}

	// Меняет ценники.
	public void ChangePrice (int numTrain) {
		current = numTrain;
		// The same index must be valid in both arrays, for example ChangePrice(3) shows
		// pricesSilver[3] and pricesGold[3].
		PriceSilver.text = "" + pricesSilver[numTrain];
		PriceGold.text = "" + pricesGold[numTrain];
	}

	// Пытаемся оплатить разблокировку в серебре.
	public void tryPaySilver () {
		if (Stats.Silver >= pricesSilver[current]) {
			// The train is unlocked first and silver is deducted only if checkAccess confirms it;
			// with 300 silver and a price of 250, 50 remains.
			Stats.BuyTrain(current);
			if (MenuScores.Instance.checkAccess(current)) {
				Stats.Silver -= pricesSilver[current];
				MenuScores.Instance.CheckScores();
				AnimationCoins();
				SoundPlayer.Instance.Play("coins", 1.0f);	
			}

			else {
				CDebug.Log("В режиме покупки tryPaySilver что-то пошло не так.");
			}
		}

		else {
			// Stopping first makes repeated taps restart the red flash from the beginning.
			StopCoroutine("LerpBlock");
			StartCoroutine("LerpBlock");
  			SoundPlayer.Instance.Play("speed_ticket", 1.0f);
		}
	}

	//  Пытаемся оплатить в золоте.
	public void tryPayGold () {
		if (Stats.Gold >= pricesGold[current]) {
			Stats.BuyTrain(current);
			if (MenuScores.Instance.checkAccess(current)) {
				Stats.Gold -= pricesGold[current];
				MenuScores.Instance.CheckScores();
				AnimationCoins();
				SoundPlayer.Instance.Play("coins", 1.0f);	
			}

			else {
				CDebug.Log("В режиме покупки tryPayGold что-то пошло не так.");
			}
		}

		else {
			// Not enough gold opens the shop window instead of charging.
			MenuController.Instance.OpenShop();
		}
	}

	// Вызывает плавную анимацию внутриигровых монет.
	public void AnimationCoins () {
		// Only one count runs at a time; a restarted run begins from lastSilver and lastGold,
		// which an interrupted run never updated.
		StopCoroutine("LerpCoins");
		StartCoroutine("LerpCoins");
	}

	IEnumerator LerpCoins () {
	    // Обратный отсчет.
	    float targetS = Stats.Silver;
	    float targetG = Stats.Gold;
	    float end = Time.unscaledTime + duration;
	    while (Time.unscaledTime < end) {
	        // Интерполяция.
	        float t = (end - Time.unscaledTime) / duration;
	        t = 1.0f - t;
	        foreach (Text item in SilverUI) {
	        	item.text = "" + (int) Mathf.Lerp(lastSilver, targetS, t);
	        }
	        
	        foreach (Text item in GoldUI) {
	        	item.text = "" + (int) Mathf.Lerp(lastGold, targetG, t);
	        }
	        
	        // Ждем.
	        yield return null;
	    }

	    // Writes the exact balances, since the loop can end before t reaches 1.
	    foreach (Text item in SilverUI) {
	    	item.text = "" + Stats.Silver;
	    }

	    foreach (Text item in GoldUI) {
	     	item.text = "" + Stats.Gold;
	    }

	    lastSilver = Stats.Silver;
	    lastGold = Stats.Gold;
	}

	// Реакция иконки серебра в случае нехваток средств для покупки в меню. Это плавный переход от красного к белому.
	IEnumerator LerpBlock () {
	    // Обратный отсчет.
	    float end = Time.unscaledTime + durationColor;
	    while (Time.unscaledTime < end) {
	        // Интерполяция.
	        float t = (end - Time.unscaledTime) / durationColor;
	        t = 1.0f - t;
	        // Fades the silver icon from red to white over durationColor seconds.
	        SilverBtn.color = Color.Lerp(Color.red, Color.white, t);
	        
	        // Ждем.
	        yield return null;
	    }

	    SilverBtn.color = Color.white;
	}

	public void AccessPack (int num) {
		switch (num) {
			case 1:
				Stats.Gold += Pack1;
				break;
			case 2:
				Stats.Gold += Pack2;
				break;
			case 3:
				Stats.Gold += Pack3;
				break;
			// Any number other than 1, 2 or 3, such as 0 or 4, also credits Pack1.
			default:
				Stats.Gold += Pack1;
				break;
		}

		// Sound and coin animation follow every credit, including the default case.
		SoundPlayer.Instance.Play("cashier", 1.0f);

		AnimationCoins();
	}

	/// <summary>
	/// Same flow as the shop restore in ShopBeijing, but no click sound plays when the store is not
	/// ready.
	/// </summary>
	public void Restore()
    {
        if (DDDStoreManager.Instance.inited) {
        	DDDStoreManager.Instance.Restore();
        	SoundPlayer.Instance.PlayClick();
    	}

        else {
        	HelperAlarm.Instance.CrossAlarm();
        	CDebug.Log("Не получилось вызвать Restore.");
            return;
        }
    }
}
