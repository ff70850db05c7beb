/*
 * Shows figures for one of four metro lines. Start fills each line's localized name and fixed
 * numbers, so it must run before SetLineData. SetLineData sets the name and restarts two
 * coroutines. One fades the name in. The other counts stations, distance and people up from the
 * last shown values to the new line's values over two seconds, then writes the exact values.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LinesData : MonoBehaviour
{
    public static LinesData Instance;
    public struct LineInfo
    {
        public string Name;
        public float Distance;
        public float Stations;
        public float PeopleTraffic;
    }

    public Text NameLine;
    public Text NumStations;
    public Text Distance;
    public Text Peoples;

    /// <summary>
    /// Start points for the next count; they begin at 0, so the first line counts up from zero. If
    /// Lerp is stopped early, these keep the previous completed line's values.
    /// </summary>
    private float lastStations;
    private float lastDistance;
    private float lastPeoples;

    /// <summary>
    /// Length in seconds of the number count; durationText is the length of the name fade.
    /// </summary>
    private float duration = 2;
    private float durationText = 1;

    string pasText;
    string stationsText;
    LineInfo[] linesStat = new LineInfo[4];



    // Use this for initialization
    void Start()
    {
        Instance = this;
        linesStat[0].Name = Localizator.GetString("kolcevaya");
        linesStat[0].Distance = 14.9f;
        linesStat[0].Stations = 12;
        linesStat[0].PeopleTraffic = 400000;

        linesStat[1].Name = Localizator.GetString("line_red");
        linesStat[1].Distance = 8;
        linesStat[1].Stations = 3;
        linesStat[1].PeopleTraffic = 70;

        linesStat[2].Name = Localizator.GetString("line_green");
        linesStat[2].Distance = 9;
        linesStat[2].Stations = 3;
        linesStat[2].PeopleTraffic = 90;

        linesStat[3].Name = Localizator.GetString("line_purple");
        linesStat[3].Distance = 14;
        linesStat[3].Stations = 4;
        linesStat[3].PeopleTraffic = 130;

        pasText = Localizator.GetString("ss_pass");
        stationsText = Localizator.GetString("ss_stations");
    }

    public void SetLineData(int i)
    {
        NameLine.text = linesStat[i].Name;
        // Stopping by name ends runs that were started by name, so a quick reselect does not leave
        // two animations writing the same texts.
        StopCoroutine("LerpText");
        StopCoroutine("Lerp");
        StartCoroutine("LerpText");
        StartCoroutine("Lerp", i);
    }

    IEnumerator LerpText()
    {
        float end = Time.time + durationText;

        NameLine.color = Color.clear;

        while (Time.time < end)
        {

            float t = (end - Time.time) / durationText;
            t = 1f - t;



            // Each frame lerps from the current color toward white, not from clear, so the fade
            // moves faster than linearly.
            NameLine.color = Color.Lerp(NameLine.color, Color.white, t);
            yield return null;
        }
    }

    IEnumerator Lerp(int i)
    {
        float end = Time.time + duration;

        while (Time.time < end)
        {

            float t = (end - Time.time) / duration;
            t = 1f - t;

            // The int casts truncate during the count, so 14.9 km shows as 14 until the final
            // write.
            NumStations.text = "" + (int)(Mathf.Lerp(lastStations, linesStat[i].Stations, t)) + " " + stationsText;
            Distance.text = "" + (int)(Mathf.Lerp(lastDistance, linesStat[i].Distance, t)) + " km";
            Peoples.text = "" + (int)Mathf.Lerp(lastPeoples, linesStat[i].PeopleTraffic, t) + " " + pasText;

            yield return null;
        }

        lastDistance = linesStat[i].Distance;
        Distance.text = "" + lastDistance + " km";
        lastStations = linesStat[i].Stations;
        NumStations.text = "" + lastStations + " " + stationsText;
        lastPeoples = linesStat[i].PeopleTraffic;
        Peoples.text = "" + lastPeoples + " " + pasText;
    }

}
