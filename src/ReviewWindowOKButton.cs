/*
 * Plays the click sound, grants 5000 coins and marks ReviewRewarded true. It closes the review
 * window before handing a URL to Application.OpenURL.
 */
using UnityEngine;

public class ReviewWindowOKButton : MonoBehaviour
{

	void Start ()
	{
		
	}
	

	void Update ()
	{
		
	}
	
	void OnClick()
	{
		MusicManager.GetInstance().PlayButtonClickSound();
		UserManager.GetInstance().AddCorns(5000);
		Umeng.GA.Bonus(5000, Umeng.GA.BonusSource.Source5);
		
		UserRewardManager.GetInstance().ReviewRewarded = true;
		
		MessageWindow.GetInstance().CloseReviewWindow();
		Application.OpenURL("market://details?id=com.example.app");
	}
}
