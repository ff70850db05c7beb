/*
 * Runs an automatic cutscene view per train. Choosing a train hides every cutscene object, shows
 * that train's object and picks a random camera from its CutSceneItem. The same train is re-picked
 * every five seconds until OffCams cancels the repeat. numCut stores the train index that the
 * repeating call reads.
 */
using UnityEngine;

public class CutScenesMenu : MonoBehaviour
{

    public static CutScenesMenu Instance;
    public CutSceneItem[] cameraItems = new CutSceneItem[4];
    public UISprite SettingsSprite;
    public GameObject MainCam;

    private int numCut;

    private bool continueTween;

    public bool watchAuto;
    public GameObject[] TrainsCut = new GameObject[4];

    void Start()
    {
        Instance = this;
    }

    public void SelectTrainCut(int train)
    {
        MainCam.SetActive(false);
        watchAuto = true;
        SelectCam(train);
    }

    /// <summary>
    /// When watchAuto is false, this only hides the cutscene objects and records the index.
    /// </summary>
    public void SelectCam(int train)
    {
        numCut = train;
        foreach (var item in TrainsCut)
        {
            item.SetActive(false);
        }
        if (watchAuto)
        {
            // Clears any earlier repeat, so switching trains does not stack several five-second
            // timers.
            CancelInvoke("SelectNewCam");
            TrainsCut[train].SetActive(true);
            cameraItems[train].SelectRandomCam();
            InvokeRepeating("SelectNewCam", 5, 5);
        }

    }

    public void OffCams()
    {
        foreach (var item in TrainsCut)
        {
            item.SetActive(false);
        }
        CancelInvoke("SelectNewCam");
        watchAuto = false;
    }

    private void SelectNewCam()
    {
        TrainsCut[numCut].SetActive(true);
        cameraItems[numCut].SelectRandomCam();
    }
}
