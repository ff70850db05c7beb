/*
 * Animates four stat bars (power, speed, weight, capacity) toward the values of one of four
 * trains. It tints the first two bars red for a damaged or repairing train and blue otherwise.
 * Weight and capacity are fixed per train at Start, while power comes from Stats and speed is
 * power plus 0.15. LoadDataSpeed also marks a train damaged when its power is under 0.2, unless it
 * is already being repaired.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class TrainStatistic : MonoBehaviour {

    public static TrainStatistic Instance;

    public Image[]                  trainStat;
    public Color                    blue;
    public Color                    red;
    private float                   duration = 1f;
    private float                   durationColor = 0.3f;

    public struct TrainStat
    {
        public float                power;
        public float                speed;
        public float                weight;
        public float                capacity;

    };

    

    private TrainStat[]             trainMas = new TrainStat[4];

    void Start ()
    {
        Instance = this;

        trainMas[0].weight                 = 0.8f;
        trainMas[0].capacity               = 0.4f;

        trainMas[1].weight                 = 0.75f;
        trainMas[1].capacity               = 0.5f;

        trainMas[2].weight                 = 0.4f;
        trainMas[2].capacity               = 0.6f;

        trainMas[3].weight                 = 0.35f;
        trainMas[3].capacity               = 0.8f;

        LoadDataSpeed();
    }

    public void SetTrain(int i)
    {
        // A coroutine started by name can be stopped by name, so a running animation is cancelled
        // before the new one begins.
        StopCoroutine("Lerp");
        StartCoroutine("Lerp", i);
    }


    IEnumerator Lerp(int choice)
    {
        float end = Time.time + duration;

        StopCoroutine("LerpColor");

        if (Stats.GetDamaged(choice) || Stats.RepairProccess(choice))
        {
            StartCoroutine("LerpColor", true);
        }
        else
        {
            StartCoroutine("LerpColor", false);
        }

        while (Time.time < end)
        {
            // t rises from 0 to 1 over the duration and each frame lerps from the bar's current
            // fill, so bars speed up near the end; halfway, a bar at 0.2 aiming at 0.8 moves to
            // 0.5.
            float t = (end - Time.time) / duration;
            t = 1.0f - t;
            trainStat[0].fillAmount = Mathf.Lerp (trainStat[0].fillAmount, trainMas[choice].power, t);
            trainStat[1].fillAmount = Mathf.Lerp(trainStat[1].fillAmount, trainMas[choice].speed, t);
            trainStat[2].fillAmount = Mathf.Lerp(trainStat[2].fillAmount, trainMas[choice].weight, t);
            trainStat[3].fillAmount = Mathf.Lerp(trainStat[3].fillAmount, trainMas[choice].capacity, t);

            yield return null;
        }
    }

    IEnumerator LerpColor(bool block)
    {
        float end = Time.time + durationColor;
        // Both tinted bars blend from the first bar's starting color, so they reach the same
        // color.
        Color start = trainStat[0].color;
        Color endColor;

        if (block)
        {
            endColor = red;
        }
        else
        {
            endColor = blue;
        }

        while (Time.time < end)
        {
            float t = (end - Time.time) / durationColor;
            t = 1.0f - t;
            trainStat[0].color = Color.Lerp(start, endColor, t);
            trainStat[1].color = Color.Lerp(start, endColor, t);

            yield return null;
        }
    }


    public void LoadDataSpeed()
    {
        for (var i = 0; i < 4; i++)
        {
            trainMas[i].power = Stats.GetSpeedTrainFill(i);
         trainMas[i].speed = trainMas[i].power + 0.15f;

            if (trainMas[i].power < 0.2 && !Stats.RepairProccess(i))
            {
                Stats.SetDamaged(i, true);
            }
        }
    }

}
