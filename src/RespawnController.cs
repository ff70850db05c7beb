/*
 * Puts the train back at the station stored first in StationResp. It marks the engine as
 * respawning, turns off that station's triggers, moves the build cursor to the station's end and
 * moves the train to the saved respawn point. WayController then lays the recorded tunnel tiles
 * again after the station. Two seconds later res clears the flag and turns the triggers back on.
 */
using System.Collections.Generic;
using UnityEngine;

public class RespawnController : MonoBehaviour
{
    public static RespawnController Instance;
    public Transform RespPoint;
    public Transform Train;
    public Transform PivotTrain;
    public Transform EndBuild;
    public List<TileBlock> StationResp = new List<TileBlock>();

    private void OnEnable()
    {
        Instance = this;
    }

    public void RespawnStation()
    {
        Train.GetComponent<TrainEngineRelease>().resp = true;
        StationResp[0].SetTriggers(false);
        StationResp[0].transform.position = Vector3.zero;
        // The position is set in world space and then in local space, so the local zero relative
        // to the parent is the value that holds.
        StationResp[0].transform.localPosition = Vector3.zero;
        StationResp[0].transform.localRotation = Quaternion.identity;
        EndBuild.position = new Vector3(StationResp[0].EndPos.position.x, StationResp[0].EndPos.position.y, StationResp[0].EndPos.position.z);
        EndBuild.rotation = Quaternion.Euler(StationResp[0].EndPos.eulerAngles.x, StationResp[0].EndPos.eulerAngles.y, StationResp[0].EndPos.eulerAngles.z);

        Train.position = new Vector3(RespPoint.localPosition.x, RespPoint.localPosition.y, RespPoint.localPosition.z);
        Train.localPosition = new Vector3(RespPoint.localPosition.x, RespPoint.localPosition.y, RespPoint.localPosition.z);
        Train.rotation = RespPoint.localRotation;
        Train.localRotation = RespPoint.localRotation;
        WayController.Instance.RebuildBlocks();
        Invoke("res", 2);
    }

    void res()
    {
        Train.GetComponent<TrainEngineRelease>().resp = false;
        StationResp[0].SetTriggers(true);
    }

    public void ClearAll()
    {
        // Reading StationResp[0] needs at least one recorded station, so ClearAll must not run on
        // an empty list.
        StationResp.Remove(StationResp[0]);
        StationResp.Clear();
        WayController.Instance.RespBlock.Clear();
    }
}
