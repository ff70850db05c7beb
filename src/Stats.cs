/*
 * Static wrapper over PlayerPrefs for currencies, experience, per-train purchase, availability,
 * wear and repair flags, map unlocks and the player name. Setters write their key and call
 * PlayerPrefs.Save at once, so each change reaches storage immediately. Per-index keys append the
 * integer to a prefix; for example, "TrainBuyed_" + 2 gives TrainBuyed_2. Max-speed values are
 * seeded with per-train defaults on first read and are worn down step by step toward a floor.
 */
using UnityEngine;


public static class Stats
{
	private static int pointPeople = 5;
	private static int pointTicket = 5;

	public static int TicketScore{
		get {return pointTicket;}
	}

	/// <summary>
	/// The reward depends on the train stored under playerTrain: 5, 10, 15 and 20 silver for trains
	/// 0–3, and 5 for any other id.
	/// </summary>
	public static int GetBalanceSilver()
	{
		int id;
		int silver;
		id = PlayerPrefs.GetInt("playerTrain", 0);
		
		switch (id) {
		case 0:
			silver = 5;
			break;
		case 1:
			silver = 10;
			break;
		case 2:
			silver = 15;
			break;
		case 3:
			silver = 20;
			break;
		default:
			silver = 5;
			break;
		}
		
		return silver;
	}

	public static int GetBalanceExp()
	{
		return 8;
	}

	public static int Silver
    {
        get { return PlayerPrefs.GetInt("Silver", 0); }
        set { PlayerPrefs.SetInt("Silver", value); PlayerPrefs.Save(); }
    }

	public static int Gold
	{
		// A fresh install starts with 15 gold.
		get { return PlayerPrefs.GetInt("Gold", 15); }
		set { PlayerPrefs.SetInt("Gold", value); PlayerPrefs.Save(); }
	}

	public static int Exp
    {
        // Experience is kept under the key Money.
        get { return PlayerPrefs.GetInt("Money", 0); }
        set { PlayerPrefs.SetInt("Money", value); PlayerPrefs.Save(); }
    }

	/// <summary>
	/// Train 0 is always available; other trains need a non-zero flag.
	/// </summary>
	public static bool IsTrainAvailable(int i){
		if(i == 0) return true;
		
		return PlayerPrefs.GetInt("TrainAvailable_" + i, 0) != 0;
	}


	/// <summary>
	/// Buying also marks the train as available, so IsTrainAvailable agrees with it.
	/// </summary>
	public static void BuyTrain(int i){
		PlayerPrefs.SetInt("TrainBuyed_" + i, 1);
		PlayerPrefs.SetInt("TrainAvailable_" + i, 1);
		PlayerPrefs.Save();
	}	

	public static bool IsTrainBuyed(int i){
		if(i == 0) return true;

		return PlayerPrefs.GetInt("TrainBuyed_" + i, 0) != 0;
	}
	
	public static void MakeTrainAvailable(int i){
		PlayerPrefs.SetInt("TrainAvailable_" + i, 1);
		PlayerPrefs.Save();
	}

	public static bool IsLevelAvailable(int i){
		if(i == 0) return true;

		return PlayerPrefs.GetInt("LevelAvailable_" + i, 0) != 0;
	}

	public static void MakeLevelAvailable(int i){
		PlayerPrefs.SetInt("LevelAvailable_" + i, 1);
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// Seeds the default through ResetMaxSpeed on first read, so GetFloat never falls back to 0.
	/// </summary>
	public static float GetSpeedTrain(int i){
		if(!PlayerPrefs.HasKey("maxSpeedTrain" + i)){
			ResetMaxSpeed(i);
		}
		
		return PlayerPrefs.GetFloat("maxSpeedTrain" + i);
	}
	
	public static float GetSpeedTrainFill(int i){
		if (!PlayerPrefs.HasKey ("maxSpeedFill" + i)) {
			CDebug.Log ("создали " +i);
			ResetMaxSpeedFill(i);
		}
		return PlayerPrefs.GetFloat ("maxSpeedFill" + i);
	}
	
	/// <summary>
	/// Each call lowers the max speed by 4, down to a floor of 15. For example, train 0 goes 32,
	/// 28, 24, 20, 16, 15.
	/// </summary>
	public static void SetSpeedTrain(int i){

		float left = GetSpeedTrain (i);
		left -= 4;
		if(left < 15){
			left = 15;
		}
		CDebug.Log ("Считываем износ поезда. Max = " + left);
		PlayerPrefs.SetFloat("maxSpeedTrain" + i, left);
		PlayerPrefs.Save();

	}
	/// <summary>
	/// Wear per call grows with the index as 0.03 × (i + 1), floored at 0.19. For example, train 1
	/// goes 0.4, 0.34, 0.28, 0.22, 0.19.
	/// </summary>
	public static void SetSpeedTrainFill(int i){

		float left = GetSpeedTrainFill (i);
		left -= 0.03f * (i + 1);
		if(left < 0.19f){
			left = 0.19f;
		}
		CDebug.Log ("износ теперь = " + left);
		
		PlayerPrefs.SetFloat("maxSpeedFill" + i, left);
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// Defaults are 32, 34, 38 and 36 for trains 0–3, and 28 otherwise. Any worn value is
	/// overwritten.
	/// </summary>
	public static void ResetMaxSpeed(int i){
		float left = 0.0f;
		switch (i) {
		case 0: 
			left = 32;
			break;
		case 1:
			left = 34;
			break;
		case 2: 
			left = 38;
			break;
		case 3: 
			left = 36;
			break;
		default:
			left = 28;
			break;
		}

		PlayerPrefs.SetFloat("maxSpeedTrain" + i, left);
		PlayerPrefs.Save();

	}
	
	/// <summary>
	/// Defaults are 0.3, 0.4, 0.6 and 0.7 for trains 0–3, and 0.3 otherwise.
	/// </summary>
	public static void ResetMaxSpeedFill(int i){
		
		float left = 0.0f;
		
		switch (i) {
		case 0:
			left = 0.3f;
			break;
		case 1: 
			left = 0.4f;
			break;
		case 2: 
			left = 0.6f;
			break;
		case 3: 
			left = 0.7f;
			break;
		default: 
			left = 0.3f;
			break;
		}

		CDebug.Log ("Назначали скорость по умолчанию " + i + " - " + left);
		PlayerPrefs.SetFloat("maxSpeedFill" + i, left);
		PlayerPrefs.Save();
		
	}
	
	public static void SetDamaged(int i, bool choice) {
		if (choice == true) {
			PlayerPrefs.SetInt ("damagedTrain" + i, 1);
			PlayerPrefs.Save ();
		} else {
			PlayerPrefs.SetInt ("damagedTrain" + i, 0);
			PlayerPrefs.Save ();
		}
	}

	/// <summary>
	/// Only a stored 1 counts as damaged.
	/// </summary>
	public static bool GetDamaged(int i){

		if (PlayerPrefs.GetInt ("damagedTrain" + i, 0) == 1) {
			return true;
		}

		return false;
	}

	/// <summary>
	/// Both branches clear the damaged flag; choice only decides the repair flag.
	/// </summary>
	public static void SetRepair(int i, bool choice) {
		if (choice == true) {
			PlayerPrefs.SetInt ("repairTrain" + i, 1);
			PlayerPrefs.Save ();
			PlayerPrefs.SetInt ("damagedTrain" + i, 0);
			PlayerPrefs.Save ();
		} else {
			PlayerPrefs.SetInt ("repairTrain" + i, 0);
			PlayerPrefs.Save ();
			PlayerPrefs.SetInt ("damagedTrain" + i, 0);
			PlayerPrefs.Save ();
		}
	}



	
	public static bool RepairProccess(int i){
		
		if (PlayerPrefs.GetInt ("repairTrain" + i, 0) == 1) {
			return true;
		}
		
		return false;
	}



	public static int TotalPassangers
	{
		get { return PlayerPrefs.GetInt("TotalPassangers", 0); }
		set { PlayerPrefs.SetInt("TotalPassangers", value); PlayerPrefs.Save(); }
	}



    public static void NoAdsTry(){
    }

	/// <summary>
	/// Defaults to Player when no name was saved.
	/// </summary>
	public static string NamePlayer
	{
		get { return PlayerPrefs.GetString("namePlayer", "Player"); }
		set { PlayerPrefs.SetString("namePlayer", value); PlayerPrefs.Save(); }
	}


	/// <summary>
	/// Map unlock values default to 0 when never set.
	/// </summary>
	public static int MapAccess2
	{
		get { return PlayerPrefs.GetInt("mapAccess2", 0); }
		set { PlayerPrefs.SetInt("mapAccess2", value); PlayerPrefs.Save(); }
	}

	public static int MapAccess3
	{
		get { return PlayerPrefs.GetInt("mapAccess3", 0); }
		set { PlayerPrefs.SetInt("mapAccess3", value); PlayerPrefs.Save(); }
	}
	
	public static int MapAccess4
	{
		get { return PlayerPrefs.GetInt("mapAccess4", 0); }
		set { PlayerPrefs.SetInt("mapAccess4", value); PlayerPrefs.Save(); }
	}

}
