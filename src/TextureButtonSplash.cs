using UnityEngine;

public class TextureButtonSplash : MonoBehaviour {
	
	private UITexture _sprite;

	// Use this for initialization
	void Start () {
		_sprite =  GetComponent (typeof(UITexture)) as UITexture;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnPress(bool pressed){
		if (pressed) {
			_sprite.color = new Color(0.7f,0.7f,0.7f,1);
		} else {
			
			_sprite.color = new Color(1,1,1,1);
		}
	}
}
