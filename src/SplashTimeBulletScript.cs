/*
 * A bullet of the end-of-level splash time: it flies from the top banner to the tile (row, col)
 * given by SetTarget, which must be called before Start, and turns that fruit into a row or column
 * power cube. PowerBirth at Start and PowerDestroy on every exit keep the splash loop waiting
 * (HavePowerSplashing) until the bullet has landed; SplashBulletNum counts the splash bullets.
 */
using UnityEngine;

public class SplashTimeBulletScript : MonoBehaviour
{
	public const int FLAY_FRAMES = 30;

	private int _targetRow;
	private int _targetCol;
	private GameCube targetScript = null;
	private int _frameIndex = 0;

	void Start ()
	{
		_frameIndex = 0;
		targetScript = GameEngine.GetInstance().GetCubeScriptWithTarget(_targetRow, _targetCol);
		GameEngine.GetInstance().PowerBirth();
		GameEngine.GetInstance().SplashBulletNum += 1;
	}

	void Update ()
	{
		_frameIndex++;

		if (targetScript == null) {
			Destroy(gameObject);
			GameEngine.GetInstance().SplashBulletNum -= 1;
			GameEngine.GetInstance().PowerDestroy();
			return;
		}

		if (_frameIndex >= FLAY_FRAMES) {
			if (!targetScript.IsPowerCube()) {
				// 2 destroys the row, 3 the column.
				targetScript.ChangeToPowerCube(Random.Range(2, 4));
			}
			Destroy(gameObject);
			GameEngine.GetInstance().SplashBulletNum -= 1;
			GameEngine.GetInstance().PowerDestroy();
		} else {
			Vector3 m = (targetScript.transform.position - transform.position) / (FLAY_FRAMES - _frameIndex);
			transform.position = new Vector3(transform.position.x + m.x, transform.position.y + m.y, transform.position.z);
		}
	}

	public void SetTarget(int row, int col)
	{
		_targetRow = row;
		_targetCol = col;
	}
}
