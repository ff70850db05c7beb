/*
 * Runs a scripted train event. Activate shows the minimap and the stop lights, spawns the prefab
 * at trainSpawner with the set speed, starts speed recommendations, points the enemy-train trigger
 * at the new train and arms every listed trigger. PathCleared undoes this by destroying that
 * train, disarming the enemy trigger, showing go, hiding the minimap and stopping recommendations.
 * Deactivate only hides all semaphore lights.
 */
using UnityEngine;

public class EventTrain : MonoBehaviour 
{
    public Settings settings;
    [System.Serializable]
    public class Settings
    {
        public RouteController prevRoute;
        public RouteController route;
        public Transform currentPoint;
        public bool forward;
    }

    public GameObject minimap;

    public Transform trainSpawner;
    public float speed;
    public GameObject prefab;

    public TTrigger[] triggers;
    public TTrigger enemyTrainTrigger;

    private Train train;

	// Use this for initialization
	void Start () 
    {
	    minimap.SetActive(false);
	}
	
	// Update is called once per frame
	void Update ()
    {
	    
	}

    public void Activate()
    {
        Debug.Log(name+ " event: Acitvated");
        minimap.SetActive(true);
        SetStopLights(false);

        var trainObj = Instantiate(prefab, trainSpawner.position, trainSpawner.rotation);
        train = trainObj.GetComponent<Train>();
        train.trainController.speed = speed;

        TrainSpeedControlManager.Instance.StartRecomendation();

        enemyTrainTrigger.criteria = train.transform;

        foreach(var t in triggers)
        {
            t.activated = true;
        }

    }

    public void PathCleared()
    {
        Debug.Log(name + " event: Path is clear");

        // train is assigned only in Activate, so PathCleared depends on Activate having run first.
        Destroy(train.gameObject);

        enemyTrainTrigger.activated = false;
        SetStopLights(true);

        minimap.SetActive(false);

        TrainSpeedControlManager.Instance.StopRecomendation();
    }
    public void Deactivate() 
    {
        Debug.Log(name + " event: Deacitvated");
        Semaphore.Instance.HideAll();
    }

    private void SetStopLights(bool s)
    {
        if (s)
        {
            Semaphore.Instance.ShowGo();
        }
        else
        {
            Semaphore.Instance.ShowStop();
        }
    }
}
