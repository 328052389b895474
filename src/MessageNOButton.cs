/*
 * Button handler that plays the click sound and hides the message window without acting on its
 * message type.
 */
using UnityEngine;
using UnityEngine.UI;

public class MessageNOButton : MonoBehaviour {
	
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

		// hide message window
		MessageWindow.GetInstance().Hide();
	}
}
