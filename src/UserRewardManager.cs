/*
 * Tracks two daily reward goals, seconds played and levels finished, and keeps each day's totals
 * and claimed flags in PlayerPrefs, resetting them when the stored date is not today. Start
 * publishes the singleton and loads the records once. Update keeps a live seconds total made of
 * the stored seconds plus the time since the round started, and OnApplicationPause folds elapsed
 * time into the stored total and restarts the round clock. Readiness checks compare those totals
 * with 6 levels or with 20, 30 and 60 minutes, and the Finish*Reward methods persist a claimed
 * flag and grant coins.
 */
using UnityEngine;
using System;

public class UserRewardManager : MonoBehaviour {

	/// <summary>
	/// Assigned in Start, so GetInstance returns null until this component has started.
	/// </summary>
	private static UserRewardManager _instance = null;

	/// <summary>
	/// 记录用户是否登陆Facebook并领取了金币的值，key为FacebookLoginRewardRecord
	/// </summary>
	private const String FACEBOOK_LOGIN_REWARD_RECORD = "FacebookLoginRewardRecord";
	
	/// <summary>
	/// 领取评价奖励的key
	/// </summary>
	private const String REVIEW_REWARD_RECORD = "ReviewRewardRecord";
	
	private const String APP_VERTION_RECORD = "AppVersionRecord";
	
	// 时间奖励的缓存
	private const String REWARD_PLAY_TIME_DATE = "RewardPlayTimeDate";
	private const String REWARD_PLAY_TIME_VALUE = "RewardPlayTimeValue";
	/// <summary>
	/// The per-threshold keys are built by appending 20, 30 or 60 to this prefix.
	/// </summary>
	private const String REWARD_PLAY_TIME_FLAG = "RewardPlayTimeFlag";
	
	private int rewardPlayTimeDateM = 0;
	private int rewardPlayTimeDateD = 0;
	private int rewardPlayTimeValue= 0;
	/// <summary>
	/// Each claimed flag holds 1 once its reward is taken and 0 otherwise; only a first run or a
	/// date change sets it back to 0.
	/// </summary>
	private int rewardPlayTimeRewardedFlag20 = 0;
	private int rewardPlayTimeRewardedFlag30 = 0;
	private int rewardPlayTimeRewardedFlag60 = 0;
	
	
	// 关卡奖励的缓存
	private const String REWARD_PLAY_LEVEL_DATE = "RewardPlayLevelDate";
	private const String REWARD_PLAY_LEVEL_VALUE = "RewardPlayLevelValue";
	private const String REWARD_PLAY_LEVEL_FLAG = "RewardPlayLevelFlag";
	
	private int rewardPlayLevelDateM = 0;
	private int rewardPlayLevelDateD = 0;
	private int rewardPlayLevelValue = 0;
	private int rewardPlayLevelRewardedFlag = 0;
	
	/// <summary>
	/// Live total for today: the stored seconds plus the seconds since thisRoundStartTime,
	/// refreshed every Update.
	/// </summary>
	private int rewardPlayedTimeSeconds = 0;
	// 一局开始时的时间
	private DateTime thisRoundStartTime;
	
	/// <summary>
	/// Makes InitRewardRecords load from PlayerPrefs only once, whether Start or OnApplicationPause
	/// calls it first.
	/// </summary>
	private bool _initFlag = false;
	// 是否init过startTime
	private bool _startInitFlag = false;



	
	void Start () {
		Debug.Log("UserRewardManager   Start  enter");

		PlayerPrefs.SetString(APP_VERTION_RECORD, "1.0.0");
		PlayerPrefs.Save();

		_instance = this;
		InitRewardRecords();
	}

	void InitRewardRecords()
	{
		if (_initFlag) return;
		_initFlag = true;
		
		ReadRewardPlayRecords();
	}
	
	void Update () {
		// The round clock starts on the first Update, not in Start.
		if (!_startInitFlag) {
			thisRoundStartTime = DateTime.Now;
			_startInitFlag = true;
		}
		
		DateTime t = DateTime.Now;
		// Example: 1100 stored seconds plus 100 seconds since the round began give 1200, exactly
		// the 20 minute goal.
		rewardPlayedTimeSeconds = (int)t.Subtract(thisRoundStartTime).TotalSeconds + rewardPlayTimeValue;
	}

	/// <summary>
	/// 返回静态实例
	/// </summary>
	/// <returns>返回静态实例</returns>
	public static UserRewardManager GetInstance()
	{
		return _instance;
	}

	void ReadRewardPlayRecords()
	{
		String tempDateString = String.Empty;
		
		// 时间奖励
		DateTime t = DateTime.Now;
		tempDateString = PlayerPrefs.GetString(REWARD_PLAY_TIME_DATE, String.Empty);
		// No stored date means a first run, so this writes today's date and zeroes the seconds and
		// all three flags.
		if (tempDateString.Equals(String.Empty)) {
			// 第一次，为时间奖励赋值
			rewardPlayTimeDateM = t.Month;
			rewardPlayTimeDateD = t.Day;
			PlayerPrefs.SetString(REWARD_PLAY_TIME_DATE, t.ToString());
			PlayerPrefs.SetInt(REWARD_PLAY_TIME_VALUE, 0);
			PlayerPrefs.SetInt(REWARD_PLAY_TIME_FLAG+20, 0);
			PlayerPrefs.SetInt(REWARD_PLAY_TIME_FLAG+30, 0);
			PlayerPrefs.SetInt(REWARD_PLAY_TIME_FLAG+60, 0);
			PlayerPrefs.Save();
			
			rewardPlayTimeValue = 0;
			rewardPlayTimeRewardedFlag20 = 0;
			rewardPlayTimeRewardedFlag30 = 0;
			rewardPlayTimeRewardedFlag60 = 0;
		} else {
			DateTime tempDate;
			// If parsing fails, tempDate is DateTime.MinValue, which never matches today, so an
			// unreadable date resets the record just like a new day.
			DateTime.TryParse(tempDateString, out tempDate);
			// Stored progress is kept only on an exact year, month and day match; any other date
			// starts the day fresh.
			if (tempDate.Year == t.Year && tempDate.Month == t.Month && tempDate.Day == t.Day) {
				// 当天玩过游戏，为时间奖励赋值
				rewardPlayTimeDateM = t.Month;
				rewardPlayTimeDateD = t.Day;
				rewardPlayTimeValue = PlayerPrefs.GetInt(REWARD_PLAY_TIME_VALUE, 0);
				rewardPlayTimeRewardedFlag20 = PlayerPrefs.GetInt(REWARD_PLAY_TIME_FLAG+20, 0);
				rewardPlayTimeRewardedFlag30 = PlayerPrefs.GetInt(REWARD_PLAY_TIME_FLAG+30, 0);
				rewardPlayTimeRewardedFlag60 = PlayerPrefs.GetInt(REWARD_PLAY_TIME_FLAG+60, 0);
			} else {
				// 不是同一天，为时间奖励赋值
				rewardPlayTimeDateM = t.Month;
				rewardPlayTimeDateD = t.Day;
				PlayerPrefs.SetString(REWARD_PLAY_TIME_DATE, t.ToString());
				PlayerPrefs.SetInt(REWARD_PLAY_TIME_VALUE, 0);
				PlayerPrefs.SetInt(REWARD_PLAY_TIME_FLAG+20, 0);
				PlayerPrefs.SetInt(REWARD_PLAY_TIME_FLAG+30, 0);
				PlayerPrefs.SetInt(REWARD_PLAY_TIME_FLAG+60, 0);
				PlayerPrefs.Save();
				
				rewardPlayTimeValue = 0;
				rewardPlayTimeRewardedFlag20 = 0;
				rewardPlayTimeRewardedFlag30 = 0;
				rewardPlayTimeRewardedFlag60 = 0;
			}
				
		}
		
		// 关卡奖励
		tempDateString = PlayerPrefs.GetString(REWARD_PLAY_LEVEL_DATE, String.Empty);
		// The level record follows the same first-run, same-day and new-day rules as the time
		// record.
		if (tempDateString.Equals(String.Empty)) {
			// 第一次，为关卡奖励赋值
			rewardPlayLevelDateM = t.Month;
			rewardPlayLevelDateD = t.Day;
			PlayerPrefs.SetString(REWARD_PLAY_LEVEL_DATE, t.ToString());
			PlayerPrefs.SetInt(REWARD_PLAY_LEVEL_VALUE, 0);
			PlayerPrefs.SetInt(REWARD_PLAY_LEVEL_FLAG, 0);
			PlayerPrefs.Save();
			
			rewardPlayLevelValue = 0;
			rewardPlayLevelRewardedFlag = 0;
		} else {
			DateTime tempDate;
			DateTime.TryParse(tempDateString, out tempDate);
			if (tempDate.Year == t.Year && tempDate.Month == t.Month && tempDate.Day == t.Day) {
				// 当天玩过游戏，为关卡奖励赋值
				rewardPlayLevelDateM = t.Month;
				rewardPlayLevelDateD = t.Day;
				rewardPlayLevelValue = PlayerPrefs.GetInt(REWARD_PLAY_LEVEL_VALUE, 0);
				rewardPlayLevelRewardedFlag = PlayerPrefs.GetInt(REWARD_PLAY_LEVEL_FLAG, 0);
			} else {
				// 不是同一天，为关卡奖励赋值
				rewardPlayLevelDateM = t.Month;
				rewardPlayLevelDateD = t.Day;
				PlayerPrefs.SetString(REWARD_PLAY_LEVEL_DATE, t.ToString());
				PlayerPrefs.SetInt(REWARD_PLAY_LEVEL_VALUE, 0);
				PlayerPrefs.SetInt(REWARD_PLAY_LEVEL_FLAG, 0);
				PlayerPrefs.Save();
				
				rewardPlayLevelValue = 0;
				rewardPlayLevelRewardedFlag = 0;
			}
				
		}
	}

	/// <summary>
	/// Adds one finished level for today. On a new day the count restarts at 1 rather than 0, and
	/// the claimed flag is cleared.
	/// </summary>
	public void FinishALevel()
	{
		String tempDateString = String.Empty;
		
		// 关卡奖励
		DateTime t = DateTime.Now;
		tempDateString = PlayerPrefs.GetString(REWARD_PLAY_LEVEL_DATE, String.Empty);
		
		DateTime tempDate;
		DateTime.TryParse(tempDateString, out tempDate);
		if (tempDate.Year == t.Year && tempDate.Month == t.Month && tempDate.Day == t.Day) {
			rewardPlayLevelDateM = t.Month;
			rewardPlayLevelDateD = t.Day;
			rewardPlayLevelValue ++;
			PlayerPrefs.SetInt(REWARD_PLAY_LEVEL_VALUE, rewardPlayLevelValue);
			PlayerPrefs.Save();
		} else {
			rewardPlayLevelDateM = t.Month;
			rewardPlayLevelDateD = t.Day;
			rewardPlayLevelValue = 1;
			PlayerPrefs.SetString(REWARD_PLAY_LEVEL_DATE, t.ToString());
			PlayerPrefs.SetInt(REWARD_PLAY_LEVEL_VALUE, rewardPlayLevelValue);
			PlayerPrefs.SetInt(REWARD_PLAY_LEVEL_FLAG, 0);
			PlayerPrefs.Save();
			
			rewardPlayLevelRewardedFlag = 0;
		}
	}
	
	/// <summary>
	/// 完成n秒关卡，秒为单位，需要将游戏关卡完成时的秒数传入
	/// </summary>
	/// <param name="s">秒</param>
	public void FinishNSeconds(int s)
	{
		String tempDateString = String.Empty;
		
		// 时间奖励
		DateTime t = DateTime.Now;
		tempDateString = PlayerPrefs.GetString(REWARD_PLAY_TIME_DATE, String.Empty);
		Debug.Log("FinishNMinutes  enter  s="+s);
		
		DateTime tempDate;
		DateTime.TryParse(tempDateString, out tempDate);
		// All s seconds go to the current date; on a new day they replace the old total and the
		// three flags are cleared. Update adds rewardPlayTimeValue to the elapsed round time, so
		// the caller must restart the round clock after crediting, as OnApplicationPause does, or
		// the seconds are counted twice.
		if (tempDate.Year == t.Year && tempDate.Month == t.Month && tempDate.Day == t.Day) {

			Debug.Log("FinishNMinutes  enter  played today  rewardPlayTimeValue="+rewardPlayTimeValue);

			rewardPlayTimeDateM = t.Month;
			rewardPlayTimeDateD = t.Day;
			rewardPlayTimeValue += s;
			PlayerPrefs.SetInt(REWARD_PLAY_TIME_VALUE, rewardPlayTimeValue);
			PlayerPrefs.Save();
		} else {
			rewardPlayTimeDateM = t.Month;
			rewardPlayTimeDateD = t.Day;
			rewardPlayTimeValue = s;
			PlayerPrefs.SetString(REWARD_PLAY_TIME_DATE, t.ToString());
			PlayerPrefs.SetInt(REWARD_PLAY_TIME_VALUE, rewardPlayTimeValue);
			PlayerPrefs.SetInt(REWARD_PLAY_TIME_FLAG+20, 0);
			PlayerPrefs.SetInt(REWARD_PLAY_TIME_FLAG+30, 0);
			PlayerPrefs.SetInt(REWARD_PLAY_TIME_FLAG+60, 0);
			PlayerPrefs.Save();
			
			rewardPlayTimeRewardedFlag20 = 0;
			rewardPlayTimeRewardedFlag30 = 0;
			rewardPlayTimeRewardedFlag60 = 0;
		}
	}
	
	/// <summary>
	/// 是否可以领取关卡奖励
	/// </summary>
	/// <returns><c>true</c>成功， <c>false</c> 不成功</returns>
	public bool IsRewardLevelReadyToday()
	{
		// 如果已经领取，则不行
		if (IsRewardLevelToday()) return false;
		
		// 如果不到6局，则不行
		if (rewardPlayLevelValue < 6) return false;
		
		return true;
	}
	
	/// <summary>
	/// 是否可以领取时间奖励
	/// </summary>
	/// <returns><c>true</c>成功， <c>false</c> 不成功</returns>
	public bool IsRewardTimeReadyToday()
	{
		// 20 30 60 任一通过判断即表示成功
		if (IsRewardTimeReadyToday(20)) return true;
		// Thresholds are tried in order and the first unclaimed one already reached returns true,
		// so a claimed 20 minute reward does not hide an open 30 minute one.
		if (IsRewardTimeReadyToday(30)) return true;
		if (IsRewardTimeReadyToday(60)) return true;
		
		return false;
	}
	
	/// <summary>
	/// 是否可以领取n分钟的时间奖励
	/// </summary>
	/// <returns><c>true</c>成功， <c>false</c> 不成功</returns>
	/// <param name="time">20、30或60</param>
	public bool IsRewardTimeReadyToday(int time)
	{
		// 如果已经领取，则不行
		if (IsRewardTimeToday(time)) return false;
		
		// 如果不到n分钟，则不行
		if (GetPlayedSecondsToday() < time*60) return false;
		
		// Uses the live total from Update, so this can turn true mid-session. For example, 1800
		// seconds with 20 claimed and 30 unclaimed returns true for 30.
		return true;
	}
	
	/// <summary>
	/// 是否已经领取过关卡奖励了
	/// </summary>
	/// <returns><c>true</c>成功， <c>false</c> 不成功</returns>
	public bool IsRewardLevelToday()
	{
		return rewardPlayLevelRewardedFlag == 1;
	}
	
	/// <summary>
	/// 是否领取过n分钟的时间奖励
	/// </summary>
	/// <returns><c>true</c>成功， <c>false</c> 不成功</returns>
	/// <param name="time">20、30或60</param>
	public bool IsRewardTimeToday(int time)
	{
		// Values other than 20, 30 and 60 read as unclaimed, so IsRewardTimeReadyToday(45) returns
		// true once 2700 seconds are played.
		switch (time) {
		case 20:
		case 30:
		case 60:
			break;
		default :
			return false;
		}

		switch (time) {
		case 20:
			return IsRewardTimeToday20();
		case 30:
			return IsRewardTimeToday30();
		case 60:
			return IsRewardTimeToday60();
		default :
			return false;
		}
	}
	
	public bool IsRewardTimeToday20()
	{
		return rewardPlayTimeRewardedFlag20 == 1;
	}
	
	public bool IsRewardTimeToday30()
	{
		return rewardPlayTimeRewardedFlag30 == 1;
	}
	
	public bool IsRewardTimeToday60()
	{
		return rewardPlayTimeRewardedFlag60 == 1;
	}
	
	/// <summary>
	/// 获取关卡完成数，“6局任务”
	/// </summary>
	/// <returns>n/6局，n的值</returns>
	public int GetFinishedLevelToday()
	{
		return rewardPlayLevelValue;
	}
	
	/// <summary>
	/// 累计玩游戏的时间，如“10分钟任务”
	/// </summary>
	/// <returns>nsec，n值</returns>
	public int GetPlayedSecondsToday()
	{
		return rewardPlayedTimeSeconds;
	}
	
	/// <summary>
	/// Does not check IsRewardLevelReadyToday itself, so callers must check readiness first. The
	/// flag is saved before the 600 coins are added.
	/// </summary>
	public void FinishLevelReward()
	{
		PlayerPrefs.SetInt(REWARD_PLAY_LEVEL_FLAG, 1);
		PlayerPrefs.Save();
		rewardPlayLevelRewardedFlag = 1;
		
		UserManager.GetInstance().AddCorns(600);
		MessageWindow.GetInstance().ShowWarning("Coins rewarded. Have fun!");
	}
	
	/// <summary>
	/// Same pattern and no readiness check: 20 minutes gives 500 coins, and the methods below give
	/// 200 for 30 and 500 for 60.
	/// </summary>
	public void FinishTimeReward20()
	{
		PlayerPrefs.SetInt(REWARD_PLAY_TIME_FLAG+20, 1);
		PlayerPrefs.Save();
		rewardPlayTimeRewardedFlag20 = 1;
		
		UserManager.GetInstance().AddCorns(500);
		MessageWindow.GetInstance().ShowWarning("Coins rewarded. Have fun!");
	}
	
	public void FinishTimeReward30()
	{
		PlayerPrefs.SetInt(REWARD_PLAY_TIME_FLAG+30, 1);
		PlayerPrefs.Save();
		rewardPlayTimeRewardedFlag30 = 1;
		
		UserManager.GetInstance().AddCorns(200);
		MessageWindow.GetInstance().ShowWarning("Coins rewarded. Have fun!");
	}
	
	public void FinishTimeReward60()
	{
		PlayerPrefs.SetInt(REWARD_PLAY_TIME_FLAG+60, 1);
		PlayerPrefs.Save();
		rewardPlayTimeRewardedFlag60 = 1;
		
		UserManager.GetInstance().AddCorns(500);
		MessageWindow.GetInstance().ShowWarning("Coins rewarded. Have fun!");
	}
	
	public UILabel _debugLabel;
	/// <summary>
	/// Appends one line to the on-screen label when _debugLabel is assigned, and does nothing
	/// otherwise.
	/// </summary>
	public void PrintDebugMessageOnScreen(String m)
	{
		if (_debugLabel == null) return;

		_debugLabel.text += (m + "\n");
	}


	void OnApplicationPause(bool pause)
	{
		PrintDebugMessageOnScreen("OnApplicationPause ================== pause="+pause);
		PrintDebugMessageOnScreen("OnApplicationPause  _startInitFlag="+_startInitFlag);
		// Loads the records if Start has not done so yet, so the in-memory totals are valid before
		// time is credited.
		InitRewardRecords();
		
		DateTime t = DateTime.Now;
		
		if (pause) {
			if (_startInitFlag) {
				// Pausing credits the seconds since the round start, then restarts the clock. The
				// Update total now includes those seconds through rewardPlayTimeValue, so
				// restarting keeps them from counting twice.
				int secondsNum = (int)t.Subtract(thisRoundStartTime).TotalSeconds;
				PrintDebugMessageOnScreen("OnApplicationPause  finish seconds = "+secondsNum);
				FinishNSeconds(secondsNum);
			}

			thisRoundStartTime = DateTime.Now;
		} else {
			// Resuming restarts the clock so that paused time is not counted.
			thisRoundStartTime = DateTime.Now;
		}
	}

	public bool ReviewRewarded
	{
		get
		{
			// Read from PlayerPrefs on every access and saved at once on every set, stored as 1
			// for true and 0 for false.
			int val = PlayerPrefs.GetInt(REVIEW_REWARD_RECORD, 0);
			return val == 1;
		}
		
		set
		{
			PlayerPrefs.SetInt(REVIEW_REWARD_RECORD, value? 1 : 0);
			PlayerPrefs.Save();
		}
	}
	
	public bool FacebookLoginRewarded
	{
		get
		{
			// Same 1 or 0 storage as the property above, under its own key.
			int val = PlayerPrefs.GetInt(FACEBOOK_LOGIN_REWARD_RECORD, 0);
			return val == 1;
		}
		
		set
		{
			PlayerPrefs.SetInt(FACEBOOK_LOGIN_REWARD_RECORD, value? 1 : 0);
			PlayerPrefs.Save();
		}
	}
}
