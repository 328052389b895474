/*
 * Animates a booster projectile against one target cube as a chain of iTween steps. It starts 30
 * units right of where it was placed, moves to 60 units below that spot, swings to -30 degrees,
 * then swings to 60 degrees while a star effect and sound play on the cube, and finally destroys
 * itself and the cube. TargetCube must be set right after instantiation, because the later steps
 * dereference it.
 */
using UnityEngine;

public class Boost2BulletScript : MonoBehaviour {
	private UISprite _sprite;
	
	private const float TWEEN_TIME = 0.6f;
	
	private Vector3 origPos;

	private GameCube _targetCube;

	public GameCube TargetCube {
		set {
			_targetCube = value;
		}
		
	}

	public void SetTargetCube(GameCube tCube) {
		_targetCube = tCube;
	}

	// Use this for initialization
	void Start () {
		_sprite = GetComponent( typeof(UISprite) ) as UISprite;
		_sprite.MakePixelPerfect();
		
		origPos = _sprite.transform.localPosition;
		_sprite.transform.localPosition = new Vector3(_sprite.transform.localPosition.x + 30, _sprite.transform.localPosition.y, _sprite.transform.localPosition.z);
		
		iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(origPos.x, origPos.y - 60, origPos.z), "time", 0.2f, 
        	"islocal", true,
			"onComplete", "TweenCompleteHandle1", 
           	"onCompleteTarget", gameObject ) ); 
	}
	
	/// <summary>
	/// iTween calls these handlers by name through onComplete on this GameObject, so renaming one
	/// quietly breaks the chain.
	/// </summary>
	private void TweenCompleteHandle1() {
		iTween.RotateTo(gameObject, iTween.Hash("rotation", new Vector3(0, 0, -30), "time", TWEEN_TIME, 
        	"islocal", true,
			"onComplete", "TweenCompleteHandle2", 
           	"onCompleteTarget", gameObject ) ); 
	}
	
	private void TweenCompleteHandle2() {
		iTween.RotateTo(gameObject, iTween.Hash("rotation", new Vector3(0, 0, 60), "time", 0.3f, 
        	"islocal", true,
			"onComplete", "TweenCompleteHandle", 
           	"onCompleteTarget", gameObject ) ); 
           	
		GameEngine.GetInstance().PlayStarEffect(_targetCube.transform.position);
		
		MusicManager.GetInstance().PlaySE(41, 100, 4);
	}

	/// <summary>
	/// Destroy takes effect at the end of the frame, so the two calls after it still run: the cube
	/// is removed and GameEngine resets its background block flags.
	/// </summary>
	private void TweenCompleteHandle() {
		Destroy(gameObject);
		_targetCube.DestroyMeBySuperPower(false);
		GameEngine.GetInstance().ResetBackgroundBlockFlags();
	}
}
