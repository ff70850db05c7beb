/*
 * Keeps one scene-wide controller for all train doors, gathered into left and right lists from
 * GameController's trains. Every frame it closes all doors while the train is not stopped, and in
 * the editor the L key opens them all. Open and closed checks use thresholds on each door's state:
 * above 0.9 counts as open, 0.1 or below as closed.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class DoorsController : MonoBehaviour {
    static DoorsController _instance;
    /// <summary>
    /// Resolves the singleton lazily: the cached instance, else the first one found in the scene,
    /// else a new empty object carrying one.
    /// </summary>
    public static DoorsController Instance
    {
        get
        {
            if (_instance)
            {
                return _instance;
            }
            var res = FindObjectOfType<DoorsController>();
            if (res)
            {
                _instance = res;
            }
            else
            {
                _instance = Utils.CreateEmpty().gameObject.AddComponent<DoorsController>();
                _instance.name = "_DoorsController";
            }
            return _instance;
        }
    }
    void Awake()
    {
        // A second controller sees the cached one through Instance and destroys its own component.
        if (Instance != this)
        {
            Debug.LogError("There is more than 1 DoorsControllers on scene!!!");
            Destroy(this);
        }
    }
    public List<Doors> leftDoors, rightDoors;

    public void UpdateDoors()
    {
        // Appends without clearing, so calling it twice lists each door twice.
        foreach (var t in GameController.Instance.trains)
        {
            leftDoors.AddRange(t.leftDoors);
            rightDoors.AddRange(t.rightDoors);
        }
    }

    void Update()
    {
        // Closing is forced every frame the train moves, so doors opened with the editor L key
        // close again next frame unless the train is stopped.
        if(!GameController.Instance.IsTrainStopped)
        {
            SwitchDoors(leftDoors.ToArray(), false);
            SwitchDoors(rightDoors.ToArray(), false);
        }
        if (Application.isEditor)
        {
            if (Input.GetKeyDown(KeyCode.L))
            {
                SwitchDoors(leftDoors.ToArray(), true);
                SwitchDoors(rightDoors.ToArray(), true);
            }
        }
    }

    public void SwtichAllDoors(bool left)
    {
        // Toggles one side by that side's own open test.
        if (left)
            SwitchDoors(leftDoors.ToArray(), !isOpenDoors(leftDoors.ToArray()));
        else
            SwitchDoors(rightDoors.ToArray(), !isOpenDoors(rightDoors.ToArray()));
    }

    public void SwtichAllDoors()
    {
            // Open only sets a goal and leaves state unchanged until Doors.Update, so both calls
            // see the same open test result and both sides get the same command.
            SwitchDoors(leftDoors.ToArray(), !isOpenDoors());
            SwitchDoors(rightDoors.ToArray(), !isOpenDoors());
    }

    void SwitchDoors(Doors[] doors, bool state)
    {
        foreach (var d in doors)
        {
            if (state)
            {

                d.Open();
            }
            else
            {
                d.Close();
            }
        }

    }

    /// <summary>
    /// An empty array counts as open, because no door fails the test.
    /// </summary>
    public bool isOpenDoors(Doors[] doors)
    {
        foreach (var d in doors)
        {
            if (d.state <= 0.9f)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// True when either side is fully closed, not only when both are.
    /// </summary>
    public bool isClosedDoors()
    {
        return isClosedDoors(leftDoors.ToArray()) || isClosedDoors(rightDoors.ToArray());
    }

    public bool isClosedDoors(Doors[] doors)
    {
        foreach (var d in doors)
        {
            if (d.state > 0.1f)
            {
                return false;
            }
        }
        return true;
    }
    public bool isLeftDoorsOpen()
    {
        foreach (var d in leftDoors)
        {
            if (d.state <= 0.9f)
            {
                return false;
            }
        }
        return true;
    }
    public bool isRightDoorsOpen()
    {
        foreach (var d in rightDoors)
        {
            if (d.state <= 0.9f)
            {
                return false;
            }
        }
        return true;
    }
    /// <summary>
    /// True when either side is fully open.
    /// </summary>
    public bool isOpenDoors()
    {
        return isOpenDoors(leftDoors.ToArray()) || isOpenDoors(rightDoors.ToArray());
    }
    /// <summary>
    /// Gathers left states, then right states, into one array; for example, left [1, 0.4] and right
    /// [0.9] give a minimum of 0.4.
    /// </summary>
    public float GetMinimumDoorState()
    {
        float[] states = new float[leftDoors.Count + rightDoors.Count];
        for(int i = 0; i < leftDoors.Count; i++)
        {
            states[i] = leftDoors[i].state;
        }
        for (int i = 0; i < rightDoors.Count; i++)
        {
            states[leftDoors.Count + i] = rightDoors[i].state;
        }
        return Mathf.Min(states);
    }
    public float GetMaximumDoorState()
    {
        float[] states = new float[leftDoors.Count + rightDoors.Count];
        for (int i = 0; i < leftDoors.Count; i++)
        {
            states[i] = leftDoors[i].state;
        }
        for (int i = 0; i < rightDoors.Count; i++)
        {
            states[leftDoors.Count + i] = rightDoors[i].state;
        }
        return Mathf.Max(states);
    }
}
