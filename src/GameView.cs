/*
 * The game view: holds the round's score and stage and ends the round. AddScore raises the score
 * and fills the top banner's stars. A won stage records its stars (at least one) and unlocks the
 * next through StageManager, goes back to the map, which moves to the next stage, and shows the
 * victory message. A lost stage stops the clock and shows the stage-failed window, whose buttons
 * play on or go back to the map.
 */
using UnityEngine;

public class GameView : MonoBehaviour {
	private static GameView _instance;

	int _score = 0;

	public static GameView GetInstance(){
		return _instance;
	}

	// Use this for initialization
	void Start () {
		_instance = this;
	}
	
	// Update is called once per frame
	void Update () {
	}

	public int Score {
		get { return _score; }
		set { _score = value; }
	}

	// the stage the player picked on the map
	public int Stage {
		get { return UserManager.GetInstance().Stage; }
	}

	public void AddScore(int score)
	{
		_score += score;
		GameTopBannerView.GetInstance().UpdateStars(_score);
	}

	public void StageVictory()
	{
		StageClear();
	}

	public void NotifyGameClearFinish()
	{
		StageClear();
	}

	public void StageLose()
	{
		GameEngine.GetInstance().GamePause();
		MessageWindow.GetInstance().StageFailed();
	}

	void StageClear()
	{
		int stage = Stage;
		int stars = GameTopBannerView.GetInstance().GetStageStars();
		if(stars < 1){
			stars = 1;
		}
		StageManager.GetInstance().StageClear(stage, stars);

		UIManager.GetInstance().ShowView(UIManager.MAP_PANEL_VIEW);
		MapPanel.GetInstance().UpdateAllStageStatus();
		MapPanel.GetInstance().GoStage(stage + 1);

		if(stage >= MapPanel.STAGE_NUM){
			MessageWindow.GetInstance().ShowWarning(MessageWindow.MESSAGE_STRING_ALL_LEVELS_CLEARED);
		}else{
			MessageWindow.GetInstance().ShowWarning("Level " + stage + " cleared! Stars: " + stars);
		}
	}
}
