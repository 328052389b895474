/*
 * Drives a cube's per-frame behaviour. Cosmetic animations run first. Unless the game is paused or
 * a board-wide animation is running, the method then works through the pending diamond-gather,
 * slide, destroy and fall timers, the reinit fly-in, and step-by-step movement toward the cube's
 * grid slot. Most timings count frames rather than time, so their length depends on frame rate.
 * GameEngine flags for props, powers, eggs, beans, splashing and destroying cubes act as shared
 * locks: while one is set, the cube mostly just idles through CheckSniff. The Sniff* starters
 * share one _sniff code, and each stops the running sniff before starting its own.
 */
using UnityEngine;

public partial class GameCube: MonoBehaviour
{
	void Update ()
	{
		
		// Black holes spin their background at 15 degrees per second per unit of BlackHoleSize.
		if (IsBlackHole ()&&BlackHoleSize>0) {
			_cubeBackgroundSprite.transform.Rotate (new Vector3 (0, 0, 1), 15*BlackHoleSize * Time.deltaTime);
		}
		
		if (testCube && testLabel!=null) {
			testLabel.text = "["+_xCo+","+_yCo+"]"+_moving;
		}
		// These animations run before the pause and lock checks below, so they keep playing while
		// the board is paused or busy.
		UpdateSpreadIceAnim ();
		UpdatePowerTips ();
		UpdateWasherAnim ();
		UpdateBowlingAnim ();
		UpdateBearAnim ();
		UpdateSpiderAnim ();
		UpdatePanAnim ();
		UpdateUFO2Anim ();
		UpdateEggyPotAnim ();
		UpdateWindmillAnim ();
		UpdatePiggyAnim ();
		UpdateCarriageAnim ();
		UpdateBallSpotAnim ();
		UpdateHintSniff ();
		UpdateDragHighlightScale ();
		UpdateMuskMove ();
		UpdateFlowerRotate ();
		// Colour change: the background fades by 0.1 alpha per frame down to 0, swaps type, then
		// fades back up by 0.1 per frame, about ten frames each way.
		if (_colorTypeChanging) {
			
			if (_colorTypeChangingDownFlag) {
				_cubeBackgroundSprite.alpha -= 0.1f;
				if (_cubeBackgroundSprite.alpha <= 0) {
					
					// Only plain colours (type up to _cubeTypeCount) are re-rolled. Random.Range
					// with an int upper bound excludes that bound, so the result is 1 to
					// _cubeTypeCount and may equal the old type. Special types just fade out and
					// back in.
					if (_type <= GameEngine.GetInstance ()._cubeTypeCount) {
						_type =UnityEngine.Random.Range (1,GameEngine.GetInstance()._cubeTypeCount+1);
						_colorTypeChangedFlag = true;
						
						SetCubeType (_type,false);
					}
					
					_colorTypeChangingDownFlag = false;
				}
			} else {
				_cubeBackgroundSprite.alpha += 0.1f;
				if (_cubeBackgroundSprite.alpha >= 1) {
					this._colorTypeChanging = false;
					
					// Each finished fade releases one CubeColorChangingNum. Only a real type
					// change also releases CubeColorTypeChangingNum, and the last change to finish
					// refreshes power tips for the whole board.
					GameEngine.GetInstance().CubeColorChangingNum -= 1;
					this._colorTypeChangingDownFlag = false;
					
					if (this._colorTypeChangedFlag) {
						GameEngine.GetInstance().NotifyCubeTypeChanged (_xCo, _yCo, _type,this);
						GameEngine.GetInstance ().NotifyPendingCheckIfCanSwitch ();
						
						this._colorTypeChangedFlag = false;
						
						GameEngine.GetInstance().CubeColorTypeChangingNum -= 1;
						
						if (GameEngine.GetInstance().CubeColorTypeChangingNum <= 0) {
							GameEngine.GetInstance().UpdateAllCubesPowerTips();
						}
					}
				}
			}
			
		}
		// Both shake routines step the same shakeSniffIndex, so a cube that is both trapped and a
		// honey chain advances it twice per frame.
		if ((_trapped && _trappedType == 1) || (_trapped && _trappedType == 2)) {
			CheckTrappedShakeSniff ();			
		}
		if (IsChainHoney ()) {
			CheckHoneyShakeSniff ();			
		}
		// The bomb counter fades out, takes the new _bombCounter value while invisible, then fades
		// back in. Only once fully visible does the bomb explode, and only if the counter has
		// reached 0.
		if (_bombLabelDownFlag) {
			_bombCounterLabel.alpha -= BOMB_LABEL_ALPHA_STEP;
			if (_bombCounterLabel.alpha <= 0) {
				_bombLabelDownFlag = false;
				_bombLabelUpFlag = true;
				_bombCounterLabel.text = _bombCounter.ToString ();
			}
		}
		if (_bombLabelUpFlag) {
			_bombCounterLabel.alpha += BOMB_LABEL_ALPHA_STEP;
			if (_bombCounterLabel.alpha >= 1) {
				_bombLabelUpFlag = false;
				if (_bombCounter <= 0) {
					DestroyMeBomb (false);
				}
			}
		}
		
		_powerFrameIndex++;
		// From here on the cube is gated. A paused game stops it unless it is clearing off the
		// board, and view scrolling, musk movement or negative _xCo or _yCo stop it too.
		if (GameEngine.GetInstance().IsGamePause()&&!_fallingClear)
			return;
		
		if (GameEngine.GetInstance().IsViewWindowMoving()) {
			CheckSniff();
			return;
		}
		
		if (GameEngine.GetInstance().HaveMuskMoving()) {
			return;
		}
		
		if (_xCo < 0 || _yCo < 0) {
			return;
		}
		
		bool debugLog =false;
		if (debugLog) {
			Debug.Log ("GameCUbe  Update  enter ");
		}
		
		// Gathers on the 13th frame after being flagged.
		if (_pendingDiamondGather) {
			this._pendingDiamondFrameIndex++;
			if (this._pendingDiamondFrameIndex > 12) {
				this.DiamondGather();
				_pendingDiamondGather = false;
			}
		}
		
		if (_pendingSlide) {
			this._pendingSlideFrameIndex++;
			// On frame 8 + _delayFrames, the old cell is reported empty, the cube takes its new
			// coordinates and starts moving there. The test uses equality, so the counter must
			// pass exactly through this value.
			if (this._pendingSlideFrameIndex == 8+_delayFrames) {
				this._pendingSlide= false;
				GameEngine.GetInstance ().NotifyCubeDestroyed (_xCo, _yCo, this.gameObject, _xCo, _yCo,false);
				_xCo = _pendingSlideX;
				_yCo = _pendingSlideY;
				
				this.StartMove (1);
			}
		}
		
		if (_pendingDestroy ) {
			
			bool chainFlag = false;
			
			this._pendingDestroyFrameCount++;
			// The destroy effect fires on frame 3 + _delayFrames. With _delayFrames of 2, that is
			// frame 5, and removal is first tried on frame 10.
			if (_pendingDestroyFrameCount == 5+_delayFrames-2) {
				
				// For egg types 32 to 35 with a last egg set, the last egg itself stays, sets
				// _eggGrowFlag and is reported as a trapped cube. Any other egg is removed and
				// sends an egg bullet to the last egg. Unity defers Destroy to the end of the
				// frame, so the bullet can still be placed from this transform.
				if (this._type == 32 || this._type == 33 
				    || this._type == 34 || this._type == 35 ) {
					
					if (LastEggScript!=null) {
						
						if (LastEggScript.gameObject.Equals (this.gameObject)) {
							_eggGrowFlag = true;
							GameEngine.GetInstance ().NotifyTrappedCubeDestroyed (_xCo, _yCo,this,_lastCOX,_lastCOY);
							
							this._pendingDestroy = false;
						} else {
							
							GameEngine.GetInstance ().NotifyCubeDestroyed (_xCo, _yCo, this.gameObject, _lastCOX, _lastCOY,true);
							
							GameObject.Destroy(this.gameObject);
							
							GameObject eggBullet = GameObject.Instantiate (EggBulletPrefab);
							eggBullet.transform.parent = this.transform.parent;
							eggBullet.name = "eggBullet";
							eggBullet.transform.localPosition = this.transform.localPosition;
							EggBulletScript eggBulletScript = eggBullet.GetComponent (typeof(EggBulletScript)) as EggBulletScript;
							eggBulletScript.FlyTo (LastEggScript);
							eggBulletScript.SetType (_type);
							LastEggScript.EggBulletNum += 1;
							
							GameEngine.GetInstance ().StartPowerLastForSeconds (0.05f);
							MusicManager.GetInstance ().PlaySE (39, 100,3);
						}
						return;
					}
				}
				// If InvokeDestroyEffect returns true, the destroy is cancelled below: the counter
				// resets and the cube returns to lastPosition.
				chainFlag = this.InvokeDestroyEffect (true);
				
				MusicManager.GetInstance ().PlaySE (3, 100,1);
				
				if (_type!=3) {
					MusicManager.GetInstance ().PlaySE (3, 100,3);
				}
			}
			
			if (chainFlag) {
				this._pendingDestroy = false;
				this._pendingDestroyFrameCount = 0;
				transform.localPosition = lastPosition;
				if (debugLog) {
					Debug.Log ("GameCUbe  Update  chainFlag returned ");
				}
				return;
			}
			
			// If NotifyDestroyed refuses, the counter is stepped back so the same frame value is
			// tried again next frame, and the cube keeps shaking until it succeeds.
			if (_pendingDestroyFrameCount == 8+_delayFrames) {
				if (!NotifyDestroyed (false)) {
					_pendingDestroyFrameCount--;
				}
			}
			// The shake jitters around lastPosition. Integer Random.Range(-4, 4) gives -4 to 3,
			// scaled by destroyingShakeFactor. The return that follows keeps a destroying cube
			// from falling or moving.
			this.transform.localPosition = new Vector3 (
				lastPosition.x + UnityEngine.Random.Range (-4, 4) * destroyingShakeFactor,
				lastPosition.y + UnityEngine.Random.Range (-4, 4) * destroyingShakeFactor,
				lastPosition.z);
			
			CheckDestroySniff();
			
			if (debugLog) {
				Debug.Log ("GameCUbe  Update  pending destroyed returned ");
			}
			return;
		}
		
		
		if (_pendingFall ) {
			this._pendingFallFrameCount ++;
			// StartFall fires six frames after the fall is flagged.
			if (_pendingFallFrameCount == 6) {
				StartFall();
				_pendingFall = false;
			}
		}
		
		// Board-wide locks. While props, powers, eggs or beans are flying, a power animation is
		// running or cubes are splashing, the cube only idles. While the elevator is flying, it
		// skips the idle too.
		if (GameEngine.GetInstance().HavePropsFlying()) {
			CheckSniff();
			return;
		}
		
		if (GameEngine.GetInstance().IsElivatorFlying()) {
			return;
		}
		
		if (GameEngine.GetInstance ().HavePowerFlying () 
		    && !GameEngine.GetInstance ().Splashing) {
			CheckSniff ();
			return;
		}
		
		if (GameEngine.GetInstance ().HavePowerFlying ()) {
			CheckSniff ();
			return;
		}
		
		if (GameEngine.GetInstance ().HaveEggFlying ()) {
			CheckSniff ();
			return;
		}
		
		if (GameEngine.GetInstance ().PowerAnimingFlag) {
			CheckSniff ();
			return;
		}
		if (GameEngine.GetInstance ().HaveBeansFlying ()) {
			CheckSniff ();
			return;
		}
		if (GameEngine.GetInstance ().SplashingCubes) {
			CheckSniff ();
			return;
		}
		
		// Reinit fly-in over 30 frames. Each frame covers the remaining distance divided by the
		// frames left, plus a sideways push of 0.4 per frame left along the fly direction (12
		// units on frame 0, 0.4 on frame 29), which curves the path. On the last frame the cube
		// snaps exactly to its slot.
		if (_reinitFlying) {
			Vector3 p = this.transform.localPosition;
			Vector3 p2 = (GameEngine.GetInstance ().GetCubePosition (this._xCo, this._yCo) - p) / (30 - _reinitFlyFrameIndex);
			this.transform.localPosition += p2;
			
			this.transform.localPosition += new Vector3(this._reinitFlyDirectionX * (30 - _reinitFlyFrameIndex) *0.4f, _reinitFlyDirectionY * (30 - _reinitFlyFrameIndex)*0.4f ,0);
			
			_reinitFlyFrameIndex++;
			if (_reinitFlyFrameIndex >= 30) {
				// _reinitFlying is cleared before SniffSelectJump, which refuses to start while
				// the flag is set.
				_reinitFlying = false;
				_lastCOX = this._xCo;
				_lastCOY = this._yCo;
				this.transform.localPosition = GameEngine.GetInstance ().GetCubePosition (this._xCo, this._yCo);
				GameEngine.GetInstance ().NotifyCubeReinitAtPosition (this._xCo, this._yCo, GetCubeType (),this.gameObject);
				
				SniffSelectJump();
			}
			return;
		}
		
		if (this._moving == true) {
			
			// A moving cube waits while any cube is being destroyed.
			if (GameEngine.GetInstance().HaveDestroyingCubes()) {
				CheckSniff ();
				
				if (debugLog) {
					Debug.Log ("GameCUbe  Update  HaveDestroyingCubes  returned ");
				}
				
				return;
			}
			
			// Bug cubes drop a sand effect and play a quiet sound every third moving frame.
			if (IsBugCube ()) {
				_bugFrameIndex++;
				
				if (_bugFrameIndex % 3 == 0) {
					MusicManager.GetInstance().PlaySE(3,10,1);
					GameObject effect =GameObject.Instantiate(DestroyEffectSand);
					effect.transform.parent = transform.parent.parent;
					effect.transform.position = new Vector3 (transform.position.x, 
					                                         transform.position.y, transform.position.z - 0.1f);
					effect.transform.localScale = new Vector3 (GameEngine.GetInstance ().tileWidth, 
					                                           GameEngine.GetInstance ().tileHeight, 1);
				}
			}
			
			Vector3 target;
			
			// The target is the halfway point for arrow moves and rotations still in their first
			// half; otherwise it is the cube's grid slot. Cubes clearing off the board head for y
			// = -400 instead.
			if  (_arrowMovingDirection > 0 && _arrowMovingHalfFlag) {
				target = _arrowMovingHalfPos;
			} else if (_volutionMovingFlag && _volutionHalfFlag) {
				target = volutionP1;
			} else {
				target = (GameEngine.GetInstance().GetCubePosition(this._xCo, this._yCo));
			}
			
			if (this._fallingClear) {
				target = new Vector3(target.x, -400, target.z);
			}
			
			
			if (transform.localPosition.x == target.x 
			    && transform.localPosition.y == target.y) {
				
				// At an arrow move's halfway point, the cube jumps to half a tile on the far side
				// of its destination (right for 1, left for 2, below for 3, above for 4). It moves
				// in from there on later frames.
				if  (_arrowMovingDirection > 0 && _arrowMovingHalfFlag) {
					switch (_arrowMovingDirection) {
					
					case 1:
						target = (GameEngine.GetInstance().GetCubePosition(this._xCo, this._yCo));
						transform.localPosition = new Vector3 (target.x + GameEngine.GetInstance ().tileWidth / 2, target.y, target.z);
						break;
					case 2:
						target = (GameEngine.GetInstance().GetCubePosition(this._xCo, this._yCo));
						transform.localPosition = new Vector3 (target.x - GameEngine.GetInstance ().tileWidth / 2, target.y, target.z);
						break;
					case 3:
						target = (GameEngine.GetInstance().GetCubePosition(this._xCo, this._yCo));
						transform.localPosition = new Vector3 (target.x, target.y -GameEngine.GetInstance ().tileHeight/2 , target.z);
						break;
					case 4:
						target = (GameEngine.GetInstance().GetCubePosition(this._xCo, this._yCo));
						transform.localPosition = new Vector3 (target.x, target.y +GameEngine.GetInstance ().tileHeight/2 , target.z);
						break;
					}
					_arrowMovingHalfFlag = false;
					return;
				} else if (_volutionMovingFlag && _volutionHalfFlag) {
					// A rotation first moves to volutionP1, then jumps to volutionP2 before
					// heading to its slot.
					transform.localPosition=volutionP2;
					_volutionHalfFlag = false;
					return;
				} else {
					// On arrival, the movement flags are cleared and CubeArrowMovingNum is
					// decremented, whether or not this was an arrow move. The last coordinates are
					// updated and an idle jump starts.
					this._moving = false;
					_fruitsMoveFlag = false;
					_fruitsDragFlag = false;
					_volutionMovingFlag = false;
					if (_arrowMovingDirection > 0) {
						GameEngine.GetInstance ().NotifyCubeArrowMoveFinish (this._xCo, this._yCo, this);
						
					}
					_arrowMovingDirection = 0;
					GameEngine.GetInstance ().CubeArrowMovingNum -= 1;
					
					_lastCOX = _xCo;
					_lastCOY = _yCo;
					_falling = false;
					
					// A finished drag-swipe restores the saved rotation, reapplies the cube type,
					// reports the swipe and chains the next drag-swipe idle.
					if (sniffDragSwiping) {
						sniffDragSwiping = false;
						transform.localRotation = _sniffOriRotate;
						
						SetCubeType(_type,false);
						GameEngine.GetInstance().NotifyCubeDragSwipeFinished(_lastCOX,_lastCOY,this.gameObject);
						
						// go next sniff
						SniffDragSwipe(sniffDragSwipLeft);
					} else {
						// go next sniff
						SniffFallJump ();
					}
					_cubeBackgroundSprite.transform.localRotation = origRotation;
					
					// Cubes clearing off the board are not registered at a grid position.
					if (!_fallingClear) {
						GameEngine.GetInstance().CubeAtPosition(this._xCo, this._yCo, _type,this.gameObject);
					} else {
						_fallingClear = false;
					}
					
					// The landing sound plays only the first time the cube lands.
					if (!this._falled) {
						this._falled = true;
						MusicManager.GetInstance().PlaySE(2,100,2);
					}
					
					if (debugLog) {
						Debug.Log ("GameCUbe  Update  CubeAtPosition  returned ");
					}
					
					return;
				}
				
			}
			
			bool engageCheck = false;
			
			// Vertical moves step by MoveSpeed and snap to the target once closer than one step.
			// Non-arrow downward moves check the cube in cell (_xCo - 1, _yCo). If that cube
			// reports a positive y and one more step would bring this cube within a tile of it,
			// the cube holds, and engageCheck also blocks sideways motion this frame.
			if (transform.localPosition.y != target.y) {
				
				if (transform.localPosition.y > target.y ) {
					
					if (transform.localPosition.y - target.y < MoveSpeed) {
						transform.localPosition = new Vector3 (transform.localPosition.x, target.y, 0);
					} else if  (_arrowMovingDirection > 0) {
						transform.localPosition = new Vector3 (transform.localPosition.x, transform.localPosition.y - MoveSpeed, 0);
					} else {
						float cubeY = GameEngine.GetInstance ().GetCubePosYWithTargetEx (this._xCo - 1, this._yCo );
						float cubeYFront = GameEngine.GetInstance ().GetCubePosYWithTargetEx (this._xCo - 1, this._yCo + 1);
						float cubeYBack = GameEngine.GetInstance ().GetCubePosYWithTargetEx (this._xCo - 1, this._yCo - 1);
						if (transform.localPosition.x == target.x) {
							cubeY = GameEngine.GetInstance ().GetCubePosYWithTargetEx (this._xCo - 1, this._yCo );
						} else if (transform.localPosition.x < target.x) {
							cubeY = GameEngine.GetInstance ().GetCubePosYWithTargetEx (this._xCo - 1, this._yCo +1);
						} else {
							cubeY = GameEngine.GetInstance ().GetCubePosYWithTargetEx (this._xCo - 1, this._yCo -1);
						}
						cubeY = GameEngine.GetInstance ().GetCubePosYWithTargetEx (this._xCo - 1, this._yCo );
						if (cubeY > 0) {
							if (transform.localPosition.y - MoveSpeed > cubeY + GameEngine.GetInstance ().tileHeight) {
								transform.localPosition = new Vector3 (transform.localPosition.x, transform.localPosition.y - MoveSpeed, 0);
							} else {
								engageCheck = true;
							}
						} else {
							transform.localPosition = new Vector3 (transform.localPosition.x, transform.localPosition.y - MoveSpeed, 0);
						}
					}
				} else {
					if (target.y - transform.localPosition.y < MoveSpeed) {
						transform.localPosition = new Vector3 (transform.localPosition.x, target.y, 0);
					} else {
						transform.localPosition = new Vector3 (transform.localPosition.x, transform.localPosition.y + MoveSpeed, 0);
					}
				} 
			}
			
			// Sideways steps are 0.6 of MoveSpeed and spin the background at 480 degrees per
			// second in the direction of travel. Once the cube is horizontally aligned, the
			// rotation is reset.
			if (transform.localPosition.x != target.x ) {
				
				if (transform.localPosition.x > target.x ) {
					
					if (transform.localPosition.x - target.x < MoveSpeed*0.6f) {
						transform.localPosition = new Vector3 (target.x, transform.localPosition.y, 0);
					} else if (!engageCheck) {
						transform.localPosition = new Vector3 (transform.localPosition.x - MoveSpeed*0.6f, transform.localPosition.y, 0);
					}
					_cubeBackgroundSprite.transform.Rotate (new Vector3 (0, 0, 1), 480f * Time.deltaTime);
				} else {
					if (target.x - transform.localPosition.x < MoveSpeed*0.6f) {
						transform.localPosition = new Vector3 (target.x, transform.localPosition.y, 0);
					} else if (!engageCheck) {
						transform.localPosition = new Vector3 (transform.localPosition.x + MoveSpeed*0.6f, transform.localPosition.y, 0);
					}
					_cubeBackgroundSprite.transform.Rotate (new Vector3 (0, 0, -1), 480f * Time.deltaTime);
				}
			} else {
				_cubeBackgroundSprite.transform.localRotation = origRotation;
			}
		}
		
		// Reached by idle cubes and by moving cubes that have not yet arrived.
		CheckSniff ();
		
		if (debugLog) {
			Debug.Log ("GameCUbe  Update  normal leave ");
		}
		
	}

	public void ResetCubeRotation() {
		if (_cubeBackgroundSprite != null)
			_cubeBackgroundSprite.transform.localRotation = origRotation;
	}
	
	/// <summary>
	/// The Sniff* starters share a pattern: refuse while moving or flying in, stop the current
	/// sniff, save the transform, and set _sniff to their code (1 fall, 2 select, 3 stage, 4
	/// drag-swipe, 7 destroy, 8 output increase). Here dLeft is stored in sniffDragSwipMagicFlag.
	/// </summary>
	public void SniffDragSwipe(bool dLeft) {
		if (Trapped && TrappedType == 1) {
			Debug.Log ("SniffDragSwipe  enter backup  y=" + transform.localPosition.y);
		}
		if (_moving || _reinitFlying) {
			return;
		}
		if (_sniff > 0) {
			StopSniff ();
		}
		
		BackupSniffPos ();
		_sniff = 4;
		sniffDragSwipeDirection = true;
		this.sniffDragSwipMagicFlag = dLeft;
		this.sniffDragSwipeWScaleAmt = 1;
		this.sniffDragSwipeScaleTimes = 1;
	}
	
	public void SniffDestroyJump() {
		
		if (Trapped && TrappedType == 1) {
			Debug.Log ("SniffStageJump  enter backup  y=" + transform.localPosition.y);
		}
		if (_moving || _reinitFlying) {
			return;
		}
		if (_sniff > 0) {
			StopSniff ();
		}
		
		BackupSniffPos ();
		_sniff = 7;
		sniffDestroyScaleDirection = true;
		this.sniffDestroyScaleAmt = 1;
		this.sniffDestroyScaleTimes = 1;
	}
	
	
	public void SniffStageJump() {
		if (_moving || _reinitFlying) {
			return;
		}
		if (_sniff > 0) {
			StopSniff ();
		}
		
		BackupSniffPos ();
		_sniff = 3;
		sniffStageJumpDirection = true;
		this.sniffStageJumpWScaleAmt = 1;
		this.sniffStageJumpScaleTimes = 1;
	}
	
	public void SniffSelectJump() { 
		if (_moving || _reinitFlying) {
			return;
		}
		
		if (_sniff > 0) {
			StopSniff ();
		}
		
		BackupSniffPos ();
		_sniff = 2;
		sniffSelectJumpDirection = true;
		this.sniffSelectJumpWScaleAmt = 1;
		this.sniffSelectJumpScaleTimes = 1;
	}
	
	
	/// <summary>
	/// Unlike the other starters, this returns if it is already running instead of restarting, and
	/// it does not save the transform first.
	/// </summary>
	public void SniffOutputIncrease() {
		if (_sniff == 8) {
			return;
		}
		if (_moving || _reinitFlying) {
			return;
		}
		if (_sniff > 0) {
			StopSniff ();
		}
		_sniff = 8;
		sniffOutputIncreaseDirection = true;
		this.sniffOutputIncreaseWScaleAmt = 1;
		this.sniffOutputIncreaseScaleTimes = 1;
		this.sniffOutputIncreaseAmt = 1;
	}
	
	
	public void SniffFallJump() { 
		if (_moving || _reinitFlying) {
			return;
		}
		
		if (_sniff > 0) {
			StopSniff ();
		}
		
		BackupSniffPos ();
		_sniff = 1;
		sniffFallJumpDirection = true;
		this.sniffFallJumpWScaleAmt = 1;
		this.sniffFallJumpScaleTimes = 1;
	}
	
	/// <summary>
	/// Records the pose so the sniff code can return the cube to it.
	/// </summary>
	void BackupSniffPos() {
		_backupedPos = true;
		_sniffOriPosition = this.transform.localPosition;
		this._sniffOriRotate = this.transform.localRotation;
		this._sniffOriScale = this.transform.localScale;
	}

	/// <summary>
	/// Sets up the background nudge that UpdateHintSniff plays.
	/// </summary>
	public void ShowHintSniff(int hintDirection, int hintTimes) {
		sniffHintFlag = true;
		sniffHintTimes = 0;
		maxSniffHintTimes = hintTimes;
		sniffHintDirection = hintDirection;
		sniffHintFrameIndex = 0;
	}
	
	/// <summary>
	/// Each cycle offsets the background 8 units (1 left, 2 right, 3 up, 4 down). Each frame then
	/// removes offset × frame/30 of it; for example, 8 becomes about 7.73 on frame 1, and the
	/// offset is nearly 0 by frame 30. Cycles repeat until maxSniffHintTimes is reached, and at
	/// least one cycle runs even when it is 0.
	/// </summary>
	void UpdateHintSniff() {
		
		if (sniffHintFlag) {
			if (sniffHintFrameIndex == 0) {
				switch (sniffHintDirection) {
				case 4:
					_cubeBackgroundSprite.transform.localPosition = new Vector3 (0, -8, 0);
					break;
				case 1:
					_cubeBackgroundSprite.transform.localPosition = new Vector3 (-8, 0, 0);
					break;
				case 2:
					_cubeBackgroundSprite.transform.localPosition = new Vector3 (8, 0, 0);
					break;
				case 3:
					_cubeBackgroundSprite.transform.localPosition = new Vector3 (0, 8, 0);
					break;
				}
			} else {
				
				_cubeBackgroundSprite.transform.localPosition -= _cubeBackgroundSprite.transform.localPosition * sniffHintFrameIndex / 30;
			}
			
			sniffHintFrameIndex++;
			
			if (sniffHintFrameIndex >= 30) {
				sniffHintTimes++;
				if (sniffHintTimes >= maxSniffHintTimes) {
					sniffHintFlag = false;
				} else {
					sniffHintFrameIndex = 0;
				}
			}
		}
	}
	
	void CheckDestroySniff() {
	}
	
	
	/// <summary>
	/// Squash-and-stretch of the trapped overlay over an 80-frame cycle, split at
	/// SHAKE_HALF_FRAMES. With scale = 1 - (20 - index) × SNIFF_SHAKE_SCALE_STEP, which is exactly
	/// 1 at index 20, the first half scales width by 2 - scale and height by scale, and the second
	/// half swaps them. Without a fill sprite it returns before advancing the counter.
	/// </summary>
	void CheckTrappedShakeSniff() {
		int shakeIndex = shakeSniffIndex%80;
		if (shakeIndex >= SHAKE_HALF_FRAMES) {
			shakeIndex = shakeIndex - SHAKE_HALF_FRAMES;
			
			float scale = 1-(20-shakeIndex)*SNIFF_SHAKE_SCALE_STEP;
			if (_trappedFillSprite == null) {
				return;
			}
			_trappedFillSprite.transform.localScale = new Vector3 (GameEngine.GetInstance ().tileWidth*(scale), 
			                                                      GameEngine.GetInstance ().tileHeight* (2-scale), 
			                                                      1);
		} else {
			float scale = 1-(20-shakeIndex)*SNIFF_SHAKE_SCALE_STEP;
			if (_trappedFillSprite == null) {
				return;
			}
			_trappedFillSprite.transform.localScale = new Vector3 (GameEngine.GetInstance ().tileWidth* (2-scale), 
			                                                        GameEngine.GetInstance ().tileHeight*(scale), 
			                                                        1);
		}
		shakeSniffIndex++;
	}
	
	
	/// <summary>
	/// Applies the same squash-and-stretch to the "Chain" child sprite. Without that child, the
	/// counter does not advance.
	/// </summary>
	void CheckHoneyShakeSniff() {
		int shakeIndex = shakeSniffIndex % 80;
		if (this.transform.Find ("Chain") == null) {
			return;
		}
		UISprite handle = (UISprite)this.transform.Find ("Chain").GetComponent (typeof(UISprite));
		
		if (shakeIndex >= SHAKE_HALF_FRAMES) {
			shakeIndex = shakeIndex - SHAKE_HALF_FRAMES;
			
			float scale = 1-(20-shakeIndex)* SNIFF_SHAKE_SCALE_STEP;
			handle.transform.localScale = new Vector3 (GameEngine.GetInstance ().tileWidth*scale, 
			                                                      GameEngine.GetInstance ().tileHeight* (2-scale), 
			                                                      1);
		} else {
			float scale = 1-(20-shakeIndex)* SNIFF_SHAKE_SCALE_STEP;
			handle.transform.localScale = new Vector3 (GameEngine.GetInstance ().tileWidth* (2-scale), 
			                                                        GameEngine.GetInstance ().tileHeight*scale, 
			                                                        1);
		}
		
		shakeSniffIndex++;
	}
}
