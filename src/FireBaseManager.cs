/*
 * Analytics facade for level and purchase events. Offline it only prints each event.
 */
using UnityEngine;

public class FireBaseManager
{
	static FireBaseManager _instance = null;

	const string LOG_PREFIX = "FireBase ";

	public static FireBaseManager GetInstance ()
	{
		if (_instance == null) {
			_instance = new FireBaseManager ();
		}
		return _instance;
	}

	public void AnalyticsLevelFail (int stage)
	{
		Debug.Log (LOG_PREFIX + "level_fail level=" + stage);
	}

	public void AnalyticsLevelFinish (int stage)
	{
		Debug.Log (LOG_PREFIX + "level_finish level=" + stage);
	}

	public void AnalyticsPurchaseFinish (int dollarsAmt)
	{
		Debug.Log (LOG_PREFIX + "purchase_finish amount=" + dollarsAmt);
	}
}
