/*
 * Holds a train-controls reference, a layer mask and two click-timing fields.
 */
using UnityEngine;

public class CameraButton : MonoBehaviour
{
	public TrainUserControls controls;
	public LayerMask layers;
	private float lastTimeClicked = 0;
	private float delay = 0.5f;
}
