/*
 * The snow monster's attack: it plays for ATTACK_FRAMES frames and then freezes a random fruit
 * (ChangeARandomCubeToSpreadIce) and removes itself. It needs no set-up from its caller. It is
 * counted with PowerBirth/PowerDestroy while it plays, like the other pieces that change the board.
 */
using UnityEngine;

public class SnowMonsterBulletScript : MonoBehaviour
{
	public const int ATTACK_FRAMES = 30;

	private int _frameIndex = 0;

	void Start ()
	{
		_frameIndex = 0;
		GameEngine.GetInstance().PowerBirth();
	}

	void Update ()
	{
		_frameIndex++;

		if (_frameIndex >= ATTACK_FRAMES) {
			GameEngine.GetInstance().ChangeARandomCubeToSpreadIce();
			Destroy(gameObject);
			GameEngine.GetInstance().PowerDestroy();
		}
	}
}
