/*
 * Flies a prop sprite straight to a target GameCube and applies an effect chosen by _type: types 1
 * to 5 set the cube to that same type, 6 sets type 7, and any other value adds one to the cube's
 * OutputNum. _type also picks the sprite in Start, so SetBulletType must be called before Start
 * runs. Type 6 needs a RotateMyself component, whose spin it stops.
 */
using UnityEngine;

public class PropBulletScript : MonoBehaviour
{
	private UISprite _sprite;
	private int _type = 0;
	private GameCube targetScript = null;
	
	public const int FLAY_FRAMES = 30;

	private int _frameIndex = 0;

	void Start ()
	{
		_sprite = GetComponent(typeof(UISprite)) as UISprite;
		
		switch (_type) {
		case 1:
			_sprite.spriteName = "propBullet1";
			break;
		case 2:
			_sprite.spriteName = "propBullet2";
			break;
		case 3:
			_sprite.spriteName = "propBullet3";
			break;
		case 4:
			_sprite.spriteName = "propBullet4";
			break;
		case 5:
			_sprite.spriteName = "propBullet5";
			break;
		case 6:
			_sprite.spriteName = "Fruit7";
			break;
		default :
			_sprite.spriteName = "cubeProps4";
			break;
		}
		
		_sprite.MakePixelPerfect();
		
		_frameIndex = 0;
		
		if (_type == 6) {
			RotateMyself rm = (RotateMyself)GetComponent(typeof(RotateMyself));
			rm.speed = 0;
		}
	}
	

	void Update ()
	{
		_frameIndex++;
		
		// Only odd frames proceed. The bullet moves on frames 1, 3 through 29, which is 15 steps,
		// the last with divisor 1 so it lands on the target. Frame 30 is skipped and the effect is
		// applied on frame 31.
		if (_frameIndex%2 == 0) return;
		
		
		if (targetScript == null) {
			Destroy(gameObject);
			return;
		}
		
		if (_frameIndex >= FLAY_FRAMES) {
			
			if (targetScript != null) {
				switch (_type) {
				case 1:
					targetScript.ChangeCubeType(1);
					GameEngine.GetInstance().NotifyCubeTypeChanged(targetScript.GetCOX(), targetScript.GetCOY(), 1, targetScript);
					break;
				case 2:
					targetScript.ChangeCubeType(2);
					GameEngine.GetInstance().NotifyCubeTypeChanged(targetScript.GetCOX(), targetScript.GetCOY(), 2, targetScript);
					break;
				case 3:
					targetScript.ChangeCubeType(3);
					GameEngine.GetInstance().NotifyCubeTypeChanged(targetScript.GetCOX(), targetScript.GetCOY(), 3, targetScript);
					break;
				case 4:
					targetScript.ChangeCubeType(4);
					GameEngine.GetInstance().NotifyCubeTypeChanged(targetScript.GetCOX(), targetScript.GetCOY(), 4, targetScript);
					break;
				case 5:
					targetScript.ChangeCubeType(5);
					GameEngine.GetInstance().NotifyCubeTypeChanged(targetScript.GetCOX(), targetScript.GetCOY(), 5, targetScript);
					break;
				case 6:
					targetScript.ChangeCubeType(7);
					GameEngine.GetInstance().NotifyCubeTypeChanged(targetScript.GetCOX(), targetScript.GetCOY(), 7, targetScript);
					break;
				default :
					
					targetScript.OutputNum += 1;
					break;
				}
			}
			
			Destroy(gameObject);
		} else {
			Vector3 m = (targetScript.transform.localPosition - transform.localPosition) / (FLAY_FRAMES-_frameIndex);
			transform.localPosition += m;
			if (_type == 6) {
				// Type 6 alone gets an upward lift of (30 - frame) * 2, which is 58 units at frame
				// 1, giving it an arc.
				transform.localPosition += new Vector3(0, (FLAY_FRAMES-_frameIndex)*2, 0);
			}
		}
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
