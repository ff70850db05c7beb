/*
 * Fills cab indicator images each frame: SpeedLeft as the player train's speed over its max speed,
 * and Voltage at half that. CheckRoute sets Route to i over n.
 */
using UnityEngine;
using UnityEngine.UI;

public class CabineInteractive : MonoBehaviour
{

	public static CabineInteractive Instance;
	
	//Индикаторы
	public Image SpeedLeft, Voltage, Route;

	private bool block;

	private void Awake()
	{
		Instance = this;
		if (Route != null)
		{
			Route.fillAmount = 0;
		}

		if (Voltage == null)
		{
			block = true;
		}
	}

	void Update()
	{

		if (!block)
		{
			SpeedLeft.fillAmount = Train.player.trainController.speed / Train.player.trainController.maxSpeed;
			Voltage.fillAmount = SpeedLeft.fillAmount / 2;
		}
	}

	public void CheckRoute(int i, int n)
	{
		if (Route != null)
		{
			Route.fillAmount = (float)i / n;
		}
	}
}
