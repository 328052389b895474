/*
 * Shrinks the texture to 95% of its starting scale while pressed and restores the scale captured
 * in Start when released.
 */
using UnityEngine;

public class UITextureButtonScale : MonoBehaviour {
	
	private const float pressScale = 0.95f;
	
	private UITexture _sprite;
	
	private Vector3 origScale;

	// Use this for initialization
	void Start () {
		_sprite =  GetComponent (typeof(UITexture)) as UITexture;
		
		origScale = _sprite.transform.localScale;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnPress(bool p){
		if (p) {
			
			_sprite.transform.localScale = origScale*pressScale;
			
		}else{
			
			_sprite.transform.localScale = origScale;
		}
	}
}
