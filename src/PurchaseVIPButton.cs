/*
 * Click handler for the VIP subscription button: after the click sound it starts the subscription
 * purchase through IAPConnection.
 */
using UnityEngine;

public class PurchaseVIPButton : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnClick() {
		MusicManager.GetInstance().PlayButtonClickSound();
		// While an earlier store request is still pending, no new purchase is started and the
		// player only sees a warning.
		if (IAPConnection.GetInstance().Purchasing) {
			MessageWindow.GetInstance().ShowWarning("Processing previous request. Please wait!");
		} else {
			IAPConnection.GetInstance().BuyVIPSubscription();
		}
	}
}
