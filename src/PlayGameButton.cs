/*
 * Plays the click sound, then starts the player's current stage if any lives remain.
 */
using UnityEngine;

public class PlayGameButton : MonoBehaviour {
	
	void OnClick () {
		MusicManager.GetInstance().PlayButtonClickSound();
		if(LifeManager.GetInstance().CurrentLives <= 0){
			return;
		}
		StageManager.GetInstance().GotoStage(UserManager.GetInstance().Stage);
		UIManager.GetInstance().ShowView(UIManager.GAME_VIEW);
	}
}
