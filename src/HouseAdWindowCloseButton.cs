/*
 * Closes the house-ad window after the click sound plays.
 */
using UnityEngine;

public class HouseAdWindowCloseButton : MonoBehaviour {
	
	void Start () {
		
	}
	
	void Update () {
		
	}
	
	void OnClick(){

		MusicManager.GetInstance ().PlayButtonClickSound ();
		
		MessageWindow.GetInstance ().CloseHouseAdWindow ();
	}
}
