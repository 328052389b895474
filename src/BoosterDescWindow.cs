/*
 * The booster description window that MessageWindow.ShowBoosterDescWindow opens. The opener sets
 * BoosterType (1 hammer, 2 drill, 3 bomb, 4 time) right after creating the window; Start shows
 * that booster's description, and the button reads Use when the player has one, else Buy.
 */
using UnityEngine;

public class BoosterDescWindow : MonoBehaviour {
	public UILabel descLabel;
	public UILabel buttonLabel;

	int _boosterType = 1;

	public int BoosterType {
		get { return _boosterType; }
		set { _boosterType = value; }
	}

	// Use this for initialization
	void Start () {
		switch(_boosterType){
		case 1:
			descLabel.text = MessageWindow.MESSAGE_STRING_BOOSTER_HAMOR;
			break;
		case 2:
			descLabel.text = MessageWindow.MESSAGE_STRING_BOOSTER_ZUAN;
			break;
		case 3:
			descLabel.text = MessageWindow.MESSAGE_STRING_BOOSTER_BOMB;
			break;
		case 4:
			descLabel.text = MessageWindow.MESSAGE_STRING_BOOSTER_TIME;
			break;
		}
		if(PackageManager.GetInstance().GetBoosterNum(_boosterType) > 0){
			buttonLabel.text = MessageWindow.MESSAGE_STRING_BUTTON_USE;
		}else{
			buttonLabel.text = MessageWindow.MESSAGE_STRING_BUTTON_BUY;
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
}
