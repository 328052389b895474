/*
 * Drives a power projectile that flies in one straight direction with rising speed and animates
 * its sprite. Each frame it asks GameEngine to raise output at the tile under it. Start calls
 * GameEngine.PowerBirth, and each exit past the board's edges calls PowerDestroy. SetDirection
 * must run before Start, because Start rotates the four child sprites for the direction once; the
 * default direction is up.
 */
using System;
using UnityEngine;

public class KingCubePowerPieceScript : MonoBehaviour
{
	/// <summary>
	/// Distance beyond the board edges, in local units, at which the projectile is removed.
	/// </summary>
	private const int OFFSCREEN_MARGIN = 200;
	public const int DIRECT_UP = 1;
	public const int DIRECT_DOWN = 2;
	public const int DIRECT_LFET = 3;
	public const int DIRECT_RIGHT = 4;
	private UISprite _sprite;
	private UISprite _StarSprite1;
	private UISprite _StarSprite2;
	private UISprite _StarSprite3;
	private int direction = DIRECT_UP;
	private int frameIndex;
	private const int FRAME_GAP = 6;
	/// <summary>
	/// Starting speed in local units per second; Update adds 5 each frame.
	/// </summary>
	private int SPEED = 420;

	private void Start()
	{
		this._sprite = ((base.transform.Find("CubePowerPiece").GetComponent(typeof(UISprite)) as UISprite));
		this._StarSprite1 = ((base.transform.Find("CubePowerPiece1").GetComponent(typeof(UISprite)) as UISprite));
		this._StarSprite2 = ((base.transform.Find("CubePowerPiece2").GetComponent(typeof(UISprite)) as UISprite));
		this._StarSprite3 = ((base.transform.Find("CubePowerPiece3").GetComponent(typeof(UISprite)) as UISprite));
		this._sprite.depth = 162;
		GameEngine.GetInstance().PowerBirth();
		// Right (4) and any unknown value leave the sprites unrotated.
		switch (this.direction)
		{
		case DIRECT_UP:
			this._sprite.transform.Rotate(new Vector3(0f, 0f, 1f), 90f);
			this._StarSprite1.transform.Rotate(new Vector3(0f, 0f, 1f), 90f);
			this._StarSprite2.transform.Rotate(new Vector3(0f, 0f, 1f), 90f);
			this._StarSprite3.transform.Rotate(new Vector3(0f, 0f, 1f), 90f);
			break;
		case DIRECT_DOWN:
			this._sprite.transform.Rotate(new Vector3(0f, 0f, 1f), 270f);
			this._StarSprite1.transform.Rotate(new Vector3(0f, 0f, 1f), 270f);
			this._StarSprite2.transform.Rotate(new Vector3(0f, 0f, 1f), 270f);
			this._StarSprite3.transform.Rotate(new Vector3(0f, 0f, 1f), 270f);
			break;
		case DIRECT_LFET:
			this._sprite.transform.Rotate(new Vector3(0f, 0f, 1f), 180f);
			this._StarSprite1.transform.Rotate(new Vector3(0f, 0f, 1f), 180f);
			this._StarSprite2.transform.Rotate(new Vector3(0f, 0f, 1f), 180f);
			this._StarSprite3.transform.Rotate(new Vector3(0f, 0f, 1f), 180f);
			break;
		}
	}

	private void Update()
	{
		// Speed rises per frame, not per second: after 60 frames it is 720 units/s.
		this.SPEED += 5;
		// A direction outside 1 to 4 leaves the projectile standing still.
		int num = this.direction;
		if (num != 1)
		{
			if (num != 2)
			{
				if (num != 3)
				{
					if (num == 4)
					{
						base.transform.localPosition = new Vector3(base.transform.localPosition.x + (float)this.SPEED * Time.deltaTime, base.transform.localPosition.y, base.transform.localPosition.z);
					}
				}
				else
				{
					base.transform.localPosition = new Vector3(base.transform.localPosition.x - (float)this.SPEED * Time.deltaTime, base.transform.localPosition.y, base.transform.localPosition.z);
				}
			}
			else
			{
				base.transform.localPosition = new Vector3(base.transform.localPosition.x, base.transform.localPosition.y - (float)this.SPEED * Time.deltaTime, base.transform.localPosition.z);
			}
		}
		else
		{
			base.transform.localPosition = new Vector3(base.transform.localPosition.x, base.transform.localPosition.y + (float)this.SPEED * Time.deltaTime, base.transform.localPosition.z);
		}
		this.frameIndex++;
		// Each of CubeBullet1 to CubeBullet7 shows for 6 frames, a 42-frame cycle; frameIndex 13
		// gives 13 / 6 = 2, so CubeBullet3 is shown.
		this._sprite.spriteName = "CubeBullet" + (this.frameIndex / FRAME_GAP % 7 + 1).ToString();
		if (base.transform.localPosition.x < -OFFSCREEN_MARGIN)
		{
			UnityEngine.Object.Destroy(base.gameObject);
			GameEngine.GetInstance().PowerDestroy();
		}
		if (base.transform.localPosition.x > GameEngine.GetInstance().tileWidth * GameEngine.GetInstance().colum + OFFSCREEN_MARGIN)
		{
			UnityEngine.Object.Destroy(base.gameObject);
			GameEngine.GetInstance().PowerDestroy();
		}
		// The lower bound moves with CurrentWindowStartRow rather than staying at row 0.
		if (base.transform.localPosition.y < GameEngine.GetInstance().tileHeight * GameEngine.GetInstance().CurrentWindowStartRow - OFFSCREEN_MARGIN)
		{
			UnityEngine.Object.Destroy(base.gameObject);
			GameEngine.GetInstance().PowerDestroy();
		}
		if (base.transform.localPosition.y > GameEngine.GetInstance().tileHeight * GameEngine.GetInstance().row + OFFSCREEN_MARGIN)
		{
			UnityEngine.Object.Destroy(base.gameObject);
			GameEngine.GetInstance().PowerDestroy();
		}
		// Row and column come from y and x by integer truncation toward zero, with row passed
		// first. With a tile width of 80, x = 250 gives column 3 and x = -30 gives column 0.
		GameEngine.GetInstance().IncreaseFruitsOutputWithTargetByTarget((int)(base.transform.localPosition.y / GameEngine.GetInstance().tileHeight), (int)(base.transform.localPosition.x / GameEngine.GetInstance().tileWidth));
	}

	/// <summary>
	/// Takes one of the DIRECT_* values.
	/// </summary>
	public void SetDirection(int direct)
	{
		this.direction = direct;
	}
}
