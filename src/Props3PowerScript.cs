/*
 * Flies a spinning prop sprite toward a target and, once it lands, acts on a target cube according
 * to its power flag. The whole flight is counted by frames, not time. Start registers the prop in
 * GameEngine's FlyingPropsNum counter, and the landing branch in Update removes it again. While
 * flying, each frame pulls the prop a growing fraction of the remaining distance toward the
 * target. A fading sideways drift is added on top. On frame 60 the object is destroyed and the
 * cube is changed or consumed.
 */
using UnityEngine;

public class Props3PowerScript : MonoBehaviour {
	private const float speed = 56f;
	
	public Transform targetTransform;
	
	public GameCube cubeScript;
	public int cubeType;
	
	private UISprite _sprite;
	
	/// <summary>
	/// Chooses what happens to cubeScript on landing; read and written through PowerFlag.
	/// </summary>
	private int powerFalg;
	private int _frames;
	
	private float _targetX;
	private float _targetY;
	
	private const int FLY_FRAMES = 60;
	private int offsetDirection = 1;
	private float _speedFacter;
	
	private int _output = 1;
	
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
	// Use this for initialization
	void Start () {
		_frames = 0;
		
		// Random.Range with ints excludes the upper bound, so this yields 1 (drift right) or 2
		// (drift left).
		offsetDirection = Random.Range(1, 3);
		
		_sprite = GetComponent(typeof(UISprite)) as UISprite;
		_sprite.MakePixelPerfect();
		
		GameEngine.GetInstance().FlyingPropsNum++;
	}
	
	// Update is called once per frame
	void Update () {
		_frames++;
		transform.Rotate(new Vector3(0f, 0f, 1f), 16 * 40 * Time.deltaTime);
		if (_frames < FLY_FRAMES) {
			// Each frame closes a growing share of the remaining gap: 0.008 of it on frame 1, 0.08
			// on frame 10 and 0.472 on frame 59, so the approach speeds up.
			_speedFacter += 0.008f;
			
			if (targetTransform != null) {
			float dx = targetTransform.position.x - transform.position.x;
			dx *= _speedFacter;
			
			float dy = targetTransform.position.y - transform.position.y;
			dy *= _speedFacter;
			
			transform.position = new Vector3(transform.position.x + dx, transform.position.y + dy, transform.position.z);
			}
		
			if (offsetDirection == 1) {
				// The sideways push shrinks linearly to zero by frame 60; on frame 1 it is 59 * 30
				// units per second.
				transform.localPosition = new Vector3(transform.localPosition.x + (FLY_FRAMES - _frames) * 30 * Time.deltaTime, transform.localPosition.y, transform.localPosition.z);
			}
			else {
				transform.localPosition = new Vector3(transform.localPosition.x - (FLY_FRAMES - _frames) * 30 * Time.deltaTime, transform.localPosition.y, transform.localPosition.z);
			}
		}
		else {
			gameObject.name = "unnamed";
			
			// Destroy takes effect at the end of the frame, so the counter update and cube
			// handling below still run.
			Destroy(gameObject);
			
			GameEngine.GetInstance().FlyingPropsNum--;
		
			if (cubeScript != null) {
				cubeScript.DisplaySuperPowerLightAnim();
				switch (powerFalg) {
					case 3:
						cubeScript.ChangeToPowerCube(3);
						break;
					case 2:
						cubeScript.ChangeToPowerCube(2);
						break;
					case 1:
						cubeScript.ChangeToPowerCube(1);
						break;
					case 5:
						break;
					// Only bumps the cube's output count and returns before the cube is flagged or
					// destroyed.
					case -2:
						cubeScript.OutputNum++;
			
						return;
				}
				
				// Flags 1–3, 5 and any unmatched value all reach here and destroy the cube.
				cubeScript.PowerFruitsLiveOneStepFlag = true;
				cubeScript.DestroyMeBySuperPower(false);
			}
		}
	}
}
