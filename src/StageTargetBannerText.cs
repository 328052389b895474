/*
 * Rewrites a UILabel every frame with the goal of the current stage, read from StageManager. Each
 * stage mode has its own goal sentence. A second line with the allowed number of lines is added
 * when StageMoves is above zero.
 */
using UnityEngine;

public class StageTargetBannerText : MonoBehaviour
{
	UILabel _label = null;

	// Use this for initialization
	void Start ()
	{
		// Needs a UILabel on the same object, because Update uses it without a null check.
		_label = (this.GetComponent(typeof(UILabel)) as UILabel);
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Runs every frame, so changes to the stage settings show on the next frame.
		int stageMode = StageManager.GetInstance().StageMode;
		switch (stageMode) {			
		case StageManager.MODE_SCORE:						
			// Example: TargetScore 5000 and StageMoves 20 give "Get 5000 score." followed by a new
			// line with "You can draw 20 lines".
			_label.text = "Get " + StageManager.GetInstance().TargetScore + " score.";
			// When StageMoves is zero or less, only the goal line is shown.
			if (StageManager.GetInstance().StageMoves > 0) {
				_label.text = _label.text + "\nYou can draw " + StageManager.GetInstance().StageMoves + " lines";
			}								
			break;
		case StageManager.MODE_GROUND_MUSK:						
			_label.text = "Clear all this mud";
			if (StageManager.GetInstance().StageMoves > 0) {
				_label.text = _label.text + "\nYou can draw " + StageManager.GetInstance().StageMoves + " lines";
			}				
			break;
		case StageManager.MODE_NORMAL_FRUIT:						
			_label.text = "Gather fruits";
			if (StageManager.GetInstance().StageMoves > 0) {
				_label.text = _label.text + "\nYou can draw " + StageManager.GetInstance().StageMoves + " lines";
			}				
			break;
		// MODE_SLZ, like any mode not listed, leaves the label text as it was.
		case StageManager.MODE_SLZ:
			break;
		case StageManager.MODE_DIG_OUT_MUSH:
			_label.text = "Clear all mushrooms";
			if (StageManager.GetInstance().StageMoves > 0) {
				_label.text = _label.text + "\nYou can draw " + StageManager.GetInstance().StageMoves + " lines";
			}			
			break;
		case StageManager.MODE_CLEAR_ALL_SPIDER:
			_label.text = "Clear all enemies";
			if (StageManager.GetInstance().StageMoves > 0) {
				_label.text = _label.text + "\nYou can draw " + StageManager.GetInstance().StageMoves + " lines";
			}				
			break;
		case StageManager.MODE_CLEAR_ALL_ESSENCE:
			_label.text = "Grow your flowers";
			if (StageManager.GetInstance().StageMoves > 0) {
				_label.text = _label.text + "\nYou can draw " + StageManager.GetInstance().StageMoves + " lines";
			}				
			break;
		case StageManager.MODE_RESCUE_CAPTIVE:
			_label.text = "Rescue trapped fruits";
			if (StageManager.GetInstance().StageMoves > 0) {
				_label.text = _label.text + "\nYou can draw " + StageManager.GetInstance().StageMoves + " lines";
			}			
			break;
		case StageManager.MODE_RESCUE_MUSK_FRUIT:
			_label.text = "Rescue mud fruits";
			if (StageManager.GetInstance().StageMoves > 0) {
				_label.text = _label.text + "\nYou can draw " + StageManager.GetInstance().StageMoves + " lines";
			}				
			break;
		case StageManager.MODE_SETUP_TARGET:
			_label.text = "Fullfill colored fruits!";
			if (StageManager.GetInstance().StageMoves > 0) {
				_label.text = _label.text + "\nYou can draw " + StageManager.GetInstance().StageMoves + " lines";
			}
			break;
		}
	}
}
