/*
 * Spins and fades a tile-sized sprite while it moves to TargetPos in world space over 0.3 s, then
 * destroys itself from the tween's completion callback. TargetPos is read only once, in Start, so
 * it must be set before then.
 */
using UnityEngine;

public class SpreadIceBulletScript : MonoBehaviour
{
	private UISprite _sprite;
	private int _type;
	
	private const float MOVE_TWEEN_TIME = 0.3f;
	private const float ALPHA_SPEED = 5.0f;
	private const int ROTATE_SPEED = 180;

	private Vector3 targetPos = new Vector3();
	
	public Vector3 TargetPos
	{
		set
		{
			targetPos = value;
		}
	}
	
	void Start ()
	{
		_sprite = GetComponent(typeof(UISprite)) as UISprite;
		
		_sprite.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth, GameEngine.GetInstance().tileHeight, 1);

		iTween.MoveTo(this.gameObject, iTween.Hash(
														"position", targetPos,
														"time",  MOVE_TWEEN_TIME,
		                                                "islocal", false,
		                                                "easetype", iTween.EaseType.linear,
		                                                "onComplete", "ScaleTweenComplete",
														"onCompleteTarget", this.gameObject
		                                                ));
	}

	void Update()
	{
		// At 5 per second, an alpha of 1 reaches 0 after 0.2 s, before the move ends. The z
		// rotation over the whole flight totals about 54 degrees.
		_sprite.alpha -= ALPHA_SPEED*Time.deltaTime;
		_sprite.transform.Rotate(new Vector3(0, 0, 1), ROTATE_SPEED*Time.deltaTime);
	}
	
	void ScaleTweenComplete()
	{
		Destroy(gameObject);
	}
	
}
