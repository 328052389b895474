using UnityEngine;

/// <summary>
/// Button that starts an in-app purchase chosen in the inspector through _purchaseType. A click
/// plays the click sound and first checks IAPConnection for a purchase already in progress. If one
/// is running, it shows a wait message and does nothing else. Otherwise it calls the IAPConnection
/// buy method that matches the enum value. Each member has its own case, so adding a member without
/// a case makes its button start no purchase.
/// </summary>
public class PurchaseIAP : MonoBehaviour {
	/// <summary>
	/// Enum members are matched by name in the switch below, so their order does not decide which
	/// purchase runs.
	/// </summary>
	public enum PurchaseType {PURCHASE_COINS_2000, 
							  PURCHASE_COINS_5000, 
							  PURCHASE_COINS_12000, 
							  PURCHASE_COINS_21000, 
							  PURCHASE_COINS_32000, 
							  PURCHASE_COINS_45000,
							  PURCHASE_COINS_99999,
							  PURCHASE_COINS_199999,
							  PURCHASE_COINS_399999,
							  PURCHASE_COINS_599999,
							  PURCHASE_EXT_2MIN, 
							  PURCHASE_EXT_5MIN,
							  PURCHASE_PACKAGE1,
							  PURCHASE_PACKAGE2,
							  REMOVE_AD
	}
	
	public PurchaseType _purchaseType;
	
	private UISprite _sprite;
	
	// Use this for initialization
	void Start () {
		 _sprite = GetComponent(typeof(UISprite)) as UISprite;
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnClick() {
		MusicManager.GetInstance().PlayButtonClickSound();
		
		// Blocks overlapping requests; a click while Purchasing is true starts nothing new.
		if (IAPConnection.GetInstance().Purchasing) {
			MessageWindow.GetInstance().ShowWarning("Processing previous request. Please wait!");
			
			return;
		}
		
		// Any enum value without a case falls through silently with no purchase started.
		switch (_purchaseType) {
			case PurchaseType.PURCHASE_COINS_2000:
				IAPConnection.GetInstance().Buy2000Corns();
				
				break;
			
			case PurchaseType.PURCHASE_COINS_5000:
				IAPConnection.GetInstance().Buy5000Corns();
				
				break;
			
			case PurchaseType.PURCHASE_COINS_12000:
				IAPConnection.GetInstance().Buy12000Corns();
				
				break;
			
			case PurchaseType.PURCHASE_COINS_21000:
				IAPConnection.GetInstance().Buy21000Corns();
				
				break;
			
			case PurchaseType.PURCHASE_COINS_32000:
				IAPConnection.GetInstance().Buy32000Corns();
				
				break;
				
			case PurchaseType.PURCHASE_COINS_45000:
				IAPConnection.GetInstance().Buy45000Corns();
				
				break;
				
			case PurchaseType.PURCHASE_COINS_99999:
				IAPConnection.GetInstance().Buy99999Corns();
				
				break;
				
			case PurchaseType.PURCHASE_COINS_199999:
				IAPConnection.GetInstance().Buy199999Corns();
				
				break;
				
			case PurchaseType.PURCHASE_COINS_399999:
				IAPConnection.GetInstance().Buy399999Corns();
				
				break;
				
			case PurchaseType.PURCHASE_COINS_599999:
				IAPConnection.GetInstance().Buy599999Corns();
				
				break;
			
			case PurchaseType.PURCHASE_EXT_2MIN:
				IAPConnection.GetInstance().Buy2Minutes();
				
				break;
			
			case PurchaseType.PURCHASE_EXT_5MIN:
				IAPConnection.GetInstance().Buy5Minutes();
				
				break;
				
			case PurchaseType.REMOVE_AD: 
				IAPConnection.GetInstance().BuyDisableAD();
				
				break;
				
			case PurchaseType.PURCHASE_PACKAGE1:
				IAPConnection.GetInstance().BuyPackage1();
				
				break;
				
			case PurchaseType.PURCHASE_PACKAGE2:
				IAPConnection.GetInstance().BuyPackage2();
				
				break;
		}
	}
}
