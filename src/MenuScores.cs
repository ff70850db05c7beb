/*
 * Runs the train and map selection menus from the player's level. The displayed score is the
 * current level plus one, and it is compared against fixed price tables to unlock entries.
 * CheckScores runs at Start and clears the paid-lock visuals of each train slot whose threshold is
 * met and whose train is bought. checkAccess and checkMap show or hide the widgets for one
 * selected index and return whether the score threshold is met. checkMap reads the scores field
 * stored by the last CheckScores or checkAccess call, so one of those must run first.
 */
using UnityEngine;

public class MenuScores : MonoBehaviour {
	/// <summary>
	/// Assigned in Awake, so it points at the most recently awakened menu.
	/// </summary>
	public static MenuScores Instance;
	public UILabel BlockText;
	public GameObject ColorSelect;
	//trains buttons:
	public GameObject PlayButtonTrain;
	public  GameObject LockButtonTrain;
	public GameObject BuyTrainButton;
	public GameObject RepairButton;
	public GameObject RepairWindow;
	public GameObject PlayDamagedTrain;
    public GameObject RepairBefore;
	public GameObject ChoosePaid;
	//maps buttons:
	public GameObject PlayMapButton;
	public GameObject LockMaps;
	public GameObject LockImage;
    public GameObject InfoButton;

	public UnityEngine.UI.Text ScoresText;
	public GameObject[] blockSelect;
	public GameObject[] enableSelect;
    int scores;
    
	//trains variables
	[Header("Trains", order = 1)]
	public UnityEngine.UI.Text[]  PricesText = new UnityEngine.UI.Text[3];
	public GameObject[]  PricesLogos = new GameObject[3];
    //maps variables
    [Header("Maps", order = 1)]
	public GameObject[] logosPaidMaps = new GameObject[3];
	public GameObject[] logosMap = new GameObject[4];
	public TweenScale[] tweenMap = new TweenScale[4];
	public TweenAlpha[] alphaMap = new TweenAlpha[4];
	/// <summary>
	/// Score thresholds indexed by train number; entry 0 is zero, so train 0 passes whenever the
	/// score is non-negative.
	/// </summary>
	int[] pricesTrain = {
		0, 15, 40, 60
	};

	int[] pricesMaps = {
		0, 15, 40, 60
	};

	void Awake(){
		Instance=this;
	}
	void Start () {
		CheckScores();
	}
	
	public void CheckScores(){
		scores = StatisticPlayer.Instance.curLevel + 1;
		ScoresText.text = string.Empty + scores;
		// Array slot 0 belongs to train 1, slot 1 to train 2 and so on: level 39 gives score 40,
		// which clears slots 0 and 1 if trains 1 and 2 are bought, but not slot 2.
		if(scores >= 15 && Stats.IsTrainBuyed(1)){
			PricesLogos[0].SetActive(false);
			logosPaidMaps[0].SetActive(false);
			logosMap[0].SetActive(true);
			blockSelect[0].SetActive(false);
			enableSelect[0].SetActive(true);
		}

		if(scores >= 40 && Stats.IsTrainBuyed(2)){
			PricesLogos[1].SetActive(false);
			logosMap[1].SetActive(true);
			logosPaidMaps[1].SetActive(false);
			blockSelect[1].SetActive(false);
			enableSelect[1].SetActive(true);
		}

		if(scores >= 60 && Stats.IsTrainBuyed(3)){
			PricesLogos[2].SetActive(false);
			logosMap[2].SetActive(true);
			logosPaidMaps[2].SetActive(false);
			blockSelect[2].SetActive(false);
			enableSelect[2].SetActive(true);
		}
	}


	public bool checkAccess(int numTrain){
		scores = StatisticPlayer.Instance.curLevel + 1;
		ScoresText.text = string.Empty + scores;
		if (ShopSubway.Instance != null) {
			ShopSubway.Instance.ChangePrice (numTrain);
		}

		// ColorSelect first copies whether play was shown for the previous selection, then every
		// action widget is hidden so that only the branch below turns on what applies.
		ColorSelect.SetActive(PlayButtonTrain.activeSelf);

		BuyTrainButton.SetActive(false);
		ChoosePaid.SetActive(false);
		PlayButtonTrain.SetActive(false);
		RepairButton.SetActive(false);
		RepairWindow.SetActive(false);
        RepairBefore.SetActive(false);
		PlayDamagedTrain.SetActive(false);
		
		if(scores>=pricesTrain[numTrain])
		{
			ColorSelect.SetActive(true);
			if(Stats.IsTrainBuyed(numTrain))
			{
				if(!Stats.GetDamaged(numTrain) && !Stats.RepairProccess(numTrain)){
					// A bought train that is neither damaged nor under repair is playable only
					// when its stored speed is above 24; otherwise the damaged-play and
					// repair-first widgets appear.
					if(Stats.GetSpeedTrain(numTrain)>24){
					PlayButtonTrain.SetActive(true);
					}
					else
					{
						PlayDamagedTrain.SetActive(true);
                        RepairBefore.SetActive(true);
						ColorSelect.SetActive(true);
					}

				}else{
					// Both repair checks run; if a train is both under repair and damaged, the
					// damaged check runs last and its widget states stand.
					if(Stats.RepairProccess(numTrain))
					{
						RepairButton.SetActive(false);
						RepairWindow.SetActive(true);
						RepairManager.Instance.OpenTimer();
						ColorSelect.SetActive(false);
					}

					if(Stats.GetDamaged(numTrain))
					{
						RepairButton.SetActive(true);
						RepairWindow.SetActive(false);
						ColorSelect.SetActive(false);
					}
				}

			}
			else
			{
				BuyTrainButton.SetActive(true);
			}
			LockButtonTrain.SetActive(false);
			LockImage.SetActive(false);
            InfoButton.SetActive(true);
			InfoTrainsData.Instance.SetInfo(numTrain);
			return true;
		}
		else
		{
			ColorSelect.SetActive(false);
			PlayButtonTrain.SetActive(false);
			LockButtonTrain.SetActive(true);
			LockImage.SetActive(true);
			BlockText.text=string.Format(Localizator.GetString ("block"), pricesMaps[numTrain]);
			return false;
		}
	}
	
	public bool checkMap(int numMap){
		LinesData.Instance.SetLineData(numMap);
		// Every highlight is reversed before the chosen one plays forward, so one map appears
		// selected; numMap must index the tween arrays.
		foreach(TweenScale tw in tweenMap){
			tw.PlayReverse();
		}

		foreach(TweenAlpha alpha in alphaMap){
			alpha.PlayReverse();
		}

		alphaMap[numMap].enabled=true;
		alphaMap[numMap].PlayForward();
		tweenMap[numMap].PlayForward();
		if(scores>=pricesMaps[numMap])
		{
			if(Stats.IsTrainBuyed(numMap)){
				PlayMapButton.SetActive(true);
				LockMaps.SetActive(false);
				LockImage.SetActive(false);
			}
			else
			{
				// The text shows a one-based number, so map 2 displays 3.
				BlockText.text=string.Format(Localizator.GetString ("ss_buytrain"), (numMap+1));
				PlayMapButton.SetActive(false);
				LockMaps.SetActive(true);
				LockImage.SetActive(true);
			}
			return true;
		}
		else
		{
			BlockText.text=string.Format(Localizator.GetString ("block"), pricesMaps[numMap]);
			PlayMapButton.SetActive(false);
			LockMaps.SetActive(true);
			LockImage.SetActive(true);
			return false;
		}
	}

	public void disableLock(){
		LockImage.SetActive(false);
	}

}
