/*
 * The spider of a spider chain that has turned into a net, jumping to a neighbouring tile.
 * SetDirection and SetThisXY are called before Start. Start takes the neighbour of (thisX, thisY)
 * in the direction (1 up, 2 down, 3 left, 4 right); with a direction below 0 it tries the four
 * neighbours from a random one and takes the first CanSpiderSetToCube accepts. The spider flies
 * there over FLAY_FRAMES frames and chains that tile as a new spider (TryToChangeCubeToSpider).
 * With no such tile it vanishes. PowerBirth at Start is matched by PowerDestroy on every exit.
 */
using UnityEngine;

public class SpiderBulletScript : MonoBehaviour
{
	public const int FLAY_FRAMES = 20;

	private int direction = -1;
	private int _thisX;
	private int _thisY;

	private bool _targetFound = false;
	private int _targetX;
	private int _targetY;
	private int _frameIndex = 0;

	void Start ()
	{
		GameEngine.GetInstance().PowerBirth();
		_frameIndex = 0;

		int tries = 1;
		if (direction < 0) {
			direction = Random.Range(1, 5);
			tries = 4;
		}

		for (int i = 0; i < tries; i++) {
			int d = (direction - 1 + i) % 4 + 1;
			int x = _thisX;
			int y = _thisY;
			switch (d) {
				case 1: x++; break;
				case 2: x--; break;
				case 3: y--; break;
				default: y++; break;
			}
			if (GameEngine.GetInstance().CanSpiderSetToCube(x, y)) {
				_targetFound = true;
				_targetX = x;
				_targetY = y;
				break;
			}
		}
	}

	void Update ()
	{
		if (!_targetFound) {
			Destroy(gameObject);
			GameEngine.GetInstance().PowerDestroy();
			return;
		}
		_frameIndex++;

		Vector3 targetPos = GameEngine.GetInstance().GetCubePosition(_targetX, _targetY);
		if (_frameIndex >= FLAY_FRAMES) {
			// A new spider starts with no life used, as the stage set-up gives it.
			GameEngine.GetInstance().TryToChangeCubeToSpider(_targetX, _targetY, 0, 0);
			Destroy(gameObject);
			GameEngine.GetInstance().PowerDestroy();
		} else {
			Vector3 m = (targetPos - transform.localPosition) / (FLAY_FRAMES - _frameIndex);
			transform.localPosition += new Vector3(m.x, m.y, 0);
		}
	}

	public void SetDirection(int direct)
	{
		direction = direct;
	}

	public void SetThisXY(int xCo, int yCo)
	{
		_thisX = xCo;
		_thisY = yCo;
	}
}
