/*
 * Animates a booster piece that stretches as it slides to TargetPos, then shrinks to a sliver and
 * applies its power to CubeObj before destroying itself. Start runs a move tween and a scale tween
 * together over 0.15 s. When the move completes it calls MoveTweenCompleteHandle, which starts a
 * second 0.15 s scale; that scale's completion calls ScaleTweenCompleteHandle. iTween calls these
 * handlers by their string names, so renaming them breaks the chain. TargetPos, PowerFlag and
 * CubeObj must be set before Start.
 */
using System;
using UnityEngine;

public class KingBoosterPowerPieceScript : MonoBehaviour
{
	private const float TWEEN_TIME = 0.15f;
	private UISprite _sprite;
	private int targetX;
	private int targetY;
	private Vector3 targetPos;
	private int powerFalg;
	private GameObject cubeObj;

	public Vector3 TargetPos
	{
		get
		{
			return this.targetPos;
		}
		set
		{
			this.targetPos = value;
		}
	}

	public int PowerFlag
	{
		get
		{
			return this.powerFalg;
		}
		set
		{
			this.powerFalg = value;
		}
	}

	public GameObject CubeObj
	{
		get
		{
			return this.cubeObj;
		}
		set
		{
			this.cubeObj = value;
		}
	}

	private void Start()
	{
		iTween.MoveTo(base.gameObject, iTween.Hash(new object[]
		{
			"position",
			this.targetPos,
			"time",
			TWEEN_TIME,
			"islocal",
			true,
			"easetype",
			iTween.EaseType.linear,
			"onComplete",
			"MoveTweenCompleteHandle",
			"onCompleteTarget",
			base.gameObject
		}));
		iTween.ScaleTo(base.gameObject, iTween.Hash(new object[]
		{
			"scale",
			new Vector3(100f, 40f, 1f),
			"time",
			TWEEN_TIME,
			"islocal",
			true,
			"easetype",
			iTween.EaseType.linear
		}));
		this._sprite = (base.GetComponent(typeof(UISprite)) as UISprite);
		// Flags 2 to 5 tint the sprite yellow, red, green and magenta; any other value keeps its
		// current color.
		switch (this.PowerFlag)
		{
		case 2:
			this._sprite.color = new Color(1f, 1f, 0f, 1f);
			return;
		case 3:
			this._sprite.color = new Color(1f, 0f, 0f, 1f);
			return;
		case 4:
			this._sprite.color = new Color(0f, 1f, 0f, 1f);
			return;
		case 5:
			this._sprite.color = new Color(1f, 0f, 1f, 1f);
			return;
		default:
			return;
		}
	}

	private void MoveTweenCompleteHandle()
	{
		iTween.ScaleTo(base.gameObject, iTween.Hash(new object[]
		{
			"scale",
			new Vector3(8f, 2f, 1f),
			"time",
			TWEEN_TIME,
			"islocal",
			true,
			"easetype",
			iTween.EaseType.linear,
			"onComplete",
			"ScaleTweenCompleteHandle",
			"onCompleteTarget",
			base.gameObject
		}));
	}

	private void ScaleTweenCompleteHandle()
	{
		// Without a cube, the piece still destroys itself.
		if (this.cubeObj != null)
		{
			GameCube gameCube = this.cubeObj.GetComponent(typeof(GameCube)) as GameCube;
			gameCube.DisplaySuperPowerLightAnim();
			// Flags 2 to 4 destroy the cube, and 5 and 6 raise its OutputNum by one; any other
			// flag only shows the light animation.
			switch (this.powerFalg)
			{
			case 2:
				gameCube.DestroyMeByPower(false);
				break;
			case 3:
				gameCube.DestroyMeByPower(false);
				break;
			case 4:
				gameCube.DestroyMeByPower(false);
				break;
			case 5:
				gameCube.OutputNum++;
				break;
			case 6:
				gameCube.OutputNum++;
				break;
			}
		}
		UnityEngine.Object.Destroy(base.gameObject);
	}

	private void Update()
	{
	}
}
