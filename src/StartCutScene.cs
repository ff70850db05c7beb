/*
 * Runs the intro cutscene, driven by four switch presses that step `operation` from 0 to 3. Each
 * press plays a sound and a tween. The fourth press schedules `PreGo`, which calls `Go` and raises
 * `operation` to 4. `Go` swaps to the cutscene cameras and queues the lens, a camera change and
 * `End`. `End` restores the main camera and UI, then destroys this object. `SkipCut` reaches `Go`
 * without touching `operation`.
 */
using UnityEngine;

public class StartCutScene : MonoBehaviour {

    public static StartCutScene Instance;

	public GameObject StartCamera;
	public GameObject MainCam;
	public GameObject[] CamsCut;
	public GameObject Lenses;
	public TweenPosition[] tP;//0 - тумблеры, 1 - диффиренциальный,  2 - дроссель, 3 - п.п.к.
	public TweenPosition shakeCam;

	public Renderer[] modelTrain;

	public int operation;

	private void Awake() {
	}

	public void CheckTumbler() {

		SoundPlayer.Instance.Play("tumbler");

		// Case 3 does not increment `operation`. `PreGo` does that one second later, so `Update`'s
		// throttle check only starts applying after the cutscene cameras are on.
		switch( operation ) {
		case 0:
			Invoke("ShakeCam",0.3f);
			tP[0].PlayForward();
			operation++;
			break;
		case 1:
			tP[1].PlayForward();
			operation++;
			break;
		case 2:
			SoundPlayer.Instance.Play("indicators");
			tP[2].PlayForward();
			operation++;
			break;
		case 3:
			SoundPlayer.Instance.Play("train_pneumo");
			tP[3].PlayForward();
			EndGameNextButton.Instance.tutor = false;
			EndGameNextButton.Instance.OffSkip();
			Tumbler.Instance.Reset();
			Invoke("PreGo",1.0f);
			break;
		}
	}

	void ShakeCam() {

		SoundPlayer.Instance.Play("startengine");
		shakeCam.PlayForward();
	}

	/// <summary>
	/// `Instance` is assigned here, not in `Awake`, so other scripts reading it before this `Start`
	/// see null.
	/// </summary>
	void Start ()
    {
        Instance = this;
        GameController.Instance.offUI();

        Lenses.SetActive(false);
		StartCamera.SetActive(true);
        SoundPlayer.Instance.Play("doorclose");
    }

	private void PreGo() {
		Go();
		operation++;
	}

	void Update () {
		// Operation reaches 4 a second after the fourth switch. From then on, throttle above 0.1
		// ends the cutscene at once instead of waiting for the scheduled End.
		if( operation > 3 && TrainUserControls.Instance.vertical > 0.1f) {
			CancelInvoke("End");
			End();
		}
	}

	public void Go(){
		StartCamera.SetActive(false);
		MainCam.SetActive(false);
		CamsCut[0].SetActive(true); // In the corner
		// The timings run from the `Go` call: the lens turns on at 1.5 s, the camera switches at 3
		// s, and the cutscene ends at 7 s unless throttle ends it sooner.
		Invoke("LenseOn", 1.5f);

		Invoke("ChangeCam",3.0f);

        Invoke("End",7.0f);
    }

	void LenseOn() {
		Lenses.SetActive(true);
	}

	void ChangeCam(){
		CamsCut[0].SetActive(false);
		// Switches to the second cutscene camera only while the main camera is still off.
		if(!MainCam.activeSelf) {
			CamsCut[1].SetActive(true); // Tail from back
		}
	}

	/// <summary>
	/// Every camera in `CamsCut` is disabled, not just the active one.
	/// </summary>
	void End(){
		foreach( var cam in CamsCut ) {
			cam.SetActive(false);
		}
		MainCam.SetActive(true);
        GameController.Instance.onUI();
        Destroy(gameObject);
    }

	public void SkipCut() {
		SoundPlayer.Instance.Play("startengine");
		SoundPlayer.Instance.Play("indicators");
		SoundPlayer.Instance.Play("train_pneumo");
		Go();
	}
}
