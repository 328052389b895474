/*
 * Drives one board cube's short idle and feedback animations, its touch input and its removal from
 * the board. CheckSniff advances whichever animation the _sniff code selects, and StopSniff ends
 * it; each animation bounces an amount between thresholds and turns it into a scale, a vertical
 * offset from the saved position, or a rotation. OnPress filters a touch through engine state,
 * active boosters and blocking cube kinds, records where a press starts, and on release uses
 * CheckDirection to report either a drag or a click to GameEngine. NotifyDestroyed and
 * DiamondGather spawn effect objects, tell GameEngine the cell is gone, hand any power object to
 * the power panel, and destroy the cube.
 */
using System;
using UnityEngine;

public partial class GameCube : MonoBehaviour
{
	/// <summary>
	/// Advances the active animation by one step and does nothing while the cube is pending a fall
	/// or destroy or is moving. Most cases pair a direction flag with a phase counter (the
	/// ScaleTimes fields): phase 1 overshoots, phase 2 settles, and phase 3 leaves the amount
	/// unchanged. StopSniff never resets these counters, so a later run continues from whatever
	/// phase the last run left. Case 5, and any value without a case, does nothing.
	/// </summary>
	private void CheckSniff()
	{
		if (_pendingFall || _pendingDestroy || _moving)
		{
			return;
		}
		// Zero or a negative value means no animation is running.
		if (_sniff > 0)
		{
			switch (_sniff)
			{
				// Grows the cube's x and y scale at 3 per second up to 1.3, then shrinks it back
				// to 1. At 60 frames per second the step is about 0.05, so each leg takes roughly
				// six frames. Phases 2 and 3 keep the amount fixed but still reapply the scale
				// below.
				case 8:
					if (sniffOutputIncreaseDirection)
					{
						switch (sniffOutputIncreaseScaleTimes)
						{
							case 1:
								sniffOutputIncreaseAmt += 3.0f * Time.deltaTime;
								if (sniffOutputIncreaseAmt >= 1.3f)
								{
									sniffOutputIncreaseDirection = false;
								}
								break;
							case 2:
								break;
							case 3:
								break;
						}
					}
					else
					{
						switch (sniffOutputIncreaseScaleTimes)
						{
							case 1:
								sniffOutputIncreaseAmt -= 3.0f * Time.deltaTime;
								if (sniffOutputIncreaseAmt <= 1f)
								{
									// Ends the animation here without calling StopSniff, after
									// setting the same unit scale that StopSniff would set for
									// case 8.
									_sniff = 0;
									transform.localScale = new Vector3(1f, 1f, 1f);
									return;
								}
								break;
							case 2:
								break;
							case 3:
								break;
						}
					}
					// The z scale stays at 1, so only the sprite's plane is resized.
					transform.localScale = new Vector3(1.0f * sniffOutputIncreaseAmt, 1.0f * sniffOutputIncreaseAmt, 1f);
					break;
				// Moves the amount from its start up to 1.2 at 1.16 per second, then back down to
				// 1.1. The animation then ends by clearing _sniff directly, so the position
				// written on the previous frame stays in place.
				case 7:
					if (sniffDestroyScaleDirection)
					{
						switch (sniffDestroyScaleTimes)
						{
							case 1:
								sniffDestroyScaleAmt += 1.16f * Time.deltaTime;
								if (sniffDestroyScaleAmt >= 1.2f)
								{
									sniffDestroyScaleDirection = false;
								}
								break;
							case 2:
								break;
							case 3:
								break;
						}
					}
					else
					{
						switch (sniffDestroyScaleTimes)
						{
							case 1:
								sniffDestroyScaleAmt -= 1.16f * Time.deltaTime;
								if (sniffDestroyScaleAmt <= 1.1f)
								{
									_sniff = 0;
									return;
								}
								break;
							case 2:
								break;
							case 3:
								break;
						}
					}
					{
						// Amounts above 1 give a negative offset. For example, an amount of 1.15
						// with a tileHeight of 80 gives 80 × (1 − 1.15) = −12, so the cube sits 12
						// units below its saved y.
						float num = GameEngine.GetInstance().tileHeight * (1f - sniffDestroyScaleAmt);
						transform.localPosition = new Vector3(_sniffOriPosition.x, _sniffOriPosition.y + num, _sniffOriPosition.z);
					}
					break;
				// In phase 1 the amount rises to 1.08, falls back to 1, then switches to phase 2
				// and stops. The next run in phase 2 rises to SPLIT_SCALE_STEP and stops in phase
				// 3. Both speeds are 3 per second.
				case 1:
					if (sniffFallJumpDirection)
					{
						switch (sniffFallJumpScaleTimes)
						{
							case 1:
								sniffFallJumpWScaleAmt += 3.0f * Time.deltaTime;
								if (sniffFallJumpWScaleAmt >= 1.08f)
								{
									sniffFallJumpDirection = false;
								}
								break;
							case 2:
								sniffFallJumpWScaleAmt += 3.0f * Time.deltaTime;
								if (sniffFallJumpWScaleAmt >= SPLIT_SCALE_STEP)
								{
									sniffFallJumpDirection = false;
									sniffFallJumpScaleTimes = 3;
									// StopSniff puts back the saved position and rotation when a
									// backup exists.
									StopSniff();
									return;
								}
								break;
							case 3:
								break;
						}
					}
					else
					{
						switch (sniffFallJumpScaleTimes)
						{
							case 1:
								sniffFallJumpWScaleAmt -= 3.0f * Time.deltaTime;
								if (sniffFallJumpWScaleAmt <= 1f)
								{
									sniffFallJumpScaleTimes = 2;
									sniffFallJumpDirection = true;
									StopSniff();
									return;
								}
								break;
							case 2:
								sniffFallJumpWScaleAmt -= 3.0f * Time.deltaTime;
								if (sniffFallJumpWScaleAmt <= 1f)
								{
									sniffFallJumpScaleTimes = 3;
									sniffFallJumpDirection = true;
									StopSniff();
									return;
								}
								break;
							case 3:
								break;
						}
					}
					{
						float y = GameEngine.GetInstance().tileHeight * (1f - sniffFallJumpWScaleAmt);
						transform.localPosition = new Vector3(_sniffOriPosition.x, _sniffOriPosition.y + y, _sniffOriPosition.z);
					}
					break;
				// From 1, the amount dips to 0.88 (the cube rises 0.12 tile heights), climbs to
				// 1.06, switches to phase 2, then dips to 0.99 and stops, moving at 1 per second
				// throughout.
				case 2:
					if (sniffSelectJumpDirection)
					{
						switch (sniffSelectJumpScaleTimes)
						{
							case 1:
								sniffSelectJumpWScaleAmt -= 1.0f * Time.deltaTime;
								if (sniffSelectJumpWScaleAmt <= 0.88f)
								{
									sniffSelectJumpDirection = false;
								}
								break;
							case 2:
								sniffSelectJumpWScaleAmt -= 1.0f * Time.deltaTime;
								if (sniffSelectJumpWScaleAmt <= 0.99f)
								{
									sniffSelectJumpDirection = false;
									StopSniff();
									return;
								}
								break;
							case 3:
								break;
						}
					}
					else
					{
						switch (sniffSelectJumpScaleTimes)
						{
							case 1:
								sniffSelectJumpWScaleAmt += 1.0f * Time.deltaTime;
								if (sniffSelectJumpWScaleAmt >= 1.06f)
								{
									sniffSelectJumpScaleTimes = 2;
									sniffSelectJumpDirection = true;
								}
								break;
							case 2:
								sniffSelectJumpWScaleAmt += 1.0f * Time.deltaTime;
								if (sniffSelectJumpWScaleAmt >= 1f)
								{
									sniffSelectJumpScaleTimes = 3;
									sniffSelectJumpDirection = true;
									StopSniff();
									return;
								}
								break;
							case 3:
								break;
						}
					}
					{
						float selectJumpY = GameEngine.GetInstance().tileHeight * (1f - sniffSelectJumpWScaleAmt);
						transform.localPosition = new Vector3(_sniffOriPosition.x, _sniffOriPosition.y + selectJumpY, _sniffOriPosition.z);
					}
					break;
				// Steps by the fixed per-frame sniffStageJumpScaleStep instead of a deltaTime
				// rate, so the speed follows the frame rate. The path runs 1 → 0.84 → 1.09, then
				// in phase 2 → 0.95 → 1, ending in phase 3.
				case 3:
				{
					if (sniffStageJumpDirection)
					{
						switch (sniffStageJumpScaleTimes)
						{
							case 1:
								sniffStageJumpWScaleAmt -= sniffStageJumpScaleStep;
								if (sniffStageJumpWScaleAmt <= 0.84f)
								{
									sniffStageJumpDirection = false;
								}
								break;
							case 2:
								sniffStageJumpWScaleAmt -= sniffStageJumpScaleStep;
								if (sniffStageJumpWScaleAmt <= 0.95f)
								{
									sniffStageJumpDirection = false;
								}
								break;
							case 3:
								break;
						}
					}
					else
					{
						switch (sniffStageJumpScaleTimes)
						{
							case 1:
								sniffStageJumpWScaleAmt += sniffStageJumpScaleStep;
								if (sniffStageJumpWScaleAmt >= 1.09f)
								{
									sniffStageJumpScaleTimes = 2;
									sniffStageJumpDirection = true;
								}
								break;
							case 2:
								sniffStageJumpWScaleAmt += sniffStageJumpScaleStep;
								if (sniffStageJumpWScaleAmt >= 1f)
								{
									sniffStageJumpScaleTimes = 3;
									sniffStageJumpDirection = true;
									StopSniff();
									return;
								}
								break;
							case 3:
								break;
						}
					}
					float stageJumpY = GameEngine.GetInstance().tileHeight * (1f - sniffStageJumpWScaleAmt);
					transform.localPosition = new Vector3(_sniffOriPosition.x, _sniffOriPosition.y + stageJumpY, _sniffOriPosition.z);
					break;
				}
				// The amount goes up to 1.14, down to 0.93, then in phase 2 up to 1.04 and down to
				// 1, where it stops. Phase 1 and the phase-2 fall use a fixed 0.04 per frame,
				// while the phase-2 rise uses 3 per second.
				case 4:
					if (sniffDragSwipeDirection)
					{
						switch (sniffDragSwipeScaleTimes)
						{
							case 1:
								sniffDragSwipeWScaleAmt += 0.04f;
								if (sniffDragSwipeWScaleAmt >= 1.14f)
								{
									sniffDragSwipeDirection = false;
								}
								break;
							case 2:
								sniffDragSwipeWScaleAmt += 3.0f * Time.deltaTime;
								if (sniffDragSwipeWScaleAmt >= 1.04f)
								{
									sniffDragSwipeDirection = false;
								}
								break;
							case 3:
								break;
						}
						// Rotate is relative, so the 2-degree turns add up frame after frame. The
						// sign flips between the rising and falling legs and with
						// sniffDragSwipMagicFlag; StopSniff restores the saved rotation only when
						// a backup exists.
						gameObject.transform.Rotate(new Vector3(0f, 0f, 1f), (float)((!sniffDragSwipMagicFlag) ? -2 : 2));
					}
					else
					{
						switch (sniffDragSwipeScaleTimes)
						{
							case 1:
								sniffDragSwipeWScaleAmt -= 0.04f;
								if (sniffDragSwipeWScaleAmt <= 0.93f)
								{
									sniffDragSwipeScaleTimes = 2;
									sniffDragSwipeDirection = true;
								}
								break;
							case 2:
								sniffDragSwipeWScaleAmt -= 0.04f;
								if (sniffDragSwipeWScaleAmt <= 1f)
								{
									sniffDragSwipeScaleTimes = 3;
									sniffDragSwipeDirection = true;
									StopSniff();
									return;
								}
								break;
							case 3:
								break;
						}
						gameObject.transform.Rotate(new Vector3(0f, 0f, 1f), (float)((!sniffDragSwipMagicFlag) ? 2 : -2));
					}
					{
						float swipeJumpY = GameEngine.GetInstance().tileHeight * (1f - sniffDragSwipeWScaleAmt);
						transform.localPosition = new Vector3(_sniffOriPosition.x, _sniffOriPosition.y + swipeJumpY, _sniffOriPosition.z);
					}
					break;
				case 5:
					break;
				// Swings _sniffHorAmt by 0.05 per frame between plus and minus _sniffHorAmtMax,
				// reversing once it passes either limit.
				case 6:
					if (_sniffFlag)
					{
						_sniffHorAmt += 0.05f;
						if (_sniffHorAmt > _sniffHorAmtMax)
						{
							_sniffFlag = !_sniffFlag;
						}
					}
					else
					{
						_sniffHorAmt -= 0.05f;
						if (_sniffHorAmt < -_sniffHorAmtMax)
						{
							_sniffFlag = !_sniffFlag;
						}
					}
					// Adds the amount to the raw z component of the saved quaternion rather than
					// to an angle in degrees.
					transform.localRotation = new Quaternion(_sniffOriRotate.x, _sniffOriRotate.y, _sniffOriRotate.z + _sniffHorAmt, _sniffOriRotate.w);
					// Only ends near the rest pose. On each frame the amount is within 0.05 of
					// zero, Random.Range(0, 4) (whose upper bound is exclusive) gives a
					// one-in-four chance to stop.
					if (_sniffHorAmt < 0.05f && _sniffHorAmt > -0.05f && UnityEngine.Random.Range(0, 4) == 1)
					{
						StopSniff();
					}
					break;
			}
		}
	}

	/// <summary>
	/// Returns at once when no animation is active. Case 8 only resets the scale. For every other
	/// case the saved transform is restored only if _backupedPos is set; _sniff is cleared either
	/// way, while the phase counters and direction flags are left as they are.
	/// </summary>
	public void StopSniff()
	{
		if (_sniff <= 0)
		{
			return;
		}
		if (_sniff == 8)
		{
			transform.localScale = new Vector3(1f, 1f, 1f);
			_sniff = 0;
			return;
		}
		if (_backupedPos)
		{
			transform.localPosition = _sniffOriPosition;
			transform.localScale = _sniffOriScale;
			transform.localRotation = _sniffOriRotate;
			// Overrides the _sniffOriScale just restored, so after a restore the scale is always
			// 1, 1, 1.
			transform.localScale = new Vector3(1f, 1f, 1f);
		}
		_sniff = 0;
	}

	/// <summary>
	/// Compares the position stored on press with the current first touch. Returns 0 when there is
	/// no touch or the finger has moved less than 16 units.
	/// </summary>
	public int GetDragDirection()
	{
		int result = 0;
		if (Input.touchCount > 0)
		{
			result = CheckDirection(_touchStartPosition, Input.GetTouch(0).position);
		}
		return result;
	}

	/// <summary>
	/// Logs the cube's coordinates and each GameEngine busy state that is set; apart from logging,
	/// its only call is TestHaveDestroyingCubes.
	/// </summary>
	private void TestFlags()
	{
		Debug.Log(string.Concat(new object[]
		{
			" TestFlags [",
			_xCo,
			",",
			_yCo,
			"] Enter==================this._moving=",
			_moving
		}));
		Debug.Log(" TestFlags  pendingdestroy" + _pendingDestroy);
		if (GameEngine.GetInstance().HavePropsFlying())
		{
			Debug.Log(" TestFlags  HavePropsFlying");
		}
		if (GameEngine.GetInstance().HaveDestroyingCubes())
		{
			GameEngine.GetInstance().TestHaveDestroyingCubes();
			Debug.Log(" TestFlags  HaveDestroyingCubes");
		}
		if (GameEngine.GetInstance().HavePowerFlying() && !GameEngine.GetInstance().Splashing)
		{
			Debug.Log(" TestFlags  Splashing");
		}
		if (GameEngine.GetInstance().HavePowerFlying())
		{
			Debug.Log(" TestFlags  HavePowerFlying");
		}
		if (GameEngine.GetInstance().HaveEggFlying())
		{
			Debug.Log(" TestFlags  HaveEggFlying");
		}
		if (GameEngine.GetInstance().PowerAnimingFlag)
		{
			Debug.Log(" TestFlags  PowerAnimingFlag");
		}
		if (GameEngine.GetInstance().HaveBeansFlying())
		{
			Debug.Log(" TestFlags  HaveBeansFlying");
		}
		if (GameEngine.GetInstance().SplashingCubes)
		{
			Debug.Log(" TestFlags  SplashingCubes");
		}
		if (GameEngine.GetInstance().IsGamePause())
		{
			Debug.Log(" TestFlags  IsGamePause");
		}
		if (GameEngine.GetInstance().DestroyingCubes)
		{
			Debug.Log(" TestFlags  DestroyingCubes");
		}
		if (GameEngine.GetInstance().HaveMuskMoving())
		{
			Debug.Log(" TestFlags  HaveMuskMoving");
		}
		if (GameEngine.GetInstance().IsViewWindowMoving())
		{
			Debug.Log(" TestFlags  IsViewWindowMoving");
		}
		Debug.Log(" TestFlags  Leave==================");
	}

	/// <summary>
	/// Receives true when the cube is pressed and false when it is released. The guards run in
	/// order: engine busy states first, then the cube's own state, then active boosters (which take
	/// over the touch), then blocking cube kinds, and finally NotifyClickCube, which can consume
	/// the touch before normal press and drag handling.
	/// </summary>
	private void OnPress(bool press)
	{
		if (GameEngine.GetInstance().DestroyingCubes)
		{
			GameEngine.GetInstance().PrintDebugMessage(string.Concat(new object[]
			{
				"[",
				_xCo,
				",",
				_yCo,
				"] OnPress   DestroyingCubes"
			}));
			return;
		}
		if (GameEngine.GetInstance().HaveMuskMoving())
		{
			return;
		}
		if (GameEngine.GetInstance().IsViewWindowMoving())
		{
			return;
		}
		if (StageManager.GetInstance().CheckVictory())
		{
			return;
		}
		if (_moving)
		{
			GameEngine.GetInstance().PrintDebugMessage(string.Concat(new object[]
			{
				"[",
				_xCo,
				",",
				_yCo,
				"] OnPress   this._moving"
			}));
			return;
		}
		if (_covered)
		{
			GameEngine.GetInstance().PrintDebugMessage(string.Concat(new object[]
			{
				"[",
				_xCo,
				",",
				_yCo,
				"] OnPress   _covered"
			}));
			return;
		}
		// Any touch that gets past the state guards removes the hint marker, even if a later guard
		// rejects the touch.
		if (hintDot != null)
		{
			UnityEngine.Object.Destroy(hintDot);
			hintDot = null;
		}
		// Each booster fires only on release; the matching press is swallowed so it never reaches
		// the drag handling. When IsNonBoosterCanUse is true, the booster check is skipped and the
		// ordinary checks below apply.
		if (GameBottomBannerView.GetInstance().ChuiPressed && !IsNonBoosterCanUse())
		{
			if (!press)
			{
				GameObject gameObject = UnityEngine.Object.Instantiate(GameBottomBannerView.GetInstance().chuiPropBulletPrefab);
				// Parented to this cube, so the scale and offset below are in the cube's local
				// space.
				gameObject.transform.parent = transform;
				gameObject.transform.localScale = new Vector3(90f, 90f, 1f);
				gameObject.transform.localPosition = new Vector3(-60f, -40f, -2f);
				(gameObject.GetComponent(typeof(Boost2BulletScript)) as Boost2BulletScript).SetTargetCube(this);
				GameBottomBannerView.GetInstance().NotifyPropUsed(1);
			}
			return;
		}
		if (GameBottomBannerView.GetInstance().ZuanPressed && !IsNonBoosterCanUse())
		{
			if (!press)
			{
				GameObject zuanBullet = UnityEngine.Object.Instantiate(GameBottomBannerView.GetInstance().zuanPropBulletPrefab);
				// Placed at x 0 of the power panel, with this cube's local y and z copied across.
				zuanBullet.transform.parent = GameEngine.GetInstance()._powerPanel.transform;
				zuanBullet.transform.localScale = new Vector3(100f, 100f, 1f);
				zuanBullet.transform.localPosition = new Vector3(0f, transform.localPosition.y, transform.localPosition.z);
				GameBottomBannerView.GetInstance().NotifyPropUsed(2);
			}
			return;
		}
		if (GameBottomBannerView.GetInstance().BombPressed && !IsNonBoosterCanUse())
		{
			if (!press)
			{
				GameObject bombBullet = UnityEngine.Object.Instantiate(GameBottomBannerView.GetInstance().bombPropBulletPrefab);
				bombBullet.transform.parent = GameBottomBannerView.GetInstance().transform.parent;
				bombBullet.transform.localScale = new Vector3(100f, 100f, 1f);
				// Starts at the third prop button's world position, 0.1 closer on z, and is given
				// this cube as its target.
				bombBullet.transform.position = new Vector3(GameBottomBannerView.GetInstance().prop3Script.transform.position.x, GameBottomBannerView.GetInstance().prop3Script.transform.position.y, GameBottomBannerView.GetInstance().prop3Script.transform.position.z - 0.1f);
				BombPropBulletScript bombPropBulletScript = bombBullet.GetComponent(typeof(BombPropBulletScript)) as BombPropBulletScript;
				bombPropBulletScript.SetTargetCube(this);
				GameBottomBannerView.GetInstance().NotifyPropUsed(3);
			}
			return;
		}
		if (IsChained())
		{
			GameEngine.GetInstance().PrintDebugMessage(string.Concat(new object[]
			{
				"[",
				_xCo,
				",",
				_yCo,
				"] OnPress   IsChained"
			}));
			return;
		}
		if (IsMusked())
		{
			GameEngine.GetInstance().PrintDebugMessage(string.Concat(new object[]
			{
				"[",
				_xCo,
				",",
				_yCo,
				"] OnPress   IsChained"
			}));
			return;
		}
		if (IsBlackHole())
		{
			return;
		}
		if (IsPigCube())
		{
			return;
		}
		if (IsCaseCube())
		{
			return;
		}
		if (IsWhiteMineCube1() || IsWhiteMineCube2() || IsWhiteMineCube3())
		{
			return;
		}
		if (GameEngine.GetInstance().WhiteJewelsFlying)
		{
			return;
		}
		if (GameEngine.GetInstance().NotifyClickCube(_xCo, _yCo, gameObject))
		{
			return;
		}
		// Stores where touch 0 started so the release can measure the drag; this path relies on
		// touch input being present.
		if (press)
		{
			_press = true;
			_touchStartPosition = Input.GetTouch(0).position;
			GameEngine.GetInstance().NotifyCubePress(_xCo, _yCo, this, _touchStartPosition);
		}
		else
		{
			// A release counts only if this cube saw the matching press, and _press is cleared
			// either way.
			if (_press)
			{
				Vector3 position = Input.GetTouch(0).position;
				int num = CheckDirection(_touchStartPosition, position);
				// A cube pending destroy reports no release or drag, but a short tap below still
				// reaches NotifyClickCube.
				if (!_pendingDestroy)
				{
					GameEngine.GetInstance().NotifyCubeRelease(_xCo, _yCo);
					GameEngine.GetInstance().NotifyCubeDragged(_xCo, _yCo, num, gameObject);
				}
				// Direction 0 means the finger moved less than 16 units, so the release is treated
				// as a click.
				if (num <= 0)
				{
					GameEngine.GetInstance().NotifyClickCube(_xCo, _yCo, gameObject);
				}
			}
			_press = false;
		}
	}

	/// <summary>
	/// Classifies a swipe by its dominant axis: 4 is right, 3 is left, 1 is positive y and 2 is
	/// negative y; ties go to the vertical axis. For example, (20, −30) has a length of about 36
	/// and a larger |y| with y negative, so it returns 2; (10, 10) is about 14.1 long and returns
	/// 0.
	/// </summary>
	private int CheckDirection(Vector3 start, Vector3 end)
	{
		Vector3 a = end - start;
		if (a.magnitude < 16f)
		{
			return 0;
		}
		if (Mathf.Abs(a.x) > Mathf.Abs(a.y))
		{
			if (a.x > 0f)
			{
				return 4;
			}
			return 3;
		}
		else
		{
			if (a.y > 0f)
			{
				return 1;
			}
			return 2;
		}
	}

	private void DestroyByChui()
	{
	}

	/// <summary>
	/// With needCheckOverlap set, skips and returns false if a cube was already destroyed this
	/// frame. Otherwise it plays effects, notifies GameEngine according to the type, hands off any
	/// power object, destroys the cube, may send a trapped-fruit bullet, and returns true.
	/// </summary>
	private bool NotifyDestroyed(bool needCheckOverlap = false)
	{
		// The type is captured before any calls run, and every decision below uses this copy.
		int type = _type;
		if (needCheckOverlap && GameEngine.GetInstance().DestroyCubeCurrentFrameFlag)
		{
			return false;
		}
		// Set even when needCheckOverlap is false, so any later overlap-checked call in the same
		// frame is skipped.
		GameEngine.GetInstance().DestroyCubeCurrentFrameFlag = true;
		// Type 3 spawns a coin light beside the cube and a coin bullet under the top banner
		// instead of the sand destroy effect.
		if (type == 3)
		{
			GameObject gameObject = UnityEngine.Object.Instantiate(coinsLightPrefab);
			gameObject.transform.parent = transform.parent;
			gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
			gameObject.transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z - 10f);
			gameObject = (UnityEngine.Object.Instantiate(coinsBulletPrefab));
			gameObject.transform.parent = GameTopBannerView.GetInstance().transform;
			gameObject.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth, GameEngine.GetInstance().tileHeight, 1f);
			gameObject.transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z - 0.1f);
		}
		else if (_type == 65)
		{
		}
		else
		{
			InvokeDestroyEffect(false);
		}
		// These types, and power-caused destruction, go to type-specific GameEngine notifications.
		if (type == 24 || HaveDestroyedByPower || type == 747 || type == 745 || type == 27 || type == 65 || type == 949 || type == 950 || type == 960)
		{
			if (type == 27)
			{
				GameEngine.GetInstance().BugDestroyed = true;
				GameEngine.GetInstance().NotifyBugDestroyed(_xCo, _yCo, gameObject, _lastCOX, _lastCOY);
			}
			else if (type == 65)
			{
				GameEngine.GetInstance().NotifyEnemyDestroyed(_xCo, _yCo, gameObject, _lastCOX, _lastCOY);
			}
			else if (type == 24)
			{
				GameEngine.GetInstance().NotifyEnemyDestroyed(_xCo, _yCo, gameObject, _lastCOX, _lastCOY);
			}
			else if (type == 949 || type == 950 || type == 960)
			{
				GameEngine.GetInstance().NotifyEnemyDestroyed(_xCo, _yCo, gameObject, _lastCOX, _lastCOY);
			}
			else if (type == 747)
			{
				GameEngine.GetInstance().NotifyEnemyDestroyed(_xCo, _yCo, gameObject, _lastCOX, _lastCOY);
			}
			else if (type == 745)
			{
				GameEngine.GetInstance().NotifyBallDestroyed(_xCo, _yCo, gameObject, _lastCOX, _lastCOY);
			}
			else if (Selected || HaveDestroyedByPower)
			{
				GameEngine.GetInstance().NotifyCubeDestroyed(_xCo, _yCo, gameObject, _lastCOX, _lastCOY, false);
			}
			else
			{
				GameEngine.GetInstance().NotifyCubeDestroyed(_xCo, _yCo, gameObject, _lastCOX, _lastCOY, false);
			}
		}
		else if (HaveDestroyedByPower)
		{
			GameEngine.GetInstance().NotifyCubeDestroyed(_xCo, _yCo, gameObject, _lastCOX, _lastCOY, false);
		}
		else
		{
			// Only ordinary destruction not caused by a power passes true as the last argument.
			GameEngine.GetInstance().NotifyCubeDestroyed(_xCo, _yCo, gameObject, _lastCOX, _lastCOY, true);
		}
		// The power object is moved to the power panel before Destroy, so it is outside this
		// cube's hierarchy when the cube is removed.
		if (_cubePowerObj != null)
		{
			_cubePowerObj.transform.parent = GameEngine.GetInstance()._powerPanel.transform;
			_cubePowerObj.transform.localPosition = new Vector3(_cubePowerObj.transform.localPosition.x, _cubePowerObj.transform.localPosition.y, 0f);
			CubePowerScript cubePowerScript = _cubePowerObj.GetComponent(typeof(CubePowerScript)) as CubePowerScript;
			cubePowerScript.FlyToRandomFruit();
		}
		// Unity defers the actual destruction until later in the frame, so the transform reads
		// below still work.
		UnityEngine.Object.Destroy(gameObject);
		// The chosen target depends on the captured type; if it returns null, no bullet is sent.
		GameObject randomTrappedTarget = GameEngine.GetInstance().GetRandomTrappedTarget(type);
		if (randomTrappedTarget != null)
		{
			GameObject trappedBullet = UnityEngine.Object.Instantiate(fruitTrappedBulletPrefab);
			trappedBullet.transform.parent = transform.parent;
			trappedBullet.transform.localScale = new Vector3(1f, 1f, 1f);
			trappedBullet.transform.localPosition = transform.localPosition;
			FruitTrappedBulletScript fruitTrappedBulletScript = trappedBullet.GetComponent(typeof(FruitTrappedBulletScript)) as FruitTrappedBulletScript;
			fruitTrappedBulletScript.FlyToFruit(randomTrappedTarget);
		}
		return true;
	}

	public void PendingDiamondGather()
	{
		// Only marks the cube and resets its frame counter to 0.
		_pendingDiamondGather = true;
		_pendingDiamondFrameIndex = 0;
	}

	/// <summary>
	/// Acts only on type 64. It decrements the engine's diamond count, sends a gather bullet toward
	/// the first of the four top-banner gather slots whose type is 64, reports the cell destroyed
	/// with false, hands off any power object, and destroys the cube.
	/// </summary>
	public void DiamondGather()
	{
		if (_type != 64)
		{
			Debug.Log("GameCube  DiamondGather   type is not 100: type=" + _type);
			return;
		}
		// Decremented before checking whether any gather slot matches; with no match, the bullet
		// gets no target or cubeType set.
		GameEngine.GetInstance().CurrentDiamondNum--;
		GameObject gameObject = UnityEngine.Object.Instantiate(GatherBulletPrefab);
		gameObject.transform.parent = transform.parent.parent;
		gameObject.transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z - 0.1f);
		gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
		// Only incremented here, which counts the bullet as in flight.
		GameEngine.GetInstance().FlyingGatherBulletSpriteNum++;
		// Expects the bullet prefab to have a child named "s" carrying a UISprite.
		UISprite uISprite = gameObject.transform.Find("s").GetComponent(typeof(UISprite)) as UISprite;
		uISprite.spriteName = "CubeDiamondGather";
		uISprite.depth = 50;
		if (StageManager.GetInstance().GetGatherType(1) == 64)
		{
			GatherGeneralSpriteBulletScript gatherBullet = gameObject.GetComponent(typeof(GatherGeneralSpriteBulletScript)) as GatherGeneralSpriteBulletScript;
			gatherBullet.targetTransform = GameTopBannerView.GetInstance()._gatherFruit1.transform;
			gatherBullet.cubeType = _type;
		}
		else if (StageManager.GetInstance().GetGatherType(2) == 64)
		{
			GatherGeneralSpriteBulletScript gatherBullet = gameObject.GetComponent(typeof(GatherGeneralSpriteBulletScript)) as GatherGeneralSpriteBulletScript;
			gatherBullet.targetTransform = GameTopBannerView.GetInstance()._gatherFruit2.transform;
			gatherBullet.cubeType = _type;
		}
		else if (StageManager.GetInstance().GetGatherType(3) == 64)
		{
			GatherGeneralSpriteBulletScript gatherBullet = gameObject.GetComponent(typeof(GatherGeneralSpriteBulletScript)) as GatherGeneralSpriteBulletScript;
			gatherBullet.targetTransform = GameTopBannerView.GetInstance()._gatherFruit3.transform;
			gatherBullet.cubeType = _type;
		}
		else if (StageManager.GetInstance().GetGatherType(4) == 64)
		{
			GatherGeneralSpriteBulletScript gatherBullet = gameObject.GetComponent(typeof(GatherGeneralSpriteBulletScript)) as GatherGeneralSpriteBulletScript;
			gatherBullet.targetTransform = GameTopBannerView.GetInstance()._gatherFruit4.transform;
			gatherBullet.cubeType = _type;
		}
		GameEngine.GetInstance().NotifyCubeDestroyed(_xCo, _yCo, base.gameObject, _lastCOX, _lastCOY, false);
		if (_cubePowerObj != null)
		{
			_cubePowerObj.transform.parent = GameEngine.GetInstance()._powerPanel.transform;
			_cubePowerObj.transform.localPosition = new Vector3(_cubePowerObj.transform.localPosition.x, _cubePowerObj.transform.localPosition.y, 0f);
			CubePowerScript cubePowerScript = _cubePowerObj.GetComponent(typeof(CubePowerScript)) as CubePowerScript;
			cubePowerScript.FlyToRandomFruit();
		}
		UnityEngine.Object.Destroy(base.gameObject);
	}

	/// <summary>
	/// Always returns false, and a true destroying argument makes it do nothing. Bug and mushroom
	/// cubes also skip the sand effect, InvokeCubeAttack and NotifyDestroying.
	/// </summary>
	private bool InvokeDestroyEffect(bool destroying = false)
	{
		GameObject gameObject = null;
		if (destroying)
		{
			return false;
		}
		if (IsBugCube() || IsMushroomCube())
		{
			return false;
		}
		gameObject = (UnityEngine.Object.Instantiate(DestroyEffectSand));
		// Parented to the cube's grandparent and placed at the cube's world position, scaled to
		// one tile and moved 0.1 closer on z.
		gameObject.transform.parent = transform.parent.parent;
		gameObject.transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z - 0.1f);
		gameObject.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth, GameEngine.GetInstance().tileHeight, 1f);

		InvokeCubeAttack();

		GameEngine.GetInstance().NotifyDestroying(_xCo, _yCo, gameObject);
		return false;
	}

	public void DisplaySuperPowerLightAnim()
	{
		// Placed at this cube's local position under the same parent; its scale is left as
		// instantiated.
		GameObject gameObject = UnityEngine.Object.Instantiate(superPowerLightPrefab);
		gameObject.transform.parent = transform.parent;
		gameObject.transform.localPosition = transform.localPosition;
	}

	private void DisplayCubeDisappearAnim()
	{
		GameObject gameObject = null;
		// Only types 1 to 6 have an effect; any other type returns without spawning one.
		switch (_type)
		{
			case 1:
				gameObject = (UnityEngine.Object.Instantiate(DestroyEffectCube1));
				break;
			case 2:
				gameObject = (UnityEngine.Object.Instantiate(DestroyEffectCube2));
				break;
			case 3:
				gameObject = (UnityEngine.Object.Instantiate(DestroyEffectCube3));
				break;
			case 4:
				gameObject = (UnityEngine.Object.Instantiate(DestroyEffectCube4));
				break;
			case 5:
				gameObject = (UnityEngine.Object.Instantiate(DestroyEffectCube5));
				break;
			case 6:
				gameObject = (UnityEngine.Object.Instantiate(DestroyEffectCube6));
				break;
		}
		if (null == gameObject)
		{
			return;
		}
		// The effect is not parented, so it keeps this world position and a unit local scale.
		gameObject.transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z - 0.1f);
		gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
	}
}
