/*
 * Subscribes to ad events 0.3 seconds after enabling and unsubscribes on disable. A cross click
 * replays the tween ts unless banner ads are disabled. The first interstitial or video finish
 * clears LoadProgressBar.startWindow.
 */
using UnityEngine;
using AMEvents;


public class HelperAlarm : MonoBehaviour {

	public static HelperAlarm Instance;
	public TweenTransform ts;

	/// <summary>
	/// Shared by all instances, so once it is false the start-window reset is skipped.
	/// </summary>
	public static bool look = true;

	void OnEnable()
	{
		Invoke ("ActivCross", 0.3f);
	}

	void OnDisable()
	{
		AMEvents.Ad.CrossClicked -= CrossAlarm;

		AMEvents.Ad.Interstitial.Finished -= OnFinishedFS;
		AMEvents.Ad.Interstitial.VideoFinished -= OnFinishedFS;

	}

	void Awake () {
		Instance = this;
	}

	void ActivCross()
	{
		AMEvents.Ad.CrossClicked += CrossAlarm;

		AMEvents.Ad.Interstitial.Finished += OnFinishedFS;
		AMEvents.Ad.Interstitial.VideoFinished += OnFinishedFS;


	}

	void OnFinishedFS(){
		if(look){
			look = false;
			LoadProgressBar.startWindow = false;		
		}
	}


	public void CrossAlarm()
	{
		if (!AMEvents.Ad.Banner.IsAdDisabled()) {
			ts.ResetToBeginning ();
			ts.PlayForward ();
		}
	}
}
