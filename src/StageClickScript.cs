/*
 * One stage button on the map. Start derives the global stage number from object names, sets the
 * label and calls UpdateStatus, which picks the sprite and alpha from the lock state, highest
 * stage and stars. A click on an unlocked stage in view 1 selects it and opens the stage view.
 */
using UnityEngine;

public class StageClickScript : MonoBehaviour {
	UISprite _sprite;
	UILabel _label;
	int _stars;
	int _chapterIndex = 1;
	
	int _stage = 1;
	float STAGE_ALPHA_STEP = 0.05f;
	bool _locked = true;
	
	// Use this for initialization
	void Start () {
		string gameobjectName = gameObject.name;
		
		// The parent name is parsed from its eighth character and this object's name from its
		// sixth; int.Parse throws if either suffix is not a number.
		_chapterIndex = int.Parse(transform.parent.gameObject.name.Substring(7));
		_stage = int.Parse(gameobjectName.Substring(5));
		
		// Local stage 12 in chapter 3 becomes 12 + 2 × LEVEL_PER_CHAPTER.
		_stage += (_chapterIndex -1) * MapPanel.LEVEL_PER_CHAPTER;
		
		_label = transform.Find("stageLabel").GetComponent(typeof(UILabel)) as UILabel;
		_sprite = transform.Find("stageBg").GetComponent(typeof(UISprite)) as UISprite;
		
		_label.effectStyle = UILabel.Effect.Shadow;
		_label.text = _stage.ToString();	
		
		_locked = StageManager.StageLocked(_stage);
		
		//update stage status, lock..., not so fast
		if(_locked){
			_sprite.spriteName = "StageOff";
			_label.alpha = 0.0f;
		}else{
			_stars = StageManager.StageStars(_stage);
			switch(_stars){
			case 1:
				_sprite.spriteName = "StageStar1";
				break;
			case 2:
				_sprite.spriteName = "StageStar2";
				break;
			case 3:
				_sprite.spriteName = "StageStar3";
				break;
			}
		}
		_sprite.MarkAsChanged();
		
		// UpdateStatus runs last, so its sprite and alpha replace the ones set just above.
		UpdateStatus();
	}
	
	public void UpdateStatus(){
		
		bool locked = StageManager.StageLocked(_stage);
		
		// Guards calls made before Start has found the sprite.
		if(_sprite == null){
			return;
		}
		
		_locked = locked;
		
		if(_locked){
			_sprite.spriteName = "StageOff";
			_sprite.alpha = 0.8f;
			_label.alpha = 0.8f;
		}else{
			_label.alpha = 1.0f;
			_sprite.alpha = 1.0f;
			if(_stage > StageManager.HighestStage){
				_sprite.spriteName = "StageOn";
			}else{
				// Cleared stages show at least one star even when StageStars returns 0.
				_sprite.spriteName = "StageStar" + Mathf.Max(1, StageManager.StageStars(_stage));
			}
		}
		
		int delta = _stage - StageManager.HighestStage;
		
		_sprite.MarkAsChanged();
	}

	void OnClick()
	{
		// Locked stages and clicks outside view 1 are ignored, with no sound.
		if(_locked){
			return;
		}
		
		if(UIManager.GetInstance().CurrentView() != 1){
			return;
		}
		MusicManager.GetInstance().PlayButtonClickSound();

		// The user stage is set first because ReInitStageData reads it back on the next lines.
		UserManager.GetInstance().Stage = _stage;
		
		StageManager.GetInstance().GotoStage(_stage);

		StageManager.GetInstance().ReInitStageData(UserManager.GetInstance().Stage);
		
		StageDescPanel.GetInstance().PanelPreload();
		StageTargetObj.GetInstance().UpdateTarget();
		MainView.GetInstance().ShowStageView();
	}
	void OnPress(bool pressed){
		if(_locked){
			return;
		}
		if(pressed){
			_sprite.color = new Color(0.4f,0.4f,0.4f,1.0f);
		}else{
			_sprite.color = new Color(1.0f,1.0f,1.0f,1.0f);
		}
	}
}
