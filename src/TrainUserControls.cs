/*
 * Handles the driver's input on the train. Each frame it drives the lever animation from vertical.
 * It runs the action-camera tweens only above speed 4, raising their target height when the lever
 * is past half. It keeps the extra cameras off unless enableOtherCams is set. At a station,
 * SwitchDoors leads to RealSwitchDoors: either the doors open and the view moves outside, or the
 * doors close, the view moves inside and the train restarts. GoInside and GoOutside swap the cabin
 * camera and the station camera and cancel any pending delayed RealSwitch. The static flags
 * CanMove, enableOtherCams and tryEndRoute are shared with other scripts.
 */
using UnityEngine;


public class TrainUserControls : MonoBehaviour {

	
	/// <summary>
	/// ChangeCam cycles camIndex through 0 to 3. Index 0 means MainCam.
	/// </summary>
	const int camN = 3;
	public static TrainUserControls Instance;
	Train train;

	public bool OpenChoose;
	private float _vertical;
	private int camIndex;
	public TrainEngineRelease tc;
	public Animator richagAnim;
	public Animator camAnim;
	public delegate void ChooseWindow();
	/// <summary>
	/// The empty default delegate lets openWindow() be called with no subscribers without a null
	/// check.
	/// </summary>
	public static event ChooseWindow openWindow = delegate { };
    public Camera camInside;
    public GameObject cameraGUIButton;
    public GameObject[] CamObjects = new GameObject[4];
    public GameObject guiCam;
    public GameObject camKabina;
    public GameObject trainMesh;
    public GameObject MainCam;
    public TweenRotation actionCamRot;
    /// <summary>
    /// Start and Update loop over exactly five entries, so this array needs at least five tweens.
    /// </summary>
    public TweenPosition[] actionCamPos = new TweenPosition[5];
    public bool canSwitchCamera = false;
    public GameObject[] Lights;
    public static bool CanMove = false;
    public static bool enableOtherCams = false;
	public static bool tryEndRoute = false;
	float[] restTweenY = new float[5];
	float[] raisedTweenY = new float[5];
	// Use this for initialization
	void Start ()
	{
	
		Instance = this;
		// These statics survive scene loads, so they are reset on each Start.
		tryEndRoute = false;
		enableOtherCams = false;
		train = GetComponent<Train>();
		UITweenHelper.Instance.slidersTween.PlayForward();
		for (int i = 0; i < 5; i++)
		{
			// Rest and raised heights are captured once, before Update starts rewriting to.y. For
			// example, to.y of 1.00 gives a rest height of 1.02 and a raised height of 1.07.
			restTweenY[i] = actionCamPos[i].to.y + 0.02f;
			raisedTweenY[i] = restTweenY[i] + 0.05f;
		}
	}

	public float vertical {
		get {
			return this._vertical;
		}
		set {
			// Values are clamped to the range 0 to 1, so 1.3 is stored as 1 and -0.2 as 0.
			this._vertical = Mathf.Clamp01(value);
		}
	}


	void Update ()
	{
		if(richagAnim.gameObject.activeInHierarchy)
		richagAnim.SetFloat("SpeedLevel", vertical);

		// At speed 4 or below, all tweens are disabled and the action camera stops moving.
		if (tc.speed > 4f)
		{
			for (int i = 0; i < 5; i++)
			{
				actionCamPos[i].enabled = true;
			}
			actionCamRot.enabled = true;

			if (vertical > 0.5f)
			{
				for (int i = 0; i < 5; i++)
				{
					actionCamPos[i].to = new Vector3(actionCamPos[i].to.x, raisedTweenY[i], actionCamPos[i].to.z);
				}
			}
			else
			{

				for (int i = 0; i < 5; i++)
				{
					actionCamPos[i].to = new Vector3(actionCamPos[i].to.x, restTweenY[i], actionCamPos[i].to.z);
				}
			}
		}
		else
		{
			for (int i = 0; i < 5; i++)
			{
				actionCamPos[i].enabled = false;
			}
			actionCamRot.enabled = false;
		}

		
		if (enableOtherCams)
		{
			guiCam.SetActive(true);
		} else
		{
			guiCam.SetActive(false);
            // Every frame this forces all CamObjects off. MainCam is switched back on only once
            // the speed exceeds 0.1.
            foreach (GameObject g in CamObjects)
            {
                g.SetActive(false);
            }
			if (tc.speed > 0.1f)
			{
				MainCam.SetActive(true);
			}
		}


	}

	public void SwitchCamera()
	{
		// Camera and door switching are ignored unless the train is at a station.
		if ((train.currentStation) != null)
		{
			if (camAnim.gameObject.activeInHierarchy)
			camAnim.SetTrigger("Click");
			// The 0.5 second delay lets the Click animation play first. A direct GoInside or
			// GoOutside in the meantime cancels this call.
			Invoke("RealSwitch", 0.5f);

		}
    }

	public void SwitchDoors()
	{
		if ((train.currentStation) != null)
		{
			if (camAnim.gameObject.activeInHierarchy)
			camAnim.SetTrigger("Click");
			TrainSpeedControlManager.Instance.ticketForOut = false;
			Invoke("RealSwitchDoors", 0f);

		}
	}
	void RealSwitchDoors()
	{
		GameController.Instance.EnableSpeed();
		// ReadyFinish is cleared here, so the finish is flagged only once.
		if (!this.train.canMove && NGameMenu.Instance.State == NGameMenu.NGameMenuState.InGame && GameController.Instance.ReadyFinish)
		{
			GameController.Instance.ReadyFinish = false;
			GameController.Instance.FinishStatus = true;
			UICoinCounter.Instance.finishGame = true;
		}
		if (train.currentStation.leftDoors && train.currentStation.rightDoors)
		{
			DoorsController.Instance.SwtichAllDoors();
		}

		if (train.currentStation.leftDoors)
		{
			DoorsController.Instance.SwtichAllDoors(true);
		}

		if (train.currentStation.rightDoors)
		{
			DoorsController.Instance.SwtichAllDoors(false);
		}
		// The door state is read after the switch calls above. Being inside with doors reported
		// closed leads to going outside.
		if (GameController.Instance.IsTrainStopped && camInside.gameObject.activeSelf && !DoorsController.Instance.isOpenDoors())
		{
			
			GameController.Instance.Handle.SetActive(false);
			VoiceManager.Instance.isStation = true;
			VoiceManager.Instance.VoiceButtonStatus();
			GoOutside();
			DoorsSound.Instance.PlayOpen();
			SoundPlayer.Instance.Play("train_pneumo", 0.4f);
			RespawnController.Instance.RespawnStation();
			SetSliders(false);
			if (OpenChoose)
			{
				// OpenChoose is one-shot: it is cleared before the event fires, so the choose
				// window opens once per time the flag is set.
				OpenChoose = false;
				openWindow();
			}
		}
		// Being outside with doors reported open leads back inside and restarts the train.
		if (GameController.Instance.IsTrainStopped && !camInside.gameObject.activeSelf && DoorsController.Instance.isOpenDoors())
		{
			GoInside();
			Informator.Instance.StationExit();
			GameController.Instance.Handle.SetActive(true);
			VoiceManager.Instance.isStation = false;
			VoiceManager.Instance.VoiceButtonStatus();
			DoorsSound.Instance.PlayClose();
			UIDoorsButton.lockedDoors = true;
			UIDoorsButton.enableDoors = false;
			HelpSpeedUI.Instance.visibleHelp = true;
			GameController.Instance.StartTrain();
			WayController.Instance.RespList = false;
			TrainSpeedControlManager.Instance.RecomendationMove();
			SetSliders(true);
			RespawnController.Instance.ClearAll();
		}
	}

	/// <summary>
	/// Besides playing the slider tween forward or in reverse, this also sets the help flags on
	/// GameController.
	/// </summary>
	void SetSliders(bool active)
	{
		if (active)
		{
			UITweenHelper.Instance.slidersTween.PlayForward();
			GameController.Instance.activateHelp = true;
		}
		else
		{
			UITweenHelper.Instance.slidersTween.PlayReverse();
			GameController.Instance.activateHelp = false;
			GameController.Instance.speedHelp = false;
		}
	}
    void RealSwitch()
    {
        if (camInside.gameObject.activeSelf)
        {
			GoOutside();
        }
        else
        {
			GoInside();
        }

    }

	public void CamButtonClick()
	{
		if (camInside.gameObject.activeSelf)
		{
			GoOutside();
		}
		else
		{
			GoInside();
		}
	}
    public void GoInside()
    {
        // Cancelling the pending RealSwitch keeps a delayed toggle from undoing this direct move.
        CancelInvoke("RealSwitch");
        camInside.gameObject.SetActive(true);
        if (train.currentStation != null)
        {
            train.currentStation.stationCamera.gameObject.SetActive(false);
        }
        CanMove = false;
		if (camKabina)
			camKabina.SetActive(true);
        if (trainMesh)
            trainMesh.SetActive(false);
    }

    public void GoOutside()
    {
        CancelInvoke("RealSwitch");
        // Without a station camera nothing happens, and the cabin camera stays active.
        if (train.currentStation != null && train.currentStation.stationCamera != null)
        {
            CDebug.Log("Going outside to " + train.currentStation.name + " cam: " + train.currentStation.stationCamera.name);
            camInside.gameObject.SetActive(false);
            train.currentStation.stationCamera.gameObject.SetActive(true);
            // Each tween is reset to its beginning, so the station camera replays its move on
            // every exit.
            if (train.currentStation.stationCamera.gameObject.GetComponent<TweenPosition>())
            {
                train.currentStation.stationCamera.gameObject.GetComponent<TweenPosition>().ResetToBeginning();
                train.currentStation.stationCamera.gameObject.GetComponent<TweenPosition>().PlayForward();
                CDebug.Log("Reset Cam");
            }
            if (train.currentStation.stationCamera.gameObject.GetComponent<TweenRotation>())
            {
                train.currentStation.stationCamera.gameObject.GetComponent<TweenRotation>().ResetToBeginning();
                train.currentStation.stationCamera.gameObject.GetComponent<TweenRotation>().PlayForward();
                CDebug.Log("Reset CamRot");
            }
            CanMove = true;
            if (camKabina)
                camKabina.SetActive(false);
            if (trainMesh)
                trainMesh.SetActive(true);
        }
    }


	public void ChangeCam()
	{
        camIndex++;
        // For example, from index 3 the next click makes 4, which wraps to 0 and shows MainCam.
        // CamObjects[0] is never activated here.
        if (camIndex > camN)
            camIndex = 0;
        foreach (GameObject g in CamObjects)
        {
            g.SetActive(false);
        }
        if (camIndex != 0)
        {
            CamObjects[camIndex].SetActive(true);
        }
        else
        {
            MainCam.SetActive(true);
        }
    }

    void MotionCam()
    {
        if (camIndex > camN)
        {
            camIndex = 0;
            foreach (GameObject g in CamObjects)
            {
                g.SetActive(false);
            }
            CamObjects[camIndex].SetActive(true);
        }
        else
        {
            foreach (GameObject g in CamObjects)
            {
                g.SetActive(false);
            }
            CamObjects[camIndex].SetActive(true);
        }
        camIndex++;
        
    }

    public void LightsChange()
    {
        // Each light is inverted on its own, so lights that are already out of step stay out of
        // step.
        foreach (var obj in Lights)
        {
            obj.SetActive(!obj.activeSelf);
        }
    }
}
