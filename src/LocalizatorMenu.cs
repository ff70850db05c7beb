/*
 * Writes localized text into the menu's labels once at Start, mostly through Localizator keys. The
 * rank line and next-rank hint come from StatisticPlayer's current level and rank index and from
 * UtilSkill. StatisticPlayer.Instance and UtilSkill.Instance must already exist when this Start
 * runs.
 */
using UnityEngine;
using UnityEngine.UI;
using Components;

public class LocalizatorMenu : MonoBehaviour
{
    public Text Choose;
    public Text Choose2;
    public Text Buy;
    public Text View;
    public Text StartBtn;
    public Text RepairBtn;
    public Text RepairTitle;
    public Text FixRepairNow;

    public Text Passangers;
    public Text Fines;
    public Text Trips;
    public Text YourRank;
    public Text Level;
    public Text PassangersInfo;

    public Text RewardInfo;
    public Text RewardButton;
    public Text ExpText;
    /// <summary>
    /// A UILabel rather than a Text, but it is filled in the same way.
    /// </summary>
    public UILabel Lock;
    public Text NewRank;
    public Text Zvanie;

    int curLvl;
    // Use this for initialization
    void Start()
    {
        // Prefixing string.Empty makes each result a non-null string even if GetString returns
        // null.
        ExpText.text = string.Empty + Localizator.GetString("exp");
        Lock.text = string.Empty + Localizator.GetString("lock");
        Passangers.text = string.Empty + Localizator.GetString("Passangers");
        Fines.text = string.Empty + Localizator.GetString("Tickets");
        Trips.text = string.Empty + Localizator.GetString("trips");
        YourRank.text = string.Empty + Localizator.GetString("yourRank");
        Level.text = string.Empty + Localizator.GetString("Level");
        RewardInfo.text = string.Empty + Localizator.GetString("getReward") + "!";
        RewardButton.text = string.Empty + Localizator.GetString("watchVideo");
        curLvl = StatisticPlayer.Instance.curLevel;
        // The levelUp text is followed directly, with no space, by the value UtilSkill returns for
        // the current level.
        int val = UtilSkill.Instance.HowNextRank(curLvl);
        NewRank.text = string.Empty + Localizator.GetString("levelUp") + val;
        int zv = StatisticPlayer.Instance.zvanie;
        Zvanie.text = string.Empty + StatisticPlayer.Instance.GetNameRank(zv);
        // Choose and Choose2 share one key, as do RepairBtn and RepairTitle and the two passenger
        // labels.
        Choose.text = string.Empty + Localizator.GetString("puton");
        Choose2.text = string.Empty + Localizator.GetString("puton");
        View.text = string.Empty + Localizator.GetString("view_noun");
        Buy.text = string.Empty + Localizator.GetString("buy");
        StartBtn.text = string.Empty + Localizator.GetString("start");
        RepairBtn.text = string.Empty + Localizator.GetString("ss_repair");
        RepairTitle.text = string.Empty + Localizator.GetString("ss_repair");
        FixRepairNow.text = string.Empty + Localizator.GetString("ss_repnow");
        PassangersInfo.text = string.Empty + Localizator.GetString("Passangers");

    }
}
