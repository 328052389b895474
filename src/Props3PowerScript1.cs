/*
 * Flies a prop with a trail along a curved path to a target cube, then applies its power flag to
 * that cube. Start sets up three things before the flight begins. It chooses a perpendicular drift
 * direction from where the target lies, attaches a trail child, and adds the prop to GameEngine's
 * FlyingPropsNum counter. Update moves the prop so that it would reach the target on frame 35,
 * with a decaying side drift added on top. If the target disappears first, the prop is removed
 * without touching the cube. On frame 36 the prop is removed and cubeScript is converted or
 * consumed, then destroyed with the wall-check flag passed through.
 */
using UnityEngine;

public class Props3PowerScript1 : MonoBehaviour {
	private const float speed = 56f;
	
	public Transform targetTransform;
	
	public GameCube cubeScript;
	public int cubeType;
	
	public GameObject trailPrefab;
	
	private UISprite _sprite;
	
	private int _frames;
	
	private float _targetX;
	private float _targetY;
	 
	private const int FLY_FRAMES = 36;
	private int offsetDirectionX = 1;
	private int offsetDirectionY = 1;
	private float _speedFacter;
	private const float OFFSET_SPEED = 16f;
	
	private int _output = 1;
   
	private Color _bodyColor = new Color(1f, 1f, 1f, 1f);
	private Color _trailColor = new Color(1f, 1f, 1f, 1f);
	
	/// <summary>
	/// Passed to DestroyMeBySuperPower when the prop lands.
	/// </summary>
	private bool _checkDestroyTypeWallFlag;
	private int powerFalg;
	
	public bool CheckDestroyTypeWallFlag {
		get {
			return _checkDestroyTypeWallFlag;
		}
		set {
			 _checkDestroyTypeWallFlag = value;
		}
	}
	
	public int PowerFlag {
		get {
			return powerFalg;
		}
		set {
			powerFalg = value;
		}
	}
	
	public int Output {
		get {
			return _output;
		}
		set {
			_output = value;
		}
	}
	
	public Color BodyColor {
		set {
			_bodyColor = value;
		}
	}
	
	public Color TrailColor {
		set {
			_trailColor = value;
		}
	}
	
	// Use this for initialization
	void Start () {
		_frames = 0;
		
		// Moves the prop 10 units lower on z than where it was spawned.
		transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z - 10f);
		
		// The drift direction depends on the quadrant the target lies in relative to the prop. If
		// the target is up-right, the drift is downward. If it is down-right, the drift is left.
		// If it is up-left, the drift is right, and if it is down-left, the drift is up.
		Vector3 dv = targetTransform.position - transform.position;
		if (dv.x >= 0f && dv.y >= 0f) {
			offsetDirectionX = 0;
			offsetDirectionY = -1;
		}
		else if (dv.x >= 0f && dv.y < 0f) {
			offsetDirectionX = -1;
			offsetDirectionY = 0;
		}
		else if (dv.x < 0f && dv.y >= 0f) {
			offsetDirectionX = 1;
			offsetDirectionY = 0;
		}
		else {
			offsetDirectionX = 0;
			offsetDirectionY = 1;
		}
		
		GameObject trailInstance = Instantiate(trailPrefab);
		// Parenting the trail makes it follow the prop and get destroyed with it.
		trailInstance.transform.parent = transform;
		
		trailInstance.transform.localScale = new Vector3(1f, 1f, 1f);
		trailInstance.transform.localPosition = new Vector3(0f, 0f, 2f);
		
		TrailRenderer tr = trailInstance.GetComponent(typeof(TrailRenderer)) as TrailRenderer;
		tr.startWidth = 0.03f;
		tr.endWidth = 0.001f;
		
		GameEngine.GetInstance().FlyingPropsNum++;
	}
	
	// Update is called once per frame
	void Update () {
		_frames++;
		// A lost target ends the flight early and still decrements the counter so FlyingPropsNum
		// stays balanced.
		if (targetTransform == null) {
			Destroy(gameObject);
			
			GameEngine.GetInstance().FlyingPropsNum--;
			
			return;
		}
		
		if (_frames < FLY_FRAMES) {
			float dx = targetTransform.position.x - transform.position.x;
			// Divides the remaining gap by the frames left, so the step covers 1/35 of it on frame
			// 1 and the whole of it on frame 35, ignoring drift.
			dx /= FLY_FRAMES - _frames;
				
			float dy = targetTransform.position.y - transform.position.y;
			dy /= FLY_FRAMES - _frames;
				
			transform.position = new Vector3(transform.position.x + dx, transform.position.y + dy, transform.position.z);
			
			// The side push fades to zero as frames run out; on frame 1 it is 35 * 16 units per
			// second along the chosen axis.
			transform.localPosition = new Vector3(transform.localPosition.x + offsetDirectionX * (FLY_FRAMES - _frames) * OFFSET_SPEED * Time.deltaTime, transform.localPosition.y + offsetDirectionY * (FLY_FRAMES - _frames) * OFFSET_SPEED * Time.deltaTime
				, transform.localPosition.z);
			
		}
		else {
			gameObject.name = "unnamed";
			
			Destroy(gameObject);
			
			GameEngine.GetInstance().FlyingPropsNum--;
			
			if (cubeScript != null) {	
				cubeScript.DisplaySuperPowerLightAnim();
				// Flags 1, 2, 3 and 6 convert the cube and clear HaveDestroyedByPower. Flag 5 and
				// any unmatched value skip that and go straight to destruction.
				switch (powerFalg) {
					case 3:
						cubeScript.ChangeToPowerCube(3);
						cubeScript.PowerFruitsLiveOneStepFlag = true;
						cubeScript.HaveDestroyedByPower = false;
						break;
					case 2:
						cubeScript.ChangeToPowerCube(2);
						cubeScript.PowerFruitsLiveOneStepFlag = true;
						cubeScript.HaveDestroyedByPower = false;
						break;
					case 1:
						cubeScript.ChangeToPowerCube(1);
						cubeScript.PowerFruitsLiveOneStepFlag = true;
						cubeScript.HaveDestroyedByPower = false;
						break;
					case 6:
						cubeScript.ChangeToPowerCube(6);
						cubeScript.PowerFruitsLiveOneStepFlag = true;
						cubeScript.HaveDestroyedByPower = false;
						break;
					case 5:
						
						break;
					// Only increments the cube's output count; returning here skips
					// DestroyMeBySuperPower.
					case -2:
						cubeScript.OutputNum++;
			
						return;
				}
				
				cubeScript.DestroyMeBySuperPower(CheckDestroyTypeWallFlag);
			}
		}
	}
}
