/*
 * Runs a reward cooldown that survives restarts. Set stores the current local time as six
 * PlayerPrefs ints and raises timerReward. timerActivate, or Start when that flag is already set,
 * rebuilds the start time, swaps the button for the timer and calls checkTime every second. Set
 * has to run first, since the start time comes from those keys.
 */
using UnityEngine;
using UnityEngine.UI;
using System;


public class timerContent : MonoBehaviour {
	public GameObject ActiveButton, TimerObj;
	public Text textTimer;

	private int hour, minutes, seconds;
	/// <summary>
	/// Cooldown length in seconds; the default is one hour.
	/// </summary>
	public int secondsLeft = 60 * 60;
	private DateTime dt;
	private DateTime dt2;

	static public bool enabledTimer;

	public static timerContent Instance = null;

	void Start () {
        
        Instance = this;
		// Если таймер запущен
		if (PlayerPrefs.GetInt ("timerReward", 0) == 1) { 
			ActiveButton.SetActive (false);
			TimerObj.SetActive (true);

			dt = new DateTime(PlayerPrefs.GetInt("yr"), PlayerPrefs.GetInt("mh"), PlayerPrefs.GetInt("dy"), PlayerPrefs.GetInt("hr"), PlayerPrefs.GetInt("me"), PlayerPrefs.GetInt("sd"));
			dt2 = DateTime.Now;
			
			hour = (int)(dt2 - dt).TotalHours;
			minutes = (int)((dt2 - dt).TotalMinutes - 60 * hour);
			seconds = (int)((dt2 - dt).TotalSeconds - 60 * minutes);

			InvokeRepeating("checkTime", 0, 1.0f);
		}
	}

	void checkTime() {
		
		dt2 = DateTime.Now;
		
		hour = (int)(dt2 - dt).TotalHours;
		minutes = (int)((dt2 - dt).TotalMinutes - 60 * hour);
		seconds = (int)((dt2 - dt).TotalSeconds - 60 * hour * 60 - minutes * 60);

		// Remaining time is the cooldown minus the elapsed seconds. For example, 3600 − 725 = 2875
		// shows 0:47:55. There is no zero padding, so 65 seconds left shows 0:1:5.
		int leftSeconds = secondsLeft - (int)(dt2 - dt).TotalSeconds;
		if(leftSeconds > 0){
			int leftHour = leftSeconds / 3600;
			int leftMins = (leftSeconds % 3600) / 60;
			int leftSec = leftSeconds - (leftHour * 3600) - (leftMins * 60) ;
			
			textTimer.text = "" + leftHour + ":" + leftMins + ":" + leftSec;
			
		}

		else {
			// Time is up: restore the button, stop the repeating call and clear timerReward so the
			// next Start does not restart the countdown.
			textTimer.enabled = false;
			ActiveButton.SetActive (true);
			TimerObj.SetActive (false);

			CancelInvoke();
			PlayerPrefs.SetInt("timerReward", 0);
			PlayerPrefs.Save();
		}
	}
	
	public void Set(){
		PlayerPrefs.SetInt("yr", DateTime.Now.Year);
		PlayerPrefs.SetInt("mh", DateTime.Now.Month);
		PlayerPrefs.SetInt("dy", DateTime.Now.Day);
		PlayerPrefs.SetInt("hr", DateTime.Now.Hour);
		PlayerPrefs.SetInt("me", DateTime.Now.Minute);
		PlayerPrefs.SetInt("sd", DateTime.Now.Second);

		PlayerPrefs.SetInt("timerReward", 1);
		PlayerPrefs.Save();
	}
	public void timerActivate(){

		// Re-enables the text, which checkTime hides when a previous countdown ended.
		textTimer.enabled = true;
		ActiveButton.SetActive (false);
		TimerObj.SetActive (true);
		
		
		dt = new DateTime(PlayerPrefs.GetInt("yr"), PlayerPrefs.GetInt("mh"), PlayerPrefs.GetInt("dy"), PlayerPrefs.GetInt("hr"), PlayerPrefs.GetInt("me"), PlayerPrefs.GetInt("sd"));
		
		dt2 = DateTime.Now;
		hour = (int)(dt2 - dt).TotalHours;
		minutes = (int)((dt2 - dt).TotalMinutes - 60 * hour);
		seconds = (int)((dt2 - dt).TotalSeconds - 60 * minutes);
		
		
		InvokeRepeating("checkTime", 0, 1.0f);
	}
}
