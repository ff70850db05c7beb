/*
 * Runs a real-time repair countdown for the train selected in the menu. SetRepair flags that train
 * as under repair and saves the current clock time to PlayerPrefs. OpenTimer later rebuilds that
 * start time and calls checkTime once per second, which updates the timer text and restarts the
 * LerpTime progress animation. When secondsLeft have passed, or the player pays gold in
 * TryPayRepair, RepairDone restores the train's speed stats and refreshes the menu.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;

// менеджер ремонта
public class RepairManager : MonoBehaviour
{
    [Header("Текст таймера:")]
    public Text textTimer;

    [Header("Картинка прогресса:")]
    public Image progress;

    [Header("Окно магазина:")]
    public GameObject Shop;

    [Header("Окно ремонта:")]
    public GameObject RepairWindow;

    [Header("Сколько времени должно пройти по таймеру:")]
    public int secondsLeft = 1200;

    private int hour, minutes, seconds, totalLeftSeconds;

    private DateTime dt, dt2;

    private float targetTime = 20f;

    /// <summary>
    /// Read by HasDamaged; the index must be 0 to 3, or the lookup throws.
    /// </summary>
    private bool[] damageTrain = new bool[4];

    public static bool enabledTimer;

    public static RepairManager Instance = null;
    void Start()
    {
        Instance = this;
    }
    public void OpenTimer()
    {
        // Cancels any earlier countdown so that reopening does not stack repeating calls.
        CancelInvoke("checkTime");

        int currentIndex = MenuController.Instance.currentTrain;

		// Rebuilds the start time from the keys SetRepair wrote for this train index.
		dt = new DateTime(PlayerPrefs.GetInt("yr" + currentIndex),
                          PlayerPrefs.GetInt("mh" + currentIndex),
                          PlayerPrefs.GetInt("dy" + currentIndex),
                          PlayerPrefs.GetInt("hr" + currentIndex),
                          PlayerPrefs.GetInt("me" + currentIndex),
                          PlayerPrefs.GetInt("sd" + currentIndex));

        dt2 = DateTime.Now;

        hour = (int)(dt2 - dt).TotalHours;
        minutes = (int)((dt2 - dt).TotalMinutes - 60 * hour);
        seconds = (int)((dt2 - dt).TotalSeconds - 60 * minutes);

        InvokeRepeating("checkTime", 0f, 1f);
    }

    void checkTime()
    {
        dt2 = DateTime.Now;

        hour = (int)(dt2 - dt).TotalHours;
        minutes = (int)((dt2 - dt).TotalMinutes - 60 * hour);
        seconds = (int)((dt2 - dt).TotalSeconds - 60 * hour * 60 - minutes * 60);

        // Remaining time: for example, secondsLeft 1200 with 300 seconds elapsed gives 900.
        totalLeftSeconds = secondsLeft - (int)(dt2 - dt).TotalSeconds;

        // Restarting keeps a single progress animation running per tick.
        StopCoroutine("LerpTime");
        StartCoroutine("LerpTime");

        if (totalLeftSeconds > 0)
        {
            // Splits the remainder for display: 900 gives 0 hours, 15 minutes and 0 seconds, shown
            // as 00:15:00.
            int hour = totalLeftSeconds / 3600;
            int minutes = (totalLeftSeconds % 3600) / 60;
            int seconds = totalLeftSeconds - hour * 3600 - minutes * 60;

            textTimer.text = hour.ToString("00") + ":" + minutes.ToString("00") + ":" + seconds.ToString("00");
        }
        else
        {
            // With no name given, this cancels every invoke on this behaviour, ending the
            // countdown.
            CancelInvoke();

            Stats.SetRepair(MenuController.Instance.currentTrain, false);

            RepairDone();
        }
    }

	public bool HasDamaged(int i)
	{
		if (damageTrain[i])
		{
			return true;
		}

		return false;
	}

    public void SetRepair()
    {
        int currentIndex = MenuController.Instance.currentTrain;

        Stats.SetRepair(currentIndex, true);
        Stats.SetDamaged(currentIndex, false);

        // Date parts are stored separately, one key per part, with the train index appended.
        PlayerPrefs.SetInt("yr" + currentIndex, DateTime.Now.Year);
        PlayerPrefs.SetInt("mh" + currentIndex, DateTime.Now.Month);
        PlayerPrefs.SetInt("dy" + currentIndex, DateTime.Now.Day);
        PlayerPrefs.SetInt("hr" + currentIndex, DateTime.Now.Hour);
        PlayerPrefs.SetInt("me" + currentIndex, DateTime.Now.Minute);
        PlayerPrefs.SetInt("sd" + currentIndex, DateTime.Now.Second);

        PlayerPrefs.Save();
    }

    public void RepairDone()
    {
        CancelInvoke("checkTime");


        Stats.ResetMaxSpeed(MenuController.Instance.currentTrain);
        Stats.ResetMaxSpeedFill(MenuController.Instance.currentTrain);
        Stats.SetRepair(MenuController.Instance.currentTrain, false);

		TrainStatistic.Instance.LoadDataSpeed();

		ShopSubway.Instance.AnimationCoins();

		MenuScores.Instance.checkAccess(MenuController.Instance.currentTrain);

		TrainStatistic.Instance.SetTrain(MenuController.Instance.currentTrain);
    }

    public void SetTimeRepair()
    {
    }

	/// <summary>
	/// Pays 15 gold to finish the repair at once; with too little gold it opens the shop window
	/// instead.
	/// </summary>
	public void TryPayRepair()
	{
		if (Stats.Gold >= 15)
		{
			Stats.Gold -= 15;

			SoundPlayer.Instance.Play("coins", 1f);

			RepairDone();

			RepairWindow.SetActive(false);
		}
		else
		{
			Shop.SetActive(true);
		}
	}

    IEnumerator LerpTime()
    {
        float duration = 1f;
        // Unscaled time keeps the animation running when timeScale is zero.
        float end = Time.unscaledTime + duration;
        while (Time.unscaledTime < end)
        {
            // t rises from 0 to 1 over the second; with 900 of 1200 seconds left, the fill moves
            // toward 0.25.
            float t = (end - Time.unscaledTime) / duration;

            t = 1f - t;

			float elapsed = secondsLeft - totalLeftSeconds;

			progress.fillAmount = Mathf.Lerp(progress.fillAmount, elapsed / secondsLeft, t);

            yield return null;
        }
    }
}
