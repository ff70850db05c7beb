/*
 * Waits each frame for a player train, then once stores this object as its controller's
 * cameraGUIButton and adds a click handler calling methodName.
 */
using UnityEngine;

public class CameraButtonGUIButtonAutoAssigner : MonoBehaviour {
	public string methodName;
	
	private bool assigned = false;
	private UIButton button;

	private void Start () {
		
	}
	
	private void Update () {
		if (Train.player && !assigned){
			assigned = true;
			Train.player.trainUserController.cameraGUIButton = gameObject;
			
			button = GetComponent<UIButton>();
			button.onClick.Add(new EventDelegate(Train.player.trainUserController, methodName));
		}
	}
}
