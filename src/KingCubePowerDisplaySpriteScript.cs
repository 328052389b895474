/*
 * Cycles a power-type sprite animation, changing the frame once every five Update calls.
 */
using UnityEngine;

public class KingCubePowerDisplaySpriteScript : MonoBehaviour
{
	private UISprite _sprite;
	private int frameIndex;
	private int rateControl;
	public const int RATE_CONTROL_GAP = 5;
	public const int POWER_BOMB_FRAME_MAX = 15;
	public const int POWER_ROW_FRAME_MAX = 5;
	public const int POWER_COLUM_FRAME_MAX = 6;
	public const int POWER_TYPE_FRAME_MAX = 16;
	private int powerType = 1;

	public int PowerType
	{
		set
		{
			this.powerType = value;
		}
	}

	private void Start()
	{
		this._sprite = (base.GetComponent(typeof(UISprite)) as UISprite);
		this._sprite.MakePixelPerfect();
		this._sprite.depth = 100;
	}

	private void Update()
	{
		this.rateControl++;
		// Acts only on Update calls 1, 6, 11 and so on.
		if (this.rateControl % 5 != 1)
		{
			return;
		}
		switch (this.powerType)
		{
		case 1:
			// Each name is the prefix plus a two-digit index, so frameIndex 3 gives yellow_00003.
			// The loops have 15, 5, 6 and 16 frames for types 1, 2, 3 and 5, matching the
			// POWER_*_FRAME_MAX values; any other type leaves the name unchanged.
			this._sprite.spriteName = "yellow_000" + this.frameIndex.ToString("00");
			this.frameIndex++;
			if (this.frameIndex >= 15)
			{
				this.frameIndex = 0;
			}
			break;
		case 2:
			this._sprite.spriteName = "red_000" + this.frameIndex.ToString("00");
			this.frameIndex++;
			if (this.frameIndex >= 5)
			{
				this.frameIndex = 0;
			}
			break;
		case 3:
			this._sprite.spriteName = "blue_000" + this.frameIndex.ToString("00");
			this.frameIndex++;
			if (this.frameIndex >= 6)
			{
				this.frameIndex = 0;
			}
			break;
		case 5:
			this._sprite.spriteName = "dark_000" + this.frameIndex.ToString("00");
			this.frameIndex++;
			if (this.frameIndex >= 16)
			{
				this.frameIndex = 0;
			}
			break;
		}
		// Resizes the sprite to the pixel size of the new frame.
		this._sprite.MakePixelPerfect();
	}
}
