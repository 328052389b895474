/*
 * The Facebook leaderboard panel that goes with the stage view. HideWindow slides it out with the
 * stage view. A login signs the player in to Facebook, stores the id where DataServerManager
 * reads it for the server sync, and grants the one-time 1000-coin connect reward. A daily share
 * (signing in first when needed) stamps the share time and starts the free continue.
 */
using UnityEngine;
using Facebook.Unity;

public class FacebookLeaderboardPannel : MonoBehaviour {
	private static FacebookLeaderboardPannel _instance;

	const int HIDE_OFFSET_X = 800;
	public const int FACEBOOK_LOGIN_REWARD_CORNS = 1000;
	const string SHARE_URL = "market://details?id=com.example.app";

	public static FacebookLeaderboardPannel GetInstance(){
		return _instance;
	}

	// Use this for initialization
	void Start () {
		_instance = this;
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void HideWindow()
	{
		iTween.MoveTo(gameObject, iTween.Hash("position",new Vector3(HIDE_OFFSET_X,transform.localPosition.y,transform.localPosition.z), "time",MainView.STAGE_VIEW_TWEEN_TIME,"islocal",true));
	}

	public void NotifyLoginButtonClicked()
	{
		FB.LogIn(OnFacebookLoggedIn);
	}

	void OnFacebookLoggedIn(string facebookId)
	{
		if(string.IsNullOrEmpty(facebookId)){
			return;
		}
		DataServerManager.GetInstance().Facebook_ID = facebookId;
		if(!UserRewardManager.GetInstance().FacebookLoginRewarded){
			UserRewardManager.GetInstance().FacebookLoginRewarded = true;
			UserManager.GetInstance().AddCorns(FACEBOOK_LOGIN_REWARD_CORNS);
		}
		DataServerManager.GetInstance().ReadUserDataFromServer();
	}

	public void NotifyShareDailyLife()
	{
		if(!FB.IsLoggedIn){
			NotifyLoginButtonClicked();
		}
		FB.ShareLink(SHARE_URL, OnDailyLifeShared);
	}

	void OnDailyLifeShared(bool shared)
	{
		if(!shared){
			return;
		}
		ShareManager.GetInstance().UpdateShareTime();
		ShareManager.GetInstance().StartFreeContinue();
		MessageWindow.GetInstance().ShowWarning(MessageWindow.MESSAGE_STRING_FACEBOOK_SHARE_SUCCEED);
	}
}
