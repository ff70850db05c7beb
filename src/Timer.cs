/*
 * Counts play time while NGameMenu is InGame, adding deltaTime to a DateTime and showing
 * minutes:seconds:centiseconds on the label on this object. It also builds wall-clock time plus
 * elapsed minutes:seconds for ResultTimeGame. CheckTimeFinal copies the last elapsed value to the
 * win/lose label.
 */
using UnityEngine;
using System;

public class Timer : MonoBehaviour 
{
    public static Timer Instance;
    public UILabel TimerWinLoose;

    public int millisecondLeft;
    public int secondLeft;
    public int minuteLeft;

    private int millisecond;
    private int second;
    private int minute;
    private float finalSec;

    private DateTime timer;

    private UILabel text;
    
    private string textGame;
    void Start () 
    {
        Instance = this;
        text    = GetComponent<UILabel>();
       
    }
    
    void FixedUpdate () 
    {
        if (NGameMenu.Instance.State == NGameMenu.NGameMenuState.InGame)
        {
            text.enabled = true;
            finalSec += Time.deltaTime;
            // Inside FixedUpdate, Time.deltaTime is the fixed step, so time grows by one fixed
            // step per call.
            timer = timer.AddSeconds(Time.deltaTime);
            
            millisecondLeft = millisecond + timer.Millisecond;
            // Milliseconds divided by 10 give centiseconds, so 457 ms shows as 45.
            millisecondLeft = millisecondLeft / 10;
            
            secondLeft = second + timer.Second;
            // Only the Minute field is read, so 65 elapsed minutes show as 05.
            minuteLeft = minute + timer.Minute;
            text.text = string.Empty 
                            + minuteLeft.ToString("00") + ":" 
                            + secondLeft.ToString("00") + ":" 
                            + millisecondLeft.ToString("00");
            
            textGame = string.Empty
                            + DateTime.Now.Hour.ToString("00") + ":"
                            + DateTime.Now.Minute.ToString("00") + ":"
                            + DateTime.Now.Second.ToString("00") + "  "
                            + minuteLeft.ToString("00") + ":"
                            + secondLeft.ToString("00");
        }
    
    }

    public string ResultTimeGame()
    {
        return textGame;
    }

    public void CheckTimeFinal()
    {
        TimerWinLoose.text = string.Empty
                        + minuteLeft.ToString("00") + ":"
                        + secondLeft.ToString("00") + ":"
                        + millisecondLeft.ToString("00");
    }
}
