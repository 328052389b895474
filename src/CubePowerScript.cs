/*
 * The power orb that sits on a tile while a long drag chain is held. FlyToRandomFruit launches it:
 * it picks a plain fruit on the board, flies there over FLAY_FRAMES frames and turns that fruit into
 * a power cube of PowerType (a random bomb, row or column power when the caller set none). While it
 * flies it is counted by NotifyCubePowerFlyStarted/Stopped and PowerGenNumIncrease/Decrease, which
 * holds the board like the other power-making bullets. With no target it removes itself at once.
 */
using UnityEngine;

public class CubePowerScript : MonoBehaviour
{
	public enum POWER_TYPE
	{
		POWER_TYPE_BOMB_EIGHT = 1,
		POWER_TYPE_DESTROY_ROW = 2,
		POWER_TYPE_DESTROY_COLUMN = 3,
		POWER_TYPE_DESTROY_THIS_TYPE = 5,
		POWER_TYPE_BOMB_FIVE = 6,
	}

	public const int FLAY_FRAMES = 30;

	private int _powerType = 0;
	private GameCube targetScript = null;
	private bool _flyingFlag = false;
	private int _frameIndex = 0;

	public int PowerType {
		set {
			_powerType = value;
		}
	}

	void Update ()
	{
		// Until it is launched the orb only rides on its tile.
		if (!_flyingFlag) {
			return;
		}
		_frameIndex++;

		if (targetScript == null) {
			FlyStopped();
			return;
		}

		if (_frameIndex >= FLAY_FRAMES) {
			if (!targetScript.IsPowerCube()) {
				targetScript.ChangeToPowerCube(_powerType);
			}
			FlyStopped();
		} else {
			Vector3 m = (targetScript.transform.position - transform.position) / (FLAY_FRAMES - _frameIndex);
			transform.position = new Vector3(transform.position.x + m.x, transform.position.y + m.y, transform.position.z);
		}
	}

	public void FlyToRandomFruit()
	{
		int xCo;
		int yCo;

		GameEngine.GetInstance().NotifyCubePowerFlyStarted();
		GameEngine.GetInstance().PowerGenNumIncrease();

		GameObject target = GameEngine.GetInstance().GetARandomFruitForPower(out xCo, out yCo);
		if (target != null) {
			targetScript = target.GetComponent(typeof(GameCube)) as GameCube;
		}
		if (_powerType == 0) {
			_powerType = Random.Range(1, 4);
		}
		_frameIndex = 0;
		_flyingFlag = true;
	}

	private void FlyStopped()
	{
		_flyingFlag = false;
		Destroy(gameObject);
		GameEngine.GetInstance().PowerGenNumDecrease();
		GameEngine.GetInstance().NotifyCubePowerFlyStopped();
	}
}
