/*
 * Moves the player's train toward its RouteController target, taking the throttle from a UI
 * slider. Each physics step eases speed toward maxSpeed times the throttle and sets the follower's
 * damper and its own turn rate from that speed. It then turns toward the target and moves forward
 * through the Rigidbody. maxSpeed comes from Stats and is read again when GameController raises
 * damageEvent.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class TrainEngine : MonoBehaviour
{
    public static TrainEngine Instance;
    private float _vertical;
    public Slider speedUI;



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

    private Rigidbody rbTrain;

    public float vertical
    {
        set { _vertical = Mathf.Clamp01(value); }
        get { return _vertical; }
    }

    void Awake()
    {
        Instance = this;

        if (follower)
            target = follower.target;

        fixedY = transform.position.y;

        rbTrain = GetComponent<Rigidbody>();

        maxSpeed = Stats.GetSpeedTrain(PlayerPrefs.GetInt("playerTrain", 0));

        // The handler is removed in OnDestroy, so the static event keeps no destroyed engine.
        GameController.damageEvent += SetWear;
    }

    void OnDestroy()
    {
        GameController.damageEvent -= SetWear;
    }

    void Start()
    {
    }


    public void FixedUpdate()
    {
        // The slider value goes straight into the backing field, so the 0 to 1 clamp in the
        // vertical setter is not applied here.
        _vertical = speedUI.value;

        float cacheSpeed = speed;
        speed = Mathf.Lerp(speed, maxSpeed * vertical, Time.deltaTime * acceleration);
        if (cacheSpeed > speed)
        {
            // A falling Lerp result is lowered again by the same amount, so braking runs at twice
            // the easing rate.
            speed -= cacheSpeed - speed;
        }

        speedometer = (speed * koefSpeed).ToString("0.0") + "\n" + displaySpeed;

        // At speed 40 the damper is 8 and angularSpeed is raised from 4 to the floor of 5.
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

        Vector3 t = target.position - transform.position;
        // The y offset is zeroed, then rotation is flattened to yaw only.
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

        rbTrain.MovePosition(pos);
    }

    private void SetWear()
    {
        maxSpeed = Stats.GetSpeedTrain(TrainSpawnManager.currentPrefab);
    }
}
