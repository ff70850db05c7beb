/*
 * Holds references to the statistics screen's counter, level and rank texts, its fill bar and
 * player images, and a transfer state for tickets, passengers or neither. Enabling and disabling
 * the object each write a log message through CDebug.
 */
using UnityEngine;
using UnityEngine.UI;

public class StatMenuLoader : MonoBehaviour 
{
	[Header("UI:")]
	[Space(10)]
	public Text PassangersUI;
	public Text TicketsUI;
	public Text TripsUI;
	[Space(10)]
	public Text MainLevel;
	public Text CurrentPoints;
	public Text TargetPoints;
	public Text CurrentRank;
	public Text NextRank;
	public Image[] PlayerImage;
	public Image FillLevel;
	[Header("States Status:")]
	[Space(10)]
	public transferState state;

	bool activated;
	public enum transferState
	{
		tickets, passangers, none
	}
	
	void Start () 
	{
	
	}
	
	void Update () 
	{
	
	}

	public void StartCounters()
	{
	
	}

	void OnEnable()
	{
		CDebug.Log("включили");
	}

	void OnDisable()
	{
		CDebug.Log("выключили");
	}
}
