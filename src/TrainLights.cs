/*
 * Switches the projector objects as the player train arrives at or leaves a station. `onStation`
 * holds the last known state. `Update` compares it with `Train.player.currentStation`, so the
 * projectors change only once per transition. The component removes itself at start if `lights` is
 * empty.
 */
using UnityEngine;

using System.Collections.Generic;
using System.Collections;

public class TrainLights : MonoBehaviour {

    public float stationIntensity;
    public List<Light> lights;
    public GameObject[] Projectors;
	public bool onStation;

	private float startIntensity;
	private float curIntensity;
	private float targetIntensity;

	public float tunnelIntensity = 6.4f;

	void Start () {
        if (lights.Count <= 0)
        {
            // Removes only this component; the GameObject stays.
            DestroyImmediate(this);
        }
	}

	void Update() {
		if( onStation ) {
			// Departure: the station is cleared, so the projectors turn back on.
			if( Train.player.currentStation == null ) {
				ActiveLights();
				SwitchIntensity(false);
			}
		}
		else if( Train.player.currentStation != null ) {
			DisableLights();
			SwitchIntensity(true);
		}
	}

	public void ActiveLights() {
		foreach( var projector in Projectors ) {
			projector.SetActive(true);
		}
	}

	public void DisableLights() {
		foreach( var projector in Projectors ) {
			projector.SetActive(false);
		}
	}

    void SwitchIntensity(bool state)
    {
		onStation = state;
    }

	IEnumerator LerpIntensity(float targetIntensity) {
		var startIntensity = lights[0].intensity;
		var curIntensity = 0f;
		while (targetIntensity - curIntensity > float.Epsilon)
		{
			curIntensity = Mathf.Lerp(startIntensity, targetIntensity, Time.deltaTime);

			foreach (var light in lights)
			{
				light.intensity = curIntensity;
			}

			yield return null;
		}
	}
}
