/*
 * Moves a projectile sprite in a straight line from a start point to an end point, then shrinks
 * it, spawns a hit effect for its element type and destroys it. SetStartPosition sets the path and
 * SetAttackData sets the type. While _moving is set, Update steps the position each frame. Once
 * the end is reached, Update counts frames of shrinking before calling InvokeAttackEffect and
 * destroying the object.
 */
using UnityEngine;

public class BuletScript : MonoBehaviour
{
	bool _moving = false;
	float _speedX = 0;
	float _speedY = 0;
	/// <summary>
	/// Number of frames the flight takes: the total offset is split into this many equal steps, one
	/// per frame.
	/// </summary>
	const int FRAME_COUNT = 15;
	/// <summary>
	/// Frames spent shrinking after arrival; frameLag must exceed it, so the effect fires on the
	/// 21st stopped frame.
	/// </summary>
	const int FRAME_COUNT_LAG = 20;
	int frameLag = 0;
	float endX = 0.0f;
	float endY = 0.0f;
	int _damage = 0;
	int _damageIndex = 0;
	bool _aiFlag = false;
	int _type;
	UISprite buletSprite = null;
	Vector3 buletSpriteOrigScale;
	
	// Use this for initialization
	void Start ()
	{
		frameLag = 0;
		Transform winTransform = this.transform.Find ("BuletSprite");
		if (winTransform != null) {
			buletSprite = (winTransform.gameObject.GetComponent (typeof(UISprite)) as UISprite);
			// SetStartPosition restores this captured scale, but only if Start has already run and
			// found the child sprite.
			buletSpriteOrigScale = buletSprite.transform.localScale;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (_moving) {
			// Stops once both axes are within one step of the end, so the last partial step is not
			// taken and the bullet can rest up to one step short.
			if (Mathf.Abs (endX - this.transform.localPosition.x) <= Mathf.Abs (_speedX) && Mathf.Abs (endY - this.transform.localPosition.y) <= Mathf.Abs (_speedY)) {
				_moving = false;
			} else {
				this.transform.localPosition = new Vector3 (this.transform.localPosition.x + _speedX, this.transform.localPosition.y + _speedY, -1.5f);
			}
		} else {
			frameLag++;
			if (buletSprite != null) {
				// Shrinks by 10% per frame, so after 21 stopped frames the sprite is about 0.11 of
				// its size (0.9^21).
				buletSprite.transform.localScale = new Vector3 (buletSprite.transform.localScale.x * 0.9f, buletSprite.transform.localScale.y * 0.9f, buletSprite.transform.localScale.z);
			}
			if (frameLag > FRAME_COUNT_LAG) {
				InvokeAttackEffect ();
				// Destroy takes effect at the end of the frame, and the effect spawned above is a
				// separate object.
				Destroy (this.gameObject);
			}
		}
	}
	
	public void InvokeAttackEffect ()
	{
		GameObject effectObj = null;
		// With magic effects turned off, no effect is spawned.
		if (!SettingManager.GetInstance ().IsMagicEffectEnable ()) {
			return;
		}
		switch (_type) {
		case GameEngine.ATTACK_TYPE_FIRE:
			effectObj = GameObject.Instantiate (GameEngine.GetInstance ().fireAttackEffectPrefab);
			// Effects are placed by world position while movement uses local position; each type
			// gets its own vertical offset and a fixed z of -0.26.
			effectObj.transform.position = new Vector3 (this.transform.position.x, this.transform.position.y - 0.18f, -0.26f);
			break;
		case GameEngine.ATTACK_TYPE_WATER:
			effectObj = GameObject.Instantiate (GameEngine.GetInstance ().waterAttackEffectPrefab);
			effectObj.transform.position = new Vector3 (this.transform.position.x, this.transform.position.y, -0.26f);
			break;
		// Wood and wind attacks spawn no effect.
		case GameEngine.ATTACK_TYPE_WOOD:
			break;
		case GameEngine.ATTACK_TYPE_WIND:
			break;
		case GameEngine.ATTACK_TYPE_STONE:
			effectObj = GameObject.Instantiate (GameEngine.GetInstance ().stoneAttackEffectPrefab);
			effectObj.transform.position = new Vector3 (this.transform.position.x, this.transform.position.y + 0.25f, -0.26f);
			break;
		case GameEngine.ATTACK_TYPE_DARK:
			effectObj = GameObject.Instantiate (GameEngine.GetInstance ().blackAttackEffectPrefab);
			effectObj.transform.position = new Vector3 (this.transform.position.x, this.transform.position.y, -0.26f);
			break;
		case GameEngine.ATTACK_TYPE_LIGHT:
			effectObj = GameObject.Instantiate (GameEngine.GetInstance ().lightAttackEffectPrefab);
			effectObj.transform.position = new Vector3 (this.transform.position.x, this.transform.position.y - 0.24f, -0.26f);
			break;
		}
		if (effectObj == null) {
			return;
		}
	}
	
	public void SetStartPosition (float startx, float starty, float endx, float endy, int index)
	{
		_moving = true;     
		this.transform.localPosition = new Vector3 (startx, starty, -1.5f);
		if (buletSprite != null) {
			buletSprite.transform.localScale = buletSpriteOrigScale;
		}
		// Example: start (0,0) and end (150,-30) give steps of 10 and -2 per frame.
		_speedX = (endx - startx) / FRAME_COUNT;
		_speedY = (endy - starty) / FRAME_COUNT;
		endX = endx;
		endY = endy;
		// frameLag is not reset here; only Start sets it to zero.
		_damageIndex = index;
	}
	
	public void SetAttackData (int damage, bool ai, int type)
	{
		_damage = damage;
		_aiFlag = ai;
		// The type selects the hit effect in InvokeAttackEffect.
		_type = type;
	}
}
