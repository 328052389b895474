/*
 * Flies a sprite bullet to a moving targetTransform. It first falls down and left for 0.25
 * seconds, then homes in over 60 frames while shrinking. On arrival it plays a sound and credits
 * Output units of cubeType to StageManager. StartFallCo ends the fall by clearing _fallingFlag,
 * which Update reads every frame. Each removal lowers GameEngine's FlyingGatherBulletSpriteNum.
 */
using System;
using System.Collections;
using UnityEngine;

public class GatherGeneralSpriteBulletScript : MonoBehaviour
{
	private const float speed = 56f;
	public Transform targetTransform;
	public int cubeType;
	private int _frames;
	private float _targetX;
	private float _targetY;
	private const int FLY_FRAMES = 60;
	private float _speedFacter;
	private const float X_OFFSET_FACTOR = 0.3f;
	private const float Y_OFFSET_FACTOR = 0.25f;
	private const float FALLING_TIME = 0.25f;
	private const float FALL_X_SPEED = -36f;
	private const float FALL_Y_SPEED = -150f;
	private int offsetDirection = 1;
	private bool _fallingFlag = true;
	private int _output = 1;
	private int _leftDirection;

	public int Output
	{
		get
		{
			return this._output;
		}
		set
		{
			this._output = value;
		}
	}

	/// <summary>
	/// true maps to 2 and false to 1; 0 means the flag was never set, so Start keeps its default
	/// direction.
	/// </summary>
	public bool LeftFlag
	{
		set
		{
			this._leftDirection = (value ? 2 : 1);
		}
	}

	private void Start()
	{
		this._frames = 0;
		this.offsetDirection = UnityEngine.Random.Range(1, 3);
		// The direction ends as 2 unless LeftFlag was set before Start.
		this.offsetDirection = 2;
		if (this._leftDirection != 0)
		{
			this.offsetDirection = this._leftDirection;
		}
		this._fallingFlag = true;
		base.StartCoroutine("StartFallCo");
	}

	private IEnumerator StartFallCo()
	{
		yield return new WaitForSeconds(FALLING_TIME);
		this._fallingFlag = false;
		yield break;
	}

	private void Update()
	{
		// A destroyed target compares equal to null in Unity, so the bullet is removed without
		// crediting anything, even while still falling.
		if (this.targetTransform == null)
		{
			UnityEngine.Object.Destroy(base.gameObject);
			GameEngine.GetInstance().FlyingGatherBulletSpriteNum--;
			return;
		}
		if (this._fallingFlag)
		{
			// Falls at 36 units/s left and 150 units/s down in local space.
			base.transform.localPosition = new Vector3(base.transform.localPosition.x + FALL_X_SPEED * Time.deltaTime, base.transform.localPosition.y + FALL_Y_SPEED * Time.deltaTime, base.transform.localPosition.z);
			return;
		}
		this._frames++;
		if (this._frames < FLY_FRAMES)
		{
			this._speedFacter += 0.008f;
			// The fraction of the remaining gap closed each frame grows by 0.008: it is 0.008 at
			// frame 1 and about 0.47 at frame 59, so the bullet starts slow and closes in fast.
			float stepX = (this.targetTransform.position.x - base.transform.position.x) * this._speedFacter;
			float stepY = (this.targetTransform.position.y - base.transform.position.y) * this._speedFacter;
			base.transform.position = new Vector3(base.transform.position.x + stepX, base.transform.position.y + stepY, base.transform.position.z);
			// Scale shrinks linearly from about 1.19 at frame 1 to 0.61 at frame 59.
			base.transform.localScale = new Vector3((float)(FLY_FRAMES - this._frames) * 0.6f / FLY_FRAMES + 0.6f, (float)(FLY_FRAMES - this._frames) * 0.6f / FLY_FRAMES + 0.6f, (float)(FLY_FRAMES - this._frames) * 0.6f / FLY_FRAMES + 0.6f);
			if (StageManager.GetInstance().StageMode == 13)
			{
				// Stage mode 13 always drifts toward positive x, whatever the direction. These
				// offsets are applied per frame and are not scaled by Time.deltaTime.
				base.transform.localPosition = new Vector3(base.transform.localPosition.x + (float)(FLY_FRAMES - this._frames) * X_OFFSET_FACTOR, base.transform.localPosition.y, base.transform.localPosition.z);
			}
			else if (this.offsetDirection == 1)
			{
				base.transform.localPosition = new Vector3(base.transform.localPosition.x + (float)(FLY_FRAMES - this._frames) * X_OFFSET_FACTOR, base.transform.localPosition.y, base.transform.localPosition.z);
			}
			else
			{
				base.transform.localPosition = new Vector3(base.transform.localPosition.x - (float)(FLY_FRAMES - this._frames) * X_OFFSET_FACTOR, base.transform.localPosition.y, base.transform.localPosition.z);
			}
			// Downward offset of (60 - frames) * 0.25, which is 14.75 at frame 1 and fades to
			// 0.25.
			base.transform.localPosition = new Vector3(base.transform.localPosition.x, base.transform.localPosition.y - (float)(FLY_FRAMES - this._frames) * Y_OFFSET_FACTOR, base.transform.localPosition.z);
			return;
		}
		MusicManager.GetInstance().PlaySE(5, 100, 3);
		base.gameObject.name = "unnamed";
		UnityEngine.Object.Destroy(base.gameObject);
		GameEngine.GetInstance().FlyingGatherBulletSpriteNum--;
		StageManager.GetInstance().AddGatherTypeN(this.cubeType, this._output);
	}
}
