using UnityEngine;

/// <summary>
/// Levels and ranks from the experience: lvlCur holds the experience that ends each level (60 levels).
/// Ranks change at the shown levels 15, 40 and 60.
/// </summary>
public class UtilSkill : MonoBehaviour {

	static UtilSkill instance;
	public static UtilSkill Instance {
		get {
			if (!instance) instance = FindObjectOfType<UtilSkill>();
			return instance;
		}
	}

	public int[] lvlCur;
	public bool Game;

	int[] ranks = { 15, 40, 60 };

	// The level is brought up to the experience earned since the last visit.
	void Awake () {
		instance = this;
		QuickRes(PlayerPrefs.GetInt("lvlP", 0));
	}

	// The level of the next rank, for a zero-based level.
	public int HowNextRank (int level) {
		foreach (int r in ranks) {
			if (level + 1 < r) return r;
		}
		return ranks[ranks.Length - 1];
	}

	int Rank (int level) {
		int i = 0;
		while (i < ranks.Length && level + 1 >= ranks[i]) i++;
		return i;
	}

	// Levels go up from the given one while the experience passes their end; the result is saved.
	public void QuickRes (int level) {
		while (level < 59 && Stats.Exp >= lvlCur[level]) {
			level++;
		}
		PlayerPrefs.SetInt("lvlP", level);
		PlayerPrefs.SetInt("persImage", Rank(level));
		PlayerPrefs.SetInt("howNext", HowNextRank(level));
		PlayerPrefs.Save();
	}
}
