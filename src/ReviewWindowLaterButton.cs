/*
 * Closes the review window and plays the click sound, leaving ReviewRewarded unchanged.
 */
using UnityEngine;

public class ReviewWindowLaterButton : MonoBehaviour
{

	void Start ()
	{
		
	}
	

	void Update ()
	{
		
	}
	
	void OnClick()
	{
		MessageWindow.GetInstance().CloseReviewWindow();
		MusicManager.GetInstance().PlayButtonClickSound();
	}
}
