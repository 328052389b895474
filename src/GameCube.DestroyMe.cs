/*
 * Destroys a board cube and releases any power it carries. DestroyMe first hands special cube
 * kinds to their own handlers. It then deals with trapped cubes and with layered chain, cloud,
 * honey and spider coverings, which lose one layer per call. Only an ordinary cube is marked
 * pending destroy, with a frame delay that other code counts down. Power flags set by
 * ChangeToPowerCube stay on the cube until InvokePower fires and clears them, and DestroyMe calls
 * InvokePower only after it has just marked the cube pending. The rest are accessors and small
 * effect spawners.
 */
using System;
using UnityEngine;
public partial class GameCube:MonoBehaviour
{
	/// <summary>
	/// Returns nothing; the outcome is state on this cube. Repeated calls on a pending cube keep
	/// the larger delay. For example, a first call with delayFrames 3 and a second with 5 leaves
	/// _delayFrames at 5, while a second call with 2 leaves it at 3. Pass invokePowerFlag false to
	/// mark the cube without firing its powers.
	/// </summary>
	public void DestroyMe(int delayFrames = 0, bool invokePowerFlag = true)
	{
		bool debug = false;
		if (debug) {
			Debug.Log ("DestroyMe [" + _xCo + "," + _yCo + "] enter  delayFrames=" + delayFrames);
		}

        // Runs before every early return, so even cubes that are not destroyed stop sniffing.
        StopSniff();
        
		// ChangeToPowerCube sets PowerFruitsLiveOneStepFlag to false, so a freshly made power cube
		// ignores destroy calls until something sets the flag back to true.
		if (IsPowerCube () && !PowerFruitsLiveOneStepFlag) {
			return;
		}

        if (IsEnemyCube())
        {
            DestroyMeEnemy();
            return;
        }
        
		if (IsPiggyCube ()) {
			DestroyMePiggy ();
			return;
		}

		if (IsEggyCube ()) {
			DestroyMeEggy ();
			return;
		}

		// Windmill cubes have no handler here and are left as they are.
		if (IsWindmillCube ()) {
			return;
		}

		if (IsUFOCube ()) {
			DestroyMeUFO ();
			return;
		}

		if (IsBallCube ()) {
			DestroyMeBall ();
			return;
		}

		if (IsSailBoatCube ()) {
			// Unlike the other handlers, the sail boat handler takes an argument, here -1.
			DestroyMeSailBoat (-1);
			return;
		}

		if (IsDartsCube ()) {
			DestroyMeDarts ();
			return;
		}

		if (IsTwoLightCube ()) {
			DestroyMeTwoLight ();
			return;
		}

		if (IsBugCube ()) {
			DestroyMeBug ();
			return;
		}

		
		if (IsPigCube ()) {
			DestoryMePig (true);
			return;
		}

		if (IsMushroomCube ()) {
			DestroyMeMushroom ();
			return;
		}

		if (IsFoamCube ()) {
			DestroyMeFoam ();
			return;
		}

		if (IsFoamCubeFix ()) {
			DestroyMeFoamFix ();
			return;
		}

		if (IsCloudWallCube ()) {
			DestroyMeCloudWall ();
			return;
		}

		// For types 32 to 35, the cube that LastEggScript points at is not destroyed. It sets
		// _eggGrowFlag, notifies the engine and returns. Any other cube of these types falls
		// through to normal handling.
		if (_type == 32 || _type == 33 || _type == 34 || _type == 35 ) {
			if (debug) {
				Debug.Log ("DestroyMe [" + _xCo + "," + _yCo + "]  egg cube");
			}
			if (LastEggScript != null) {
				if (LastEggScript.gameObject.Equals (this.gameObject)) {
					_eggGrowFlag = true;
					GameEngine.GetInstance ().NotifyTrappedCubeDestroyed (_xCo, _yCo, this, _lastCOX, _lastCOY);
					return;
				}
			}
		}

		// Every chain, cloud, honey and spider branch below sets HaveDestroyed, so later calls
		// stop here until other code clears it.
		if (HaveDestroyed) {
			return;
		}
		
		// A trapped cube never becomes pending and never fires its powers here. Each call adds one
		// to TrappedCredit, and only a selected trapped cube is also deselected and has its power
		// object released.
		if (Trapped) {
			if (Selected) {
				SetSelectedType (0);
				_selected = false;
				// Redraws the cube with its current type and without the selected look.
				SetCubeType (_type, false);

				GameEngine.GetInstance ().NotifyTrappedCubeDestroyed (_xCo, _yCo, this, _lastCOX, _lastCOY);

				// Moves the power object to the shared power panel with z reset to 0 and starts
				// its flight. The reference is then dropped so later branches cannot release it a
				// second time.
				if (_cubePowerObj != null) {
					_cubePowerObj.transform.parent = GameEngine.GetInstance ()._powerPanel.transform;
					_cubePowerObj.transform.localPosition = new Vector3 (_cubePowerObj.transform.localPosition.x, _cubePowerObj.transform.localPosition.y, 0f);
					CubePowerScript cubePowerScript = _cubePowerObj.GetComponent (typeof(CubePowerScript)) as CubePowerScript;
					cubePowerScript.FlyToRandomFruit ();
					_cubePowerObj = null;
				}
			}
			TrappedCredit += 1;
			return;
		} else {
			
			// Each branch below removes one layer of covering and returns before the
			// pending-destroy step. Honey, Cloud1, SpiderNet and Chain1 are removed fully and
			// notify the engine. Chain2 to Chain5 and Cloud2 to Cloud3 only step down one level
			// without notifying. For example, Chain3 becomes Chain2, then Chain1, and is removed
			// on the third hit.
			if (IsChainHoney ()) {
				HaveDestroyed = true;
				DisableChain ();
				SetSelectedType (0);
				Selected = false;

				GameEngine.GetInstance ().NotifyCubeNChained (_xCo, _yCo, _type, this.gameObject);
				MusicManager.GetInstance ().PlaySE (45, 100, 4);
				// The honey bullet is placed in the grandparent transform, just in front of the
				// cube, and is counted in FlyingGatherBulletSpriteNum.
				GameObject obj = (Instantiate (GatherBulletPrefab));
				obj.transform.parent = this.transform.parent.parent;
				obj.transform.position = new Vector3 (this.transform.position.x, this.transform.position.y, this.transform.position.z - 0.1f);
				obj.name = "HoneyBullet";
				obj.transform.localScale = new Vector3 (1f, 1f, 1f);

				GameEngine.GetInstance ().FlyingGatherBulletSpriteNum += 1;

				UISprite sprite = obj.transform.Find ("s").GetComponent (typeof(UISprite)) as UISprite;
				sprite.spriteName = "CubeHoneyGather";
				sprite.depth = 50;


				GatherGeneralSpriteBulletScript script;


				// Checks gather slots 1 to 4 in order for type 86 and aims the bullet at the
				// banner fruit of the first slot that matches.
				if (StageManager.GetInstance().GetGatherType(1) == 86 )
				{	
					script = obj.GetComponent (typeof(GatherGeneralSpriteBulletScript)) as GatherGeneralSpriteBulletScript;
					script.targetTransform = GameTopBannerView.GetInstance()._gatherFruit1.transform;
					script.cubeType = 86;
					
				}
				else if (StageManager.GetInstance().GetGatherType(2) == 86 )
				{
					
					script = obj.GetComponent (typeof(GatherGeneralSpriteBulletScript)) as GatherGeneralSpriteBulletScript;
					script.targetTransform = GameTopBannerView.GetInstance()._gatherFruit2.transform;
					script.cubeType = 86;
					
				}
				else if (StageManager.GetInstance().GetGatherType(3) == 86 )
				{
					
					script = obj.GetComponent (typeof(GatherGeneralSpriteBulletScript)) as GatherGeneralSpriteBulletScript;
					script.targetTransform = GameTopBannerView.GetInstance()._gatherFruit3.transform;
					script.cubeType = 86;
				} 
				else if (StageManager.GetInstance().GetGatherType(4) == 86 )
				{
					
					script = obj.GetComponent (typeof(GatherGeneralSpriteBulletScript)) as GatherGeneralSpriteBulletScript;
					script.targetTransform = GameTopBannerView.GetInstance()._gatherFruit4.transform;
					script.cubeType = 86;
					
				}



				// Clearing both match flags stops a removed covering from also counting as a row
				// or column match.
				MatchRowFlag = false;
				MatchColumFlag = false;
				return;
			} else if (IsChainCloud1 ()) {
				HaveDestroyed = true;
				DisableChain ();
				SetSelectedType (0);
				Selected = false;

				GameEngine.GetInstance ().NotifyCubeNChained (_xCo, _yCo, _type, this.gameObject);
				MusicManager.GetInstance ().PlaySE (45, 100, 4);

				// The cloud effect stays a child of the cube, unlike the chain and spider effects,
				// which are moved out to the cube's parent.
				GameObject obj = (Instantiate (cloudDestroyPrefab));
				obj.transform.parent = this.transform;
				obj.transform.localPosition = new Vector3 (0f, 0f, -30f);
				obj.transform.localScale = new Vector3 (1f, 1f, 1f);
				MatchRowFlag = false;
				MatchColumFlag = false;
				return;
			} else if (IsChainCloud2 ()) {
				HaveDestroyed = true;
				EnableChainCloud1 ();
				SetSelectedType (0);
				Selected = false;

				MusicManager.GetInstance ().PlaySE (45, 100, 4);
				GameObject obj = (Instantiate (cloudDestroyPrefab));
				obj.transform.parent = this.transform;
				obj.transform.localPosition = new Vector3 (0f, 0f, -30f);
				obj.transform.localScale = new Vector3 (1f, 1f, 1f);
				MatchRowFlag = false;
				MatchColumFlag = false;
				return;
			} else if (IsChainCloud3 ()) {
				HaveDestroyed = true;
				EnableChainCloud2 ();
				SetSelectedType (0);
				Selected = false;

				MusicManager.GetInstance ().PlaySE (45, 100, 4);
				GameObject obj = (Instantiate (cloudDestroyPrefab));
				obj.transform.parent = this.transform;
				obj.transform.localPosition = new Vector3 (0f, 0f, -30f);
				obj.transform.localScale = new Vector3 (1f, 1f, 1f);
				MatchRowFlag = false;
				MatchColumFlag = false;
				return;
			} else if (IsChainSpiderNet ()) {
				HaveDestroyed = true;
				DisableChain ();
				SetSelectedType (0);
				Selected = false;

				GameEngine.GetInstance ().NotifyCubeNChained (_xCo, _yCo, _type, this.gameObject);

				// The effect is parented to the cube only to place it at local (0, 0, -30).
				// Reparenting keeps its world position, so it then stays in place even when the
				// cube moves or is removed.
				GameObject obj = (Instantiate (spiderNetDestroyPrefab));
				obj.transform.parent = this.transform;
				obj.transform.localPosition = new Vector3 (0f, 0f, -30f);
				obj.transform.localScale = new Vector3 (1f, 1f, 1f);
				obj.transform.parent = this.transform.parent;

				if (_cubePowerObj != null) {
					_cubePowerObj.transform.parent = GameEngine.GetInstance ()._powerPanel.transform;
					_cubePowerObj.transform.localPosition = new Vector3 (_cubePowerObj.transform.localPosition.x, _cubePowerObj.transform.localPosition.y, 0f);

					CubePowerScript cubePowerScript = _cubePowerObj.GetComponent (typeof(CubePowerScript)) as CubePowerScript;
					cubePowerScript.FlyToRandomFruit ();
					_cubePowerObj = null;
				}
				MatchRowFlag = false;
				MatchColumFlag = false;
				return;
				
			} else if (IsChainSpider ()) {
				// Each spider hit adds one to SpiderLife, and the spider is removed only when
				// SpiderLife reaches SpiderMaxLive. For example, with SpiderMaxLive 2 and
				// SpiderLife at 0, the first hit leaves 1 and sets SpiderDestroyed, and the next
				// hit reaches 2 and releases it.
				HaveDestroyed = true;
				SpiderLife += 1;
				if (SpiderLife >= SpiderMaxLive) {
					DisableChain ();
					GameObject obj;
						// Each chain child is looked up before it is destroyed, so a missing
						// SpiderChainF or SpiderChainB is skipped.
						if (base.transform.Find ("SpiderChainF") != null) {
							obj = (base.transform.Find ("SpiderChainF")).gameObject;
							Destroy (obj);
						} 
						if (base.transform.Find ("SpiderChainB") != null) {
							obj = (base.transform.Find ("SpiderChainB")).gameObject;
							Destroy (obj);
						}
				
					
					SetSelectedType (0);
					Selected = false;

					GameEngine.GetInstance ().NotifyCubeNChained (_xCo, _yCo, _type, this.gameObject);

					GameObject spiderDestroyEffect = (Instantiate (spiderDestroyPrefab));
					spiderDestroyEffect.transform.parent = this.transform;
					spiderDestroyEffect.transform.localPosition = new Vector3 (0f, 0f, -30f);
					spiderDestroyEffect.transform.localScale = new Vector3 (1f, 1f, 1f);
					spiderDestroyEffect.transform.parent = this.transform.parent;

					if (_cubePowerObj != null) {
						_cubePowerObj.transform.parent = GameEngine.GetInstance ()._powerPanel.transform;
						_cubePowerObj.transform.localPosition = new Vector3 (_cubePowerObj.transform.localPosition.x, _cubePowerObj.transform.localPosition.y, 0f);

						CubePowerScript cubePowerScript = _cubePowerObj.GetComponent (typeof(CubePowerScript)) as CubePowerScript;
						cubePowerScript.FlyToRandomFruit ();
						_cubePowerObj = null;
					}
					MatchRowFlag = false;
					MatchColumFlag = false;
				} else {
					// Below the limit, the hit is only recorded in SpiderDestroyed and the
					// covering stays.
					SpiderDestroyed = true;
				}
				return;
			} else if (IsChain1 ()) {
				HaveDestroyed = true;
				DisableChain ();
				SetSelectedType (0);
				Selected = false;

				GameEngine.GetInstance ().NotifyCubeNChained (_xCo, _yCo, _type, this.gameObject);
				GameObject obj = (Instantiate (chainDestroyPrefab));
				obj.transform.parent = this.transform;
				obj.transform.localPosition = new Vector3 (0f, 0f, -30f);
				obj.transform.localScale = new Vector3 (1f, 1f, 1f);
				obj.transform.parent = this.transform.parent;
				MusicManager.GetInstance ().PlaySE (16, 100, 2);

				if (_cubePowerObj != null) {
					_cubePowerObj.transform.parent = GameEngine.GetInstance ()._powerPanel.transform;
					_cubePowerObj.transform.localPosition = new Vector3 (_cubePowerObj.transform.localPosition.x, _cubePowerObj.transform.localPosition.y, 0f);
					
					CubePowerScript cubePowerScript = _cubePowerObj.GetComponent (typeof(CubePowerScript)) as CubePowerScript;
					cubePowerScript.FlyToRandomFruit ();
					_cubePowerObj = null;
				}
				MatchRowFlag = false;
				MatchColumFlag = false;
				return;
			} else if (IsChain2 ()) {
				HaveDestroyed = true;
				EnableChain1 ();
				SetSelectedType (0);
				Selected = false;

				GameObject obj = (Instantiate (chainDestroyPrefab));
				obj.transform.parent = this.transform;
				obj.transform.localPosition = new Vector3 (0f, 0f, -30f);
				obj.transform.localScale = new Vector3 (1f, 1f, 1f);
				obj.transform.parent = this.transform.parent;
				MusicManager.GetInstance ().PlaySE (16, 100, 2);

				if (_cubePowerObj != null) {
					_cubePowerObj.transform.parent = GameEngine.GetInstance ()._powerPanel.transform;
					_cubePowerObj.transform.localPosition = new Vector3 (_cubePowerObj.transform.localPosition.x, _cubePowerObj.transform.localPosition.y, 0f);

					CubePowerScript cubePowerScript = _cubePowerObj.GetComponent (typeof(CubePowerScript)) as CubePowerScript;
					cubePowerScript.FlyToRandomFruit ();
					_cubePowerObj = null;
				}
				MatchRowFlag = false;
				MatchColumFlag = false;
				return;
			} else if (IsChain3 ()) {
				HaveDestroyed = true;
				EnableChain2 ();
				SetSelectedType (0);
				Selected = false;
				GameObject obj = (Instantiate (chainDestroyPrefab));
				obj.transform.parent = this.transform;
				obj.transform.localPosition = new Vector3 (0f, 0f, -30f);
				obj.transform.localScale = new Vector3 (1f, 1f, 1f);
				obj.transform.parent = this.transform.parent;
				MusicManager.GetInstance ().PlaySE (16, 100, 2);

				if (_cubePowerObj != null) {
					_cubePowerObj.transform.parent = GameEngine.GetInstance ()._powerPanel.transform;
					_cubePowerObj.transform.localPosition = new Vector3 (_cubePowerObj.transform.localPosition.x, _cubePowerObj.transform.localPosition.y, 0f);

					CubePowerScript cubePowerScript = _cubePowerObj.GetComponent (typeof(CubePowerScript)) as CubePowerScript;
					cubePowerScript.FlyToRandomFruit ();
					_cubePowerObj = null;
				}
				MatchRowFlag = false;
				MatchColumFlag = false;
				return;
			} else if (IsChain4 ()) {
				HaveDestroyed = true;
				EnableChain3 ();
				SetSelectedType (0);
				Selected = false;
				GameObject obj = (Instantiate (chainDestroyPrefab));
				obj.transform.parent = this.transform;
				obj.transform.localPosition = new Vector3 (0f, 0f, -30f);
				obj.transform.localScale = new Vector3 (1f, 1f, 1f);
				obj.transform.parent = this.transform.parent;
				MusicManager.GetInstance ().PlaySE (16, 100, 2);

				if (_cubePowerObj != null) {
					_cubePowerObj.transform.parent = GameEngine.GetInstance ()._powerPanel.transform;
					_cubePowerObj.transform.localPosition = new Vector3 (_cubePowerObj.transform.localPosition.x, _cubePowerObj.transform.localPosition.y, 0f);

					CubePowerScript cubePowerScript = _cubePowerObj.GetComponent (typeof(CubePowerScript)) as CubePowerScript;
					cubePowerScript.FlyToRandomFruit ();
					_cubePowerObj = null;
				}
				MatchRowFlag = false;
				MatchColumFlag = false;
				return;
			} else if (IsChain5 ()) {
				HaveDestroyed = true;
				EnableChain4 ();
				SetSelectedType (0);
				Selected = false;
				GameObject obj = (Instantiate (chainDestroyPrefab));
				obj.transform.parent = this.transform;
				obj.transform.localPosition = new Vector3 (0f, 0f, -30f);
				obj.transform.localScale = new Vector3 (1f, 1f, 1f);
				obj.transform.parent = this.transform.parent;
				MusicManager.GetInstance ().PlaySE (16, 100, 2);

				if (_cubePowerObj != null) {
					_cubePowerObj.transform.parent = GameEngine.GetInstance ()._powerPanel.transform;
					_cubePowerObj.transform.localPosition = new Vector3 (_cubePowerObj.transform.localPosition.x, _cubePowerObj.transform.localPosition.y, 0f);

					CubePowerScript cubePowerScript = _cubePowerObj.GetComponent (typeof(CubePowerScript)) as CubePowerScript;
					cubePowerScript.FlyToRandomFruit ();
					_cubePowerObj = null;
				}
				MatchRowFlag = false;
				MatchColumFlag = false;
				return;
			} else if (IsDiamondCube ()) {
				return;
			}
			
			// A cube that is already pending is not set up again and does not fire its powers
			// again. Only its delay can grow.
			if (_pendingDestroy) {
				if (delayFrames > this._delayFrames) {
					this._delayFrames = delayFrames;
				}
				return;
			}
			if (debug) {
				Debug.Log ("DestroyMe [" + _xCo + "," + _yCo + "]  _pendingDestroy set true");
			}
			// Sets up the pending destroy: the delay, the selected look and the frame counter at
			// 0. lastPosition stores the local position at the moment destruction starts.
			this._delayFrames = delayFrames;
			// The private field is set directly here, while the branches above use the Selected
			// property.
			_selected = true;
			SetCubeTypeSelected (_type);
			_pendingDestroy = true;
			lastPosition = base.transform.localPosition;
			_pendingDestroyFrameCount = 0;

            SniffDestroyJump();

        }

        // This point is reached only by a cube that has just been marked pending. Every other path
        // above returns before it.
        if (invokePowerFlag) {
			InvokePower ();
		}
	}

	/// <summary>
	/// Sets both flags, so IsMoving also reports true while the cube falls clear.
	/// </summary>
	public void FallClear()
	{
		_fallingClear = true;
		_moving = true;
	}

	public int GetLastX()
	{
		return _lastCOX;
	}

	public int GetLastY()
	{
		return _lastCOY;
	}

	public int GetCOX()
	{
		return _xCo;
	}

	public int GetCOY()
	{
		return _yCo;
	}

	/// <summary>
	/// A cube whose colour type is changing also counts as moving.
	/// </summary>
	public bool IsMoving()
	{
		return _moving || _colorTypeChanging;
	}

	public bool IsDestroying()
	{
		return _pendingDestroy;
	}

	/// <summary>
	/// Also reports true while a fall is pending but has not started.
	/// </summary>
	public bool IsFalling()
	{
		return _falling || _pendingFall;
	}

	/// <summary>
	/// Returns the same value as GetLastX.
	/// </summary>
	public int GetPrevX()
	{
		return _lastCOX;
	}
	
	public int GetPrevY()
	{
		return _lastCOY;
	}

	/// <summary>
	/// These setters only store the flag. Unlike ChangeToPowerCube, they do not notify the engine
	/// or change the cube's look.
	/// </summary>
	public bool PowerDestroyThisType {
		get {
			return _powerDestroyThisType;
		}
		set {
			_powerDestroyThisType = value;
		}
	}

	public bool PowerDestroyCross {
		get {
			return _powerDestroyCross;
		}
		set {
			_powerDestroyCross = value;
		}
	}

	public bool PowerDestroyColum {
		get {
			return _powerDestroyColum;
		}
		set {
			_powerDestroyColum = value;
		}
	}

	public bool PowerDestroyRow {
		get {
			return _powerDestroyRow;
		}
		set {
			_powerDestroyRow = value;
		}
	}

	public bool PowerBomb {
		get {
			return _powerBomb;
		}
		set {
			_powerBomb = value;
		}
	}

	public bool PowerBomb5 {
		get {
			return _powerBomb5;
		}
		set {
			_powerBomb5 = value;
		}
	}

	/// <summary>
	/// The star effect is not parented, so it stays at the cube's world position on its own.
	/// </summary>
	public void DisplayCubeStarsEffect()
	{
		GameObject obj = (Instantiate (eggGrowStarPrefab));
		obj.transform.position = new Vector3 (this.transform.position.x, this.transform.position.y, this.transform.position.z - 0.1f);
		obj.transform.localScale = new Vector3 (1f, 1f, 1f);
	}

	/// <summary>
	/// Parented to the cube, so the storm follows the cube. Its world position is set after
	/// parenting, just in front of the cube.
	/// </summary>
	public void PlayIceStormEffect()
	{
		GameObject obj = (Instantiate (iceStormPrefab));
		obj.transform.parent = this.transform;
		obj.transform.position = new Vector3 (this.transform.position.x, this.transform.position.y, this.transform.position.z - 0.1f);
		obj.transform.localScale = new Vector3 (1f, 1f, 1f);
	}

	/// <summary>
	/// Repeats the bomb branch of InvokePower, but does not check or clear _powerBomb.
	/// </summary>
	public void TestInvokeBombPower()
	{
		GameEngine.GetInstance().InvokePowerGemEx(this._lastCOX, this._lastCOY, 1, this, -1);
		GameObject obj = (Instantiate (bombPowerStarBurstPrefab));
		obj.transform.position = new Vector3 (this.transform.position.x, this.transform.position.y, this.transform.position.z - 0.1f);
		obj.transform.localScale = new Vector3 (1f, 1f, 1f);

		obj = (Instantiate (bombSplashPrefab));
		obj.transform.parent = this.transform.parent;
		obj.transform.localScale = new Vector3 (1f, 1f, 1f);
		obj.name = "powerTag";
		obj.transform.localPosition = new Vector3 (this.transform.localPosition.x, this.transform.localPosition.y, this.transform.localPosition.z);
		BombPowerScript bombPowerScript = obj.GetComponent (typeof(BombPowerScript)) as BombPowerScript;
		bombPowerScript.TargetMatrix = 3;
	}

	/// <summary>
	/// Each flag that is set fires one InvokePowerGemEx call, in a fixed order, and is cleared. The
	/// codes are 1 for bomb, 6 for bomb5, 3 for column, 4 for cross, 2 for row, 5 for this type and
	/// 7 for all. Several flags can fire in one call. The gem calls use the last coordinates, while
	/// the bullet spawns use the current ones.
	/// </summary>
	public void InvokePower()
	{
		if (_powerBomb) {
			_powerBomb = false;
			GameEngine.GetInstance ().InvokePowerGemEx(this._lastCOX, this._lastCOY, 1, this, -1);
			GameObject obj = (Instantiate (bombPowerStarBurstPrefab));
			obj.transform.position = new Vector3 (this.transform.position.x, this.transform.position.y, this.transform.position.z - 0.1f);
			obj.transform.localScale = new Vector3 (1f, 1f, 1f);

			// The splash is named powerTag and placed in the cube's parent at the cube's local
			// position. Its TargetMatrix is 3 here and 5 for bomb5.
			obj = (Instantiate (bombSplashPrefab));
			obj.transform.parent = this.transform.parent;
			obj.transform.localScale = new Vector3 (1f, 1f, 1f);
			obj.name = "powerTag";
			obj.transform.localPosition = new Vector3 (this.transform.localPosition.x, this.transform.localPosition.y, this.transform.localPosition.z);
			BombPowerScript bombPowerScript = obj.GetComponent (typeof(BombPowerScript)) as BombPowerScript;
			bombPowerScript.TargetMatrix = 3;
		}
		if (_powerBomb5) {
			// Spawns the bomb5 bullet from the current cell before the flag is cleared and the gem
			// fires.
			GameEngine.GetInstance ().BirthABomb5BulletRandom (this._xCo, this._yCo, this.transform.position);
			_powerBomb5 = false;
			GameEngine.GetInstance ().InvokePowerGemEx(this._lastCOX, this._lastCOY, 6, this, -1);
			Debug.Log ("++++++++++++++++++++++++++++++++++");
			GameObject obj = (Instantiate (bombPowerStarBurstPrefab));
			obj.transform.position = new Vector3 (this.transform.position.x, this.transform.position.y, this.transform.position.z - 0.1f);
			obj.transform.localScale = new Vector3 (1f, 1f, 1f);
			
			
			obj = (Instantiate (bombSplashPrefab));
			obj.transform.parent = this.transform.parent;
			obj.transform.localScale = new Vector3 (1f, 1f, 1f);
			obj.name = "powerTag";
			obj.transform.localPosition = new Vector3 (this.transform.localPosition.x, this.transform.localPosition.y, this.transform.localPosition.z);
			BombPowerScript bombPowerScript = obj.GetComponent (typeof(BombPowerScript)) as BombPowerScript;
			bombPowerScript.TargetMatrix = 5;
		}
		if (_powerDestroyColum) {
			_powerDestroyColum = false;
			GameEngine.GetInstance ().InvokePowerGemEx(this._lastCOX, this._lastCOY, 3, this, -1);
		}
		if (_powerDestroyCross) {
			_powerDestroyCross = false;
			GameEngine.GetInstance ().InvokePowerGemEx(this._lastCOX, this._lastCOY, 4, this, -1);
		}
		if (_powerDestroyRow) {
			_powerDestroyRow = false;
			GameEngine.GetInstance ().InvokePowerGemEx(this._lastCOX, this._lastCOY, 2, this, -1);
		}
		if (_powerDestroyThisType) {
			// Spawns the super-block bullet from the current cell before the flag is cleared and
			// the gem fires.
			GameEngine.GetInstance ().BirthASuperBlockBulletRandom (this._xCo, this._yCo, this.transform.position);
			
			_powerDestroyThisType = false;
			GameEngine.GetInstance ().InvokePowerGemEx(this._lastCOX, this._lastCOY, 5, this, -1);
		}

		if (_powerDestroyAll) {
			_powerDestroyAll = false;
			
			GameEngine.GetInstance ().InvokePowerGemEx(this._lastCOX, this._lastCOY, 7, this, -1);
		}
	}

	public bool IsPowerSuperBomb()
	{
		return _powerDestroyThisType;
	}

	/// <summary>
	/// Setting this to true starts InvokeCubeAttack and hides the background sprite if it exists.
	/// Setting it to false only stores the value.
	/// </summary>
	public bool PowerToBeFlag {
		get {
			return _powerToBeFlag;
		}
		set {
			_powerToBeFlag = value;
			if (_powerToBeFlag) {
				
                InvokeCubeAttack();
				if (_cubeBackgroundSprite != null) {
					_cubeBackgroundSprite.alpha = 0f;
				}
			}
		}
	}

	/// <summary>
	/// Sets type 6, redraws the cube and tells the engine the type changed.
	/// </summary>
	public void ChangeToWhiteJewel()
	{
		_type = 6;
		SetCubeType (_type, false);

		GameEngine.GetInstance ().NotifyCubeTypeChanged (_xCo, _yCo, _type, this);
	}

	/// <summary>
	/// Chained or masked cubes and types above 7 are destroyed by power instead of being converted.
	/// Trapped cubes and egg cubes are left unchanged. Converting a pending cube cancels its
	/// pending destroy.
	/// </summary>
	public void ChangeToPowerCube(int type)
	{
		
		if (IsChained () || IsMusked () || _type > 7) {
			DestroyMeByPower (false);
			return;
		}
		if (Trapped) {
			return;
		}
		if (IsEggCube ()) {
			return;
		}
		if (_pendingDestroy) {
			_pendingDestroy = false;
		}
		// Only type 7 can be added to a cube that already has a bomb, bomb5, row, column or
		// this-type power. That check does not include the cross or all flags.
		if (type != 7) {
			if (_powerBomb || _powerBomb5 || _powerDestroyRow || _powerDestroyColum || _powerDestroyThisType) {
				return;
			}
		}

		HideOutputNum ();

		GameObject backgroundObj = base.transform.Find ("Background").gameObject;
		UISprite _background = backgroundObj.GetComponent(typeof(UISprite)) as UISprite;

		// The sprite is cached on first use because the type 7 case and the final alpha line below
		// write to it.
		if (_cubeBackgroundSprite == null) {
			_cubeBackgroundSprite = (base.transform.Find ("Background").GetComponent(typeof(UISprite))) as UISprite;
		}

		// Types 1/13, 6/14, 2/11, 3/12 and 5/15 set the same flag in pairs. Type 4, and any value
		// not listed, sets no flag but still runs the reset and redraw after the switch.
		switch (type) {
		case 1:
		case 13:
			_powerBomb = true;
			GameEngine.GetInstance ().NotifyCubeChangeToPowerCube (_xCo, _yCo, this, _xCo, _yCo, true);
			_powerFlag = true;
			break;
		case 6:
		case 14:
			_powerBomb5 = true;
			GameEngine.GetInstance ().NotifyCubeChangeToPowerCube (_xCo, _yCo, this, _xCo, _yCo, true);
			_powerFlag = true;
			break;
		case 2:
		case 11:
			_powerDestroyRow = true;
			GameEngine.GetInstance ().NotifyCubeChangeToPowerCube (_xCo, _yCo, this, _xCo, _yCo, true);
			_powerFlag = true;
			break;
		case 3:
		case 12:
			_powerDestroyColum = true;
			GameEngine.GetInstance ().NotifyCubeChangeToPowerCube (_xCo, _yCo, this, _xCo, _yCo, true);
			_powerFlag = true;
			break;
		case 4:
			break;
		case 5:
		case 15:
			_powerDestroyThisType = true;
			GameEngine.GetInstance ().NotifyCubeChangeToPowerCube (_xCo, _yCo, this, _xCo, _yCo, true);
			_powerFlag = true;

			if (UserManager.GetInstance().Stage == 5)
			{
				GameEngine.GetInstance().NotifySuperPowerBlockPos(_xCo, _yCo);
			}

			break;
		case 7:
			_powerDestroyAll = true;
			// Only this case passes false to the engine notification, and it also swaps the
			// background to the FruitSuper sprite.
			GameEngine.GetInstance ().NotifyCubeChangeToPowerCube (_xCo, _yCo, this, _xCo, _yCo, false);

			_cubeBackgroundSprite.spriteName = "FruitSuper";
			_powerFlag = true;
			break;

		}

		// Makes this cube ignore DestroyMe, through the check at the top of that method, until the
		// flag is set back.
		PowerFruitsLiveOneStepFlag = false;
		SetCubeType (_type, false);
		_cubeBackgroundSprite.alpha = 1f;
	}

	public bool PowerTipsFlag {
		get {
			return _powerTipsFlag;
		}
		set {
			_powerTipsFlag = value;
		}
	}

	public GameCube PowerTipsTargetCube {
		get {
			return _powerTipsTargetCube;
		}
		set {
			_powerTipsTargetCube = value;
		}
	}

	public int PowerTipsTargetBlockNum {
		get {
			return _powerTipsTargetBlockNum;
		}
		set {
			_powerTipsTargetBlockNum = value;
		}
	}

	public int PowerTipsType {
		get {
			return _powerTipsType;
		}
	}

	/// <summary>
	/// Power cubes and types above 6 keep their sprite. Other cubes get back their plain fruit
	/// sprite unless the engine is in flash-white mode. For example, type 3 with random index 2
	/// becomes Fruit3-2.
	/// </summary>
	public void HidePowerTips()
	{
		_powerTipsType = 0;
		if (IsPowerCube () || _type > 6) {
			return;
		}
		
		if (!GameEngine.GetInstance ().PowerTipsFlashWhiteFlag) {
			_cubeBackgroundSprite.spriteName = "Fruit" + _type + "-" + _cubeRandomIndex;
		}
	}

	/// <summary>
	/// Unlike HidePowerTips, this does not skip power cubes or higher types. In flash-white mode it
	/// hides the tips sprite instead of restoring the fruit sprite.
	/// </summary>
	public void HidePowerTipsIm()
	{
		_powerTipsType = 0;

		if (GameEngine.GetInstance ().PowerTipsFlashWhiteFlag) {
			if (_powerTipsSprite != null) {
				_powerTipsSprite.alpha = 0f;
			}
			
		} else {
			_cubeBackgroundSprite.spriteName = "Fruit" + _type + "-" + _cubeRandomIndex;
		}
	}
	
}
