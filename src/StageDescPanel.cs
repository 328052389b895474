/*
 * The stage description panel inside the stage view. PanelPreload fills it for the stage the
 * player has just picked, before the stage view slides in.
 */
using UnityEngine;

public class StageDescPanel : MonoBehaviour {
	private static StageDescPanel _instance;

	public UILabel stageLabel;

	public static StageDescPanel GetInstance(){
		return _instance;
	}

	// Use this for initialization
	void Start () {
		_instance = this;
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void PanelPreload()
	{
		stageLabel.text = "Level " + UserManager.GetInstance().Stage;
	}
}
