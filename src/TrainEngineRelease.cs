/*
 * Moves a train each physics step toward `target`. For the player train, speed follows the
 * throttle and sets the follower damper, turn rate and speedometer text. Other trains copy speed,
 * turn rate and damper from the player's controller, or use a fixed damper if flagged as an event
 * train. All trains then turn toward the target and step forward through the Rigidbody. `maxSpeed`
 * is reloaded whenever `GameController.damageEvent` fires; the handler is subscribed in `Awake`
 * and removed in `OnDestroy`.
 */
using UnityEngine;

public class TrainEngineRelease : MonoBehaviour {

    public static TrainEngineRelease Instance;

    [HideInInspector]
    public bool isEventTrain;

    public string speedometer;
    public RouteController follower;

    public float maxSpeed;
    public float speed;
    public float angularSpeed;
    public float acceleration;

    public Transform target;

    public bool fixY;
    private float fixedY;


    Train train;
    TrainUserControls controls;


    Rigidbody rbTrain;

    public string displaySpeed = string.Empty;

    Vector3 t;
    Vector3 pos;

    Quaternion toRot, rot;

    public bool resp;

    /// <summary>
    /// The default of 3.6 converts metres per second to km/h.
    /// </summary>
    public float koefSpeed = 3.6f;


    void Awake(){
        Instance = this;

        if (follower) {
            target = follower.target;
        }

        fixedY = transform.position.y;
        train = GetComponent<Train>();
        controls = GetComponent<TrainUserControls>();
        rbTrain = GetComponent<Rigidbody>();
        maxSpeed = Stats.GetSpeedTrain(PlayerPrefs.GetInt("playerTrain",0));
        // The menu's speed units: 1 is mph, metres per second times 2.237.
        if (PlayerPrefs.GetInt("systemSpeed", 0) == 1) {
            koefSpeed = 2.237f;
        }
        GameController.damageEvent += SetWear;
    }

    void OnDestroy(){
        GameController.damageEvent -= SetWear;
    }

    void Start(){
    }

    public void FixedUpdate()
    {
        if (!train.isPlayer)
        {
            if (!isEventTrain)
            {
                speed = Train.player.trainController.speed;
                angularSpeed = Train.player.trainController.angularSpeed;
                follower.damper = Train.player.trainController.follower.damper;
            }
            else
            {
                follower.damper = 10;
            }
        }
        else
        {
            float cacheSpeed = speed;

            // Eases toward `maxSpeed` times throttle. For example, speed 0, target 20, `deltaTime`
            // 0.02 and `acceleration` 5 give t = 0.1, so speed becomes 2.
            speed = Mathf.Lerp(speed, maxSpeed * controls.vertical, Time.deltaTime * acceleration);

            //финта для предотвращения отскока
            if(cacheSpeed>speed)
            {
                // When speed falls, the drop is applied twice. For example, 10 lerped to 9 becomes
                // 8, so braking outpaces acceleration.
                speed -= cacheSpeed-speed;
            }

            if (!train.canMove)
            {
                speed = 0;
            }
            // Speed 10 with factor 3.6 shows "36.0", then a newline, then `displaySpeed`.
            speedometer = (speed * koefSpeed).ToString("0.0")+"\n" + displaySpeed;

            // Damper is speed/5 with a floor of 5. Speed 40 gives 8; speed 10 gives 2, which is
            // raised to 5.
            follower.damper = speed / 5;
            if (follower.damper < 5)
            {
                follower.damper = 5;
            }

            // Speed/10 with a floor of 5, so turning only speeds up past speed 50.
            angularSpeed = speed / 10f;
            if (angularSpeed < 5)
            {
                angularSpeed = 5;
            }

        }
        t = target.position - transform.position;

        if (fixY)
        {
            // Zeroing the vertical offset keeps the rotation to yaw only.
            t.y = 0;
        }

        toRot = Quaternion.LookRotation(t);

        if (resp)
        {
            // While `resp` is set, the rotation is forced to identity instead of turning toward
            // the target.
            rot = Quaternion.identity;
        }
        else
        {
            rot = Quaternion.Lerp(transform.rotation, toRot, Time.deltaTime * angularSpeed);
        }

        transform.rotation = rot;

        pos = transform.position + transform.forward * speed * Time.deltaTime;
        if (fixY)
        {
            pos.y = fixedY;
        }
        // When `canMove` is false, the train still rotates but does not move.
        if (train.canMove)
        {
            rbTrain.MovePosition(pos);
        }
    }

    void SetWear()
    {
        // Uses `TrainSpawnManager.currentPrefab` rather than the saved `playerTrain` index read in
        // `Awake`.
        maxSpeed = Stats.GetSpeedTrain(TrainSpawnManager.currentPrefab);
    }
}
