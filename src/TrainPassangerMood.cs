/*
 * Tracks speed changes of this object's Train along with the passenger mood. The speed baseline is
 * resampled every delay seconds, and CheckFastAccel resamples at once when speed has risen by more
 * than delta. Mood returns to Normal moodDelay seconds after lastMoodChange. speedLimit and isTurn
 * are set from outside by TrainPassangerMoodSpeedLimiter zones.
 */
using UnityEngine;

public class TrainPassangerMood : MonoBehaviour
{
    public float delay = 1;
    public float delta = 5;
    public float defaultSpeedLimit = 110;
    public float turnDelta = 3;
    [HideInInspector]
    public float speedLimit;
    public float moodDelay = 5;

    public enum PassangerMood
    {
        VeryLeft,
        Left,
        Normal,
        Right,
        VeryRight
    }

    public bool isTurn;
    public PassangerMood currentPassangersMood;
    Train train;
    float lastSpeedValue;
    float lastTimeCheckedSpeed;
    float lastMoodChange;

    void Start()
    {
        train = GetComponent<Train>();
        speedLimit = defaultSpeedLimit;
    }

    void Update()
    {
        if (Time.timeSinceLevelLoad > lastTimeCheckedSpeed + delay)
        {
            lastTimeCheckedSpeed = Time.timeSinceLevelLoad;
            lastSpeedValue = train.trainController.speed;
        }

        CheckFastAccel();

        if (Time.timeSinceLevelLoad > lastMoodChange + moodDelay)
        {
            // Setting this to infinity makes the reset fire once; it repeats only if
            // lastMoodChange is assigned again.
            lastMoodChange = Mathf.Infinity;
            currentPassangersMood = PassangerMood.Normal;
        }
    }



    void CheckFastAccel()
    {
        if (train.trainController.speed - lastSpeedValue > delta)
        {

            lastTimeCheckedSpeed = Time.timeSinceLevelLoad;
            lastSpeedValue = train.trainController.speed;
        }
    }

    void CheckFastBreake()
    {
        if (train.trainController.speed - lastSpeedValue > delta)
        {
        }
    }
}
