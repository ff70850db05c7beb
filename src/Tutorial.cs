/*
 * Runs the first-play tutorial. On start it shows a warning and keeps the speed-lever hint
 * animations visible until the player's train reaches speed 1, then hides them. EndTutorial
 * records that the tutorial was seen and loads scene 1.
 */
using UnityEngine;

public class Tutorial : MonoBehaviour 
{
    public GameObject speedLeverUIAnimation;
    public GameObject speedLeverGOAnimation;

    public bool waitingForUserToMove;
    public static bool isFirstTime
    {
        get
        {
            // The stored value is inverted: a missing key or 0 means first time, and setting false
            // writes 1.
            return PlayerPrefs.GetInt("isFirstTime", 0) == 0;
        }
        set
        {
            PlayerPrefs.SetInt("isFirstTime", value ? 0 : 1);
            PlayerPrefs.Save();
        }
    }


	void Start () 
	{
	    WarningManager.Instance.ShowWarning("menu_text_1", false, -1f);
        waitingForUserToMove = true;
	}
    

    void Update()
    {
        if (waitingForUserToMove)
        {
            if (Train.player.trainController.speed < 1.0f)
            {
                speedLeverUIAnimation.SetActive(true);
                speedLeverGOAnimation.SetActive(true);
            }
            else
            {
                waitingForUserToMove = false;
            }
        }
        else
        {
            speedLeverUIAnimation.SetActive(false);
            speedLeverGOAnimation.SetActive(false);
        }
    }
    public void EndTutorial()
    {
            isFirstTime = false;
            Application.LoadLevel(1);
    }
}
