/*
 * When a train's controls enter, sets camera switching and rain visibility to setState, and calls
 * GoInside first when setState is false.
 */
using UnityEngine;

public class CameraSwitcher : MonoBehaviour {
	public bool setState = false;
	public GameObject rain; 

	void OnTriggerEnter(Collider col){
		TrainUserControls c = col.GetComponentInParent<TrainUserControls>();

		if(c){
			if(!setState){
				c.GoInside();
			}
			c.canSwitchCamera = setState;
			rain.SetActive(setState);
		}
	}
	
}
