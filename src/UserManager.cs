/*
 * Keeps the player's name, high score, stage, coins and three flags in a lazily created singleton,
 * saved as one fixed-size byte record through DataManager. The constructor loads and parses that
 * record. If it is missing or the wrong size, defaults are used and written straight back. Most
 * setters call Flush, which rewrites the whole record, and every change to coins also asks
 * DataServerManager to upload user data. The ad-disable flag is stored separately in PlayerPrefs.
 */
using System;
using System.Text;
using UnityEngine;

public class UserManager
{
	static UserManager _instance = null;
	const string RECORD_NAME = "UserRecord";
	/// <summary>
	/// Layout: name in bytes 0-9, high score in 10-13, stage in 14-17, coins in 18-21, then one
	/// byte each for the 2-minute, 5-minute and review flags at 22, 23 and 24.
	/// </summary>
	const int RECORD_LEN = 25;
	const int NAME_LEN = 10;
	int _highScore = 0;
	string _name = null;
	int _stage = 0;
	int _corns = 0;
	bool _plus2Min = false;
	bool _plus5Min = false;
	bool _notifiedForReview = false;
	string _lastPlayDate = null;

	// Ad disable record by buying increments.
	const string AD_DISABLE_RECORD = "AdDisableRecord";

	public int CONTINUE_COST_CORNS = 500;
	public int CHUI_COST_CORNS = 300;
	public int HINT_COST_CORNS = 50;
	public int REFRESH_COST_CORNS = 50;
	public int TIMEPLUS_COST_CORNS = 100;

	UserManager ()
	{
		Init ();
	}

	/// <summary>
	/// Stored as 0 or 1 under its own PlayerPrefs key and saved at once; any stored value other
	/// than 1 reads as false.
	/// </summary>
	public bool AdDisabled {
		get {
			int record = PlayerPrefs.GetInt (AD_DISABLE_RECORD, 0);
			return (record == 1);
		}
		set {
			PlayerPrefs.SetInt (AD_DISABLE_RECORD, (value == false) ? 0 : 1);
			PlayerPrefs.Save();
		}
	}
			
	public static UserManager GetInstance ()
	{
		if (_instance == null) {
			_instance = new UserManager ();
		}
		return _instance;
	}

	void InitDefault ()
	{
		_highScore = 0;
		_name = "HIGH SCORE";
		_stage = 1;
		_corns = 2000;
		_plus2Min = false;
		_plus5Min = false;
		_notifiedForReview = false;
	}

	public void ResetRecords ()
	{
		// Only the two time flags and the ad flag are cleared; score, stage and coins stay as they
		// are.
		Plus2Min = false;
		Plus5Min = false;
		AdDisabled = false;
	}
	
	void Init ()
	{
		ParseRecord (DataManager.loadRecord (RECORD_NAME));
	}
	
	void ParseRecord (byte[] data)
	{
		// The defaults include stage 1 and 2000 coins, and they are saved so the next load parses
		// them.
		if (data.Length == 0 || data.Length != RECORD_LEN) {
			Debug.Log ("User data parse record failed.");
			InitDefault ();
			Flush ();
			return;
		}
		Debug.Log ("User data parse record succeed.");
		// Flush pads names shorter than 10 bytes with zero bytes, and TrimEnd removes them here.
		_name = Encoding.Default.GetString (data, 0, NAME_LEN).TrimEnd ('\0');
		_highScore = BitConverter.ToInt32 (data, NAME_LEN);
		_stage = BitConverter.ToInt32 (data, NAME_LEN + 4);
		_corns = BitConverter.ToInt32 (data, NAME_LEN + 4 + 4);
		_plus2Min = BitConverter.ToBoolean (data, 22);
		_plus5Min = BitConverter.ToBoolean (data, 23);
		_notifiedForReview = BitConverter.ToBoolean (data, 24);
	}
	
	public void Flush ()
	{
		byte[] data = new byte[RECORD_LEN];
		string name = _name;
		byte[] nameBytes = Encoding.Default.GetBytes (name);
		// Drops characters from the end until the encoded name fits in 10 bytes, since one
		// character can take more than one byte.
		while (nameBytes.Length > NAME_LEN && name.Length > 0) {
			name = name.Substring (0, name.Length - 1);
			nameBytes = Encoding.Default.GetBytes (name);
		}
		BufferTool.CopyMemory (data, 0, nameBytes, 0, nameBytes.Length);
		BufferTool.CopyMemory (data, NAME_LEN, BitConverter.GetBytes (_highScore), 0, 4);
		BufferTool.CopyMemory (data, NAME_LEN + 4, BitConverter.GetBytes (_stage), 0, 4);
		BufferTool.CopyMemory (data, NAME_LEN + 4 + 4, BitConverter.GetBytes (_corns), 0, 4);
		BufferTool.CopyMemory (data, 22, BitConverter.GetBytes (_plus2Min), 0, 1);
		BufferTool.CopyMemory (data, 23, BitConverter.GetBytes (_plus5Min), 0, 1);
		BufferTool.CopyMemory (data, 24, BitConverter.GetBytes (_notifiedForReview), 0, 1);
		DataManager.saveRecord (RECORD_NAME, data);
	}
	
	public void SetUserName (string name)
	{
		// name must not be null, because Equals is called on it. Names longer than 10 characters
		// are cut to 10, and Flush may cut them further to fit 10 bytes.
		if (name.Equals (string.Empty)) {
			_name = "HIGH SCORE";
		} else if (name.Length > NAME_LEN) {
			_name = name.Substring (0, NAME_LEN);
		} else {
			_name = name;
		}
		Flush ();
	}
	
	public string GetUserName ()
	{
		if (_name == null)
			return "HIGH SCORE";
		if (_name.Equals (string.Empty))
			return "HIGH SCORE";
		if (_name.Length <= 0)
			return "HIGH SCORE";
		return _name;
	}
	
	public void SetNewHighScore (int newHighScore)
	{
		_highScore = newHighScore;
		Flush ();
	}
	
	public int GetHighScore ()
	{
		return _highScore;
	}
	
	public int Stage {
		set {
			_stage = value;
			Flush ();
		}
		get{ return _stage; }
	}
	
	public void AddCorns (int v)
	{
		_corns += v;
		// Only the upper limit is applied here: 9999990 plus 50 gives 9999999.
		if (_corns > 9999999)
			_corns = 9999999;
		Flush ();
		DataServerManager.GetInstance ().UploadUserData ();
	}
	
	public void UseCorns (int v)
	{
		_corns -= v;
		// Only the lower limit is applied here: 30 minus 50 gives 0.
		if (_corns < 0)
			_corns = 0;
		Flush ();
		DataServerManager.GetInstance ().UploadUserData ();
	}
	
	public int Corns {
		set {
			_corns = value;
			if (_corns < 0)
				_corns = 0;
			if (_corns > 9999999) {
				_corns = 9999999;
			}
			Flush ();
			DataServerManager.GetInstance ().UploadUserData ();
			
		}
		get {
			return _corns;
		}
	}

	public bool Plus2Min {
		set {
			_plus2Min = value;
			Flush ();
		}
		get{ return _plus2Min; }
	}
	public bool Plus5Min {
		set {
			_plus5Min = value;
			Flush ();
		}
		get{ return _plus5Min; }
	}
	public bool NotifiedForReview {
		set {
			// Unlike the other setters, this one does not call Flush; the value is saved by the
			// next Flush from another change.
			_notifiedForReview = value;
		}
		get{ return _notifiedForReview; }
	}
}
