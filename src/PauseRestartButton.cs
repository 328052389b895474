/*
 * Without an active subscription, it plays the click sound, shows the VIP window and stops.
 * Otherwise it closes the pause and failure windows and destroys the current game. It then
 * rebuilds the data for the user's stage, refreshes the description and target, switches to view 2
 * and requests an interstitial ad.
 */
using UnityEngine;

public class PauseRestartButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnClick() {
		if(!IAPConnection.GetInstance().CheckSubscription()) {
			MusicManager.GetInstance().PlayButtonClickSound();
            MessageWindow.GetInstance().ShowVIPWindow();
            return;
        }
        MessageWindow.GetInstance().ClosePauseWindow();
        MessageWindow.GetInstance().StageFailedClose();
        MusicManager.GetInstance().PlaySE(19, 100, 2);
		GameEngine.GetInstance().GameDestroy();
		StageManager.GetInstance().ReInitStageData(UserManager.GetInstance().Stage);
		StageDescPanel.GetInstance().PanelPreload();
		StageTargetObj.GetInstance().UpdateTarget();
		UIManager.GetInstance().ShowView(2);
		AdBannerManager.GetInstance().ShowInterstitialAD();
	}
}
