/*
 * The splash drawn over a bomb power cube when it goes off. The tiles are already destroyed by the
 * caller; this only grows the splash to TargetMatrix x TargetMatrix tiles (3 or 5, set right after
 * instantiation) while it fades, then removes itself.
 */
using UnityEngine;

public class BombPowerScript : MonoBehaviour
{
	public const int SPLASH_FRAMES = 20;

	private UISprite _sprite;
	private int _targetMatrix = 3;
	private int _frameIndex = 0;

	public int TargetMatrix {
		set {
			_targetMatrix = value;
		}
	}

	void Start ()
	{
		_sprite = GetComponent(typeof(UISprite)) as UISprite;
		_frameIndex = 0;
	}

	void Update ()
	{
		_frameIndex++;

		float size = GameEngine.GetInstance().tileWidth * _targetMatrix * _frameIndex / SPLASH_FRAMES;
		transform.localScale = new Vector3(size, size, 1);
		_sprite.alpha = 1f - (float)_frameIndex / SPLASH_FRAMES;

		if (_frameIndex >= SPLASH_FRAMES) {
			Destroy(gameObject);
		}
	}
}
