/*
 * Shows a rewarded video from the first ready provider, in order Unity Ads, AdMob, Chartboost, and
 * grants the reward when a provider reports completion. The Show methods store what to grant in
 * shared fields, and the completion handler reads them later. A purpose of 0 grants nothing.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class RewardAdManager : MonoBehaviour {

	private static RewardAdManager _instance;

	public const int REWARD_AD_TYPE_NONE=0;
	public const int REWARD_AD_TYPE_UNITY=1;
	public const int REWARD_AD_TYPE_ADMOB=2;
	public const int REWARD_AD_TYPE_CHARTBOOST=3;
	public const int REWARD_AD_TYPE_FACEBOOK=4;

	public const int REWARD_PURPOSE_COINS=1;
	public const int REWARD_PURPOSE_LIFE=2;
	public const int REWARD_PURPOSE_PLAYON=3;
	/// <summary>
	/// Set by each Show method and never reset, so a later completion still grants the last
	/// requested reward.
	/// </summary>
	private int _rewardPurpose=0;

	private int _rewardNumber;

	/// <summary>
	/// Subscribes to the AdMob and Chartboost completion events; Unity Ads reports through a
	/// per-show callback instead.
	/// </summary>
	void Start () {
		_instance = this;
		RewardBasedVideoAd.Instance.OnAdRewarded += HandleRewardBasedVideoRewarded;
		ChartboostSDK.Chartboost.didCompleteRewardedVideo += HandleChartboostRewardVideoComplete;
	}

	public static RewardAdManager GetInstance(){
		return _instance;
	}
	/// <summary>
	/// Has side effects: when neither Unity nor AdMob is ready it asks for an AdMob load, and when
	/// Chartboost is also not ready it starts caching a Chartboost video.
	/// </summary>
	public bool IsRewardVideoReady(){

		if(UnityEngine.Advertisements.Advertisement.IsReady("rewardedVideo")){
			return true;
		}

		if(RewardBasedVideoAd.Instance.IsLoaded()){ 
			return true;
		}

		AdBannerManager.GetInstance().RequestAdmobRewardVideo();

		if(ChartboostSDK.Chartboost.hasRewardedVideo(ChartboostSDK.CBLocation.Default)){ 
			return true;
		}
		
		ChartboostSDK.Chartboost.cacheRewardedVideo (ChartboostSDK.CBLocation.Default);

		return false;
	}

	public void ShowRewardVideoForCoins(int coinsNum){

		_rewardPurpose = REWARD_PURPOSE_COINS;

		_rewardNumber = coinsNum;

		ShowRewardVideo ();
	}

	public void ShowRewardVideoForLife(int lifeNumber){
		
		_rewardPurpose = REWARD_PURPOSE_LIFE;
		
		_rewardNumber = lifeNumber;
		
		ShowRewardVideo ();
	}
	public void ShowRewardVideoForPlayOn(int moveNumber){
		
		_rewardPurpose = REWARD_PURPOSE_PLAYON;
		
		_rewardNumber = moveNumber;
		
		ShowRewardVideo ();
	}
	/// <summary>
	/// If no provider is ready, nothing is shown and no reward follows, but the purpose and number
	/// stay set.
	/// </summary>
	private void ShowRewardVideo(){
		if(UnityEngine.Advertisements.Advertisement.IsReady("rewardedVideo")){
			UnityEngine.Advertisements.ShowOptions options = new UnityEngine.Advertisements.ShowOptions();
			options.resultCallback = HandleUnityVideoShowResult;
			
			UnityEngine.Advertisements.Advertisement.Show("rewardedVideo", options);
		}else if(RewardBasedVideoAd.Instance.IsLoaded()){

			RewardBasedVideoAd.Instance.Show();

		}else if(ChartboostSDK.Chartboost.hasRewardedVideo(ChartboostSDK.CBLocation.Default)){ 
			
			ChartboostSDK.Chartboost.showRewardedVideo(ChartboostSDK.CBLocation.Default);
		}
	}


	/// <summary>
	/// The provider's reward type and amount are read but not used; the grant comes from the stored
	/// fields. Another AdMob video is requested afterwards.
	/// </summary>
	public void HandleRewardBasedVideoRewarded(object sender, Reward args)
	{
		string type = args.Type;
		double amount = args.Amount;
		
		HandleRewardVideoComplete();
		
		AdBannerManager.GetInstance().RequestAdmobRewardVideo();
	}
	

	
	/// <summary>
	/// After granting, another Chartboost video is cached.
	/// </summary>
	public void HandleChartboostRewardVideoComplete(ChartboostSDK.CBLocation location, int reward) {
		
		HandleRewardVideoComplete();
		
		ChartboostSDK.Chartboost.cacheRewardedVideo (ChartboostSDK.CBLocation.Default);
	}
	
	/// <summary>
	/// Only Finished grants the reward; skipped or failed shows give nothing.
	/// </summary>
	private void HandleUnityVideoShowResult(UnityEngine.Advertisements.ShowResult result) {
		switch (result) {
		case UnityEngine.Advertisements.ShowResult.Failed:
			Debug.LogError ("The ad failed to be shown.");
			break;
		case UnityEngine.Advertisements.ShowResult.Skipped:
			Debug.Log ("The ad was skipped before reaching the end.");
			break;
		case UnityEngine.Advertisements.ShowResult.Finished:
			Debug.Log ("The ad was successfully shown.");
			
			HandleRewardVideoComplete ();
			
			break;
		}
	}

	private void HandleRewardVideoComplete() {
		
		switch(_rewardPurpose){
		case REWARD_PURPOSE_COINS:
			UserManager.GetInstance().AddCorns(_rewardNumber);
			MessageWindow.GetInstance().ShowWarning(_rewardNumber+" coins rewarded!");
			
			break;
		case REWARD_PURPOSE_LIFE:
			LifeManager.GetInstance().AddLives(_rewardNumber);
			MessageWindow.GetInstance().ShowWarning(_rewardNumber+" life added!");
			break;
		case REWARD_PURPOSE_PLAYON:
			MusicManager.GetInstance().PlaySE(19,100,2);
			
			MessageWindow.GetInstance().StageFailedClose();
			
			GameEngine.GetInstance().GameResume();
			
			// Play-on always adds 60 seconds; _rewardNumber is not used in this case.
			GameEngine.GetInstance().AddTime(60);
			
			GameEngine.GetInstance().CheckViewWindowMoving();
			
			GameEngine.GetInstance().NotifyGamePlayOn();
			
			break;
		}
	}

	void Update () {
	
	}
}
