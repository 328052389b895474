/*
 * A circle of an inward volution tile, added at run time by CubeVolutionObj to a fresh circle
 * object. It starts at VOLUTION_IN_START_SIZE and shrinks by VOLUTION_IN_SCALE_SPEED a second while
 * it fades in with the tile's inColor, and removes itself at size 0.
 */
using UnityEngine;

public class VolutionInCircleScript : MonoBehaviour
{
	private UISprite _sprite;
	private float _size;

	void Start ()
	{
		CubeVolutionObj volution = transform.parent.GetComponent(typeof(CubeVolutionObj)) as CubeVolutionObj;

		_sprite = GetComponent(typeof(UISprite)) as UISprite;
		_sprite.color = volution.inColor;
		_sprite.alpha = 0;
		_sprite.depth = CubeVolutionObj.SPRITE_DEPTH;

		_size = CubeVolutionObj.VOLUTION_IN_START_SIZE;
		transform.localScale = new Vector3(_size, _size, 1);
	}

	void Update ()
	{
		_size -= CubeVolutionObj.VOLUTION_IN_SCALE_SPEED * Time.deltaTime;
		if (_size <= 0) {
			Destroy(gameObject);
			return;
		}
		transform.localScale = new Vector3(_size, _size, 1);

		_sprite.alpha += CubeVolutionObj.ALPHA_SPEED * Time.deltaTime;
		if (_sprite.alpha > 1) {
			_sprite.alpha = 1;
		}
	}
}
