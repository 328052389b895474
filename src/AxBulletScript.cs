/*
 * The ax of a destroyed ax tile jumping on. SetDirection and SetThisXY are called before Start.
 * Start walks from (thisX, thisY) in the direction (1 up, 2 down, 3 left, 4 right; below 0 a random
 * one) while CanAxMoveToCube allows, up to the first tile CanAxSetToCube accepts. The ax flies there
 * over FLAY_FRAMES frames and turns that tile into an ax (TryToChangeCubeToAx). With no such tile it
 * vanishes. PowerBirth at Start is matched by PowerDestroy on every exit.
 */
using UnityEngine;

public class AxBulletScript : MonoBehaviour
{
	public const int FLAY_FRAMES = 20;

	protected int direction = -1;
	protected int _thisX;
	protected int _thisY;

	protected bool _targetFound = false;
	protected int _targetX;
	protected int _targetY;
	private int _frameIndex = 0;

	void Start ()
	{
		GameEngine.GetInstance().PowerBirth();
		_frameIndex = 0;
		FindTarget();
	}

	protected virtual void FindTarget ()
	{
		if (direction < 0) {
			direction = Random.Range(1, 5);
		}

		int x = _thisX;
		int y = _thisY;
		while (true) {
			switch (direction) {
				case 1: x++; break;
				case 2: x--; break;
				case 3: y--; break;
				default: y++; break;
			}
			if (!GameEngine.GetInstance().CanAxMoveToCube(x, y)) {
				break;
			}
			if (GameEngine.GetInstance().CanAxSetToCube(x, y)) {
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
			Land();
			Destroy(gameObject);
			GameEngine.GetInstance().PowerDestroy();
		} else {
			Vector3 m = (targetPos - transform.localPosition) / (FLAY_FRAMES - _frameIndex);
			transform.localPosition += new Vector3(m.x, m.y, 0);
		}
	}

	protected virtual void Land ()
	{
		GameEngine.GetInstance().TryToChangeCubeToAx(_targetX, _targetY);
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
