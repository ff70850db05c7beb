/*
 * Drives the main menu of a train game through three states (main, train selection and map
 * selection), held in StatusMenu. PlayBtn starts two timed steps: the first picks train 0 and the
 * second slides in the selection panel. The Train1–Train4 handlers can be called directly or
 * through NextTrain and PrevTrain. Each one retargets the camera tween, moves the highlight, loads
 * skins and stores the train in PlayerPrefs when scoresController allows it. GoToMapSelect moves
 * on to maps, where ClickMap and its wrap-around neighbours set the scene name that GoToLevel
 * loads, and BackBtn returns any state to main.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuController : MonoBehaviour
{
	public enum statusMenu
	{
		main,
		selectTrains,
		selectMap
	}

	/// <summary>
	/// Assigned in Start, so other scripts such as StatisticPlayer can use it only after this
	/// object's Start has run.
	/// </summary>
	public static MenuController Instance;

	public CutScenesMenu CutSceneScript;

	public GameObject LevelContainer;

	public GirlPlayButtonControl gpB;

	public TweenTransform handle;

	public TweenTransform BackTween;

	public Transform levelPointTo;

	public Transform levelPointFrom;

	public TweenScale[] trainScale = new TweenScale[4];

	public TweenRotation rotationCam;

	public TweenAlpha LogoGame;

	public TweenTransform Girl;

	public GameObject[] LensTrains;

	public Transform[] posCam = new Transform[4];

	public GameObject TrainChooseGUI;

	public TweenPosition tweenCam;

	public Transform CameraTransform;

	public UILabel Kph;

	public UILabel Mph;

	public GameObject CanvasSelectTrains;

	public GameObject CanvasSelectMaps;

	public GameObject InfoBtn;

	public GameObject NextButton;

	public MenuScores scoresController;

	public GameObject TrainsUI;

	public GameObject MapsContainer;

	public GameObject UIRoot;

	public GameObject SettingsPanel;

	public GameObject NextBtnMap;

	public GameObject Shop;

	public GameObject NameContainer;

	public GameObject Info;

	/// <summary>
	/// Camera local position captured in Start; BackBtn tweens the camera back to it.
	/// </summary>
	private Vector3 currentPosCam;

	/// <summary>
	/// Unit flag flipped by Check: a positive value means km/h is highlighted, a negative value
	/// means mph.
	/// </summary>
	private int stateNum = 1;

	public MenuController.statusMenu StatusMenu;

	public int currentTrain;

	public int currentMap;

	private Color inactive;

	private Color active;

	private string nameScene;

	/// <summary>
	/// The selected map is stored under "playerMap" with a default of 0, and every set saves
	/// PlayerPrefs at once.
	/// </summary>
	public int MapSelect
	{
		get
		{
			return PlayerPrefs.GetInt("playerMap", 0);
		}
		set
		{
			PlayerPrefs.SetInt("playerMap", value);
			PlayerPrefs.Save();
		}
	}

	private void Start()
	{
		MenuController.Instance = this;
		this.StatusMenu = MenuController.statusMenu.main;
		this.currentPosCam = this.CameraTransform.localPosition;
		this.currentMap = this.currentTrain = 0;
		UserSettings.SetMusicEnabled(false);
		this.inactive.a = 0.5f;
		this.active.a = 1f;
		// ActivePanel moves firstLaunch from 0 to 1 the first time the train panel appears, and
		// this step moves it from 1 to 2 on the next menu start.
		if (PlayerPrefs.GetInt("firstLaunch") == 1)
		{
			PlayerPrefs.SetInt("firstLaunch", 2);
			PlayerPrefs.Save();
		}
		// A stored 1 means mph; stateNum starts at 1, so one Check call turns it to -1 and shows
		// mph, while a stored 0 makes no call and leaves the labels as set in the scene.
		if (PlayerPrefs.GetInt("systemSpeed", 0) != 0)
		{
			this.Check();
		}
		// Scene loaded by GoToLevel until ClickMap accepts another map.
		this.nameScene = "game0";
	}

	private void ChangeCamPos(int i)
	{
		// Starting from the camera's present position lets a retarget in mid-tween carry on from
		// where the camera is rather than jump.
		this.tweenCam.from = new Vector3(this.CameraTransform.localPosition.x, this.CameraTransform.localPosition.y, this.CameraTransform.localPosition.z);
		this.tweenCam.to = new Vector3(this.posCam[i].localPosition.x, this.posCam[i].localPosition.y, this.posCam[i].localPosition.z);
		this.tweenCam.ResetToBeginning();
		this.tweenCam.PlayForward();
	}

	/// <summary>
	/// train must be a valid index into posCam, LensTrains and trainScale (0..3). The reverse-all
	/// loop must run before the chosen train's tween restarts, or the chosen train would shrink
	/// too.
	/// </summary>
	private void SelectTrain(int train)
	{
		// Camera moves to posCam[train], so posCam needs an entry for every train index.
		this.ChangeCamPos(train);
		foreach (TweenScale tweenScale in this.trainScale)
		{
			tweenScale.PlayReverse();
		}
		foreach (GameObject lens in this.LensTrains)
		{
			lens.SetActive(false);
		}
		this.LensTrains[train].SetActive(true);
		this.trainScale[train].ResetToBeginning();
		this.trainScale[train].PlayForward();
	}

	/// <summary>
	/// Each call flips stateNum and stores the new unit; for example, 1 becomes -1, which
	/// highlights Mph, plays the handle forward and saves systemSpeed 1, and a second call restores
	/// km/h and saves 0.
	/// </summary>
	public void Check()
	{
		this.stateNum *= -1;
		if (this.stateNum > 0)
		{
			this.Mph.color = new Color(1f, 1f, 1f, 0.5f);
			this.Kph.color = new Color(1f, 1f, 1f, 1f);
			this.handle.PlayReverse();
			PlayerPrefs.SetInt("systemSpeed", 0);
			PlayerPrefs.Save();
		}
		else
		{
			this.Kph.color = new Color(1f, 1f, 1f, 0.5f);
			this.Mph.color = new Color(1f, 1f, 1f, 1f);
			this.handle.PlayForward();
			PlayerPrefs.SetInt("systemSpeed", 1);
			PlayerPrefs.Save();
		}
	}

	/// <summary>
	/// Shows again what EnableBlur hid for the current state; in main state neither method does
	/// anything.
	/// </summary>
	public void ResumeBlur()
	{
		switch (this.StatusMenu)
		{
		case MenuController.statusMenu.selectTrains:
			this.CanvasSelectTrains.SetActive(true);
			this.NextButton.SetActive(true);
			break;
		case MenuController.statusMenu.selectMap:
			this.CanvasSelectMaps.SetActive(true);
			break;
		}
	}

	public void EnableBlur()
	{
		switch (this.StatusMenu)
		{
		case MenuController.statusMenu.selectTrains:
			this.CanvasSelectTrains.SetActive(false);
			this.NextButton.SetActive(false);
			break;
		case MenuController.statusMenu.selectMap:
			this.CanvasSelectMaps.SetActive(false);
			break;
		}
	}

	/// <summary>
	/// The delays set the order: DelaySelect at 1.7 s switches StatusMenu to selectTrains before
	/// ActivePanel at 2.7 s checks it, and with the order swapped the train UI would stay hidden.
	/// </summary>
	public void PlayBtn()
	{
		SoundPlayer.Instance.PlayClick();
		base.Invoke("DelaySelect", 1.7f);
		base.Invoke("ActivePanel", 2.7f);
		this.Girl.PlayForward();
	}

	private void DelaySelect()
	{
		this.SelectTrain(0);
		this.Train1();
		ChangeSkinTrain.selectedSkin = 0;
		this.StatusMenu = MenuController.statusMenu.selectTrains;
	}

	/// <summary>
	/// Slides the level panel from levelPointFrom to levelPointTo; BackBtn plays the same tween
	/// with the two ends swapped.
	/// </summary>
	private void ActivePanel()
	{
		this.BackTween.from = this.levelPointFrom;
		this.BackTween.to = this.levelPointTo;
		this.BackTween.ResetToBeginning();
		this.BackTween.PlayForward();
		if (this.StatusMenu == MenuController.statusMenu.selectTrains)
		{
			// The train chooser and Next button stay hidden while settings are open; SettingsOff
			// shows TrainChooseGUI again later.
			if (!this.SettingsPanel.activeSelf)
			{
				this.TrainChooseGUI.SetActive(true);
				this.NextButton.SetActive(true);
			}
			this.InfoBtn.SetActive(true);
			this.TrainsUI.SetActive(true);
			if (PlayerPrefs.GetInt("firstLaunch", 0) == 0)
			{
				PlayerPrefs.SetInt("firstLaunch", 1);
				PlayerPrefs.Save();
			}
		}
	}

	public void OpenInfo()
	{
		this.NameContainer.SetActive(true);
		this.Info.SetActive(true);
	}

	public void OpenShop()
	{
		this.Shop.SetActive(true);
	}

	/// <summary>
	/// From any state this ends in main, with the camera tweened back to currentPosCam and both
	/// Next buttons hidden; the panel slides back only from one of the two selection states.
	/// </summary>
	public void BackBtn()
	{
		this.scoresController.disableLock();
		this.LogoGame.PlayReverse();
		this.Girl.ResetToBeginning();
		this.gpB.Replay();
		if (this.StatusMenu == MenuController.statusMenu.selectMap)
		{
			this.MapsContainer.GetComponent<TweenAlpha>().PlayReverse();
			this.CanvasSelectMaps.SetActive(false);
			this.BackTween.from = this.levelPointTo;
			this.BackTween.to = this.levelPointFrom;
			this.BackTween.ResetToBeginning();
			this.BackTween.PlayForward();
		}
		if (this.StatusMenu == MenuController.statusMenu.selectTrains)
		{
			this.CanvasSelectTrains.SetActive(false);
			this.InfoBtn.SetActive(false);
			FrontCamera.Instance.Reset();
			this.BackTween.from = this.levelPointTo;
			this.BackTween.to = this.levelPointFrom;
			this.BackTween.ResetToBeginning();
			this.BackTween.PlayForward();
		}
		this.StatusMenu = MenuController.statusMenu.main;
		this.tweenCam.from = new Vector3(this.CameraTransform.localPosition.x, this.CameraTransform.localPosition.y, this.CameraTransform.localPosition.z);
		this.tweenCam.to = new Vector3(this.currentPosCam.x, this.currentPosCam.y, this.currentPosCam.z);
		this.tweenCam.ResetToBeginning();
		this.tweenCam.PlayForward();
		this.rotationCam.ResetToBeginning();
		this.NextButton.SetActive(false);
		this.NextBtnMap.SetActive(false);
	}

	/// <summary>
	/// The four train handlers share a pattern. Each first cancels a pending ActiveInfoBtn, so fast
	/// switching leaves at most one queued, then sets the spawn prefab and loads skin 4 × index (0,
	/// 4, 8, 12). Train1 schedules ActiveInfoBtn even for a locked train, while Train2–Train4
	/// schedule it only when checkAccess passes.
	/// </summary>
	public void Train1()
	{
		base.CancelInvoke("ActiveInfoBtn");
		this.currentTrain = 0;
		TrainSpawnManager.currentPrefab = this.currentTrain;
		ChangeSkinTrain.Instance.LoadSkin(0);
		FrontCamera.Instance.ChangePosFront();
		CutScenesMenu.Instance.SelectCam(0);
		// A locked train is still shown, but it is not saved as the player's train.
		if (this.scoresController.checkAccess(this.currentTrain))
		{
			PlayerPrefs.SetInt("playerTrain", 0);
			PlayerPrefs.Save();
			ChangeSkinTrain.startMenu = true;
		}
		this.SelectTrain(this.currentTrain);
		ChangeSkinTrain.Instance.SetColorTrain(0);
		base.Invoke("ActiveInfoBtn", 1f);
		ChangeSkinTrain.Instance.SetLastCurrent();
		TrainStatistic.Instance.SetTrain(0);
	}

	public void Train2()
	{
		base.CancelInvoke("ActiveInfoBtn");
		this.currentTrain = 1;
		TrainSpawnManager.currentPrefab = this.currentTrain;
		ChangeSkinTrain.Instance.LoadSkin(4);
		FrontCamera.Instance.ChangePosFront();
		CutScenesMenu.Instance.SelectCam(1);
		if (this.scoresController.checkAccess(this.currentTrain))
		{
			PlayerPrefs.SetInt("playerTrain", 1);
			PlayerPrefs.Save();
			base.Invoke("ActiveInfoBtn", 1f);
			ChangeSkinTrain.startMenu = true;
		}
		ChangeSkinTrain.Instance.SetColorTrain(4);
		this.SelectTrain(this.currentTrain);
		ChangeSkinTrain.Instance.SetLastCurrent();
		TrainStatistic.Instance.SetTrain(1);
	}

	public void Train3()
	{
		base.CancelInvoke("ActiveInfoBtn");
		this.currentTrain = 2;
		TrainSpawnManager.currentPrefab = this.currentTrain;
		ChangeSkinTrain.Instance.LoadSkin(8);
		FrontCamera.Instance.ChangePosFront();
		CutScenesMenu.Instance.SelectCam(2);
		if (this.scoresController.checkAccess(this.currentTrain))
		{
			PlayerPrefs.SetInt("playerTrain", 2);
			PlayerPrefs.Save();
			base.Invoke("ActiveInfoBtn", 1f);
		}
		ChangeSkinTrain.Instance.SetColorTrain(8);
		ChangeSkinTrain.Instance.SetLastCurrent();
		this.SelectTrain(this.currentTrain);
		TrainStatistic.Instance.SetTrain(2);
	}

	public void Train4()
	{
		base.CancelInvoke("ActiveInfoBtn");
		this.currentTrain = 3;
		ChangeSkinTrain.Instance.LoadSkin(12);
		FrontCamera.Instance.ChangePosFront();
		CutScenesMenu.Instance.SelectCam(3);
		TrainSpawnManager.currentPrefab = this.currentTrain;
		if (this.scoresController.checkAccess(this.currentTrain))
		{
			PlayerPrefs.SetInt("playerTrain", 3);
			PlayerPrefs.Save();
			base.Invoke("ActiveInfoBtn", 1f);
		}
		ChangeSkinTrain.Instance.SetColorTrain(12);
		ChangeSkinTrain.Instance.SetLastCurrent();
		this.SelectTrain(this.currentTrain);
		TrainStatistic.Instance.SetTrain(3);
	}

	/// <summary>
	/// Only a map that checkMap accepts changes the choice; for example, i = 2 gives MapSelect 2
	/// and scene "game2", while a refused index keeps the previous scene.
	/// </summary>
	public void ClickMap(int i)
	{
		if (this.scoresController.checkMap(i))
		{
			this.MapSelect = i;
			this.nameScene = "game" + i;
		}
	}

	/// <summary>
	/// Runs one second after a train is chosen and tests the state at that moment, so the button
	/// stays hidden if the player has already left the train screen.
	/// </summary>
	public void ActiveInfoBtn()
	{
		if (this.StatusMenu == MenuController.statusMenu.selectTrains)
		{
			this.InfoBtn.SetActive(true);
		}
	}

	public void OpenInfoScroll()
	{
		this.CutSceneScript.SelectTrainCut(this.currentTrain);
	}

	/// <summary>
	/// Every visit to the map screen starts again at map 0; ClickMap(0) then sets scene "game0" if
	/// that map is accepted.
	/// </summary>
	public void GoToMapSelect()
	{
		this.InfoBtn.SetActive(false);
		this.NextButton.SetActive(false);
		this.CanvasSelectTrains.SetActive(false);
		this.CanvasSelectMaps.SetActive(true);
		this.MapsContainer.SetActive(true);
		this.MapsContainer.GetComponent<TweenAlpha>().enabled = true;
		this.MapsContainer.GetComponent<TweenAlpha>().PlayForward();
		this.StatusMenu = MenuController.statusMenu.selectMap;
		this.scoresController.checkMap(0);
		this.MapSelect = 0;
		this.currentMap = 0;
		this.NextBtnMap.SetActive(true);
		this.ClickMap(0);
	}

	public void SettingsOn()
	{
		this.TrainChooseGUI.SetActive(false);
	}

	/// <summary>
	/// Shows the chooser and level container whatever StatusMenu currently is.
	/// </summary>
	public void SettingsOff()
	{
		this.TrainChooseGUI.SetActive(true);
		this.LevelContainer.SetActive(true);
	}

	/// <summary>
	/// Loads nameScene, which is "game0" unless ClickMap has accepted another map.
	/// </summary>
	public void GoToLevel()
	{
		CustomLevelLoader.LoadLevel(this.nameScene);
	}

	public void PlayClick()
	{
		SoundPlayer.Instance.PlayClick();
	}

	/// <summary>
	/// Wraps from 3 to 0; the matching TrainN sets currentTrain again to the same value, and
	/// InfoTrainsData receives that same index.
	/// </summary>
	public void NextTrain()
	{
		if (this.currentTrain < 3)
		{
			this.currentTrain++;
		}
		else
		{
			this.currentTrain = 0;
		}
		switch (this.currentTrain)
		{
		case 0:
			this.Train1();
			InfoTrainsData.Instance.SetInfo(0);
			break;
		case 1:
			this.Train2();
			InfoTrainsData.Instance.SetInfo(1);
			break;
		case 2:
			this.Train3();
			InfoTrainsData.Instance.SetInfo(2);
			break;
		case 3:
			this.Train4();
			InfoTrainsData.Instance.SetInfo(3);
			break;
		}
	}

	/// <summary>
	/// Wraps from 0 to 3; otherwise this works like NextTrain.
	/// </summary>
	public void PrevTrain()
	{
		if (this.currentTrain > 0)
		{
			this.currentTrain--;
		}
		else
		{
			this.currentTrain = 3;
		}
		switch (this.currentTrain)
		{
		case 0:
			this.Train1();
			InfoTrainsData.Instance.SetInfo(0);
			break;
		case 1:
			this.Train2();
			InfoTrainsData.Instance.SetInfo(1);
			break;
		case 2:
			this.Train3();
			InfoTrainsData.Instance.SetInfo(2);
			break;
		case 3:
			this.Train4();
			InfoTrainsData.Instance.SetInfo(3);
			break;
		}
	}

	/// <summary>
	/// currentMap moves on even when ClickMap refuses the map, so the arrows pass over locked maps
	/// while the scene to load stays at the last accepted one. From 3 it wraps to 0.
	/// </summary>
	public void NextMap()
	{
		if (this.currentMap < 3)
		{
			this.currentMap++;
		}
		else
		{
			this.currentMap = 0;
		}
		this.ClickMap(this.currentMap);
	}

	/// <summary>
	/// Wraps from 0 to 3, with the same rule as NextMap about refused maps.
	/// </summary>
	public void PrevMap()
	{
		if (this.currentMap > 0)
		{
			this.currentMap--;
		}
		else
		{
			this.currentMap = 3;
		}
		this.ClickMap(this.currentMap);
	}
}
