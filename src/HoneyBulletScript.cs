/*
 * Moves a honey sprite toward a target GameCube for 60 frames, then calls EnableChainHoney on it
 * and destroys itself. Every exit path, including a null target, lowers GameEngine's
 * FlyingHoneyNum by one.
 */
using UnityEngine;

public class HoneyBulletScript : MonoBehaviour
{
	private UISprite _sprite;
	private int _type = 0;
	private GameCube targetScript = null;

	public const int FLAY_FRAMES = 60;
	public const float FLY_DOWN_TWEEN_TIME = 0.3f;

	private int _frameIndex = 0;

	void Start ()
	{
		_sprite = GetComponent(typeof(UISprite)) as UISprite;
		_sprite.MakePixelPerfect();
		
		_frameIndex = 0;
	}
	

	void Update ()
	{
		_frameIndex++;
	
		if (targetScript == null) {
			Destroy(gameObject);
			GameEngine.GetInstance().FlyingHoneyNum -= 1;
			return;
		}
		
		if (_frameIndex >= FLAY_FRAMES) {
			
			if (targetScript != null) {
				targetScript.EnableChainHoney();
			}
			
			Destroy(gameObject);
			GameEngine.GetInstance().FlyingHoneyNum -= 1;
		} else {
			// Each frame closes 1/(60 - frame) of the remaining gap, so frame 1 moves 1/59 of it
			// and frame 59 lands on the target. Frame 60 takes the other branch, so the divisor
			// never reaches zero. The added lift of (60 - frame) * 0.5, from 29.5 down to 0.5,
			// bends the path into an arc.
			Vector3 m = (targetScript.transform.localPosition - transform.localPosition) / (FLAY_FRAMES-_frameIndex);
			transform.localPosition += m;
			transform.localPosition += new Vector3(0, (FLAY_FRAMES-_frameIndex)*0.5f, 0);
			
			Vector3 p = transform.localPosition;
			if (p.y > GameEngine.GetInstance().tileHeight*GameEngine.GetInstance().CurrentTopRow - GameEngine.GetInstance().tileHeight/2.0f) {
				transform.localPosition = new Vector3(transform.localPosition.x, GameEngine.GetInstance().tileHeight*GameEngine.GetInstance().CurrentTopRow - GameEngine.GetInstance().tileHeight/2.0f, transform.localPosition.z);
			}
		}
	}
	
	void FlyDownTweenCompleteHandle() 
	{
		
	}
	
	public void SetBulletType(int t)
	{
		_type = t;
	}
	
	public void SetTargetCube(GameCube tCube)
	{
		targetScript = tCube;
	}

}
