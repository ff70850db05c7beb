/*
 * Switches between the main camera and a front camera whose local position tweens to a per-train
 * anchor, picked by MenuController's currentTrain index. SetFrontCam turns off the cut-scene
 * cameras, starts the tween and swaps which camera is active. ChangePosFront only retargets the
 * tween, and Reset restores the main camera.
 */
using UnityEngine;

public class FrontCamera : MonoBehaviour
{
    public static FrontCamera Instance;

    public GameObject                   MainCam;
    public GameObject                   FrontCam;
    public Transform[]                  frontCamPos;

    private TweenPosition               FrontCamT;

	void Start ()
	{
        Instance = this;
        FrontCamT = FrontCam.GetComponent<TweenPosition>();
    }

    public void ChangePosFront()
    {
        var currentTrain = MenuController.Instance.currentTrain;

        // Starting from the current local position means a retarget mid-tween continues without a
        // jump.
        FrontCamT.from = new Vector3(FrontCam.transform.localPosition.x, FrontCam.transform.localPosition.y, FrontCam.transform.localPosition.z);
        FrontCamT.to = new Vector3(frontCamPos[currentTrain].localPosition.x, frontCamPos[currentTrain].localPosition.y, frontCamPos[currentTrain].localPosition.z);
        FrontCamT.ResetToBeginning();
        FrontCamT.PlayForward();
        
    }

    public void SetFrontCam()
    {
        CutScenesMenu.Instance.OffCams();

        var currentTrain = MenuController.Instance.currentTrain;

        FrontCamT.from = new Vector3(FrontCam.transform.localPosition.x, FrontCam.transform.localPosition.y, FrontCam.transform.localPosition.z);
        FrontCamT.to = new Vector3(frontCamPos[currentTrain].localPosition.x, frontCamPos[currentTrain].localPosition.y, frontCamPos[currentTrain].localPosition.z);
        FrontCamT.ResetToBeginning();
        FrontCamT.PlayForward();
        FrontCam.SetActive(true);
        MainCam.SetActive(false);

    }

    public void Reset()
    {
        FrontCam.SetActive(false);
        MainCam.SetActive(true);
        
        CutScenesMenu.Instance.OffCams();
    }
}
