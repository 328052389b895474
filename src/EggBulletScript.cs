/*
 * An egg of a destroyed egg chain flying to the chain's last egg. FlyTo and SetType are called
 * right after instantiation, before Start. On arrival it calls DestroyMeEgg on the last egg, which
 * takes back the EggBulletNum the caller added and grows the egg once every bullet is in. While it
 * flies it is counted in GameEngine.EggFlyingNum. If the last egg has gone it removes itself.
 */
using UnityEngine;

public class EggBulletScript : MonoBehaviour
{
	public const int FLAY_FRAMES = 20;

	private UISprite _sprite;
	private int _type = 32;
	private GameCube targetScript = null;
	private int _frameIndex = 0;

	void Start ()
	{
		_sprite = GetComponent(typeof(UISprite)) as UISprite;
		// Egg types 32..35 use the sprites cubeEgg1..cubeEgg4.
		_sprite.spriteName = "cubeEgg" + (_type - 31);
		_sprite.MakePixelPerfect();

		_frameIndex = 0;
		GameEngine.GetInstance().EggFlyingNum += 1;
	}

	void Update ()
	{
		_frameIndex++;

		if (targetScript == null) {
			Destroy(gameObject);
			GameEngine.GetInstance().EggFlyingNum -= 1;
			return;
		}

		if (_frameIndex >= FLAY_FRAMES) {
			targetScript.DestroyMeEgg();
			Destroy(gameObject);
			GameEngine.GetInstance().EggFlyingNum -= 1;
		} else {
			Vector3 m = (targetScript.transform.localPosition - transform.localPosition) / (FLAY_FRAMES - _frameIndex);
			transform.localPosition += new Vector3(m.x, m.y, 0);
		}
	}

	public void FlyTo(GameCube tCube)
	{
		targetScript = tCube;
	}

	public void SetType(int t)
	{
		_type = t;
	}
}
