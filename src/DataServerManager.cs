/*
 * Sends game progress to a remote HTTP form endpoint and reads it back to update local state.
 * Start stores the single instance, restores the saved Facebook id from PlayerPrefs, then starts a
 * server read and a delayed launch event. Each server call is a coroutine that posts a WWWForm
 * with an "action" field to DATA_SERVER_URL, then logs either the error or the response text.
 * Reads and user-data uploads run only when a Facebook id is set, and each has a flag so that a
 * second request exits early while one is pending. A read can only raise the local level and
 * currency, never lower them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DataServerManager : MonoBehaviour {

	public const string DATA_SERVER_URL = "https://www.dataserver.example/DataServer/app.php";
	public const string GAME_NAME = "JewelOne";
	public const bool IS_AMAZON = false;

	/// <summary>
	/// Seconds the user-data upload waits before posting; LAUNCH_DELAY_SEC delays the launch event
	/// in the same way.
	/// </summary>
	public const int UPLOAD_DELAY_SEC = 10;
	public const int LAUNCH_DELAY_SEC = 5;
	public const int READ_DELAY_SEC = 8;

	//store if server already has data for this device
	private const string SERVER_DATA_RETRIEVED = "ServerDataRetrieved";
	private bool _serverDataRetrieved;

	/// <summary>
	/// The getter reads PlayerPrefs on every call, and a missing key counts as 0, or false; the
	/// setter skips the write when the stored value already matches.
	/// </summary>
	public bool ServerDataRetrieved {
		get {
			int result = PlayerPrefs.GetInt (SERVER_DATA_RETRIEVED, 0);
			return result == 1;
		}
		set {
			if (ServerDataRetrieved == value) {
					return;
			}
			_serverDataRetrieved = value;
			PlayerPrefs.SetInt (SERVER_DATA_RETRIEVED, !_serverDataRetrieved ? 0 : 1);
			PlayerPrefs.Save ();
		}
	}

	//store facebook id if login
	private const string FACEBOOK_ID_STORED = "FacebookIdStored";
	private string facebook_id = string.Empty;

	/// <summary>
	/// Setting the id also saves it to PlayerPrefs, so Start can restore it on the next launch.
	/// </summary>
	public string Facebook_ID {
		get {
			return facebook_id;
		}
		set {
			facebook_id = value;
			PlayerPrefs.SetString (FACEBOOK_ID_STORED, facebook_id);
			PlayerPrefs.Save ();
		}
	}

	public void ResetFacebookID(){
		facebook_id = string.Empty;
		PlayerPrefs.SetString (FACEBOOK_ID_STORED, string.Empty);
		PlayerPrefs.Save ();
	}

	/// <summary>
	/// An empty id means not logged in; the field initializer, Start's default and ResetFacebookID
	/// all use string.Empty for that state.
	/// </summary>
	public bool HasFacebookId(){
		if (facebook_id.Equals(string.Empty)){
			return false;
		}
		return true;
	}

	/// <summary>
	/// _waitingUpload is set before the delay and cleared after the response, so a call made during
	/// the 10 s wait or the request is dropped rather than queued.
	/// </summary>
	private bool _serverUploading;
	private bool _waitingUpload;

	private static DataServerManager _instance;

	private const string LOG_PREFIX = "DataServer ";

	private bool _readServerData;

	private string testJson = "false";

	// Use this for initialization
	void Start () {
		// Assigned in Start, so GetInstance returns null until this object's Start has run.
		_instance = this;
		//try to read facebook ID
		facebook_id = PlayerPrefs.GetString(FACEBOOK_ID_STORED, string.Empty);
		ReadUserDataFromServer();
		UploadLaunchEvent();
	}

	public static DataServerManager GetInstance(){
		return _instance;
	}

	/// <summary>
	/// Returns false with no request when no id is stored; true only means the coroutine started,
	/// not that the upload succeeded.
	/// </summary>
	public bool UploadUserData(){
		if (!HasFacebookId()) {
			return false;
		}
		StartCoroutine ("UploadUserDataCo");
		return true;
	}

	IEnumerator UploadUserDataCo(){
		if (_waitingUpload){
			yield break;
		}
		_waitingUpload = true;
		//add some delay to avoid server timeout error
		yield return new WaitForSeconds (UPLOAD_DELAY_SEC);

		WWWForm form = new WWWForm();
		form.AddField("action", "add");
		form.AddField("game_name", GAME_NAME);
		form.AddField("facebook_id", Facebook_ID);
		// "coins" is always sent as 0; the player's Corns value travels in "money".
		form.AddField ("coins", 0);
		form.AddField("money", UserManager.GetInstance().Corns);
		form.AddField("cur_process", StageManager.HighestStage);
		form.AddField ("device",SystemInfo.deviceUniqueIdentifier);
		form.AddField ("other","android");

		WWW getData = new WWW (DATA_SERVER_URL, form);

		yield return getData;

		if(!string.IsNullOrEmpty(getData.error)) {
			Debug.Log (LOG_PREFIX + "POST error");
			Debug.Log (LOG_PREFIX + getData.error);
		} else {
			Debug.Log (LOG_PREFIX + "POST succees");
			Debug.Log (LOG_PREFIX + "getData=" + getData.text);	
		}
		// Cleared after both success and error so that later uploads can run.
		_waitingUpload = false;
	}

	/// <summary>
	/// Runs the same parse-and-sync steps as ReadUserDataFromServerCo, but on the testJson string
	/// instead of a server response; any exception is caught and logged.
	/// </summary>
	public void TestReadUser(){
		Debug.Log(LOG_PREFIX + "TestReadUser enter");
		try {
			var dict = MiniJSON.Json.Deserialize(testJson) as Dictionary<string, object>;
			int coins = int.Parse (dict["coins"].ToString());
			double corns = double.Parse (dict["money"].ToString());
			int currentLevel = int.Parse (dict["cur_process"].ToString());
			Debug.Log (LOG_PREFIX + "ReadUserDataFromServerCo returned  coins="+coins);
			Debug.Log (LOG_PREFIX + "ReadUserDataFromServerCo returned  cash="+corns);
			Debug.Log (LOG_PREFIX + "ReadUserDataFromServerCo returned  currentLevel="+currentLevel);

			if (currentLevel < StageManager.HighestStage) {
				Debug.Log (LOG_PREFIX + "ReadUserDataFromServerCo  server side level < local level");
			} else {
				//if loca level is smaller, sync it with server data
				if (currentLevel > StageManager.HighestStage) {
					Debug.Log (LOG_PREFIX + "ReadUserDataFromServerCo  sync to level " + currentLevel);
					StageManager.GetInstance().SyncToStageByFacebook(currentLevel);
					MapPanel.GetInstance().UpdateAllStageStatus();
					FacebookPlayer.GetInstance().SetToStagePosIm(currentLevel + 1);
				}
				if (corns > UserManager.GetInstance().Corns){
					UserManager.GetInstance().Corns = (int)corns;
				}
			}
		} catch (System.Exception ex) {
			Debug.Log(LOG_PREFIX + "parse exception : " + ex.ToString ());
		}

	}

	public bool ReadUserDataFromServer(){
		Debug.Log (LOG_PREFIX + "ReadUserDataFromServer enter");
		if (!HasFacebookId()){
			Debug.Log (LOG_PREFIX + "ReadUserDataFromServer Facebook not login");
			return false;
		}

		StartCoroutine ("ReadUserDataFromServerCo");
		return true;
	}

	IEnumerator ReadUserDataFromServerCo(){
		Debug.Log (LOG_PREFIX + "ReadUserDataFromServerCo enter");
		// A read started while another is pending exits here, after the enter log line.
		if (_readServerData) {
			yield break;
		}
		_readServerData = true;

		WWWForm form = new WWWForm();
		form.AddField("action", "get");
		form.AddField("game_name", GAME_NAME);
		form.AddField("facebook_id", Facebook_ID);

		WWW getData = new WWW (DATA_SERVER_URL, form);

		yield return getData;

		if(!string.IsNullOrEmpty(getData.error)) {
			Debug.Log (LOG_PREFIX + "ReadUserDataFromServerCo  POST error");
			Debug.Log (LOG_PREFIX + getData.error);
		} else {
			// The literal response "false" means the server holds no record for this id, so local
			// state is left as it is.
			if (getData.text.Equals ("false")) {
				//we do nothing
				Debug.Log (LOG_PREFIX + "ReadUserDataFromServerCo  no record");
			} else {
				Debug.Log (LOG_PREFIX + "ReadUserDataFromServerCo  POST succees");
				Debug.Log (LOG_PREFIX + "getData=" + getData.text);
				//parse data and do corresponding action
				try {
					var dict = MiniJSON.Json.Deserialize(getData.text) as Dictionary<string, object>;
					// A missing key or a non-numeric value throws here and is caught below, which
					// leaves local state untouched.
					int coins = int.Parse (dict["coins"].ToString());
					double corns = double.Parse (dict["money"].ToString());
					int currentLevel = int.Parse (dict["cur_process"].ToString());
					Debug.Log (LOG_PREFIX + "ReadUserDataFromServerCo returned  coins="+coins);
					Debug.Log (LOG_PREFIX + "ReadUserDataFromServerCo returned  cash="+corns);
					Debug.Log (LOG_PREFIX + "ReadUserDataFromServerCo returned  currentLevel="+currentLevel);

					// Sync only moves upward. With server level 12 and local HighestStage 9, the
					// stage syncs, the map refreshes and the marker moves to 13. With server level
					// 7 and local 9, nothing changes, not even currency.
					if (currentLevel < StageManager.HighestStage) {
						Debug.Log (LOG_PREFIX + "ReadUserDataFromServerCo  server side level < local level");
					} else {
						//if local level is smaller, sync it with server data
						if (currentLevel > StageManager.HighestStage) {
							Debug.Log (LOG_PREFIX + "ReadUserDataFromServerCo  sync to level " + currentLevel);
							StageManager.GetInstance().SyncToStageByFacebook(currentLevel);
							MapPanel.GetInstance().UpdateAllStageStatus();
							FacebookPlayer.GetInstance().SetToStagePosIm(currentLevel + 1);
						}
						// Currency is only raised, and the double is truncated to int, so 150.9
						// becomes 150.
						if (corns > UserManager.GetInstance().Corns){
							UserManager.GetInstance().Corns = (int)corns;
						}
					}
				} catch (System.Exception ex) {
					Debug.Log(LOG_PREFIX + "parse exception : " + ex.ToString ());
				}
			}
		}

		// Reached on every path because parse errors are caught, so the next read is never
		// blocked.
		_readServerData = false;
	}


	public void UploadLaunchEvent(){
		Debug.Log (LOG_PREFIX + "UploadLaunchEvent enter");
		StartCoroutine ("UploadLaunchEventCo");
	}


	/// <summary>
	/// Needs no Facebook id and identifies the device by deviceUniqueIdentifier; it has no
	/// pending-request flag, so each call posts once.
	/// </summary>
	IEnumerator UploadLaunchEventCo(){
		Debug.Log (LOG_PREFIX + "UploadLaunchEventCo enter");
		//wait for some delay
		yield return new WaitForSeconds (LAUNCH_DELAY_SEC);

		WWWForm form = new WWWForm();
		form.AddField("action", "launch");
		form.AddField("game_name", GAME_NAME);
		form.AddField ("coins", 0);
		form.AddField("money", UserManager.GetInstance().Corns);
		form.AddField("cur_process", StageManager.HighestStage);
		form.AddField ("device_id",SystemInfo.deviceUniqueIdentifier);
		form.AddField ("platform", "android");

		WWW getData = new WWW (DATA_SERVER_URL, form);

		yield return getData;

		if(!string.IsNullOrEmpty(getData.error)) {
			Debug.Log (LOG_PREFIX + "UploadLaunchEventCo  POST error");
			Debug.Log (LOG_PREFIX + getData.error);
		} else {
			Debug.Log (LOG_PREFIX + "UploadLaunchEventCo  POST succees");
			Debug.Log (LOG_PREFIX + "getData=" + getData.text);
		}


	}

	public void UploadPaymentData(int money){
		Debug.Log (LOG_PREFIX + "UploadPaymentData enter money=" + money);
		// This string-named StartCoroutine overload passes money as the coroutine's only argument.
		StartCoroutine ("UploadPaymentDataCo", money);
	}

	/// <summary>
	/// Posts at once with no delay; the result is only logged, and nothing retries a failed post.
	/// </summary>
	IEnumerator UploadPaymentDataCo(int money){
		Debug.Log (LOG_PREFIX + "UploadPaymentDataCo enter");

		WWWForm form = new WWWForm();
		form.AddField("action", "pay");
		form.AddField("game_name", GAME_NAME);
		form.AddField("money", money);
		form.AddField ("device_id",SystemInfo.deviceUniqueIdentifier);
		form.AddField ("platform", "android");

		WWW getData = new WWW (DATA_SERVER_URL, form);

		yield return getData;

		if(!string.IsNullOrEmpty(getData.error)) {
			Debug.Log (LOG_PREFIX + "UploadPaymentDataCo  POST error");
			Debug.Log (LOG_PREFIX + getData.error);
		} else {
			Debug.Log (LOG_PREFIX + "UploadPaymentDataCo  POST succees");
			Debug.Log (LOG_PREFIX + "getData=" + getData.text);
		}
	}
}
