/*
 * A one-use play-on button that shows a rewarded video to continue a failed stage. Readiness is
 * checked only at Start, and the button, icon and label are all greyed when it is inactive.
 */
using UnityEngine;

public class VideoAdsStageBonusButton : MonoBehaviour {

	public UISprite buttonSprite;
	public UISprite adsIconSprite;

	public UILabel buttonLabelSprite;
	
	private bool _enabled = false;
	
	// Use this for initialization
	void Start () {

		if (RewardAdManager.GetInstance ().IsRewardVideoReady ()) {

			if(GameEngine.GetInstance().VideoAdsBonusFlag){
				_enabled = false;
				buttonSprite.color = new Color(0.7f, 0.7f, 0.7f, 1);
				adsIconSprite.color = new Color(0.7f, 0.7f, 0.7f, 1);
				buttonLabelSprite.color = new Color(0.7f, 0.7f, 0.7f, 1);
			}else{
				_enabled = true;
			}
			
		} else {
			_enabled = false;
			buttonSprite.color = new Color(0.7f, 0.7f, 0.7f, 1);
			adsIconSprite.color = new Color(0.7f, 0.7f, 0.7f, 1);
			buttonLabelSprite.color = new Color(0.7f, 0.7f, 0.7f, 1);
		}
	}

	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Requests the play-on video and at once sets VideoAdsBonusFlag and disables itself, without
	/// waiting for the video's result. The flag also keeps the coins bonus button inactive on its
	/// next check.
	/// </summary>
	void OnClick(){
		
		if(_enabled==false)return;

		MusicManager.GetInstance ().PlayButtonClickSound ();
		
		RewardAdManager.GetInstance().ShowRewardVideoForPlayOn(60);

		GameEngine.GetInstance ().VideoAdsBonusFlag = true;
		_enabled = false;
	}
	void OnPress(bool pressed){
		if(_enabled==false)return;
		if (pressed) {
			
			buttonSprite.color = new Color(0.7f,0.7f,0.7f,1);
		} else {
			
			buttonSprite.color = new Color(1,1,1,1);
		}
	}
}
