/*
 * Sand frame drawn behind a grid cell. After StartMove it glides every frame toward the engine's
 * position for its stored coordinate, showing a random SandMove image on the way. On arrival it
 * reapplies its stored type through SetType, which sets the sprite and registers the cell with
 * StageManager as sand 1 or sand 2. Call SetCordinate before StartMove so the target is the new
 * cell.
 */
using UnityEngine;

/// <summary>
/// Game cube background frame.
/// </summary>
public class GameCubeBackgroundFrame : MonoBehaviour {

	private int _xCo;
	private int _yCo;

	/// <summary>
	/// True from StartMove until the frame reaches its target.
	/// </summary>
	private bool _moving;
	public const int MOVE_SPEED = 160;

	private int _type;

	private UISprite _sprite;

	// Use this for initialization
	void Start () {
		_sprite = GetComponent(typeof(UISprite)) as UISprite;
	}
	
	// Update is called once per frame
	void Update () {
		if (_moving) {

			// The integer Random.Range excludes its upper bound, so the images run SandMove1 to
			// SandMove6.
			_sprite.spriteName = "SandMove"+Random.Range(1, 7);

			Vector3 targetPos = GameEngine.GetInstance ().GetCubePosition (_xCo, _yCo);

			// The target is the cube position minus half a tile on each axis: a cube at (200, 120)
			// with 80-unit tiles gives (160, 80).
			targetPos = new Vector3(targetPos.x - GameEngine.GetInstance ().tileWidth / 2, 
			                        targetPos.y - GameEngine.GetInstance ().tileHeight / 2,
			                        targetPos.z);

			// Exact equality is reliable here because each axis snaps onto the target once it is
			// within one step.
			if (transform.localPosition.x == targetPos.x && transform.localPosition.y == targetPos.y) {
				_moving = false;

				SetType(_type);

			} else {

				// The y and x axes are each moved in the same frame, so a diagonal move advances
				// both at once; z is always reset to 0.
				if(transform.localPosition.y != targetPos.y){

					if(transform.localPosition.y > targetPos.y){

						// When less than one step remains, the frame snaps to the target instead
						// of overshooting it.
						if(transform.localPosition.y - targetPos.y < MoveSpeed){
							transform.localPosition = new Vector3(transform.localPosition.x,
							                                      targetPos.y, 0);
						}else{
							
							transform.localPosition = new Vector3(transform.localPosition.x,
							                                      transform.localPosition.y - MoveSpeed, 0);
						}

					}else{

						if(targetPos.y - transform.localPosition.y < MoveSpeed){
							transform.localPosition = new Vector3(transform.localPosition.x,
							                                      targetPos.y, 0);
						}else{
							transform.localPosition = new Vector3(transform.localPosition.x, 
							                                      transform.localPosition.y + MoveSpeed, 0);
						}

					}


				}


				if (transform.localPosition.x != targetPos.x) {
					

					if (transform.localPosition.x > targetPos.x) {
						
						if (transform.localPosition.x - targetPos.x < MoveSpeed) {
							
							transform.localPosition = new Vector3 (targetPos.x, 
							                                       transform.localPosition.y, 0);

						} else {
							
							transform.localPosition = new Vector3 (transform.localPosition.x - MoveSpeed, 
							                                       transform.localPosition.y, 0);
						}
					} else {
						
						if (targetPos.x - transform.localPosition.x < MoveSpeed) {
							
							transform.localPosition = new Vector3 (targetPos.x, 
							                                       transform.localPosition.y, 0);
						} else {
							
							transform.localPosition = new Vector3 (transform.localPosition.x + MoveSpeed, 
							                                       transform.localPosition.y, 0);
						}
						
					}
				}

			}

		}
	}

	public void SetCordinate(int x, int y){
		_xCo = x;
		_yCo = y;
	}

	public int GetCOX(){
		return _xCo;
	}
	public int GetCOY(){
		return _yCo;
	}

	public void StartMove(){
		_moving = true;
	}

	/// <summary>
	/// Gives 160 units per second scaled by frame time, so a deltaTime of 0.02 moves 3.2 units per
	/// frame.
	/// </summary>
	public float MoveSpeed{
		get{
			return MOVE_SPEED * Time.deltaTime;
		}
	}

	/// <summary>
	/// The type is stored so that arrival can reapply it. Types other than 664 and 665 are only
	/// stored.
	/// </summary>
	public void SetType(int t){
		_type = t;

		// The sprite is fetched here as well because SetType can run before Start.
		if (_sprite == null)
		{
			_sprite = GetComponent(typeof(UISprite)) as UISprite;
		}

		switch (t) {
		case 664:
			_sprite.spriteName = "CubeSand1";
			StageManager.GetInstance().SetBackgroundFrameSand1(_xCo, _yCo);
			break;
		case 665:
			_sprite.spriteName = "CubeSand2";
			StageManager.GetInstance().SetBackgroundFrameSand2(_xCo, _yCo);
			break;
		}
	}

}
