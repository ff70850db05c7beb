/*
 * Ties the ad SDK's cross-click event to the ad-removal purchase and reacts to its outcome from a
 * single object that survives scene loads. Awake keeps the first instance and destroys later
 * copies. Activate, run from Awake, Start and OnEnable, hides the cross or disables banners and
 * subscribes BuyNoADS once. Update polls the store every frame to disable banners after the
 * purchase. A failed purchase re-enables canShow so DelayShow can show an interstitial.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class InAppSubway : MonoBehaviour {

	/// <summary>
	/// Stays true until 11 seconds after Awake, or until BuyNoADS runs.
	/// </summary>
	public static bool startScreen = true;
	/// <summary>
	/// Cleared when a purchase starts or succeeds and set again on failure; DelayShow and
	/// OnFinishedAlarm show interstitials only while it is true.
	/// </summary>
	public static bool canShow = true;
	
	void offStart () {
		startScreen = false;
	}

	/// <summary>
	/// Static, so the handler is added once even though Activate runs from three callbacks.
	/// </summary>
	public static bool subscribe;

	int numPack;

	void OnEnable () {
		Invoke("Activate", 0.3f);
	}

	void Activate () {
		// While banners are on, only the cross is switched off; once ads are disabled, DisableAd
		// is applied again.
		if(!AMEvents.Ad.Banner.IsAdDisabled()) {
			AMEvents.Ad.EnableCross(false);		
		}

		else {
			AMEvents.Ad.Banner.DisableAd();
		}
		
		if(!subscribe) {
			AMEvents.Ad.CrossClicked += BuyNoADS;
			subscribe = true;
			CDebug.Log("Подписались InAppSub");
		}
	}

	public static InAppSubway Instance;

	void Awake () {
		if (Instance) {
			Destroy(gameObject);
		}
		else {
			Instance = this;
			Activate();
			DontDestroyOnLoad(gameObject);
		}

		if (startScreen)
			Invoke("offStart", 11.0f);
	}

	void Start () {
		Invoke("Activate", 0.3f);
	}

	void OnDisable () {
		AMEvents.Ad.CrossClicked -= BuyNoADS;
		subscribe = false;
		CDebug.Log("Отписались InAppSub");
	}

	void Update () {
		if (DDDStoreManager.Instance.inited) {
			// Index 0 of nonconsumables is read as the ad-removal purchase here and in BuyNoADS.
			if (DDDStoreManager.Instance.nonconsumables[0].bought)
            {
                AMEvents.Ad.Banner.DisableAd();
                if (ShopSubway.Instance != null) {
                	ShopSubway.Instance.DisabledADS ();
                }
            }
		}
	}

    public void BuyNoADS() {
        if (DDDStoreManager.Instance.inited) {
            LoadProgressBar.startWindow = true;
			canShow = false;
			
            // The item is found by the "noads" ID, but the already-bought check reads
            // nonconsumables[0].
            DDDItemBase noAdsItem = DDDStoreManager.Instance.FindItemByID("noads");
            if (!DDDStoreManager.Instance.nonconsumables[0].bought) {     
                DDDStoreManager.Instance.BuyItem(noAdsItem, OnSuccessADS, OnFailADS);
            }
        }
		// Cleared even when the store is not ready.
		startScreen = false;
    }

    void OnSuccessADS(DDDItemBase item) {
		LoadProgressBar.startWindow = false;
		canShow = false;
		AMEvents.Ad.Banner.DisableAd();
		CDebug.Log("Реклама отключена!");
    }

    void OnFailADS(DDDItemBase item) {
		LoadProgressBar.startWindow = false;
		canShow = true;
		Invoke("DelayShow", 0.4f);
		if (!AMUtils.AMNetwork.IsConnected()) {
			HelperAlarm.Instance.CrossAlarm();
		}
    }	

	void DelayShow () {
		if (canShow) {
			if (SceneManager.GetActiveScene().name == "menu" || SceneManager.GetActiveScene().name == "loading" ) {
				if (!AMEvents.Ad.Banner.IsAdDisabled()) {
					AMEvents.Ad.Interstitial.ShowInterstitial();        
				}
			}
		}
	}

	public void OnFinishedAlarm () {
		// Unlike DelayShow, this shows an interstitial only while offline.
		if (canShow && !AMUtils.AMNetwork.IsConnected()) {
			if (SceneManager.GetActiveScene().name == "menu" || SceneManager.GetActiveScene().name == "loading" ) {
				if (!AMEvents.Ad.Banner.IsAdDisabled()) {
					AMEvents.Ad.Interstitial.ShowInterstitial();        
				}
			}
		}
	}
}
