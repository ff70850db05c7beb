/*
 * While the player's train stays inside this trigger, its mood gets this zone's speedLimit and
 * isTurn is set. On exit, the default limit returns and isTurn is cleared.
 */
using UnityEngine;

[RequireComponent(typeof(Collider))]
public class TrainPassangerMoodSpeedLimiter : MonoBehaviour
{
    public float speedLimit;

    void OnTriggerStay(Collider col)
    {
        Train train = col.GetComponentInParent<Train>();
        // Colliders that are not under the player train are ignored.
        if (train != Train.player)
        {
            return;
        }
        train.mood.speedLimit = speedLimit;
        train.mood.isTurn = true;
    }

    void OnTriggerExit(Collider col)

    {
        Train train = col.GetComponentInParent<Train>();
        if (train != Train.player)
        {
            return;
        }
        train.mood.speedLimit = train.mood.defaultSpeedLimit;
        train.mood.isTurn = false;
    }
}
