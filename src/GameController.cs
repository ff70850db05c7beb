/*
 * Keeps the state of a running train level. It holds the ticket count against maxTickets,
 * passenger totals summed over every TrainPassangersHolder in the scene, and the list of trains
 * whose canMove flag it switches. Stopping at a station ramps the player's vertical input to zero
 * in a coroutine; Lerp then freezes the trains, while Lerp2 leaves them movable and opens the
 * choose window instead. Each frame refreshes the passenger label and, once tickets reach
 * maxTickets in game, flags game over on UICoinCounter. Members that read holders need
 * UpdateHolders to have run, except GetNearestTarget, which calls it itself.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;



public class GameController : MonoBehaviour
{
    public bool speedHelp = true;
    public bool activateHelp = true;
    public GameObject[] Helpers;
    public GameObject[] itemsSpeed;

    public bool FinishStatus;
    public UIWidget ControlsWidget;
    public UITexture SpeedHelp;
    public GameObject Handle;
    public bool endLevel;

    public List<Train> trains = new List<Train>();
    [HideInInspector]
    public bool moveTrain = true;
    private static GameController _instance;
    public GameObject[] UI;

    public UILabel passangersCountLabel;
    public UILabel moneyLabel;
    public UILabel moneyTweensLabel;

    private UITweener[] moneyTweens;
    public int tickets = 0;
    public int maxTickets;
    public bool ReadyFinish;
    public int tripsNow = 0;

    public int passangersInTrain;
    public int passangersTransfered = 0;
    public int tutorialPassangersTransferedToWin = 30;
    public int[] passangersTransferedToWin;
    /// <summary>
    /// A currentSpawner of -1 selects the tutorial goal; otherwise the goal is indexed by the
    /// current prefab.
    /// </summary>
    public int currentpassangersTransferedToWin
    {
        get
        {
            if (TrainSpawnManager.currentSpawner == -1)
            {
                return tutorialPassangersTransferedToWin;
            }
            return passangersTransferedToWin[TrainSpawnManager.currentPrefab];
        }
    }

    /// <summary>
    /// Sums the counts held by every holder; this and the two totals below need holders to be
    /// filled by UpdateHolders first.
    /// </summary>
    public int passangersCountTotal
    {
        get
        {
            int res = 0;
            foreach (var holder in holders)
            {
                res += holder.count;
            }
            return res;
        }
    }

    public int vagonCount = 0;

    public int passangersMaxCount
    {
        get
        {
            int res = 0;

            foreach (var holder in holders)
            {
                res += holder.capacity;
            }

            return res;
        }

    }

    public int passangersToExitCount
    {
        get
        {
            int res = 0;
            foreach (var holder in holders)
            {
                res += holder.passangersForRelease.Count;
            }

            return res;
        }
    }

    List<TrainPassangersHolder> holders;
    float lastMoney;

    public delegate void ChooseWindow();
    /// <summary>
    /// Each event starts with an empty delegate, so Invoke works even when nothing has subscribed.
    /// </summary>
    public static event ChooseWindow openWindow = delegate { };

    public delegate void ReverseTrain();
    public static event ReverseTrain reverseEvent = delegate { };

    public delegate void TestDamage();
    public static event TestDamage damageEvent = delegate { };
    /// <summary>
    /// Lazy lookup: it returns the cached instance, otherwise the first GameController in the
    /// scene, otherwise a new empty object named "_GameController" with the component added.
    /// </summary>
    public static GameController Instance
    {
        get
        {
            if (_instance)
                return _instance;
            GameController instance = FindObjectOfType<GameController>();
            if (instance)
            {
                _instance = instance;
            }
            else
            {
                _instance = Utils.CreateEmpty().gameObject.AddComponent<GameController>();
                _instance.name = "_GameController";
            }
            return _instance;
        }
    }

    /// <summary>
    /// With no player train, the train counts as stopped; otherwise it counts as stopped below a
    /// speed of 0.01.
    /// </summary>
    public bool IsTrainStopped
    {
        get
        {
            if (Train.player)
                return Train.player.trainController.speed < .01f;
            return true;
        }
    }

    /// <summary>
    /// Collects each holder's target for pos, sorts them by distance from pos and returns the
    /// closest, so at least one holder must exist.
    /// </summary>
    public Transform GetNearestTarget(Vector3 pos)
    {
        if (holders == null) UpdateHolders();
        List<Transform> target = new List<Transform>();

        foreach (var holder in holders)
        {
            target.Add(holder.GetTarget(pos));
        }

        Utils.TransformDistanceCompararer comparer = new Utils.TransformDistanceCompararer(pos);
        target.Sort(comparer);


        return target[0];
    }
    private void Awake()
    {
        endLevel = false;
    }
    private void Update()
    {
        // Applies the same wear steps as StopTrainChoose, but without counting a trip.
        if (Input.GetKeyDown(KeyCode.J))
        {
            CDebug.Log("Тестовый износ.");
            Stats.SetSpeedTrain(TrainSpawnManager.currentPrefab);
            Stats.SetSpeedTrainFill(TrainSpawnManager.currentPrefab);
            damageEvent.Invoke();
        }


        if (passangersCountLabel)
            passangersCountLabel.text = "" + passangersInTrain;

        // Re-checked every frame, so the game-over flags are set again on each frame while the
        // condition holds; a set FinishStatus blocks this.
        if (tickets >= maxTickets)
        {
            if (NGameMenu.Instance.State == NGameMenu.NGameMenuState.InGame && !Instance.FinishStatus)
            {
                UICoinCounter.Instance.GameOver = true;
                UICoinCounter.Instance.finishGame = true;
            }
        }
    }

    public void SetHelpSpeed()
    {
        speedHelp = activateHelp;
    }

    public void UpdateHolders()
    {
        holders = new List<TrainPassangersHolder>(FindObjectsOfType<TrainPassangersHolder>());
    }

    /// <summary>
    /// Hides the speed handle and plays the arrival sound; the Lerp coroutine then brakes the train
    /// and freezes every train.
    /// </summary>
    public void StopTrain()
    {
        Handle.SetActive(false);
        SoundPlayer.Instance.Play("metroarrive", 0.4f);
        StartCoroutine("Lerp");

    }

    /// <summary>
    /// Counts a trip, applies wear to the current prefab through Stats, then raises damageEvent for
    /// its listeners.
    /// </summary>
    public void StopTrainChoose()
    {
        tripsNow++;
        CDebug.Log("Износ");
        Stats.SetSpeedTrain(TrainSpawnManager.currentPrefab);
        Stats.SetSpeedTrainFill(TrainSpawnManager.currentPrefab);
        damageEvent.Invoke();
    }

    /// <summary>
    /// Freezes every train and zeroes the input, then, unless endLevel is set, immediately lets the
    /// trains move again through StartTrain.
    /// </summary>
    public void StopTrain2()
    {
        CDebug.Log("StopTrain2");

        Handle.SetActive(true);
        foreach (var train in trains)
        {
            train.canMove = false;
        }

        moveTrain = false;
        Train.player.trainUserController.vertical = 0;
        if (!endLevel)
        {
            StartTrain();
        }
    }

    /// <summary>
    /// Same braking as StopTrain, but it opens the choose window and uses Lerp2, which does not
    /// freeze the trains or hide the helpers.
    /// </summary>
    public void StopCircle()
    {
        Handle.SetActive(false);
        Train.player.trainUserController.OpenChoose = true;
        SoundPlayer.Instance.Play("metroarrive", 0.4f);
        StartCoroutine("Lerp2");
    }

    /// <summary>
    /// Sorts the scene's spawner transforms by distance from pos and returns the nearest, so at
    /// least one TrainSpawner must exist.
    /// </summary>
    TrainSpawner GetSpawner(Vector3 pos)
    {
        Utils.TransformDistanceCompararer comparer = new Utils.TransformDistanceCompararer(pos);
        List<TrainSpawner> spawners = new List<TrainSpawner>(FindObjectsOfType<TrainSpawner>());
        List<Transform> target = new List<Transform>();

        foreach (var spw in spawners)
        {
            target.Add(spw.transform);
        }



        target.Sort(comparer);

        return target[0].GetComponent<TrainSpawner>();
    }
    public void StartTrain()
    {
        foreach (var train in trains)
        {
            train.canMove = true;
        }

    }

    public void GoToDepo()
    {
        SceneManager.LoadScene("menu");
    }

    public void MarkAllHoldersToRelease()
    {
        foreach (var holder in holders)
        {
            holder.MarkPassangersForRelease();
        }
    }

    public bool HasAnyHoldersToRelease()
    {
        foreach (var holder in holders)
        {
            if (holder.passangersForRelease.Count > 0)
                return true;
        }
        return false;
    }



    private float duration = 0.5f;

    /// <summary>
    /// Hides the helper objects, then eases the input from its start value to zero over duration.
    /// </summary>
    IEnumerator Lerp()
    {
        foreach (var item in Helpers)
        {
            item.SetActive(false);
        }

        // t rises from 0 to 1: 0.2 s into a 0.5 s ramp, t = 1 - 0.3/0.5 = 0.4, so the input is 60%
        // of its start value. After end, t passes 1 and Mathf.Lerp clamps the input at 0, while
        // the loop keeps waiting until speed drops to 0.1 or below.
        float end = Time.time + duration;
        float startNum = Train.player.trainUserController.vertical;

        while (Time.time < end || Train.player.trainController.speed > .1f)
        {

            float t = (end - Time.time) / duration;
            t = 1f - t;

            Train.player.trainUserController.vertical = Mathf.Lerp(startNum, 0f, t);
            yield return null;
        }

        foreach (var train in trains)
        {
            train.canMove = false;
        }
        moveTrain = false;
    }


    /// <summary>
    /// Same ramp and wait as Lerp, without hiding helpers or setting canMove.
    /// </summary>
    IEnumerator Lerp2()
    {
        float end = Time.time + duration;

        float startNum = Train.player.trainUserController.vertical;

        while (Time.time < end || Train.player.trainController.speed > .1f)
        {

            float t = (end - Time.time) / duration;
            t = 1f - t;

            Train.player.trainUserController.vertical = Mathf.Lerp(startNum, 0f, t);
            yield return null;
        }


    }
    public void SetHelpers()
    {
        foreach (var item in Helpers)
        {
            item.SetActive(true);
        }
    }

    public void MenuStaticLoader()
    {
    }
    public void RestartStaticLoader()
    {
    }

    public void EnableSpeed()
    {
        Handle.SetActive(true);
        moveTrain = true;
    }

    public void onUI()
    {
        foreach (var item in UI)
        {
            item.SetActive(true);
        }
    }

    public void offUI()
    {
        foreach (var item in UI)
        {
            item.SetActive(false);
        }
    }

    /// <summary>
    /// Marks the level finished, which stops the per-frame ticket check from flagging, and hides
    /// the controls by alpha rather than by deactivating them.
    /// </summary>
    public void FinishGame()
    {
        FinishStatus = true;
        ControlsWidget.alpha = 0;
        CDebug.Log("отключили альфу");
    }

    /// <summary>
    /// Undoes FinishGame after notifying the menu, end button and coin counter, then resets the
    /// speed items.
    /// </summary>
    public void ResumeGame()
    {

        NGameMenu.Instance.winNow = true;
        EndGameNextButton.Instance.OnResume();
        UICoinCounter.Instance.ContinueWork();
        FinishStatus = false;
        ControlsWidget.alpha = 1;

        Reset();

    }

    /// <summary>
    /// Turns every speed item off and then on again, so each goes through a disable and enable,
    /// re-running any enable-time setup on its components.
    /// </summary>
    private void Reset()
    {
        foreach (var item in itemsSpeed)
        {
            item.SetActive(false);
        }
        foreach (var item in itemsSpeed)
        {
            item.SetActive(true);
        }
    }


    public void AddTrains(Train train)
    {
        trains.Add(train);
    }
}
