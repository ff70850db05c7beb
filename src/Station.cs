using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A station: the door sides that open here, its outside camera, the exits riders walk to, and the
/// passengers waiting on its platform for the player's train.
/// </summary>
public class Station : MonoBehaviour
{
    public bool leftDoors;
    public bool rightDoors;
    public Camera stationCamera;
    public Transform[] spawnPoints;

    private List<PassangerController> passangers = new List<PassangerController>();

    public void OnStationEnter(Train train)
    {
        // Every collider of a train reports its arrival; only the first one counts.
        if (train.currentStation == this)
            return;
        train.currentStation = this;
        if (train != Train.player)
            return;
        GameController gc = GameController.Instance;
        foreach (PassangerController pc in GetComponentInChildren<PassangerSpawner>().SpawnPassangers(gc.passangersMaxCount - gc.passangersCountTotal, this))
        {
            // Parented so the waiting passengers move with the station block.
            pc.transform.parent = transform;
            passangers.Add(pc);
        }
        gc.MarkAllHoldersToRelease();
    }

    public void OnStationExit(Train train)
    {
        train.currentStation = null;
    }

    public bool HasAnyPassangersToGoToTrain()
    {
        foreach (PassangerController pc in passangers)
        {
            if (pc.state == PassangerController.PState.idleOutside || pc.state == PassangerController.PState.goingInside)
                return true;
        }
        return false;
    }
}
