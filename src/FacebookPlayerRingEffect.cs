/*
 * Loops a pulsing ring: each frame the sprite grows by 1.5% and fades, and once almost transparent
 * it returns to full opacity and native pixel size to start the next pulse.
 */
using UnityEngine;

public class FacebookPlayerRingEffect : MonoBehaviour {
	private UISprite _sprite;

	private const int MIN_SIZE = 80;
	private const int MAX_SIZE = 120;

	private float alphaStep;

	private const float ALPHA_INIT_STEP = 0.15f;
	private const float ALPHA_MIN_STEP  = 0.02f;
	private const float ALPHA_MAGIC = 0.4f;

	private const float SCALE_STEP = 1.015f;

	// Use this for initialization
	void Start () {
		_sprite = GetComponent( typeof(UISprite) ) as UISprite;
		_sprite.alpha = 1;
		alphaStep = ALPHA_INIT_STEP;

		_sprite.MakePixelPerfect();
	}
	
	// Update is called once per frame
	void Update () {
		_sprite.alpha -= alphaStep;
		// The fade step shrinks geometrically and is floored at 0.02: 0.15, 0.06, 0.024, then 0.02
		// per frame, so alpha goes 1, 0.85, 0.79, 0.766 and then falls steadily.
		alphaStep *= ALPHA_MAGIC;
		if (alphaStep < ALPHA_MIN_STEP) {
			alphaStep = ALPHA_MIN_STEP;
		}

		transform.localScale = transform.localScale * SCALE_STEP;

		if (_sprite.alpha <= 0.05f) {
			_sprite.alpha = 1;
			alphaStep = ALPHA_INIT_STEP;

			// MakePixelPerfect sets the sprite back to its native size, undoing the growth that
			// built up during the pulse.
			_sprite.MakePixelPerfect();
		} else if (_sprite.alpha <= 0.2f) {
			alphaStep =  0.01f;
		}
	}
}
