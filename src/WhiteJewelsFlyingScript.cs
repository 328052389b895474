/*
 * Spins a jewel sprite while flying it for 0.8 seconds to a target cube. It then turns that cube
 * into a white jewel and tells GameEngine the flight is done.
 */
using UnityEngine;

public class WhiteJewelsFlyingScript : MonoBehaviour
{
	UISprite _sprite = null;
	int _xCo;
	int _yCo;
	GameCube targetCube = null;
	const float FLY_TIME = 0.8f;

	// Use this for initialization
	void Start ()
	{
		// SetTarget must be called before Start with a non-null cube, because the tween's
		// destination is read from it here.
		_sprite = (this.GetComponent(typeof(UISprite)) as UISprite);   
		_sprite.transform.localScale = new Vector3 (60, 60, 1);
		iTween.MoveTo (this.gameObject, iTween.Hash ("position", this.targetCube.transform.localPosition, "time", FLY_TIME, "islocal", true, "easetype", iTween.EaseType.linear, "onComplete", "FLyTweenCompleteHandle", "onCompleteTarget", this.gameObject));		
	}
	
	void FLyTweenCompleteHandle ()
	{   
		if (this.targetCube != null) {
			this.targetCube.ChangeToWhiteJewel ();
		} else {
			// If the stored cube reference has become null, the cube now at the saved coordinates
			// is used instead.
			targetCube = GameEngine.GetInstance ().GetCubeWithTarget (_xCo, _yCo);
			if (targetCube != null) {
				targetCube.ChangeToWhiteJewel ();
			}
		}
		Destroy (this.gameObject);
		// Destroy is deferred to the end of the frame, so this call still runs.
		GameEngine.GetInstance ().WhiteJewelsFlyFinish ();
	}

	public void SetTarget (int xCo, int yCo, GameCube cubeScript)
	{
		_xCo = xCo;
		_yCo = yCo;
		this.targetCube = cubeScript;
	}
	
	// Update is called once per frame
	void Update ()
	{
		this.transform.Rotate (new Vector3 (0, 0, 1), 240 * Time.deltaTime);
	}
}
