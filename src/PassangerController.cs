using System.Collections;
using UnityEngine;

/// <summary>
/// A passenger: waits on its station's platform, walks into the player's train while it stands
/// there with doors open, rides, and walks out and away when a holder releases it.
/// </summary>
public class PassangerController : MonoBehaviour
{
    public enum PState
    {
        idleOutside,
        goingInside,
        idleInside,
        goindOutside
    }

    public Station station;
    public Collider col;
    public PState state;

    private NavMeshAgent agent;
    private Transform target;

    void Awake()
    {
        agent = GetComponent<NavMeshAgent>();
    }

    void Update()
    {
        bool trainWaits = Train.player && Train.player.currentStation == station && GameController.Instance.IsTrainStopped && DoorsController.Instance.isOpenDoors();
        if (state == PState.idleOutside && trainWaits)
        {
            target = GameController.Instance.GetNearestTarget(transform.position);
            agent.SetDestination(target.position);
            state = PState.goingInside;
        }
        else if (state == PState.goingInside && !trainWaits)
        {
            // The doors shut or the train left first: back to a place in the waiting area.
            Vector3 pos = Utils.GetRandomPositionInsideCollider(col);
            pos.y = transform.position.y;
            agent.SetDestination(pos);
            state = PState.idleOutside;
        }
    }

    /// <summary>
    /// Called by a holder's trigger; the passenger boards the holder of the target it walked to.
    /// </summary>
    public void OnReach()
    {
        if (state != PState.goingInside)
            return;
        state = PState.idleInside;
        station = null;
        agent.enabled = false;
        transform.position = target.position;
        target.GetComponentInParent<TrainPassangersHolder>().OnPassangerComes(this);
    }

    IEnumerator GoAway(Transform exit)
    {
        // Off the train at once; the holder only clamps the count at 0 after this.
        GameController.Instance.passangersInTrain--;
        agent.enabled = true;
        agent.SetDestination(exit.position);
        do
        {
            yield return null;
        } while (agent.remainingDistance > 0.1f);
        agent.SetDestination(station.spawnPoints[Random.Range(0, station.spawnPoints.Length)].position);
        do
        {
            yield return null;
        } while (agent.remainingDistance > 0.1f);
        Destroy(gameObject);
    }
}
