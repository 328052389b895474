/*
 * Click handler that plays the button sound and then asks the MessageWindow singleton to close the
 * VIP window.
 */
using UnityEngine;

public class PurchaseVIPCloseButton : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnClick() {
		MusicManager.GetInstance().PlayButtonClickSound();
		MessageWindow.GetInstance().CloseVIPWindow();
	}
}
