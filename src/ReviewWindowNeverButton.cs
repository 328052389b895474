/*
 * Closes the review window, plays the click sound and stores ReviewRewarded as true without
 * granting any coins.
 */
using UnityEngine;

public class ReviewWindowNeverButton : MonoBehaviour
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
		
		UserRewardManager.GetInstance().ReviewRewarded = true;
	}
}
