/*
 * A one-shot trigger that plays a stop or start sound, chosen by isStart, and then destroys its
 * object.
 */
using UnityEngine;

public class EventSound : MonoBehaviour {

	public bool isStart = false;

	void OnTriggerEnter () {
		if(isStart == false)
		{
			SoundPlayer.Instance.Play("train_stop", 0.5f);
			
		} else
		{
			SoundPlayer.Instance.Play("metrostart2", 0.4f);
		}
		
		Destroy(gameObject);
	}
}
