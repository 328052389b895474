/*
 * The drill booster. GameCube places it on GameEngine's power panel at the left end of the row of
 * the tile the player touched (x 0, that tile's y). It drills in to the row's first tile over
 * FLAY_FRAMES frames and there sets off the engine's row power (POWER_ROW), which clears the row.
 * GameEngine.FlyingPropsNum goes up in Start and down when it fires, so it counts boosters under way.
 */
using UnityEngine;

public class ZuanPropBulletScript : MonoBehaviour {

	public const int FLAY_FRAMES = 24;

	private int _row;
	private int _frameIndex;

	// Use this for initialization
	void Start () {
		_frameIndex = 0;
		_row = (int)(transform.localPosition.y / GameEngine.GetInstance().tileHeight);
		GameEngine.GetInstance().FlyingPropsNum += 1;
	}

	// Update is called once per frame
	void Update () {
		_frameIndex++;

		if (_frameIndex >= FLAY_FRAMES) {
			Destroy(gameObject);
			GameEngine.GetInstance().InvokePowerGemEx(_row, 0, (int)GameCube.CommandPower.POWER_ROW, null);
			GameEngine.GetInstance().FlyingPropsNum -= 1;
		} else {
			Vector3 m = (GameEngine.GetInstance().GetCubePosition(_row, 0) - transform.localPosition) / (FLAY_FRAMES - _frameIndex);
			transform.localPosition = new Vector3(transform.localPosition.x + m.x, transform.localPosition.y, transform.localPosition.z);
		}
	}
}
