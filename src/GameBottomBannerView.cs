/*
 * Singleton bottom banner that holds the four booster slots and tracks which of the first three is
 * armed. Slot clicks arrive through NotifyPropClicked. Slots 1 to 3 work as an exclusive toggle:
 * arming one clears the others, and clicking the armed one again disarms it. Slot 4 is spent at
 * once and launches its projectile. Game code calls NotifyPropUsed when an armed booster is
 * applied, which disarms it and deducts one through PackageManager.
 */
using UnityEngine;

public class GameBottomBannerView : MonoBehaviour {
	private static GameBottomBannerView _instance;
	
	/// <summary>
	/// ShowWindow overwrites SHOW_POS_Y each time, so the design value is kept here as the base for
	/// that calculation.
	/// </summary>
	private float origShowPosY;
	private float HIDE_POS_Y = -1250f;
	private float SHOW_POS_Y = -975f;
	
	public float tweenTime = 1.0f;
        
	public BoosterItemScript prop1Script;
	public BoosterItemScript prop2Script;
	public BoosterItemScript prop3Script;
	public BoosterItemScript prop4Script;
 
	public GameObject timePropBulletPrefab; 
	public GameObject chuiPropBulletPrefab; 
	public GameObject zuanPropBulletPrefab; 
	public GameObject bombPropBulletPrefab; 

	/// <summary>
	/// Armed state of slots 1, 2 and 3; NotifyPropClicked keeps at most one of them true by
	/// clearing the other two before it toggles.
	/// </summary>
	private bool _chuiPressed   = false;
	private bool _zuanPressed   = false;
	private bool _bombPressed   = false;
	
	private bool _boost1Pressed = false;
	private bool _boost2Pressed = false;
	private bool _boost3Pressed = false;
	private bool _boost4Pressed = false;
	private bool _boost5Pressed = false;

	public bool ChuiPressed {
		get {
			return _chuiPressed;
		}

		set {
			_chuiPressed = value;
		}
	}

	public bool ZuanPressed {
		get {
			return _zuanPressed;
		}
		
		set {
			_zuanPressed = value;
		}
	}
	
	public bool BombPressed {
		get {
			return _bombPressed;
		}
		
		set {
			_bombPressed = value;
		}
	}
	


	
	
	/// <summary>
	/// Acts only when that slot is armed, so a repeated or unarmed notification deducts nothing;
	/// indexes other than 1 to 3 are ignored.
	/// </summary>
	public void NotifyPropUsed(int pIndex) {
		switch(pIndex) {
			case 1:
				if (_chuiPressed) {
					_chuiPressed = false;
					prop1Script.DisableFocus(); 
					MusicManager.GetInstance().PlaySE(19, 100, 2);
					PackageManager.GetInstance().UseBooster(1);           
				}
				break;
			
			case 2:
				if (_zuanPressed) {
					_zuanPressed = false;
					prop2Script.DisableFocus(); 
					MusicManager.GetInstance().PlaySE(19, 100, 2); 
					PackageManager.GetInstance().UseBooster(2);        
				}
				break;
			
			case 3:
				if (_bombPressed) {
					_bombPressed = false;
					prop3Script.DisableFocus(); 
					MusicManager.GetInstance().PlaySE(19, 100, 2);  
					PackageManager.GetInstance().UseBooster(3);       
				}
				break;
		}	
	}
	
	public void ResetAllBoosters() {
		_boost1Pressed = false;
		_boost2Pressed = false;
		_boost3Pressed = false;
		_boost4Pressed = false;
		_boost5Pressed = false;
		
		UpdateAllBoosterStatus();
	}
	
	/// <summary>
	/// BoosterItemScript calls this only when the slot's count is above zero. Slot 4 relies on
	/// that, because it deducts here with no check of its own.
	/// </summary>
	public void NotifyPropClicked(int pIndex) {
		switch(pIndex) {
			case 1:
				if (_bombPressed) {
					_bombPressed = false;
					prop3Script.DisableFocus(); 
				}
				
				if (_zuanPressed) {
					_zuanPressed = false;
					prop2Script.DisableFocus(); 
				}
				
				if (_chuiPressed) {
					_chuiPressed = false;
					prop1Script.DisableFocus();  
					
					MusicManager.GetInstance().PlayButtonClickSound(); 					
				} else {
					_chuiPressed = true;
					prop1Script.EnableFocus();
					
					MusicManager.GetInstance().PlayButtonClickSound();			
				}
				break;
			
			case 2:
				if (_chuiPressed) {
					_chuiPressed = false;
					prop1Script.DisableFocus(); 
				}
				
				if (_bombPressed) {
					_bombPressed = false;
					prop3Script.DisableFocus(); 
				}
				
				if (_zuanPressed) {
					_zuanPressed = false;
					prop2Script.DisableFocus();
					
					MusicManager.GetInstance().PlayButtonClickSound(); 					
				} else {
					_zuanPressed = true;
					prop2Script.EnableFocus();
					
					MusicManager.GetInstance().PlayButtonClickSound();			
				}
				break;
			
			case 3:
				if (_chuiPressed) {
					_chuiPressed = false;
					prop1Script.DisableFocus(); 
				}
				
				if (_zuanPressed) {
					_zuanPressed = false;
					prop2Script.DisableFocus(); 
				}
				
				if (_bombPressed) {
					_bombPressed = false;
					prop3Script.DisableFocus();  
					
					MusicManager.GetInstance().PlayButtonClickSound(); 					
				} else {
					_bombPressed = true;
					prop3Script.EnableFocus();
					
					MusicManager.GetInstance().PlayButtonClickSound();			
				}
				break;

			case 4:
				// Slot 4 has no armed state: the booster is deducted and its projectile spawned on
				// the same click.
				PackageManager.GetInstance().UseBooster(4);					
				
				MusicManager.GetInstance().PlaySE(19, 100, 2);	

				GameObject _timePropBullet = Instantiate(timePropBulletPrefab);	
				// The projectile is parented to the banner's parent, not the banner, so it does
				// not move when the banner moves. It starts at slot 4's world position, shifted
				// 0.2 toward negative z.
				_timePropBullet.transform.parent = transform.parent;
				_timePropBullet.transform.localScale = new Vector3(50, 50, 1);
				_timePropBullet.transform.position = new Vector3(prop4Script.transform.position.x, prop4Script.transform.position.y, prop4Script.transform.position.z - 0.2f);

				break;
		}		
	}
	
	public bool Boost1Pressed {
		get {
			return _boost1Pressed;
		}
	}
	
	public bool Boost2Pressed {
		get {
			return _boost2Pressed;
		}
	}
	
	public bool Boost3Pressed {
		get {
			return _boost3Pressed;
		}
	}
	
	public bool Boost4Pressed {
		get {
			return _boost4Pressed;
		}
	}
	
	public bool Boost5Pressed {
		get {
			return _boost5Pressed;
		}
	}

	// Use this for initialization
	void Start () {
		// GetInstance returns null until this Start has run.
		_instance = this; 
		origShowPosY = SHOW_POS_Y;
	}
	
	public static GameBottomBannerView GetInstance() {        
        return _instance;
	}
	
	
	public void UpdateAllBoosterStatus() {
		
	}

	// Update is called once per frame
	void Update () {
		
	}
	
	public void HideWindowIM() {
		transform.localPosition = new Vector3(transform.localPosition.x, HIDE_POS_Y, transform.localPosition.z);
	}
		
	/// <summary>
	/// Slides the banner to HIDE_POS_Y over tweenTime seconds, keeping x and z; HideWindowIM jumps
	/// there at once instead.
	/// </summary>
	public void HideWindow() {
		iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(transform.localPosition.x, HIDE_POS_Y, transform.localPosition.z), "time", tweenTime, 
        	"islocal", true,
			"onComplete", "OnWindowHideComplete", 
           	"onCompleteTarget", gameObject ) );
	}
	
	private void OnWindowHideComplete() {
		
	}
	
	public void ShowWindow() {
		// Lowers the bar by half of the height beyond 960 units: if Screen.height times
		// UICameraSize() is 1136, SHOW_POS_Y = -975 - (1136 - 960) / 2 = -1063.
		SHOW_POS_Y = origShowPosY - (Screen.height * MyUIRoot.GetInstance().UICameraSize() - 960f) / 2f;
		
		// When an ad banner will be shown, the bar is raised 42 units, so -1063 becomes -1021.
		if (AdBannerManager.WillDisplayAD()) {
			SHOW_POS_Y += 42;
		}
				
		// The bar is placed immediately; unlike HideWindow, there is no tween here.
		transform.localPosition = new Vector3(transform.localPosition.x, SHOW_POS_Y, transform.localPosition.z);
	}
	
	private void OnWindowShowComplete() {
	}
}
