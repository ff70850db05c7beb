/*
 * Enables one cut-scene camera at a time in turn, or disables all of them.
 */
using UnityEngine;

public class CutSceneItem : MonoBehaviour {


	public Camera[] listCameras;

	int increment;
	void Start () {
		increment = 0;
	}
	
	/// <summary>
	/// Cycles cameras 0, 1, 2. When increment reaches 3 it wraps to 0, so the fourth call shows
	/// camera 0 again. listCameras needs at least three cameras.
	/// </summary>
	public void SelectRandomCam ()
	{
		foreach (Camera cam in listCameras) {
						cam.enabled = false;
				}
		if (increment < 3) {
						listCameras [increment].enabled = true;
				} else {
						increment = 0;
						listCameras [increment].enabled = true;
				}
		increment++;
	}

	public void OffCam ()
	{
		foreach (Camera cam in listCameras) {
						cam.enabled = false;
				}
	}
}
