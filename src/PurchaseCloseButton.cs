/*
 * Click handler that plays the button sound and then asks the MessageWindow singleton to close the
 * purchase window.
 */
using UnityEngine;

public class PurchaseCloseButton : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnClick() {
		MusicManager.GetInstance().PlayButtonClickSound();
		MessageWindow.GetInstance().PurchaseClose();
	}
}
