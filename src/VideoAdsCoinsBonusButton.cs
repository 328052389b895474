/*
 * A bonus button that shows a rewarded video for 100 coins. It is active only when a video is
 * ready and the game's VideoAdsBonusFlag is not set. Otherwise it is greyed to 0.7 and ignores
 * clicks and presses.
 */
using UnityEngine;

public class VideoAdsCoinsBonusButton : MonoBehaviour {

	public UISprite buttonSprite;
	
	private bool _enabled = false;


	/// <summary>
	/// Counted in frames; at 60 frames per second this is a recheck every 15 seconds.
	/// </summary>
	public const int LOOP_GAP=900;

	
	private int _frameIndex;
	// Use this for initialization
	void Start () {

		if (RewardAdManager.GetInstance ().IsRewardVideoReady ()) {

			if(GameEngine.GetInstance().VideoAdsBonusFlag){
				_enabled = false;
				buttonSprite.color = new Color(0.7f, 0.7f, 0.7f, 1);
			}else{
				_enabled = true;
			}
			
		} else {
			_enabled = false;
			buttonSprite.color = new Color(0.7f, 0.7f, 0.7f, 1);
		}
	}
	
	// Update is called once per frame
	void Update () {

		_frameIndex++;
		if (_frameIndex % LOOP_GAP == 0) {
			// Each check also calls IsRewardVideoReady, which asks the providers to load when no
			// video is ready.
			if (RewardAdManager.GetInstance ().IsRewardVideoReady ()) {
				
				if(GameEngine.GetInstance().VideoAdsBonusFlag){
					_enabled = false;
					buttonSprite.color = new Color(0.7f, 0.7f, 0.7f, 1);
				}else{
					_enabled = true;
					buttonSprite.color = new Color(1,1,1,1);
				}
				
			} else {
				_enabled = false;
				buttonSprite.color = new Color(0.7f, 0.7f, 0.7f, 1);
			}
		}

	}
	void OnClick(){
		
		if(_enabled==false)return;

		MusicManager.GetInstance ().PlayButtonClickSound ();
		
		
		RewardAdManager.GetInstance().ShowRewardVideoForCoins(100);
	}
	/// <summary>
	/// Darkens the sprite while held, only when the button is active.
	/// </summary>
	void OnPress(bool pressed){
		if(_enabled==false)return;
		if (pressed) {
			
			buttonSprite.color = new Color(0.7f,0.7f,0.7f,1);
		} else {
			
			buttonSprite.color = new Color(1,1,1,1);
		}
	}
}
