/*
 * Flash effect that grows a white square by 4% of its start scale each frame while fading it 0.04,
 * then destroys it.
 */
using UnityEngine;

public class WhiteSquareScaleOut : MonoBehaviour {

	float scaleAmt = 1.0f;
	float alphaAmt = 1.0f;

	const float ALPHA_STEP = 0.04f;
	const float SCALE_STEP = 0.04f;


	UISprite _sprite;
	Vector3 origScale;
	
	void Start () {
		origScale = transform.localScale;
		_sprite = GetComponent(typeof(UISprite)) as UISprite;
	}
	
	// Update is called once per frame
	void Update () {
		scaleAmt += SCALE_STEP;
		alphaAmt -= ALPHA_STEP;
		
		// After about 25 frames alpha reaches zero at roughly double scale. Destroy takes effect
		// at frame end, so the lines below still run once.
		if(alphaAmt <= 0)
			Destroy(gameObject);

		transform.localScale = new Vector3(origScale.x*scaleAmt, origScale.y*scaleAmt, origScale.z*scaleAmt);
		_sprite.alpha = alphaAmt;
	}
}
