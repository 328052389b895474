/*
 * A circle of an outward volution tile, added at run time by CubeVolutionObj to a fresh circle
 * object. It grows from nothing by VOLUTION_OUT_SCALE_SPEED a second while it fades out from the
 * tile's outColor at ALPHA_SPEED, and removes itself once it is invisible.
 */
using UnityEngine;

public class VolutionOutCircleScript : MonoBehaviour
{
	private UISprite _sprite;
	private float _size;

	void Start ()
	{
		CubeVolutionObj volution = transform.parent.GetComponent(typeof(CubeVolutionObj)) as CubeVolutionObj;

		_sprite = GetComponent(typeof(UISprite)) as UISprite;
		_sprite.color = volution.outColor;
		_sprite.alpha = 1;
		_sprite.depth = CubeVolutionObj.SPRITE_DEPTH;

		_size = 0;
		transform.localScale = new Vector3(_size, _size, 1);
	}

	void Update ()
	{
		_sprite.alpha -= CubeVolutionObj.ALPHA_SPEED * Time.deltaTime;
		if (_sprite.alpha <= 0) {
			Destroy(gameObject);
			return;
		}

		_size += CubeVolutionObj.VOLUTION_OUT_SCALE_SPEED * Time.deltaTime;
		transform.localScale = new Vector3(_size, _size, 1);
	}
}
