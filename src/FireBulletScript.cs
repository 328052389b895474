/*
 * Moves a fire projectile toward a target GameCube over 60 frames, then shows a fire burst at the
 * cube's grid coordinates and destroys that cube through DestroyMeByPower(false). Whether it lands
 * or its target vanishes first, it destroys itself and takes one off GameEngine.FlyingBeansNum.
 */
using UnityEngine;

public class FireBulletScript : MonoBehaviour {

	private GameCube targetScript;
	public const int FLAY_FRAMES = 60;
	private int _frameIndex;
	// Use this for initialization
	void Start () {
		_frameIndex = 0;
	}
	
	// Update is called once per frame
	void Update () {
		_frameIndex ++;
		if(targetScript == null) {
			Destroy(gameObject);
			GameEngine.GetInstance().FlyingBeansNum -= 1;
			return;
		}
		
		// Unlike the bean bullets, there is no power-cube check here.
		if(_frameIndex >= FLAY_FRAMES) {
			if(targetScript != null) {
				GameEngine.GetInstance().DisplayFireBurst(targetScript.GetCOX(),targetScript.GetCOY());
				targetScript.DestroyMeByPower(false);
			}
			Destroy(gameObject);
			GameEngine.GetInstance().FlyingBeansNum -= 1;
			return;
		}
		
		// Steps 1/(60 - frame) of the remaining distance, so the position meets the target on
		// frame 59.
		Vector3 tempDelta = (targetScript.transform.localPosition - transform.localPosition)/(FLAY_FRAMES - _frameIndex);
		transform.localPosition += tempDelta;
		// The arc is shallow: lift is 59*0.03 = 1.77 at frame 1 and 0.03 at frame 59.
		transform.localPosition += new Vector3(0,(FLAY_FRAMES - _frameIndex)*0.03f,0);
		
		if(transform.localPosition.y > GameEngine.GetInstance().tileHeight*GameEngine.GetInstance().CurrentTopRow -GameEngine.GetInstance().tileHeight/2)
			transform.localPosition = new Vector3(transform.localPosition.x,GameEngine.GetInstance().tileHeight*GameEngine.GetInstance().CurrentTopRow - GameEngine.GetInstance().tileHeight/2,transform.localPosition.z);
	}
	
	void FlyDownTweenCompleteHandle() {
	}

	public void SetTargetCube(GameCube tCube) {
		targetScript = tCube;
	}
}
