/*
 * A bullet from a destroyed fruit to a trapped fruit of the same kind. FlyToFruit is called right
 * after instantiation. On arrival it adds one to the trapped fruit's TrappedCredit, whose setter
 * updates the count and frees the fruit when it is full. It keeps its clone name and stays under
 * the board panel while it flies, as GameEngine.TrapBulletFlying looks for it there. If the trapped
 * fruit has gone or is already free, it removes itself.
 */
using UnityEngine;

public class FruitTrappedBulletScript : MonoBehaviour
{
	public const int FLAY_FRAMES = 30;

	private GameCube targetScript = null;
	private int _frameIndex = 0;

	void Update ()
	{
		_frameIndex++;

		if (targetScript == null || !targetScript.Trapped) {
			Destroy(gameObject);
			return;
		}

		if (_frameIndex >= FLAY_FRAMES) {
			targetScript.TrappedCredit += 1;
			Destroy(gameObject);
		} else {
			Vector3 m = (targetScript.transform.localPosition - transform.localPosition) / (FLAY_FRAMES - _frameIndex);
			transform.localPosition += new Vector3(m.x, m.y, 0);
		}
	}

	public void FlyToFruit(GameObject target)
	{
		targetScript = target.GetComponent(typeof(GameCube)) as GameCube;
	}
}
