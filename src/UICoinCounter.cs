using UnityEngine;

/// <summary>
/// The end of a round: setting finishGame pays the round out once, records its statistics and shows
/// the result; ContinueWork lets the line go on.
/// </summary>
public class UICoinCounter : MonoBehaviour {

	public static UICoinCounter Instance;

	public bool GameOver;

	public UILabel passangersLabel;
	public UILabel ticketsLabel;
	public UILabel expLabel;
	public UILabel silverLabel;

	bool finished;
	public bool finishGame {
		get { return finished; }
		set {
			if (value && !finished) {
				finished = true;
				Finish();
			}
			finished = value;
		}
	}

	void Awake () {
		Instance = this;
	}

	void Finish () {
		GameController gc = GameController.Instance;
		gc.FinishGame();
		int pass = gc.passangersTransfered;
		int fine = gc.tickets * Stats.TicketScore;
		int exp = Mathf.Max(0, pass * Stats.GetBalanceExp() - fine);
		int silver = Mathf.Max(0, pass * Stats.GetBalanceSilver() - fine);
		Stats.Exp += exp;
		Stats.Silver += silver;
		Stats.TotalPassangers += pass;
		PlayerPrefs.SetInt("trips", PlayerPrefs.GetInt("trips", 0) + gc.tripsNow);
		PlayerPrefs.SetInt("passengers", PlayerPrefs.GetInt("passengers", 0) + pass);
		PlayerPrefs.SetInt("tickets", PlayerPrefs.GetInt("tickets", 0) + gc.tickets);
		PlayerPrefs.Save();
		bool lost = GameOver || pass < gc.currentpassangersTransferedToWin;
		NGameMenu.Instance.State = lost ? NGameMenu.NGameMenuState.Loss : NGameMenu.NGameMenuState.Win;
		passangersLabel.text = "" + pass;
		ticketsLabel.text = "" + gc.tickets;
		expLabel.text = "+" + exp;
		silverLabel.text = "+" + silver;
	}

	// The paid round's counts start again, so the next finish pays only what follows.
	public void ContinueWork () {
		finished = false;
		GameOver = false;
		GameController gc = GameController.Instance;
		gc.passangersTransfered = 0;
		gc.tickets = 0;
		gc.tripsNow = 0;
		NGameMenu.Instance.State = NGameMenu.NGameMenuState.InGame;
	}
}
