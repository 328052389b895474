/*
 * Confirms the message window's current prompt: it plays the click sound, hides the window, then
 * acts on the window's message type, such as opening the shop, quitting, starting a new game,
 * ending a lost level or starting a social login.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class MessageOKButton : MonoBehaviour 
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
		Debug.Log("MessageOKButton  enter");

		// play sound
		MusicManager.GetInstance().PlayButtonClickSound();

		// hide first, then handle following actons
		MessageWindow.GetInstance().Hide();
		
		// Type is read after Hide, so this relies on Hide keeping the type set by the last
		// ShowMessage.
		switch(MessageWindow.GetInstance().Type)
		{
		case MessageWindow.MESSAGE_GET_COINS:
			
			UIManager.GetInstance().ShowView(UIManager.GAME_VIEW);
              
			break;
			
		case MessageWindow.MESSAGE_OUT_OF_CONTINUE:
			
			UIManager.GetInstance().ShowView(UIManager.SHOP_VIEW);
			break;
			
		case 5:
			MessageWindow.GetInstance().PurchaseGoldCorns(1);
			break;
			
		case MessageWindow.MESSAGE_EXIT_APP:
			Application.Quit();
			break;
			
		case MessageWindow.MESSAGE_CONFIRM_NEW_GAME:
			// Showing the window again with MESSAGE_NEW_GAME makes the player press OK a second
			// time before the stages are reset.
			MessageWindow.GetInstance().ShowMessage("New Game", "You will start from level 1, are your sure?", 
			                                        MessageWindow.MESSAGE_NEW_GAME);			
			break;
			
		case MessageWindow.MESSAGE_NEW_GAME:
			// reset all stages
			StageManager.GetInstance().ResetAllStages();
			// update all stages data in map panel
			MapPanel.GetInstance().UpdateAllStageStatus();

			// hide main view first
			MainView.GetInstance().HideStageView();
			// show map panel
			UIManager.GetInstance().ShowView(UIManager.MAP_PANEL_VIEW);
			break;
			
		case MessageWindow.MESSAGE_GAME_OVER:
			
			// Tears down the running game and closes the pause and stage-failed windows before
			// returning to the main menu, then reports the failed stage number to Umeng analytics.
			GameEngine.GetInstance().GameDestroy();
			MessageWindow.GetInstance().ClosePauseWindow();
			MessageWindow.GetInstance().StageFailedClose();
			UIManager.GetInstance().ShowView(UIManager.MAIN_MENU_VIEW);

			// show interstitial AD every game over
			AdBannerManager.GetInstance().ShowInterstitialAD();
			
			Umeng.GA.FailLevel("Level " + UserManager.GetInstance().Stage);
			break;	
		case MessageWindow.MESSAGE_FACEBOOK_LOGIN:
			FacebookLeaderboardPannel.GetInstance().NotifyLoginButtonClicked();
			break;
		default:
			break;
		}
	}
}
