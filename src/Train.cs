/*
 * Collects a train's engine, passenger, mood and control components from its children and stores
 * the player train in the static player field. On Start it logs any train missing from
 * GameController.Instance.trains. For the player train, touching an event train's trigger ends the
 * game through OnLost.
 */
using UnityEngine;

public class Train : MonoBehaviour
{
    public static Train player;
    public bool isPlayer;

    public TrainSpawner nextSpawner;

    [HideInInspector]
    public TrainUserControls trainUserController;

    [HideInInspector]
    public TrainEngineRelease trainController;

    [HideInInspector]
    public TrainPassangersHolder holder;

    [HideInInspector]
    public TrainPassangerMood mood;
    public Station currentStation;

    public Doors[] leftDoors;
    public Doors[] rightDoors;

    public int vagonCapacity;
    public int passangers;

    public bool mainTrain;
    public bool canMove;

    void Awake()
    {
        if (isPlayer)
            player = this;

        trainController = GetComponentInChildren<TrainEngineRelease>();
        holder = GetComponentInChildren<TrainPassangersHolder>();
        mood = GetComponentInChildren<TrainPassangerMood>();

        // Only the player train looks up user controls; for other trains trainUserController stays
        // unset.
        if (isPlayer)
            trainUserController = GetComponentInChildren<TrainUserControls>();
    }

    // Start is called before the first frame update
    void Start()
    {
        bool inList = false;

        foreach (var item in GameController.Instance.trains)
        {
            if (item == this)
            {
                inList = true;
            }
        }

        if (!inList)
        {
            Debug.Log("Unspawned train spoted: " + name);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnTriggerEnter(Collider col)
    {
        if (isPlayer)
        {
            // GetComponentInParent also searches ancestors, so touching any child collider of
            // another train counts as touching that train.
            Train train = col.transform.GetComponentInParent<Train>();
            if (train)
            {
                if (train.trainController.isEventTrain)
                {
                    NGameMenu.Instance.OnLost();
                }
            }
        }
    }
}
