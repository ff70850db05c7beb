/*
 * Each frame, copies the player train's speedometer text into the attached TextMesh.
 */
using UnityEngine;

public class Speedometer : MonoBehaviour {

	TextMesh textmesh;

	void Start () {
		textmesh = GetComponent<TextMesh>();
	}

	void Update () {
		textmesh.text = Train.player.trainController.speedometer;
	}
}
