/*
 * The player's settings, kept in PlayerPrefs across runs: music (BGM) and sound effects (SE),
 * both on by default. MusicManager reads them before playing and MuteButtonClick switches them.
 */
using UnityEngine;

public class SettingManager
{
	static SettingManager _instance = null;

	const string BGM_ENABLE_RECORD = "SettingBGMEnable";
	const string SE_ENABLE_RECORD = "SettingSEEnable";

	public static SettingManager GetInstance ()
	{
		if (_instance == null) {
			_instance = new SettingManager ();
		}
		return _instance;
	}

	public bool IsBGMEnable ()
	{
		return PlayerPrefs.GetInt (BGM_ENABLE_RECORD, 1) == 1;
	}

	public void SetBGMEnable (bool enable)
	{
		PlayerPrefs.SetInt (BGM_ENABLE_RECORD, enable ? 1 : 0);
		PlayerPrefs.Save ();
	}

	public bool IsSEEnable ()
	{
		return PlayerPrefs.GetInt (SE_ENABLE_RECORD, 1) == 1;
	}

	public void SetSEEnable (bool enable)
	{
		PlayerPrefs.SetInt (SE_ENABLE_RECORD, enable ? 1 : 0);
		PlayerPrefs.Save ();
	}

	public bool IsMagicEffectEnable ()
	{
		return true;
	}
}
