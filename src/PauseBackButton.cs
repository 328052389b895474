/*
 * Plays the click sound and asks the player to confirm abandoning the round.
 */
using UnityEngine;

public class PauseBackButton : MonoBehaviour {
	
    void OnClick() {
		MusicManager.GetInstance().PlayButtonClickSound();
        MessageWindow.GetInstance().ShowMessage("Quit Game","Are you sure give up this round?",7);
    }
}
