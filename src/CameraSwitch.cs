/*
 * Waits each frame for a player train, then once stores this object as its controller's guiCam and
 * adds a click handler calling methodName, which is ChangeCam by default.
 */
using UnityEngine;

public class CameraSwitch : MonoBehaviour {
	public string methodName = "ChangeCam";
	
	private bool assigned = false;
	private UIButton button;
	
	private void Start () {
		
	}
	
	private void Update () {
		if (Train.player && !assigned){
			assigned = true;
			Train.player.trainUserController.guiCam = gameObject;
			
			button = GetComponent<UIButton>();
			button.onClick.Add(new EventDelegate(Train.player.trainUserController, methodName));
		}
	}
}
