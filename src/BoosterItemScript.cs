/*
 * One booster slot in the bottom banner. Every frame its label shows the PackageManager count for
 * __index. A click with none left opens the coin purchase window, otherwise the index goes to
 * GameBottomBannerView, and the banner switches the two child highlight sprites through
 * EnableFocus and DisableFocus.
 */
using UnityEngine;

public class BoosterItemScript : MonoBehaviour {
	private UISprite light1Sprite;
	private UISprite light2Sprite;

	public int __index;
	
	public UILabel _numLabel;
	
	// Use this for initialization
	void Start () {
		// The children must be named propLight1 and propLight2; otherwise Find returns null and
		// this line throws.
		light1Sprite = transform.Find("propLight1").GetComponent( typeof(UISprite) ) as UISprite;
		light2Sprite = transform.Find("propLight2").GetComponent( typeof(UISprite) ) as UISprite;
	}
	
	// Update is called once per frame
	void Update () {
		_numLabel.text = PackageManager.GetInstance().GetBoosterNum(__index).ToString();
	}

	void OnClick() {
		MusicManager.GetInstance().PlayButtonClickSound();
		
		if (PackageManager.GetInstance().GetBoosterNum(__index) <= 0) {
			MessageWindow.GetInstance().PurchaseGoldCorns(2);
		} else {
			GameBottomBannerView.GetInstance().NotifyPropClicked(__index);
		}
	}
	
	public void EnableFocus() {
		light1Sprite.alpha = 1f;
		light2Sprite.alpha = 1f;
	}	

	public void DisableFocus() {
		light1Sprite.alpha = 0f;
		light2Sprite.alpha = 0f;
	}	
}
