/*
 * A button that shows a rewarded video for one extra life. It checks readiness at Start and every
 * 100 frames, with no VideoAdsBonusFlag check.
 */
using UnityEngine;

public class VideoAdsLifeBonusButton : MonoBehaviour {

	public UISprite buttonSprite;
	
	private bool _enabled = false;


	public const int LOOP_GAP=100;

	
	private int _frameIndex;

	// Use this for initialization
	void Start () {

		if (RewardAdManager.GetInstance ().IsRewardVideoReady ()) {
			_enabled = true;
		} else {
			_enabled = false;
			buttonSprite.color = new Color(0.7f, 0.7f, 0.7f, 1);
		}
	}
	
	// Update is called once per frame
	void Update () {

		_frameIndex++;
		if (_frameIndex % LOOP_GAP == 0) {
			if (RewardAdManager.GetInstance ().IsRewardVideoReady ()) {
				// White is restored only when the button goes from inactive to active, so a
				// pressed colour is not reset while it is active.
				if (!_enabled) {
					buttonSprite.color = new Color(1,1,1,1);
				}
				_enabled = true;
			} else {
				_enabled = false;
				buttonSprite.color = new Color(0.7f, 0.7f, 0.7f, 1);
			}
		}
	}
	/// <summary>
	/// Inactive clicks are ignored; active ones play the click sound and request one life.
	/// </summary>
	void OnClick(){
		
		if(_enabled==false)return;

		MusicManager.GetInstance ().PlayButtonClickSound ();
		
		RewardAdManager.GetInstance().ShowRewardVideoForLife(1);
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
