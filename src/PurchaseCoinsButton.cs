/*
 * A coin purchase button with press feedback: pressing darkens it to 70% and shrinks it to 37, and
 * releasing restores white and 40.
 */
using UnityEngine;

public class PurchaseCoinsButton : MonoBehaviour {
	UISprite _targetSprite;

	// Use this for initialization
	void Start () {
		_targetSprite = GetComponent(typeof(UISprite)) as UISprite;
	}
	
	// Update is called once per frame
	void Update () {
	}
	void OnClick() {
        MusicManager.GetInstance().PlayButtonClickSound();
        // A click asks the message window to purchase gold corns with argument 1.
        MessageWindow.GetInstance().PurchaseGoldCorns(1);
	}
	void OnPress(bool pressed) {
		if(pressed){
			_targetSprite.color = new Color(0.7f,0.7f,0.7f,1.0f);
			_targetSprite.transform.localScale = new Vector3(37,37,1);
		}else{
			_targetSprite.color = new Color(1.0f,1.0f,1.0f,1.0f);
			// Release always sets scale 40, whatever the scale was in the scene.
			_targetSprite.transform.localScale = new Vector3(40,40,1);
		}
	}
}
