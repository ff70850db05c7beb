/*
 * A one-shot trigger that calls the lights change on TrainUserControls and then destroys itself.
 */
using UnityEngine;

public class LightsTrain : MonoBehaviour {

	void OnTriggerEnter()
	{
		TrainUserControls.Instance.LightsChange ();
		Destroy(gameObject);
	}
}
