/*
 * Fills a train info panel for train index i (0..3) from fixed per-train display strings and the
 * train's speed from Stats.
 */
using UnityEngine;
using UnityEngine.UI;
public class InfoTrainsData : MonoBehaviour
{
    public static InfoTrainsData Instance;

    public Text NameUI;
    public Text SpeedUI;
    public Text MaxPutUI;
    public Text PeopleUI;
    public Text WeightUI;

    string[] namesTrains = { "81-714.2М", "81-717.1", "АРГ-27", "81-541Н" };
    string[] maxSpeed = { "90км/ч", "120км/ч", "130км/ч", "140км/ч" };
    string[] maxOutPut = { "4х", "4х", "4х", "4х" };
    string[] weight = { "195т", "190т", "150т", "140т" };
    string[] peoples = { "120", "140", "200", "230" };
    // Use this for initialization
    void Start()
    {
        Instance = this;
    }

    public void SetInfo(int i)
    {
        NameUI.text = namesTrains[i];
        // SpeedUI shows the maxOutPut prefix with speed times two, and MaxPutUI shows speed times
        // 3.6 in km/h, both truncated; a speed of 25 gives 50 and 90.
        SpeedUI.text = maxOutPut[i] + "" + (int)(Stats.GetSpeedTrain(i) * 2)+"кВт";
        MaxPutUI.text = (int)(Stats.GetSpeedTrain(i) * 3.6f) + "км/ч";
        PeopleUI.text = peoples[i];
        WeightUI.text = weight[i];
    }
}
