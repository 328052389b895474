/*
 * A checkbox that toggles background music or sound effects, chosen by _forMusic. Start matches
 * the sprite to the saved setting, and OnClick reads the sprite name as the current state, flips
 * it and updates the setting and the volume.
 */
using UnityEngine;

public class MuteButtonClick : MonoBehaviour {
	public bool _forMusic;
	UISprite _sprite;

	// Use this for initialization
	void Start () {
		_sprite = transform.GetComponent(typeof(UISprite)) as UISprite;
		
		if(_forMusic)
		{
			if(SettingManager.GetInstance().IsBGMEnable()){
				_sprite.spriteName = "PopWindowCheckOn";
			}
			else{
				_sprite.spriteName = "PopWindowCheckOff";
			}
		}else{
			if(SettingManager.GetInstance().IsSEEnable()){
				_sprite.spriteName = "PopWindowCheckOn";
			}
			else{
				_sprite.spriteName = "PopWindowCheckOff";
			}
		}
		
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnClick () {
		MusicManager.GetInstance().PlayButtonClickSound();
		if(_forMusic)
		{
			// The sprite name is the only state kept here, so renaming these sprites breaks the
			// toggle.
			if(_sprite.spriteName.Equals("PopWindowCheckOn")){
				SettingManager.GetInstance().SetBGMEnable(false);
				_sprite.spriteName = "PopWindowCheckOff";
				MusicManager.SetBGMVolume(0.0f);
			}else{
				SettingManager.GetInstance().SetBGMEnable(true);
				_sprite.spriteName = "PopWindowCheckOn";
				// Turning sound back on sets the volume to 80, not to any earlier level.
				MusicManager.SetBGMVolume(80.0f);
			}
		}else{
			if(_sprite.spriteName.Equals("PopWindowCheckOn")){
				SettingManager.GetInstance().SetSEEnable(false);
				_sprite.spriteName = "PopWindowCheckOff";
				MusicManager.SetSoundVolume(0.0f);
			}else{
				SettingManager.GetInstance().SetSEEnable(true);
				_sprite.spriteName = "PopWindowCheckOn";
				MusicManager.SetSoundVolume(80.0f);
			}
		}
	}
	void OnPress(bool pressed){
	}
}
