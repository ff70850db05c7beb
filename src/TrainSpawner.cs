/*
 * Creates or repositions the player's train at a spawn point and prepares the scene around it.
 * SpawnTrain instantiates trainPrefab, registers it with RespawnController, GameController and
 * DepoDestroyer, parents PlayerPoint under it and puts it under RootGame. Then it toggles the
 * listed objects, refreshes holders, applies first settings, starts the train and updates the
 * doors. RespawnTrain instead moves GameController's first train back to the spawn point and sets
 * the static reverse flag, which Start clears.
 */
using UnityEngine;
using System.Collections.Generic;
using static Utils;
using UnityEngine.UI;


public class TrainSpawner : MonoBehaviour {

	/// <summary>
	/// Static, so shared by every spawner; any spawner's Start resets it to false and RespawnTrain
	/// sets it true.
	/// </summary>
	public static bool reverse;
	public Transform RootGame;
	public Transform PlayerPoint;
    public bool active;
    public bool forward;
    public Transform spawnPoint;
    public Transform firstPoint;
    public Train trainPrefab;
    public Station initOnStation;
    public List<TTrigger> triggers;
    public TrainSpawner nextSpawner;
    public List<GameObject> gObjectsToActivate;
    public List<GameObject> gObjectsToDeactivate;
	public Train newTrain;


    void Start()
    {
		reverse = false;
    }


    /// <summary>
    /// Uses the static Train.player, so a player train must exist first; only this spawner's
    /// triggers stay enabled and each is marked activated.
    /// </summary>
    void SetFirstSettings()
    {
        if (initOnStation)
        {
            initOnStation.OnStationEnter(Train.player);
        }
        Train.player.trainUserController.vertical = 0;
        TTriggerManager.Instance.EnableTriggersOnly(triggers);
        foreach (TTrigger tt in triggers)
        {
            tt.activated = true;
        }
    }

    public void SpawnTrain()
    {
		newTrain = Instantiate(trainPrefab, spawnPoint.position, spawnPoint.rotation);
        RespawnController.Instance.Train = newTrain.transform;
        GameController.Instance.AddTrains(newTrain);
		PlayerPoint.SetParent (newTrain.transform);
		newTrain.transform.SetParent(RootGame);
		DepoDestroyer.Instance.Player = newTrain.transform;

        if (gObjectsToActivate.Count > 0)
        {
            foreach (GameObject go in gObjectsToActivate)
            {
                go.SetActive(true);
            }
        }
        if (gObjectsToDeactivate.Count > 0)
        {
            foreach (GameObject go in gObjectsToDeactivate)
            {
                go.SetActive(false);
            }
        }
        //Everything is prepear
        GameController.Instance.UpdateHolders();
        //Now prepear the train
        SetFirstSettings();
        // Starts the train only after SetFirstSettings has zeroed its vertical input and set the
        // station.
        GameController.Instance.StartTrain();
        DoorsController.Instance.UpdateDoors();
    }

    public void RespawnTrain()
    {
        reverse = true;
        GameController.Instance.StartTrain();
        // Assumes GameController already holds at least one train; an empty list throws.
        GameController.Instance.trains[0].transform.position = spawnPoint.position;
        GameController.Instance.trains[0].transform.rotation = spawnPoint.rotation;
        SetFirstSettings();
        GameController.Instance.StartTrain();
        if (gObjectsToActivate.Count > 0)
        {
            foreach (GameObject go in gObjectsToActivate)
            {
                go.SetActive(true);
            }
        }
        if (gObjectsToDeactivate.Count > 0)
        {
            foreach (GameObject go in gObjectsToDeactivate)
            {
                go.SetActive(false);
            }
        }
        GameController.Instance.StartTrain();
    }
}
