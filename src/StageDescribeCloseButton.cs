using UnityEngine;

public class StageDescribeCloseButton : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnClick()
	{
		MusicManager.GetInstance().PlayButtonClickSound();
		MainView.GetInstance().HideStageView();
		FacebookLeaderboardPannel.GetInstance().HideWindow();

	}
}
