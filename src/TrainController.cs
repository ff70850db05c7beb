/*
 * Steers a train toward its RouteController target. The player train eases speed toward maxSpeed
 * times controls.vertical, and that speed sets the follower's damper and the turn rate. Other
 * non-event trains copy these values from the player train each step, and event trains fix the
 * damper at 10. Every step then turns toward the target and moves forward through the Rigidbody.
 */
using UnityEngine;
using UnityEngine.Events;

public class TrainController : MonoBehaviour
{
    public static TrainController Instance;

    public bool isEventTrain;
    public string speedometer;

    public string displaySpeed = string.Empty;
    public float koefSpeed = 3.6f;

    public RouteController follower;

    public float maxSpeed;
    public float speed;
    public float angularSpeed;
    public float acceleration;

    public Transform target;
    public bool fixY;
    private float fixedY;

    private Train train;
    private TrainUserControls controls;

    private Rigidbody rbTrain;

    private void Awake()
    {
        Instance = this;

        if (follower)
            target = follower.target;

        fixedY = transform.position.y;

        train = GetComponent<Train>();
        controls = GetComponent<TrainUserControls>();

        rbTrain = GetComponent<Rigidbody>();

        maxSpeed = Stats.GetSpeedTrain(PlayerPrefs.GetInt("playerTrain", 0));

        GameController.damageEvent += SetWear;
    }

    private void OnDestroy()
    {
        GameController.damageEvent -= SetWear;
    }

    private void Start()
    {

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
            speed = Mathf.Lerp(speed, maxSpeed * controls.vertical, Time.deltaTime * acceleration);
            // When Lerp lowers the speed, the same drop is taken off again, so slowing is twice
            // the easing. Going from 10 toward 0 with a Lerp step of 0.1 gives 9, then 9 minus 1
            // gives 8.
            if (cacheSpeed > speed)
            {
                speed -= cacheSpeed - speed;
            }

            if (!train.canMove)
            {
                speed = 0;
            }

            speedometer = (speed * koefSpeed).ToString("0.0") + "\n" + displaySpeed;

            // The waypoint reach radius and the turn rate both grow with speed but never fall
            // below 5. At speed 40, damper is 8 and angularSpeed stays at 5.
            follower.damper = speed / 5f;
            if (follower.damper < 5)
            {
                follower.damper = 5;
            }

            angularSpeed = speed / 10f;

            if (angularSpeed < 5)
            {
                angularSpeed = 5;
            }
        }

        Vector3 t = target.position - transform.position;
        if (fixY)
            t.y = 0;

        Quaternion toRot = Quaternion.LookRotation(t);
        Quaternion rot = Quaternion.Lerp(transform.rotation, toRot, Time.deltaTime * angularSpeed);
        if (fixY)
            rot = Quaternion.Euler(0, rot.eulerAngles.y, 0);
        transform.rotation = rot;

        Vector3 pos = transform.position + transform.forward * speed * Time.deltaTime;

        if (fixY)
            pos.y = fixedY;

        // When canMove is false the speed is already zero and the position is not written, though
        // the rotation above has still been applied.
        if (train.canMove)
        {
            rbTrain.MovePosition(pos);
        }
    }

    private void SetWear()
    {
        // The new maxSpeed comes from the prefab index in TrainSpawnManager, not from the saved
        // playerTrain value read in Awake.
        maxSpeed = Stats.GetSpeedTrain(TrainSpawnManager.currentPrefab);
    }
}
