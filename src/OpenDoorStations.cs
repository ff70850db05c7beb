/*
 * Enables the doors button when the main train enters this trigger, unless the speed manager
 * reports the train out of the station.
 */
using UnityEngine;

public class OpenDoorStations : MonoBehaviour 
{
    // Use this for initialization
    void Start ()
    {
	    
	}

    void OnTriggerEnter(Collider col)
    {
        var train = col.GetComponentInParent<Train>();
        if (train && train.mainTrain && !TrainSpeedControlManager.Instance.outOfStation)
        {
            UIDoorsButton.enableDoors = true;
        }
    }
}
