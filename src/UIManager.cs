/*
 * Switches the screen's views. Each view is a scene object; ShowView(n) shows view n alone and
 * records it for CurrentView(). View numbers: 1 map, 2 game, 4 about, 5 shop / chart,
 * 10 more apps, 13 main menu. Showing the game view starts a round of the stage the player
 * picked: the stage view slides away at once, the game music starts and GameEngine builds the
 * board. Leaving the game view ends the round (its failed window goes too) and the menu music
 * comes back.
 */
using UnityEngine;

public class UIManager : MonoBehaviour {
	private static UIManager _instance;

	public const int MAP_PANEL_VIEW = 1;
	public const int GAME_VIEW = 2;
	public const int ABOUT_VIEW = 4;
	public const int SHOP_VIEW = 5;
	public const int MORE_APPS_VIEW = 10;
	public const int MAIN_MENU_VIEW = 13;

	public GameObject mapPanelViewObj;
	public GameObject gameViewObj;
	public GameObject aboutViewObj;
	public GameObject shopViewObj;
	public GameObject moreAppsViewObj;
	public GameObject mainMenuViewObj;

	// the view shown when the game starts: the main menu, whose continue button leads to the map
	public int startView = MAIN_MENU_VIEW;

	int _currentView = 0;

	public static UIManager GetInstance(){
		return _instance;
	}

	// Use this for initialization
	void Start () {
		_instance = this;
		ShowView(startView);
	}
	
	// Update is called once per frame
	void Update () {
	}

	public int CurrentView()
	{
		return _currentView;
	}

	public void ShowView(int view)
	{
		if(_currentView == GAME_VIEW && view != GAME_VIEW){
			MessageWindow.GetInstance().StageFailedClose();
			GameEngine.GetInstance().GameDestroy();
		}
		_currentView = view;

		mapPanelViewObj.SetActive(view == MAP_PANEL_VIEW);
		gameViewObj.SetActive(view == GAME_VIEW);
		aboutViewObj.SetActive(view == ABOUT_VIEW);
		shopViewObj.SetActive(view == SHOP_VIEW);
		moreAppsViewObj.SetActive(view == MORE_APPS_VIEW);
		mainMenuViewObj.SetActive(view == MAIN_MENU_VIEW);

		if(view == GAME_VIEW){
			MainView.GetInstance().HideStageViewIM();
			MusicManager.GetInstance().PlayBGM(MusicManager.BGM_CLIP_BG, 100);
			GameEngine.GetInstance().GameStart();
		}
	}
}
