/*
 * Each frame mirrors TrainSpeedControlManager's state onto sign objects. While a recommendation
 * runs, it shows the station prepare or stop sign; otherwise it shows the fast or slow speed-limit
 * sign. The warning label shows warningLimit[1] when the fast sign is active and warningLimit[0]
 * otherwise.
 */
using UnityEngine;

public class SignsVizualizer : MonoBehaviour 
{
    public static SignsVizualizer Instance;
    public GameObject fast;
    public GameObject slow;
    
    public GameObject stationPrepare;
    public GameObject stationStop;

    public UILabel warningSpeed;
   [HideInInspector]
    public string[] warningLimit = new string[]{ "50", "110" };

    void Awake()
    {
        Instance = this;
    }

    // Update is called once per frame
    void Update()
    {
        if (TrainSpeedControlManager.Instance.isRecomendating)
        {
            // A stationP above 0.5 picks prepare and 0.5 or less picks stop, so exactly one
            // station sign is on.
            stationPrepare.SetActive    (TrainSpeedControlManager.Instance.stationP > 0.5f);
            stationStop.SetActive       (!(TrainSpeedControlManager.Instance.stationP > 0.5f));
            fast.SetActive  (false);
            slow.SetActive  (false);
        }
        else
        {
            stationPrepare.SetActive(false);
            stationStop.SetActive(false);
            fast.SetActive(TrainSpeedControlManager.Instance.currentSpeedLimit == TrainSpeedControlManager.SpeedLimit.fast);
            slow.SetActive(TrainSpeedControlManager.Instance.currentSpeedLimit == TrainSpeedControlManager.SpeedLimit.slow);
        }

        if (fast.activeSelf)
        { 
         warningSpeed.text = warningLimit[1];
        }
        else
        {
            warningSpeed.text = warningLimit[0];
        }
    }
}
