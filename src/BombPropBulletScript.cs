/*
 * The bomb booster. It is placed on the booster slot of the bottom banner and SetTargetCube, called
 * before Start, names the tile the player touched. It flies to that tile over FLAY_FRAMES frames and
 * there blows up the 3x3 block around it (InvokeBombSquare). GameEngine.FlyingPropsNum goes up in
 * Start and down when it lands or when its target has gone, so it counts boosters still flying.
 */
using UnityEngine;

public class BombPropBulletScript : MonoBehaviour {

	public const int FLAY_FRAMES = 24;

	private GameCube _targetCube;
	private int _frameIndex;

	// Use this for initialization
	void Start () {
		_frameIndex = 0;
		GameEngine.GetInstance().FlyingPropsNum += 1;
	}

	// Update is called once per frame
	void Update () {
		_frameIndex++;

		if (_targetCube == null) {
			Destroy(gameObject);
			GameEngine.GetInstance().FlyingPropsNum -= 1;
			return;
		}

		if (_frameIndex >= FLAY_FRAMES) {
			Destroy(gameObject);
			GameEngine.GetInstance().InvokeBombSquare(_targetCube.GetCOX(), _targetCube.GetCOY());
			GameEngine.GetInstance().ResetBackgroundBlockFlags();
			GameEngine.GetInstance().FlyingPropsNum -= 1;
		} else {
			Vector3 m = (_targetCube.transform.position - transform.position) / (FLAY_FRAMES - _frameIndex);
			transform.position = new Vector3(transform.position.x + m.x, transform.position.y + m.y, transform.position.z);
		}
	}

	public void SetTargetCube(GameCube tCube) {
		_targetCube = tCube;
	}
}
