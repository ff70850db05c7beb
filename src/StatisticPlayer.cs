/*
 * Shows the player's level, rank images and total trips, passengers and tickets, read from
 * PlayerPrefs and Stats. UpdateInformation loads all of this and fills both bars with Stats.Exp
 * divided by a target taken from UtilSkill. It runs in Awake, again one second later and after
 * ResultReward. While the info window is open, FixedUpdate counts the three totals up from zero in
 * steps of two.
 */
using Components;
using UnityEngine;
using UnityEngine.UI;

public class StatisticPlayer : MonoBehaviour
{
	public static StatisticPlayer Instance;

	[Header("MainUI:"), Space(10f)]
	public GameObject Canvas;

	public GameObject Menu;

	public GameObject InfoWindow;

	public GameObject LevelTop;

	public GameObject InfoBtnTrain;

	public GameObject SelectTrains;

	[Header("Parameters:"), Space(10f)]
	public Text NameCurrentRank;

	public Text MainLevel;

	public Text Passengers;

	public Text Trips;

	public Text Tickets;

	public Image[] Pers;

	public Image[] ZvanieStatisticWindow;

	public Image[] ZvanieMain;

	public Image[] Avatar;

	public Image FillLevel;

	public Image FillMainScreen;

	[HideInInspector]
	public int curLevel;

	public int zvanie;

	/// <summary>
	/// True only while the info window is open, and it gates the count-up in FixedUpdate.
	/// </summary>
	private bool counting;

	/// <summary>
	/// Each N field holds a target read from PlayerPrefs and each Cur field the value shown;
	/// UpdateInformation resets the Cur fields to 0.
	/// </summary>
	private float passN = 1f;

	private float passCur = 1f;

	private float tripsN = 1f;

	private float tripsCur = 1f;

	private float ticketsN = 1f;

	private float ticketsCur = 1f;

	private float currentMoney = 1f;

	private float targetMoney = 1f;

	private string nameOfCurrentRank = string.Empty;

	private void Awake()
	{
		StatisticPlayer.Instance = this;
		// Reads UtilSkill.Instance, so that object must already be assigned when this Awake runs.
		this.UpdateInformation();
		base.Invoke("More", 1f);
	}

	private void More()
	{
		this.UpdateInformation();
	}

	private void FixedUpdate()
	{
		if (this.counting)
		{
			// With 721 trips the label shows 0, 2, …, 720, then 722 for one tick, and then 721,
			// because CountNum clamps only on the call after it passes n.
			this.Trips.text = string.Empty + (this.tripsCur = (int)this.CountNum(this.tripsCur, this.tripsN));
			this.Passengers.text = string.Empty + (this.passCur = (int)this.CountNum(this.passCur, this.passN));
			this.Tickets.text = string.Empty + (this.ticketsCur = this.CountNum(this.ticketsCur, this.ticketsN));
		}
	}

	/// <summary>
	/// Adds 15 experience, then refreshes so both bars reflect the new Stats.Exp.
	/// </summary>
	public void ResultReward()
	{
		Stats.Exp += 15;
		UtilSkill.Instance.Game = false;
		UtilSkill.Instance.QuickRes(this.curLevel);
		this.UpdateInformation();
	}

	public void OpenInfo()
	{
		SoundPlayer.Instance.PlayClick();
		this.LevelTop.SetActive(false);
		this.Canvas.SetActive(true);
		this.counting = true;
		this.InfoWindow.SetActive(true);
		this.Menu.SetActive(false);
		MenuController.Instance.OpenInfo();
	}

	public void CloseInfo()
	{
		SoundPlayer.Instance.PlayClick();
		this.LevelTop.SetActive(true);
		this.counting = false;
		this.Menu.SetActive(true);
		this.InfoWindow.SetActive(false);
		// The train buttons come back only if the menu is still on the train screen.
		if (MenuController.Instance.StatusMenu == MenuController.statusMenu.selectTrains)
		{
			this.InfoBtnTrain.SetActive(true);
			this.SelectTrains.SetActive(true);
		}
	}

	private void UpdateInformation()
	{
		// This build type writes a fixed profile into PlayerPrefs before it is read below, so the
		// level label shows 60 (59 + 1).
		if (AMConfigsParser.AMBuildParamsInside.build_type == "screenshot")
		{
			this.curLevel = 59;
			Stats.Exp = 19601;
			this.currentMoney = Stats.Exp;
			PlayerPrefs.SetInt("lvlP", this.curLevel);
			PlayerPrefs.Save();
			PlayerPrefs.SetInt("persImage", 3);
			PlayerPrefs.Save();
			PlayerPrefs.SetInt("howNext", 60);
			PlayerPrefs.Save();
			PlayerPrefs.SetInt("tickets", 37);
			PlayerPrefs.SetInt("passengers", 1349);
			PlayerPrefs.SetInt("trips", 721);
			PlayerPrefs.Save();
		}
		else
		{
			this.curLevel = PlayerPrefs.GetInt("lvlP", 0);
			this.currentMoney = Stats.Exp;
		}
		this.MainLevel.text = string.Empty + (this.curLevel + 1);
		this.Trips.text = string.Empty + PlayerPrefs.GetInt("trips", 0);
		this.Passengers.text = string.Empty + PlayerPrefs.GetInt("passengers", 0);
		this.Tickets.text = string.Empty + PlayerPrefs.GetInt("tickets", 0);
		this.ticketsN = PlayerPrefs.GetInt("tickets", 0);
		this.passN = PlayerPrefs.GetInt("passengers", 0);
		this.tripsN = PlayerPrefs.GetInt("trips", 0);
		this.tripsCur = this.passCur = this.ticketsCur = 0f;
		this.zvanie = PlayerPrefs.GetInt("persImage", 0);
		// zvanie must be a valid index into all four image arrays; of these, only Pers is cleared
		// before the chosen image is enabled.
		this.ZvanieStatisticWindow[this.zvanie].enabled = true;
		this.ZvanieMain[this.zvanie].enabled = true;
		foreach (Image image in this.Pers)
		{
			image.enabled = false;
		}
		this.Pers[this.zvanie].enabled = true;
		this.Avatar[this.zvanie].enabled = true;
		// Below level 58 the target is lvlCur[curLevel]; from 58 on it is lvlCur[59], so lvlCur
		// needs at least 60 entries.
		if (this.curLevel < 58)
		{
			int howNext = UtilSkill.Instance.HowNextRank(this.curLevel);
			PlayerPrefs.SetInt("howNext", howNext);
			PlayerPrefs.Save();
		}
		if (this.curLevel < 58)
		{
			this.targetMoney = UtilSkill.Instance.lvlCur[this.curLevel];
		}
		else
		{
			this.targetMoney = UtilSkill.Instance.lvlCur[59];
		}
		this.FillMainScreen.fillAmount = this.currentMoney / this.targetMoney;
		this.FillLevel.fillAmount = this.currentMoney / this.targetMoney;
	}

	/// <summary>
	/// The step is 2 for any nonzero n; when n is 0 and value is 0, the first branch is skipped and
	/// 0 is returned.
	/// </summary>
	public float CountNum(float value, float n)
	{
		float step = 2f * n / n;
		if (value < n)
		{
			value += step;
			return value;
		}
		value = n;
		return value;
	}

	/// <summary>
	/// Indexes 0 to 3 map to localized rank strings; any other index is logged and returns the
	/// empty result.
	/// </summary>
	public string GetNameRank(int index)
	{
		string result = string.Empty;
		switch (index)
		{
		case 0:
			result = Localizator.GetString("zvanie_3class");
			break;
		case 1:
			result = Localizator.GetString("zvanie_2class");
			break;
		case 2:
			result = Localizator.GetString("zvanie_chief");
			break;
		case 3:
			result = Localizator.GetString("zvanie_superior");
			break;
		default:
			CDebug.Log("С индексами для звания в GetNameRank что-то пошло не так.");
			break;
		}
		return result;
	}
}
