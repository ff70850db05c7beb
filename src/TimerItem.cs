/*
 * Once per second, while in game, copies Timer's result string into this object's TextMesh.
 */
using UnityEngine;

public class TimerItem : MonoBehaviour 
{

	// Use this for initialization
    private TextMesh text;
	void Start () 
    {
        text = gameObject.GetComponent<TextMesh>();
        InvokeRepeating("checkTime", 0, 1);
	}
	
	void checkTime () 
    {

        if (NGameMenu.Instance.State == NGameMenu.NGameMenuState.InGame)
        {
            text.text = Timer.Instance.ResultTimeGame();
        }
	
	}
}
