/*
 * Triggers the menu's play action on each frame where Return or Space goes down.
 */
using UnityEngine;

public class PlayButton : MonoBehaviour {

	void Start () {	
	}
	
	void Update ()
    {
        if ((Input.GetKeyDown(KeyCode.Return) ||
             Input.GetKeyDown(KeyCode.Space)))
        {
            MenuController.Instance.PlayBtn();
        }
    }
}
