/*
 * Flies a fruit sprite to a target cube in 0.2 seconds, then makes that cube a power cube of the
 * given type; GameEngine's power-gen count stays raised while the sprite is in flight.
 */
using UnityEngine;

public class CubePowerGenBulletScript : MonoBehaviour
{
	GameCube targetCubeScript;
	int powerType;
	UISprite _sprite;
	public const float TWEEN_TIME = 0.2f;
	
	/// <summary>
	/// TargetCubeScript and PowerType must be set before Start runs, since Start reads the target
	/// at once.
	/// </summary>
	public GameCube TargetCubeScript {
		set {
			targetCubeScript = value;
		}
	}
	
	public int PowerType {
		set {
			powerType = value;
		}
	}
	
	// Use this for initialization
	void Start ()
	{
		iTween.MoveTo (this.gameObject, iTween.Hash ("position", this.targetCubeScript.transform.localPosition, "time", TWEEN_TIME, "islocal", true, "easetype", iTween.EaseType.linear, "onComplete", "MoveTweenCompleteHandle", "onCompleteTarget", this.gameObject));
		// Balanced by the decrease in MoveTweenCompleteHandle.
		GameEngine.GetInstance().PowerGenNumIncrease();
		
		_sprite = (this.GetComponent (typeof(UISprite)) as UISprite);
		_sprite.spriteName = "Fruit" + this.targetCubeScript.GetCubeType() + "-3";
	}
	
	void MoveTweenCompleteHandle ()
	{
		// A cube that is already a power cube keeps its current power.
		if (!this.targetCubeScript.IsPowerCube ()) {
			this.targetCubeScript.ChangeToPowerCube (powerType);
		}

		GameEngine.GetInstance().PowerGenNumDecrease();
		Destroy (this.gameObject);
	}
}
