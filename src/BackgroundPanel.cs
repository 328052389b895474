/*
 * Singleton background sprite that other screens tint: opaque white for the main screen and fully
 * transparent black for the map. The status field records which of these was chosen last.
 */
using UnityEngine;

public class BackgroundPanel : MonoBehaviour {
	private static BackgroundPanel _instance;
		
	int status;
	
	private const int STATUS_MAIN = 1;
	private const int STATUS_GAME = 2;
	private const int STATUS_MAP = 3;   
	
	private UISprite _sprite;


	
	private float mainBgAlpha  = 1.0f;
	private float gameBgAlpha  = 0.7f;
	private float mapBgAlpha   = 1.0f;
	
	private float gameBgAlphaStep = 0.004f;

	// Use this for initialization
	void Start () {
		// GetInstance returns null until this Start has run, so other scripts must not call it any
		// earlier.
		_instance = this;

		_sprite = GetComponent( typeof(UISprite) ) as UISprite;
		
		ShowMainBg();
		status = STATUS_MAIN;

		// ShowMainBg has just set alpha to 1, but this overrides it, so the panel starts invisible
		// until ShowMainBg or ShowMapBg assigns a new color.
		_sprite.alpha = 0f;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public static BackgroundPanel GetInstance(){
		return _instance; 
	}
	
	public void ShowMapBg() {
		status = STATUS_MAP;
		_sprite.color = new Color(0, 0, 0, 0);
	}
	
	public void ShowMainBg() {
		status = STATUS_MAIN;
		_sprite.color = new Color(1, 1, 1, 1);
	}
	
	public void ShowGameBg() {
		
	}

}
