/*
 * Controls the start, speed and custom canvases and the slider images around a run. Start calls
 * MaySkip, which resets the Tumbler, clears tutor, shows the canvases through OnResume and
 * destroys the skip button. OnPause hides everything that OnResume shows.
 */
using UnityEngine;
using UnityEngine.UI;

public class EndGameNextButton : MonoBehaviour {

	public static EndGameNextButton Instance;
	public GameObject CanvasCustom;
	public GameObject CanvasSpeed;
	public GameObject CanvasStart;
	public Image[] slidersIm;
	public GameObject SkipBtn;
	public LocalizedUILabel unlockNext;
	[HideInInspector]
	public	bool tutor = true;
	int levelPlayer;
	int numMap;
	bool accessBtn;
	int howNext;
	// Use this for initialization
	void Start ()
	{
		Instance = this;
		accessBtn = true;
		MaySkip();
	}

    public void MaySkip()
    {
        Tumbler.Instance.Reset();
        // tutor has to be cleared before OnResume runs, otherwise only the start canvas would
        // appear.
        tutor = false;
        OnResume();
        OffSkip();
    }

    public void OffSkip()
    {
        Destroy(SkipBtn);
    }



	public void UpdateInfo ()
	{
		// Falls back to 15 when the key has never been saved.
		howNext = PlayerPrefs.GetInt("howNext", 15);
	}

	public void NextLevel ()
	{
		CustomLevelLoader.LoadLevel ("menu");
	}

	public void OnPause ()
	{
		foreach (var image in slidersIm)
		{
			image.enabled = false;
		}
		CanvasCustom.SetActive(false);
		CanvasStart.SetActive(false);
	}

	public void StartGame()
	{
		CanvasSpeed.SetActive(true);
		OnResume();
	}

	public void OnResume ()
	{
		CanvasStart.SetActive(true);
		// While tutor is true, only the start canvas is shown and the sliders stay hidden.
		if (!tutor)
		{
			CanvasCustom.SetActive(true);
			foreach (var image in slidersIm)
			{
				image.enabled = true;
			}
		}
	}

	void OnApplicationFocus ()
	{
		// Only hides the sliders, so OnResume must be called to show them again.
		foreach (var image in slidersIm)
		{
			image.enabled = false;
		}
	}
}
