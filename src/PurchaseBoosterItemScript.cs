using UnityEngine;

/// <summary>
/// Shop button that shows a booster's coin price and buys it on click. Booster indexes 1–4 are sold
/// as bundles of 5 at five times the unit price. Other indexes are sold singly.
/// </summary>
public class PurchaseBoosterItemScript : MonoBehaviour {
	private UILabel _priceLabel;
	
	public int bIndex = 1;
	
	private int price = 300;
	
	// Use this for initialization
	void Start () {
		_priceLabel = transform.parent.Find("priceLabel").GetComponent(typeof(UILabel)) as UILabel;
	}
	
	// Update is called once per frame
	void Update () {
		// The price is refreshed every frame, so OnClick charges the value read in the most recent
		// Update.
		price = PackageManager.GetInstance().GetBoosterPrice(bIndex);
		if (bIndex >= 1 && bIndex <= 4) {
			// With a unit price of 300 the label shows 1500 for a five-pack.
			_priceLabel.text = (price * 5).ToString();
		}
		else {
			_priceLabel.text = price.ToString();
		}
	}
	
	void OnClick() {
		int m = price;
		if (bIndex >= 1 && bIndex <= 4) {
			m = price * 5;
		}
		
		MusicManager.GetInstance().PlayButtonClickSound();
		// With too few coins, the purchase stops before anything is deducted or added.
		if (UserManager.GetInstance().Corns < m) {
			MessageWindow.GetInstance().ShowWarning("Not enough coins. Click \"Coins\" tab to buy more!");
			
			return;
		}
		
		// Coins are taken before the boosters are added to the package.
		UserManager.GetInstance().UseCorns(m);
		if (bIndex >= 1 && bIndex <= 4) {
			PackageManager.GetInstance().AddBooster(bIndex, 5);
		}
		else {
			PackageManager.GetInstance().AddBooster(bIndex, 1);
		}
		
		MessageWindow.GetInstance().ShowWarning("Purchase succeed. Please check your package for details.");
	}
}
