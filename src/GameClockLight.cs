/*
 * Flash spawned by GameClock: each frame it grows by 2% and loses 1.2 alpha per second, so from
 * full opacity it destroys itself after about 1 / 1.2 = 0.83 s.
 */
using UnityEngine;

public class GameClockLight : MonoBehaviour {
	private UISprite _sprite;

	private const float ALPHA_SPEED = 1.2f;
	private const float SCALE_SPEED = 1.02f;
	
	// Use this for initialization
	void Start () {
		_sprite = GetComponent( typeof(UISprite) ) as UISprite;
		_sprite.MakePixelPerfect();	
	}
	
	// Update is called once per frame
	void Update () {
		transform.localScale = transform.localScale * SCALE_SPEED;
		
		_sprite.alpha -= ALPHA_SPEED * Time.deltaTime;
		if (_sprite.alpha <= 0f) {
			Destroy(gameObject);
		}
	}
}
