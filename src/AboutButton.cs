/*
 * Click handler that plays the button sound and opens the about view.
 */
using UnityEngine;

public class AboutButton : MonoBehaviour {
	static int _score = 1000;

	void OnClick () {
		MusicManager.GetInstance().PlayButtonClickSound();
		UIManager.GetInstance().ShowView(UIManager.ABOUT_VIEW);
	}

}
