/*
 * Drives a login button. Each frame it greys out and disables itself while FB.IsLoggedIn, and sets
 * the optional reward label to "Connected", "Connect" or the reward offer, depending on login and
 * on whether the login reward was already given. While disabled, press and click do nothing; a
 * click plays a sound and notifies the leaderboard panel.
 */
using UnityEngine;
using Facebook.Unity;

public class FacebookConnectButton : MonoBehaviour {

	public UILabel rewardLabel;
	public UISprite rewardSprite;

	private UISprite _sprite;

	private bool _enabled;
	// Use this for initialization
	void Start () {
		_sprite = this.GetComponent (typeof(UISprite)) as UISprite;
	}
	
	// Update is called once per frame
	void Update () {
		if (FB.IsLoggedIn) {
			_enabled = false;
			// Only the logged-in branch sets the grey color; while logged out, OnPress sets the
			// color and restores white on release.
			_sprite.color = new Color (0.7f, 0.7f, 0.7f, 1f);
			if (rewardLabel != null) {
				rewardLabel.alpha = 0.7f;
				rewardSprite.alpha = 0.7f;
			}
		} else {
			_enabled = true;
			if (rewardLabel != null) {
				rewardLabel.alpha = 1f;
				rewardSprite.alpha = 1f;
			}
		}

		// Runs after the block above, so the rewardSprite alpha set here replaces the value set
		// there in the same frame.
		if (FB.IsLoggedIn) {
			if (rewardLabel != null) {
				rewardLabel.text = "Connected";
				rewardSprite.alpha = 0;
			}
		} else {
			if (UserRewardManager.GetInstance ().FacebookLoginRewarded) {
				if (rewardLabel != null) {
					rewardLabel.text = "Connect";
					rewardSprite.alpha = 0;
				}
			} else {
				if (rewardLabel != null) {
					rewardLabel.text = "Connect get\n1000";
					rewardSprite.alpha = 1f;
				}
			}
		}

	}


	void OnPress (bool p) {
		if(!_enabled){
			return;
		}
		if (p) {
			_sprite.color = new Color (0.7f, 0.7f, 0.7f, 1f);
		}
		else{
			_sprite.color = new Color (1f, 1f, 1f, 1f);
		}
	}

	void OnClick () {
		if(!_enabled){
			return;
		}
		MusicManager.GetInstance ().PlayButtonClickSound ();
		FacebookLeaderboardPannel.GetInstance().NotifyLoginButtonClicked();
	}
}
