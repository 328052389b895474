/*
 * The spider of a spider chain that has turned into a net, jumping to a neighbouring tile; it flies
 * as AxBulletScript does. SetDirection and SetThisXY are called before Start. It takes the neighbour
 * of (thisX, thisY) in the direction (1 up, 2 down, 3 left, 4 right); with a direction below 0 it
 * tries the four neighbours from a random one and takes the first CanSpiderSetToCube accepts, then
 * chains that tile as a new spider (TryToChangeCubeToSpider). With no such tile it vanishes.
 */
using UnityEngine;

public class SpiderBulletScript : AxBulletScript
{
	protected override void FindTarget ()
	{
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

	protected override void Land ()
	{
		// A new spider starts with no life used, as the stage set-up gives it.
		GameEngine.GetInstance().TryToChangeCubeToSpider(_targetX, _targetY, 0, 0);
	}
}
