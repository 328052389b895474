/*
 * The store window that MessageWindow.PurchaseGoldCorns opens. It has two tabs: 1 the coin packs
 * (PurchaseIAP buttons) and 2 the booster packs (PurchaseBoosterItemScript buttons). The opener
 * sets CurrentTabIndex right after creating the window, and Start shows that tab alone.
 */
using UnityEngine;

public class StoreWindow : MonoBehaviour {
	public const int TAB_COINS = 1;
	public const int TAB_BOOSTERS = 2;

	public GameObject coinsTabObj;
	public GameObject boostersTabObj;

	int _currentTabIndex = TAB_COINS;

	public int CurrentTabIndex {
		get { return _currentTabIndex; }
		set { _currentTabIndex = value; }
	}

	// Use this for initialization
	void Start () {
		coinsTabObj.SetActive(_currentTabIndex == TAB_COINS);
		boostersTabObj.SetActive(_currentTabIndex == TAB_BOOSTERS);
	}
	
	// Update is called once per frame
	void Update () {
	}
}
