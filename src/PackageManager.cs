/*
 * The player's package: booster counts kept in PlayerPrefs across runs (1 hammer, 2 drill,
 * 3 bomb, 4 time; higher indexes are the free-continue packs of the store), their prices in
 * coins, and the free-continue state. The free-continue timer itself is ShareManager's, which
 * stamps, saves and counts it down.
 */
using UnityEngine;

public class PackageManager
{
	static PackageManager _instance = null;

	const string BOOSTER_NUM_RECORD = "BoosterNum";

	public const int BOOSTER_CHUI = 1;
	public const int BOOSTER_TIME = 4;

	const int BOOSTER_PRICE = 300;

	public static PackageManager GetInstance ()
	{
		if (_instance == null) {
			_instance = new PackageManager ();
		}
		return _instance;
	}

	public int GetBoosterNum (int index)
	{
		return PlayerPrefs.GetInt (BOOSTER_NUM_RECORD + index, 0);
	}

	public void AddBooster (int index, int num)
	{
		PlayerPrefs.SetInt (BOOSTER_NUM_RECORD + index, GetBoosterNum (index) + num);
		PlayerPrefs.Save ();
	}

	public void UseBooster (int index)
	{
		int num = GetBoosterNum (index) - 1;
		if (num < 0) {
			num = 0;
		}
		PlayerPrefs.SetInt (BOOSTER_NUM_RECORD + index, num);
		PlayerPrefs.Save ();
	}

	public int GetBoosterPrice (int index)
	{
		if (index == BOOSTER_TIME) {
			return UserManager.GetInstance ().TIMEPLUS_COST_CORNS;
		}
		if (index == BOOSTER_CHUI) {
			return UserManager.GetInstance ().CHUI_COST_CORNS;
		}
		return BOOSTER_PRICE;
	}

	public bool IsFreeContinue {
		get { return ShareManager.GetInstance ().IsFreeContinue; }
	}

	// Every free continue is a timed one (ShareManager's period); nothing grants unlimited time.
	public bool IsFreeContinueUnlimited {
		get { return false; }
	}

	public string GetFreeContinueTimeString ()
	{
		return ShareManager.GetInstance ().GetFreeContinueTimeString ();
	}

	// Called every frame by GameEngine. The free-continue countdown runs in ShareManager.Update,
	// so there is nothing left to tick here.
	public void UpdateTime ()
	{
	}
}
