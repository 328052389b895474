/*
 * Button handler that plays the click sound and switches the UI back to the main menu view.
 */
using UnityEngine;
using UnityEngine.UI;

public class AboutBackButton : MonoBehaviour 
{
	
	// Use this for initialization
	void Start () 
	{	
	
	}

	// Update is called once per frame
	void Update () 
	{
	
	}
	
	void OnClick()
	{
		// play sound
		MusicManager.GetInstance().PlayButtonClickSound();

		// show main menu view
		UIManager.GetInstance().ShowView(UIManager.MAIN_MENU_VIEW);
	}
}
