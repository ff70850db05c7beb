/*
 * Handles a train collider entering a station trigger as either an arrival or a departure. Each
 * case updates station, door and speed-control state, then fades the scene's ambient light and fog
 * over one second. The TrainSpeedControlManager access flag is shared with other triggers and acts
 * as a latch. The arrival branch runs only while access is true and clears it; the departure
 * branch runs only while it is false and sets it, so the two alternate. Each branch sets its
 * target values before starting the Lerp coroutine, which reads them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StationEnter : MonoBehaviour
{
    public bool enter;
    public Station station;
    public PassengersAuto stationAuto;
    public bool isParent;
    public bool finish;
    public bool generateColor;

    private float targetAmbient;
    private float targetFog;

    private float duration = 1f;

    // Start is called before the first frame update
    void Start()
    {
        targetAmbient = 0.0001f;
        targetFog = 0f;
        if (isParent)
        {
            // When isParent is set, the Station found among the parents replaces any value
            // assigned to the station field.
            station = GetComponentInParent<Station>();
        }
    }

    // Update is called once per frame
    void Update()
    {
    }

    private void OnTriggerEnter(Collider col)
    {
        Train train = col.GetComponentInParent<Train>();
        TargetChangerMain m = col.GetComponent<TargetChangerMain>();
        // Colliders that carry TargetChangerMain are ignored even when they belong to a train.
        if (train != null && m == null)
        {
            // This counts as an arrival when the trigger's enter flag equals the train's follower
            // flag and as a departure otherwise, so one trigger can mean either depending on
            // follower.
            if (enter == train.trainController.follower)
            {
                station.OnStationEnter(train);
                if (TrainSpeedControlManager.Instance.access)
                {
                    GameController.Instance.SetHelpers();
                    if (finish)
                    {
                        TrainUserControls.Instance.OpenChoose = true;
                        GameController.Instance.tripsNow += 1;                        
                        CDebug.Log("Открыли доступ к финишу");
                    }
                    TrainSpeedControlManager.Instance.access = false;
                    GameController.Instance.activateHelp = false;
                    GameController.Instance.speedHelp = false;
                    targetAmbient = 0;
                    targetFog = 0.0001f;
                    Informator.Instance.StationEnter();
                    StartCoroutine("Lerp");
                }
            }
            else
            {
                station.OnStationExit(train);
                UIDoorsButton.lockedDoors = false;
                UIDoorsButton.enableDoors = false;
                TrainSpeedControlManager.Instance.outOfStation = false;
                if (!TrainSpeedControlManager.Instance.access)
                {
                    TrainSpeedControlManager.Instance.access = true;
                    GameController.Instance.activateHelp = true;
                    GameController.Instance.speedHelp = true;
                    targetAmbient = 0.35f;
                    targetFog = 0.035f;
                    if (generateColor)
                    {
                        ChangeTexture.Instance.ChangeColor();
                    }
                    StartCoroutine("Lerp");
                }
            }
        }
    }

    IEnumerator Lerp()
    {
        float end = Time.time + duration;
        float startAmbient = RenderSettings.ambientIntensity;
        float startFog = RenderSettings.fogDensity;
        while (Time.time < end)
        {
            // t is the fraction of duration that has elapsed; for example, 0.25 s after the start
            // with a duration of 1 gives t = 0.25.
            float t = (end - Time.time) / duration;
            t = 1f - t;
            RenderSettings.ambientIntensity = Mathf.Lerp(startAmbient, targetAmbient, t);
            RenderSettings.fogDensity = Mathf.Lerp(startFog, targetFog, t);
            yield return null;
        }
    }
}
