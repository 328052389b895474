/*
 * Flies a mud sprite to a target GameObject over 120 frames while it squashes and stretches, then
 * asks GameEngine to turn grid cell (_targetX, _targetY) into mud. Start raises FlyingMudNum and
 * each of the two exit paths in Update lowers it, so the count stays balanced. The caller must set
 * both the target object and the grid coordinates through SetTargetCo: movement uses the object's
 * position, and the final effect uses only the coordinates.
 */
using UnityEngine;

public class MudBulletScript : MonoBehaviour
{
	private UISprite _sprite;
	private int _type = 0;
	private GameObject targetObj = null;
	
	public const int FLAY_FRAMES = 120;

	private int _targetX = 0;
	private int _targetY = 0;
	private int _frameIndex = 0;

	private const float SCALE_TWEEN_TIME = 0.15f;
	private const int SCALE_MAX = 10;
	bool _scaleDirectionFlag = true;
	
	void Start ()
	{
		_sprite = GetComponent(typeof(UISprite)) as UISprite;
		_sprite.MakePixelPerfect();
		
		_frameIndex = 0;
		
		GameEngine.GetInstance().FlyingMudNum += 1;
	
		// Starts a 0.15 s scale ping-pong. With an 80 by 80 tile the first target is (90, 70);
		// ScaleTweenComplete then flips the flag to aim at (70, 90), and this repeats until the
		// object is destroyed.
		iTween.ScaleTo(this.gameObject, iTween.Hash(
														"scale", _scaleDirectionFlag? new Vector3(GameEngine.GetInstance().tileWidth+SCALE_MAX, GameEngine.GetInstance().tileHeight-SCALE_MAX, 1) : new Vector3(GameEngine.GetInstance().tileWidth-SCALE_MAX, GameEngine.GetInstance().tileHeight+SCALE_MAX, 1),
														"time",  SCALE_TWEEN_TIME,
		                                                "islocal", true,
		                                                "easetype", iTween.EaseType.linear,
		                                                "onComplete", "ScaleTweenComplete",
														"onCompleteTarget", this.gameObject
		                                                ));
	}

	void ScaleTweenComplete()
	{
		_scaleDirectionFlag = !_scaleDirectionFlag;
		iTween.ScaleTo(this.gameObject, iTween.Hash(
														"scale", _scaleDirectionFlag? new Vector3(GameEngine.GetInstance().tileWidth+SCALE_MAX, GameEngine.GetInstance().tileHeight-SCALE_MAX, 1) : new Vector3(GameEngine.GetInstance().tileWidth-SCALE_MAX, GameEngine.GetInstance().tileHeight+SCALE_MAX, 1),
														"time",  SCALE_TWEEN_TIME,
		                                                "islocal", true,
		                                                "easetype", iTween.EaseType.linear,
		                                                "onComplete", "ScaleTweenComplete",
														"onCompleteTarget", this.gameObject
		                                                ));
	}
	
	
	void Update ()
	{
		_frameIndex++;
	
		if (targetObj == null) {
			Destroy(gameObject);
			GameEngine.GetInstance().FlyingMudNum -= 1;
			return;
		}
		
		if (_frameIndex >= FLAY_FRAMES) {
			GameEngine.GetInstance().ChangeBlockToMud(_targetX, _targetY);
			Destroy(gameObject);
			GameEngine.GetInstance().FlyingMudNum -= 1;
		} else {
			Vector3 p = targetObj.transform.localPosition;
			// Aims half a tile right and up from the target's local position, with z plus 1. The
			// point is re-read every frame so a moving target is followed, and dividing by 120 -
			// frame reaches it at frame 119.
			Vector3 targetP = p + new Vector3(GameEngine.GetInstance().tileWidth/2.0f, GameEngine.GetInstance().tileHeight/2.0f, 1);
			Vector3 dp = (targetP-transform.localPosition)/(FLAY_FRAMES-_frameIndex);
			transform.localPosition += dp;
		}
	}
	

	public void SetBulletType(int t)
	{
		_type = t;
	}
	
	public void SetTargetCube(GameObject tCube)
	{
		targetObj = tCube;
	}
	
	public void SetTargetCo(int xx, int yy)
	{
		_targetX = xx;
		_targetY = yy;
	}
}
