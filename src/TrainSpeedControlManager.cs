/*
 * Checks the player train's speed against the current limit, issues tickets through GameController
 * for sustained speeding, and produces a smoothed recommended speed. Update does both while
 * outOfStation is false; after RecomendationMove it only eases the recommendation toward 90.
 * StartRecomendation with a position ramps the target down toward arrival, the overload without a
 * position drives it to zero, and StopRecomendation returns to the plain limit.
 */
using UnityEngine;

public class TrainSpeedControlManager : MonoBehaviour
{
    public enum SpeedLimit
    {
        fast, // 110kph
        slow, // 50kph
    }

    public static TrainSpeedControlManager Instance;

    public float overSpeedFirstTimeDelay;
    public float overSpeedDelay;
    private float currentOverSpeedDelay = 0;
    private float lastTimeOverSpeeded = 0;
    public bool isOverSpeeding;
    public bool access = true;

    /// <summary>
    /// 110 and 50 km/h divided by 3.6 give 30.555557 and 13.888889 m/s.
    /// </summary>
    public float speedLimit // in metres per second
    {
        get
        {
            return currentSpeedLimit == SpeedLimit.fast ? 30.555557f : 13.888889f;
        }
    }

    public float recomendationSpeed;
    public float speedRecomendation;
    public SpeedLimit currentSpeedLimit = SpeedLimit.fast;
    public float stationP;

    public bool isRecomendating = false;
    bool isCustomRecomendation = false;

    [HideInInspector]
    public float speedKoef = 0;

    public bool outOfStation;
    public bool ticketForOut;

    private Vector3 recomendationPos;

    private Vector3 recomendationSavedPos;
    private float recomendationSavedDist;
    private float speedRecomendationTarget;
    private float currentRecomendationSpeed;
    

    void Awake()
    {
        // A second instance removes its own component and leaves the first one in place.
        if (Instance) Destroy(this);
        else Instance = this;
        currentRecomendationSpeed = recomendationSpeed;
    }

    void Start()
    {
        outOfStation = false;
        ticketForOut = false;
    }

    void Update()
    {
        if (!outOfStation)
        {
            // over speeding
            if (Train.player.trainController.speed > speedLimit+1)
            {
    
                // The train counts as speeding when it is more than 1 m/s over the limit. The
                // first such frame starts the timer with overSpeedFirstTimeDelay; after that one
                // ticket is issued, then one more every overSpeedDelay. For example, with delays
                // of 3 and 2, speeding from t=0 gives tickets at about t=3, 5 and 7.
                if (isOverSpeeding)
                {


                    if (Time.timeSinceLevelLoad > lastTimeOverSpeeded + currentOverSpeedDelay)
                    {
                        GameController.Instance.tickets += 1;
                        lastTimeOverSpeeded = Time.timeSinceLevelLoad;
                        currentOverSpeedDelay = overSpeedDelay;
                    }
                }
                else
                {
                    isOverSpeeding = true;
                    lastTimeOverSpeeded = Time.timeSinceLevelLoad;
                    currentOverSpeedDelay = overSpeedFirstTimeDelay;
                }
            }
            else if (isOverSpeeding)
            {
                // Dropping below the threshold resets the state, so the next bout of speeding
                // starts with the first-time delay again.
                isOverSpeeding = false;
            }
            // slowing
            if (isCustomRecomendation)
            {
                speedRecomendationTarget = 0;
                currentRecomendationSpeed = 30;
            }
            else if (isRecomendating && recomendationPos != Vector3.zero)
            {
                // stationP is the share of the starting distance that remains. At a fast limit,
                // halfway there stationP is 0.5, which gives a target of about 15.33 m/s
                // approached at 10 m/s per second.
                float metresToReach = Vector3.Distance(Train.player.transform.position, recomendationPos);
                stationP = metresToReach / recomendationSavedDist;
                speedRecomendationTarget = Mathf.Lerp(speedLimit, 0.1f, 1 - stationP);
                currentRecomendationSpeed = 20 * (1 - stationP);
            }
            else
            {
                currentRecomendationSpeed = recomendationSpeed;
                speedRecomendationTarget = speedLimit;
            }

            if (speedRecomendationTarget < 0) speedRecomendationTarget = speedLimit;
            // If the train is farther away than at the start, stationP exceeds 1, so Lerp clamps
            // the target to the limit and this line replaces the negative rate with the default.
            if (currentRecomendationSpeed < 0) currentRecomendationSpeed = recomendationSpeed;

            // move to target speed
            speedRecomendation = Mathf.MoveTowards(speedRecomendation, speedRecomendationTarget, Time.deltaTime * currentRecomendationSpeed);
        }
        else
        {
            // Past the station, the recommendation eases toward 90 at the last rate that was set.
            speedRecomendation = Mathf.MoveTowards(speedRecomendation, 90, Time.deltaTime * currentRecomendationSpeed);
        }
    }

    public void RecomendationMove()
    {
        outOfStation = true;
    }
    public void StartRecomendation()
    {
        isCustomRecomendation = true;
    }

    public void StartRecomendation(Vector3 pos)
    {
        isRecomendating = true;
        recomendationPos = pos;
        recomendationSavedPos = Train.player.transform.position;

        // This distance is the full-length mark that stationP is measured against.
        recomendationSavedDist = Vector3.Distance(recomendationSavedPos, recomendationPos);
    }

    public void StopRecomendation()
    {
        isRecomendating = false;
        isCustomRecomendation = false;
    }

    public void TicketForOutStation()
    {
        // Issues at most one ticket each time ticketForOut is set; Start clears the flag.
        if (ticketForOut == true)
        {
            ticketForOut = false;
            GameController.Instance.tickets += 1;
        }
    }
}
