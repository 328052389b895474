using UnityEngine;

/// <summary>
/// Buy button for the two-minute extension. Once UserManager reports Plus2Min as owned, the button
/// is greyed out, its label switches to the purchased text, and presses and clicks are ignored.
/// </summary>
public class PurchaseIAP2Min : MonoBehaviour {
	private UILabel _textLabel;
	
	private UISprite _sprite;
	
	// Use this for initialization
	void Start () {
		 _sprite = GetComponent(typeof(UISprite)) as UISprite;
		 _textLabel = transform.parent.Find("Label").GetComponent(typeof(UILabel)) as UILabel;
	}
	
	// Update is called once per frame
	void Update () {
		// Checked every frame, so the button greys out as soon as the purchase is recorded.
		if (UserManager.GetInstance().Plus2Min) {
			 _sprite.color = new Color(0.5f, 0.5f, 0.5f, 1f);
			 _textLabel.color = new Color(0.5f, 0.5f, 0.5f, 1f);
			 _textLabel.text = "Purchaseed";
		}
		else {
			 _textLabel.text = "Buy $4.99";
		}
	}
	
	void OnPress(bool pressed) {
		// Once owned, the press tint is skipped so the grey from Update stays.
		if (UserManager.GetInstance().Plus2Min) {
			return;
		}
		
		if (pressed) {
			_sprite.color = new Color(0.7f, 0.7f, 0.7f, 1f);
		}
		else {
			_sprite.color = new Color(1f, 1f, 1f, 1f);
		}
	}
	
	void OnClick() {
		// Returns before the click sound, so an owned button gives no feedback at all.
		if (UserManager.GetInstance().Plus2Min) {
			return;
		}
		MusicManager.GetInstance().PlayButtonClickSound();
		
		IAPConnection.GetInstance().Buy2Minutes();
	}
}
