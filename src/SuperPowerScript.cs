/*
 * Flies a light object to a cube's position and makes that cube a power cube. Start runs a move
 * tween and a grow tween together. The end of the move starts a shrink tween. The end of the
 * shrink converts and removes the cube given in CubeObj, then destroys this object.
 */
using UnityEngine;

public class SuperPowerScript : MonoBehaviour
{
	const float TWEEN_TIME = 0.15f;
	int targetX;
	int targetY;
	Vector3 targetPos;
	int powerFalg;
	GameObject cubeObj;
	GameCube cubeBaseScript;
	
	/// <summary>
	/// TargetPos, PowerFlag and CubeObj must be set before Start, which reads targetPos at once.
	/// </summary>
	public Vector3 TargetPos {
		set {
			targetPos = value;
		}
		get {
			return targetPos;
		}
	}
	public int PowerFlag {
		set {
			powerFalg = value;
		}
		get{ return powerFalg; }
	}
	public GameObject CubeObj {
		set {
			cubeObj = value;
		}
		get{ return cubeObj; }
	}
	public GameCube CubeBaseScript {
		set {
			cubeBaseScript = value;
		}
		get{ return cubeBaseScript; }
	}
	// Use this for initialization
	void Start ()
	{      
		iTween.MoveTo (this.gameObject, iTween.Hash ("position", this.targetPos, "time", TWEEN_TIME, "islocal", true, "easetype", iTween.EaseType.linear, "onComplete", "MoveTweenCompleteHandle", "onCompleteTarget", this.gameObject));		
		// Both tweens last TWEEN_TIME, but only the move reports completion.
		iTween.ScaleTo (this.gameObject, iTween.Hash ("scale", new Vector3 (100, 40, 1), "time", TWEEN_TIME, "islocal", true, "easetype", iTween.EaseType.linear));
	}
	
	void MoveTweenCompleteHandle ()
	{
		iTween.ScaleTo (this.gameObject, iTween.Hash ("scale", new Vector3 (8, 2, 1), "time", 0.075f, "islocal", true, "easetype", iTween.EaseType.linear, "onComplete", "ScaleTweenCompleteHandle", "onCompleteTarget", this.gameObject));
	}
	
	void ScaleTweenCompleteHandle ()
	{
		if (cubeObj != null) {
			GameCube scriptObj = (cubeObj.GetComponent (typeof(GameCube)) as GameCube);
			scriptObj.DisplaySuperPowerLightAnim ();
			// Heart, line and sun flags convert the cube; SLZ_CAPTIVE and any other value leave
			// its type as it is.
			switch (powerFalg) {
			case GameCube.POWER_CUBE_HEART:
				scriptObj.ChangeToPowerCube (GameCube.POWER_CUBE_HEART);
				break;
			case GameCube.POWER_CUBE_LINE:
				scriptObj.ChangeToPowerCube (GameCube.POWER_CUBE_LINE);
				break;
			case GameCube.POWER_CUBE_SUN:
				scriptObj.ChangeToPowerCube (GameCube.POWER_CUBE_SUN);
				break;
			case GameCube.SLZ_CAPTIVE:			
				break;
			}
            // These two steps run for every non-null cube, whatever the flag value.
            scriptObj.PowerFruitsLiveOneStepFlag = true;
            scriptObj.DestroyMeBySuperPower(false);
		}		
		Destroy (this.gameObject);
	}
	
	// Update is called once per frame
	void Update ()
	{	
	}
}
