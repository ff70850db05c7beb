/*
 * Tracks the passengers inside a train car and lets them off at stations. On Start it finds the
 * parent Train, drops inactive seat targets and caches every ExitNode in the whole train.
 * OnPassangerComes adds a passenger and bumps the GameController counters.
 * MarkPassangersForRelease picks riders whose station differs from the train's current one. Each
 * frame while the train is stopped with doors open, ReleasePassangers walks them toward an exit
 * node or a station spawn point and takes them off the list.
 */
using UnityEngine;
using static Utils;
using System.Collections.Generic;
using System.Linq;

public class TrainPassangersHolder : MonoBehaviour {


    public int capacity;
    private Train train;
    public List<Transform> targets;
    public List<PassangerController> passangers;
    /// <summary>
    /// Rebuilt by MarkPassangersForRelease; ReleasePassangers never removes from it, so freed
    /// passengers stay listed but are skipped later because their state and station no longer
    /// match.
    /// </summary>
    public List<PassangerController> passangersForRelease;
    private List<ExitNode> exitNodes;

    public int count {
        get
        {
            return passangers.Count;
        }
    }

    private void Start()
    {
        train = GetComponentInParent<Train>();
        if (targets.Count > 0)
        {
            // Seat targets whose GameObject is inactive are dropped once here, so GetTarget only
            // ever returns active ones.
            RemoveInActiveTargets();
        }
        exitNodes = new List<ExitNode>(train.GetComponentsInChildren<ExitNode>());
    }

    private void RemoveInActiveTargets()
    {
        // Removals are collected first because removing from targets inside its own foreach would
        // throw an InvalidOperationException.
        List<Transform> forRemove = new List<Transform>();
        foreach (Transform t in targets)
        {
            if (!t.gameObject.activeSelf)
            {
                forRemove.Add(t);
            }
        }
        foreach (Transform t in forRemove)
        {
            targets.Remove(t);
        }
    }

    /// <summary>
    /// Sorts the shared targets list in place with a TransformDistanceCompararer built from pos and
    /// returns the first element; an empty list throws ArgumentOutOfRangeException.
    /// </summary>
    public Transform GetTarget(Vector3 pos)
    {
        TransformDistanceCompararer tdc = new TransformDistanceCompararer(pos);
        targets.Sort(tdc);
        return targets[0];
    }

    public void OnPassangerComes(PassangerController passanger)
    {
        // Reparenting happens before the duplicate check, so a duplicate is still moved under this
        // holder before the exception.
        passanger.transform.parent = transform;
        if (!passangers.Contains(passanger))
        {
            passangers.Add(passanger);
            GameController.Instance.passangersTransfered++;
            GameController.Instance.passangersInTrain++;

        }
        else {
            throw new UnityException("Passanger already inside");
        }
    }

    #region debug
    private void Update()
    {
        // Editor-only debug shortcut: K forces a release whatever the train is doing.
        if (Application.isEditor) {
            if (Input.GetKeyDown (KeyCode.K)) {
                ReleasePassangers ();
            }
        }
        // Runs every frame while stopped with doors open; repeat calls are harmless because
        // released passengers fail the idleInside check.
        if (GameController.Instance.IsTrainStopped && DoorsController.Instance.isOpenDoors())
        {
            ReleasePassangers();
        }
    }
    #endregion

    public void MarkPassangersForRelease()
    {
        int r;
        if (passangers.Count != 0)
        {
            r = passangers.Count;
        }
        else {
            r = 0;
        }
        // A fresh list each call, so earlier marks are discarded; only passengers whose station is
        // not the train's current station are added.
        passangersForRelease = new List<PassangerController>();
        if (r > 0) {
            foreach (PassangerController p in passangers) {
                if (passangersForRelease.Count < r)
                {
					if (p.station != train.currentStation)
					{
						passangersForRelease.Add(p);
					}
                }
            }
        }
    }

    

    private void ReleasePassangers()
    {
        List<PassangerController> passFreed = new List<PassangerController>();
        foreach (PassangerController pc in passangersForRelease)
        {
            // The exit node is looked up for every marked passenger, including ones the check
            // below then skips.
            Transform t = GetNearestExitNode(pc.transform.position);
            if (pc.state == PassangerController.PState.idleInside && pc.station != train.currentStation)
            {
                pc.state = PassangerController.PState.goindOutside;
                // Setting station to the current station makes later release passes skip this
                // passenger.
                pc.station = train.currentStation;
                passFreed.Add(pc);
                // Parented to the station so the passenger no longer moves with the train.
                pc.transform.parent = train.currentStation.transform;
                if (t != null)
                {
                    pc.StartCoroutine("GoAway", t);
                }
                else {
                    // Fallback when no exit node is usable; the int Random.Range excludes its
                    // maximum, so with 4 spawn points the index is 0 to 3.
                    pc.StartCoroutine("GoAway", train.currentStation.spawnPoints[Random.Range(0, train.currentStation.spawnPoints.Length)]);
                }
            }
        }
        if (passFreed.Count > 0)
        {
            foreach (PassangerController pc in passFreed)
            {
                passangers.Remove(pc);
                // Keeps passangersInTrain from going below zero.
                if (GameController.Instance.passangersInTrain < 0)
                {
                    GameController.Instance.passangersInTrain = 0;
                }
            }
        }
    }

    /// <summary>
    /// With both station doors, all exit nodes compete; otherwise only left nodes if left doors are
    /// open, else only right nodes if right doors are open. Returns null with no station or neither
    /// side open; an empty filtered list makes ts[0] throw.
    /// </summary>
    private Transform GetNearestExitNode(Vector3 pos)
    {
        if (train.currentStation != null)
        {
            if (train.currentStation.leftDoors && train.currentStation.rightDoors)
            {
                List<Transform> ts = new List<Transform>();
                foreach (ExitNode node in exitNodes)
                {
                    ts.Add(node.transform);
                }
                TransformDistanceCompararer tdc = new TransformDistanceCompararer(pos);
                ts.Sort(tdc);
                return ts[0];
            }
            else
            {
                if (DoorsController.Instance.isLeftDoorsOpen())
                {
                    List<Transform> ts = new List<Transform>();
                    foreach (ExitNode node in exitNodes)
                    {
                        if (node.left)
                        {
                            ts.Add(node.transform);
                        }
                    }
                    TransformDistanceCompararer tdc = new TransformDistanceCompararer(pos);
                    ts.Sort(tdc);
                    return ts[0];
                }
                if (DoorsController.Instance.isRightDoorsOpen())
                {
                    List<Transform> ts = new List<Transform>();
                    foreach (ExitNode node in exitNodes)
                    {
                        if (!node.left)
                        {
                            ts.Add(node.transform);
                        }
                    }
                    TransformDistanceCompararer tdc = new TransformDistanceCompararer(pos);
                    ts.Sort(tdc);
                    return ts[0];
                }
            }
        }
        return null;
    }

    private void OnTriggerEnter (Collider col)
    {
        PassangerController passanger = col.GetComponentInParent<PassangerController>();
        // The Unity object bool check is false when no PassangerController is found in the
        // collider's parents.
        if (passanger)
        {
            passanger.OnReach();
        }
    }

}
