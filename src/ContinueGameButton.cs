/*
 * Decides whether the continue button may open view 1. With no stage reached, or with a free
 * continue or an active subscription, it goes to view 1; otherwise it shows the VIP window.
 */
using UnityEngine;

public class ContinueGameButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnClick () {
		// A player who has not reached any stage goes straight in with only the click sound.
		if(StageManager.HighestStage <= 0)
		{
			MusicManager.GetInstance().PlayButtonClickSound();
			UIManager.GetInstance().ShowView(1);
			return;
		}
		if(PackageManager.GetInstance().IsFreeContinue)
		{
			MusicManager.GetInstance().PlaySE(19, 100, 2);
			UIManager.GetInstance().ShowView(1);
		}else{
			if(!IAPConnection.GetInstance().CheckSubscription())
			{
				MusicManager.GetInstance().PlayButtonClickSound();
				MessageWindow.GetInstance().ShowVIPWindow();
				return;
			}
			MusicManager.GetInstance().PlaySE(19, 100, 2);
			UIManager.GetInstance().ShowView(1);
		}
	}

}
