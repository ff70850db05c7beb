/*
 * Replays the logoInternet tween when the ad cross is clicked while offline and banners are still
 * enabled, subscribing only between OnEnable and OnDisable.
 */
using UnityEngine;

public class LoaderNoInternet : MonoBehaviour {

	public static LoaderNoInternet Instance;

	public TweenTransform logoInternet;

	void Awake () {
		Instance = this;
	}

	void OnEnable () {
        AMEvents.Ad.CrossClicked += ShowAttention;
		CDebug.Log("Подписались в загрузке");
	}

	// Update is called once per frame
	void Update () {
	
	}

	void OnDisable () {
		AMEvents.Ad.CrossClicked -= ShowAttention;
		CDebug.Log("Отписались в загрузке");
	}

	public void ShowAttention()
    {
        if (!AMUtils.AMNetwork.IsConnected() && !AMEvents.Ad.Banner.IsAdDisabled()) {
            // Resetting first makes each click restart the tween from its start.
            logoInternet.ResetToBeginning();
            logoInternet.PlayForward();
        }
		CDebug.Log("NO INTERNET CHECK");
    }

	 void ShowInEditor () {
        logoInternet.ResetToBeginning();
        logoInternet.PlayForward();
    }
}
