/*
 * Called when RouteController passes this waypoint: Last turns on its tile's release check, and
 * AutoStop stops the train and, unless outOfStation is set, enables the doors.
 */
using UnityEngine;

public class itemWay : MonoBehaviour
{
    public bool AutoStop;
    public bool Last;
    public TileBlock tb;

    public void EndBlock()
    {
        if (Last)
        {
            tb.ActiveBlock = true;
        }

        if (AutoStop)
        {
            if (!TrainSpeedControlManager.Instance.outOfStation)
            {
                UIDoorsButton.enableDoors = true;
            }
            GameController.Instance.StopTrain();
            CDebug.Log("Автоостановка");
        }
    }
}
