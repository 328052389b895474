/*
 * Resolves one hit on a board cube. DestroyMeBySuperPower tests the cube's kind in a fixed order
 * and hands the hit to a matching handler, or peels one layer off a chain, cloud, spider or trap
 * overlay. A plain cube is instead marked pending so that its removal can be animated later. Most
 * layered handlers follow one pattern: return unless the kind matches, return if CheckChainDestroy
 * reports true, then either step the cube type down one level or, at the last level, notify
 * GameEngine and destroy the object. Effects are created under the cube, offset in z, and often
 * reparented to the board so they outlive it; state is shared through the cube's own fields and
 * the GameEngine, MusicManager, StageManager and GameTopBannerView singletons.
 */
using UnityEngine;

/// <summary>
/// Game cube.
/// </summary>
public partial class GameCube : MonoBehaviour {

    //
    // 消除时发射粒子特效
    //
    public void DestroyMeBySuperPower(bool normalMatchFlag = false)
    {
        // StopSniff runs before any branch, so it also runs for a windmill cube, which otherwise
        // ignores the hit and returns.
        StopSniff();

        // The first predicate that holds picks the branch. For a cube that matches more than one
        // kind, reordering these checks changes which handler runs. Every special-kind check comes
        // before the chain, spider and trap overlay checks, and the plain-cube path is the final
        // fallback.
        if (IsEnemyCube())
        {
            DestroyMeEnemy();
        }
        else if (IsPiggyCube())
        {
            DestroyMePiggy();
        }
        else if (IsEggyCube())
        {
            DestroyMeEggy();
        }
        else if (IsWindmillCube())
        {
            // 风车无法爆炸
            return;
        }
        else if (IsUFOCube())
        {
            DestroyMeUFO();
        }
        else if (IsBallCube())
        {
            DestroyMeBall();
        }
        else if (IsSailBoatCube())
        {
            DestroyMeSailBoat(-1);
        }
        else if (IsDartsCube())
        {
            DestroyMeDarts();
        }
        else if (IsTwoLightCube())
        {
            DestroyMeTwoLight();
        }
        else if (IsBugCube())
        {
            DestroyMeBug();
        }
        else if (IsPigCube())
        {
            DestoryMePig(true);
        }
        else if (IsMushroomCube())
        {
            DestroyMeMushroom();
        }
        else if (IsFoamCube())
        {
            DestroyMeFoam();
        }
        else if (IsFoamCubeFix())
        {
            DestroyMeFoamFix();
        }
        else if (IsCloudWallCube())
        {
            DestroyMeCloudWall();
        }
        else if (IsPumpkinCube())
        {
            DestroyMePumpkin();
        }
        else if (IsHoneyPotCube())
        {
            DestroyMeHoneyPot();
        }
        else if (IsCandyBoxCube())
        {
            DestroyMeCandyBox();
        }
        else if (IsMusked())
        {
            DestroyMeMusk();
        }
        else if (IsCandyPotCube())
        {
            DestroyMeCandyPot();
        }
        else if (IsDriftingBottleCube())
        {
            DestroyMeDriftingBottle(-1);
        }
        else if (IsFireCube())
        {
            DestroyMeFire();
        }
        else if (IsHatCube())
        {
            DestroyMeHat();
        }
        else if (IsFlowerCube())
        {
            DestroyMeFlower();
        }
        else if (IsIceHeartCube())
        {
            DestroyMeIceHeart();
        }
        else if (IsAXCube())
        {
            DestroyMeAx(-1);
        }
        else if (IsWasherCube())
        {
            DestroyMeWasher();
        }
        else if (IsEggyPotCube())
        {
            DestroyMeEggyPot();
        }
        else if (IsBowlingCubeAll())
        {
            // Of the handlers called in this method, only the bowling, pan and bear handlers
            // receive normalMatchFlag.
            DestroyMeBowling(normalMatchFlag);
        }
        else if (IsPanCubeAll())
        {
            DestroyMePan(normalMatchFlag);
        }
        else if (IsBearCubeAll())
        {
            DestroyMeBear(normalMatchFlag);
        }
        else if (IsBallSpotCube())
        {
            DestroyMeBallSpot();
        }
        else if (IsCrossBowCube())
        {
            DestroyMeCrossBow();
        }
        else if (IsCarriageCube())
        {
            DestroyMeCarriage(-1);
        }
        else if (IsSnowMonsterCube())
        {
            DestroyMeSnowMonster();
        }
        else if (IsSpreadIceSourceCube())
        {
            DestroyMeSpreadIceSource();
        }
        else if (IsSoapCube())
        {
            DestroyMeSoap();
        }
        else if (IsEggCube())
        {
            DestroyMeEgg();
        }
        else if (IsChainHoney())
        {
            // A honey chain comes off in a single hit. The cube is flagged destroyed, the chain is
            // dropped, selection is cleared and the engine is told the cell is no longer chained.
            // Then a gather bullet showing a honey sprite is spawned.
            HaveDestroyed = true;
            
            DisableChain();
            
            SetSelectedType(0);
            Selected = false;
            
            // The engine receives the cube's grid coordinates and its current _type, which this
            // branch leaves unchanged.
            GameEngine.GetInstance().NotifyCubeNChained(_xCo, _yCo, _type, gameObject);
            
            MusicManager.GetInstance().PlaySE(45, SE_VOLUME, 4);
            
            // The bullet is not parented to the cube. It goes to the cube's grandparent, so
            // destroying the cube or its direct parent does not take the bullet with it.
            GameObject spark = GameObject.Instantiate (GatherBulletPrefab);

            spark.transform.parent = transform.parent.parent;
            // The bullet starts at the cube's world position, shifted 0.1 lower in z.
            spark.transform.position = new Vector3 (transform.position.x, transform.position.y, transform.position.z - 0.1f);

            spark.name = "HoneyBullet";
            spark.transform.localScale = new Vector3 (1f, 1f, 1f);
		

            // The engine counts one more bullet in flight for each bullet spawned here.
            GameEngine.GetInstance ().FlyingGatherBulletSpriteNum++;

            {
                // Precondition: the bullet prefab has a child named "s" that carries a UISprite.
                // If it does not, Find or the cast yields null and the next line throws.
                UISprite sprite = spark.transform.Find ("s").GetComponent (typeof(UISprite)) as UISprite;

                sprite.spriteName = "CubeHoneyGather";
                sprite.depth = 50;
                
                // The four gather slots are tried in order, and the first slot whose type is 86
                // becomes the bullet's target. For example, if slots 2 and 4 both hold 86, the
                // bullet flies to _gatherFruit2. If no slot holds 86, neither targetTransform nor
                // cubeType is set here.
                if (StageManager.GetInstance ().GetGatherType (1) == 86) {
                    GatherGeneralSpriteBulletScript gb = spark.GetComponent (typeof(GatherGeneralSpriteBulletScript)) as GatherGeneralSpriteBulletScript;
                    gb.targetTransform = GameTopBannerView.GetInstance ()._gatherFruit1.transform;

                    gb.cubeType = 86;
                }
                else if (StageManager.GetInstance ().GetGatherType (2) == 86) {
                    GatherGeneralSpriteBulletScript gb = spark.GetComponent (typeof(GatherGeneralSpriteBulletScript)) as GatherGeneralSpriteBulletScript;

                    gb.targetTransform = GameTopBannerView.GetInstance ()._gatherFruit2.transform;

                    gb.cubeType = 86;
                }
                else if (StageManager.GetInstance ().GetGatherType (3) == 86) {
                    GatherGeneralSpriteBulletScript gb = spark.GetComponent (typeof(GatherGeneralSpriteBulletScript)) as GatherGeneralSpriteBulletScript;

                    gb.targetTransform = GameTopBannerView.GetInstance ()._gatherFruit3.transform;

                    gb.cubeType = 86;
                }
                else if (StageManager.GetInstance ().GetGatherType (4) == 86) {
                    GatherGeneralSpriteBulletScript gb = spark.GetComponent (typeof(GatherGeneralSpriteBulletScript)) as GatherGeneralSpriteBulletScript;

                    gb.targetTransform = GameTopBannerView.GetInstance ()._gatherFruit4.transform;

                    gb.cubeType = 86;
                }
                // Both match flags are cleared only after the chain is fully gone. The chain
                // step-down branches further on leave them untouched.
                MatchRowFlag = false;
				MatchColumFlag = false;
            }
        }
        else if (IsChainCloud1())
        {
            // A level-1 cloud chain is removed completely, with the same flags and notification as
            // the honey chain. Its effect stays a child of the cube (it is never reparented), so
            // it moves, and is destroyed, with the cube.
            HaveDestroyed = true;
            
            DisableChain();
            
            SetSelectedType(0);
            Selected = false;
            
            GameEngine.GetInstance().NotifyCubeNChained(_xCo, _yCo, _type, gameObject);
            
            MusicManager.GetInstance().PlaySE(45, SE_VOLUME, 4);

            GameObject cloudDestroyObj = GameObject.Instantiate (cloudDestroyPrefab);
            cloudDestroyObj.transform.parent = transform;
            cloudDestroyObj.transform.localPosition = new Vector3 (0f, 0f, -30f);
            cloudDestroyObj.transform.localScale = new Vector3 (1f, 1f, 1f);
            MatchRowFlag = false;
            MatchColumFlag = false;
        }
        else if (IsChainCloud2())
        {
            // A level-2 cloud steps down to level 1. HaveDestroyed is not set and the engine is
            // not notified, so the cube stays chained. The level-3 branch below does the same,
            // down to level 2.
            EnableChainCloud1();

            SetSelectedType(0);
            Selected = false;

            MusicManager.GetInstance().PlaySE(45, SE_VOLUME, 4);

            GameObject cloudDestroyObj = GameObject.Instantiate (cloudDestroyPrefab);
            cloudDestroyObj.transform.parent = transform;
            cloudDestroyObj.transform.localPosition = new Vector3 (0f, 0f, -30f);
            cloudDestroyObj.transform.localScale = new Vector3 (1f, 1f, 1f);
        }
        else if (IsChainCloud3())
        {
            EnableChainCloud2();

            SetSelectedType(0);
            Selected = false;

            MusicManager.GetInstance().PlaySE(45, SE_VOLUME, 4);


            GameObject cloudDestroyObj = GameObject.Instantiate (cloudDestroyPrefab);
            cloudDestroyObj.transform.parent = transform;
            cloudDestroyObj.transform.localPosition = new Vector3 (0f, 0f, -30f);
            cloudDestroyObj.transform.localScale = new Vector3 (1f, 1f, 1f);
        }
        else if (IsChainSpiderNet())
        {
            // A spider net is removed in one hit. Any power carried by the cube is handed off to
            // the power panel.
            HaveDestroyed = true;
            DisableChain();
            
            SetSelectedType(0);
            Selected = false;
            
            GameEngine.GetInstance().NotifyCubeNChained(_xCo, _yCo, _type, gameObject);
            
            // 播放消除用的spiderNet特效
            GameObject spiderNetDestroyObj = GameObject.Instantiate (spiderNetDestroyPrefab);
            spiderNetDestroyObj.transform.parent = transform;
            spiderNetDestroyObj.transform.localPosition = new Vector3 (0f, 0f, -30f);
            spiderNetDestroyObj.transform.localScale = new Vector3 (1f, 1f, 1f);
            // Assigning transform.parent keeps world position. The effect therefore stays where it
            // was placed in front of the cube, but as a sibling, so destroying the cube does not
            // destroy the effect.
            spiderNetDestroyObj.transform.parent = transform.parent;

			// The cube's attached power object moves to the engine's power panel with its z zeroed
			// and is sent to a random fruit. The reference is then dropped so the same object is
			// never handed off twice. This block repeats in the chain and trap branches below.
			if (_cubePowerObj != null) {
				_cubePowerObj.transform.parent = GameEngine.GetInstance()._powerPanel.transform;
				_cubePowerObj.transform.localPosition = new Vector3(_cubePowerObj.transform.localPosition.x, _cubePowerObj.transform.localPosition.y, 0);
				CubePowerScript powerScr = _cubePowerObj.GetComponent(typeof(CubePowerScript)) as CubePowerScript;
				
				powerScr.FlyToRandomFruit();
				
				_cubePowerObj = null;
			}
            
            MatchRowFlag = false;
            MatchColumFlag = false;
        }
        else if (IsChainSpider())
        {
            HaveDestroyed = true;
            // Each hit raises SpiderLife, and the spider is removed only once SpiderLife reaches
            // SpiderMaxLive. For example, starting from 0 with a maximum of 3, hits one and two
            // only set SpiderDestroyed, and hit three runs the removal.
            SpiderLife++;
            
            if (SpiderLife >= SpiderMaxLive)
            {
                DisableChain();
                
                // The front and back chain visuals are looked up by name and destroyed only if
                // present, so a cube missing either one is still handled.
                if (transform.Find("SpiderChainF") != null)
                {
                    GameObject chainFObj = transform.Find("SpiderChainF").gameObject;
                    Destroy(chainFObj);
                }
                
                if (transform.Find("SpiderChainB") != null)
                {
                    GameObject chainBObj = transform.Find("SpiderChainB").gameObject;
                    Destroy(chainBObj);
                }

                SetSelectedType(0);
                Selected = false;

                // The engine is notified only on the final hit, after the chain visuals are gone.
                GameEngine.GetInstance().NotifyCubeNChained(_xCo, _yCo, _type, gameObject);
                // 播放消除用的spider特效
                GameObject spiderDestroyObj = GameObject.Instantiate (spiderDestroyPrefab);
                spiderDestroyObj.transform.parent = transform;
                spiderDestroyObj.transform.localPosition = new Vector3 (0f, 0f, -30f);
                spiderDestroyObj.transform.localScale = new Vector3 (1f, 1f, 1f);
                spiderDestroyObj.transform.parent = transform.parent;

				if (_cubePowerObj != null) {
					_cubePowerObj.transform.parent = GameEngine.GetInstance()._powerPanel.transform;
					_cubePowerObj.transform.localPosition = new Vector3(_cubePowerObj.transform.localPosition.x, _cubePowerObj.transform.localPosition.y, 0);
					CubePowerScript powerScr = _cubePowerObj.GetComponent(typeof(CubePowerScript)) as CubePowerScript;
					
					powerScr.FlyToRandomFruit();
					
					_cubePowerObj = null;
				}
                
                MatchRowFlag = false;
                MatchColumFlag = false;
            }
            else
            {
                SpiderDestroyed = true;
            }
        }
        else if (IsChain1())
        {
            // A level-1 chain is removed completely. The cube is flagged destroyed, the engine is
            // notified, the match flags are cleared, and any power is handed off.
            HaveDestroyed = true;
            
            DisableChain();
            
            SetSelectedType(0);
            Selected = false;

            GameEngine.GetInstance().NotifyCubeNChained(_xCo, _yCo, _type, gameObject);
            
            GameObject chainDestroyObj = GameObject.Instantiate (chainDestroyPrefab);
            chainDestroyObj.transform.parent = transform;
            chainDestroyObj.transform.localPosition = new Vector3 (0f, 0f, -30f);
            chainDestroyObj.transform.localScale = new Vector3 (1f, 1f, 1f);
            chainDestroyObj.transform.parent = transform.parent;
            
            // 播放消除音效
            MusicManager.GetInstance().PlaySE(16, SE_VOLUME, 2);

			if (_cubePowerObj != null) {
				_cubePowerObj.transform.parent = GameEngine.GetInstance()._powerPanel.transform;
				_cubePowerObj.transform.localPosition = new Vector3(_cubePowerObj.transform.localPosition.x, _cubePowerObj.transform.localPosition.y, 0);
				CubePowerScript powerScr = _cubePowerObj.GetComponent(typeof(CubePowerScript)) as CubePowerScript;
				
				powerScr.FlyToRandomFruit();
				
				_cubePowerObj = null;
			}
            
            MatchRowFlag = false;
            MatchColumFlag = false;
        }
        else if (IsChain2())
        {
            // Chain levels 2 to 5 each drop exactly one level (2 to 1 here; 3 to 2, 4 to 3 and 5
            // to 4 below). Each uses the same effect, sound and power handoff, but sets no
            // HaveDestroyed, sends no engine notification and leaves the match flags as they were.
            EnableChain1();

            SetSelectedType(0);
            Selected = false;


            GameObject chainDestroyObj = GameObject.Instantiate (chainDestroyPrefab);
            chainDestroyObj.transform.parent = transform;
            chainDestroyObj.transform.localPosition = new Vector3 (0f, 0f, -30f);
            chainDestroyObj.transform.localScale = new Vector3 (1f, 1f, 1f);
            chainDestroyObj.transform.parent = transform.parent;
            
            // 播放消除音效
            MusicManager.GetInstance().PlaySE(16, SE_VOLUME, 2);

			if (_cubePowerObj != null) {
				_cubePowerObj.transform.parent = GameEngine.GetInstance()._powerPanel.transform;
				_cubePowerObj.transform.localPosition = new Vector3(_cubePowerObj.transform.localPosition.x, _cubePowerObj.transform.localPosition.y, 0);
				CubePowerScript powerScr = _cubePowerObj.GetComponent(typeof(CubePowerScript)) as CubePowerScript;
				
				powerScr.FlyToRandomFruit();
				
				_cubePowerObj = null;
			}
        }
        else if (IsChain3())
        {
            EnableChain2();

            SetSelectedType(0);
            Selected = false;

            GameObject chainDestroyObj = GameObject.Instantiate (chainDestroyPrefab);
            chainDestroyObj.transform.parent = transform;
            chainDestroyObj.transform.localPosition = new Vector3 (0f, 0f, -30f);
            chainDestroyObj.transform.localScale = new Vector3 (1f, 1f, 1f);
            chainDestroyObj.transform.parent = transform.parent;
            
            // 播放消除音效
            MusicManager.GetInstance().PlaySE(16, SE_VOLUME, 2);

			if (_cubePowerObj != null) {
				_cubePowerObj.transform.parent = GameEngine.GetInstance()._powerPanel.transform;
				_cubePowerObj.transform.localPosition = new Vector3(_cubePowerObj.transform.localPosition.x, _cubePowerObj.transform.localPosition.y, 0);
				CubePowerScript powerScr = _cubePowerObj.GetComponent(typeof(CubePowerScript)) as CubePowerScript;
				
				powerScr.FlyToRandomFruit();
				
				_cubePowerObj = null;
			}
        }
        else if (IsChain4())
        {
            EnableChain3();

            SetSelectedType(0);
            Selected = false;


            GameObject chainDestroyObj = GameObject.Instantiate (chainDestroyPrefab);
            chainDestroyObj.transform.parent = transform;
            chainDestroyObj.transform.localPosition = new Vector3 (0f, 0f, -30f);
            chainDestroyObj.transform.localScale = new Vector3 (1f, 1f, 1f);
            chainDestroyObj.transform.parent = transform.parent;
            
            // 播放消除音效
            MusicManager.GetInstance().PlaySE(16, SE_VOLUME, 2);

			if (_cubePowerObj != null) {
				_cubePowerObj.transform.parent = GameEngine.GetInstance()._powerPanel.transform;
				_cubePowerObj.transform.localPosition = new Vector3(_cubePowerObj.transform.localPosition.x, _cubePowerObj.transform.localPosition.y, 0);
				CubePowerScript powerScr = _cubePowerObj.GetComponent(typeof(CubePowerScript)) as CubePowerScript;
				
				powerScr.FlyToRandomFruit();
				
				_cubePowerObj = null;
			}
        }
        else if (IsChain5())
        {
            EnableChain4();

            SetSelectedType(0);
            Selected = false;

            GameObject chainDestroyObj = GameObject.Instantiate (chainDestroyPrefab);
            chainDestroyObj.transform.parent = transform;
            chainDestroyObj.transform.localPosition = new Vector3 (0f, 0f, -30f);
            chainDestroyObj.transform.localScale = new Vector3 (1f, 1f, 1f);
            chainDestroyObj.transform.parent = transform.parent;
            
            // 播放消除音效
            MusicManager.GetInstance().PlaySE(16, SE_VOLUME, 2);

			if (_cubePowerObj != null) {
				_cubePowerObj.transform.parent = GameEngine.GetInstance()._powerPanel.transform;
				_cubePowerObj.transform.localPosition = new Vector3(_cubePowerObj.transform.localPosition.x, _cubePowerObj.transform.localPosition.y, 0);
				CubePowerScript powerScr = _cubePowerObj.GetComponent(typeof(CubePowerScript)) as CubePowerScript;
				
				powerScr.FlyToRandomFruit();
				
				_cubePowerObj = null;
			}
        }
        else if (Trapped)
        {
			// A trapped cube is released only if it was selected. Selection is cleared, the
			// current type is applied again, and the engine gets both the current and the last
			// coordinates. TrappedCredit grows by 6 on every hit to a trapped cube, whether or not
			// it was selected.
			if (Selected)
			{
				SetSelectedType(0);
				_selected = false;
				SetCubeType(_type, false);

				GameEngine.GetInstance().NotifyTrappedCubeDestroyed(_xCo, _yCo, this, _lastCOX, _lastCOY);

				if (_cubePowerObj != null) {
					_cubePowerObj.transform.parent = GameEngine.GetInstance()._powerPanel.transform;
					_cubePowerObj.transform.localPosition = new Vector3(_cubePowerObj.transform.localPosition.x, _cubePowerObj.transform.localPosition.y, 0);
					CubePowerScript powerScr = _cubePowerObj.GetComponent(typeof(CubePowerScript)) as CubePowerScript;
					
					powerScr.FlyToRandomFruit();
					
					_cubePowerObj = null;
				}
			}

            TrappedCredit += 6;
        }
		else
		{        
            // A second hit on a cube already pending removal returns here. The cube is therefore
            // not selected again and its power is not invoked a second time.
            if (_pendingDestroy)
            {
                // 该方块已经被指定消除，不重复消除
                return;
            }

            // The delay and frame counters restart at zero for the pending removal. lastPosition
            // records where the cube sits at the moment it is marked.
            _delayFrames = 0;

		    _selected = true;
		    
		    SetCubeTypeSelected(_type);
		    
		    // 挂起等待消除，延后消除是为了播放一个动画表示
		    _pendingDestroy = true;
            lastPosition = transform.localPosition;
            _pendingDestroyFrameCount = 0;

            // 【范围：宠物专属，特殊功能】下面这部分是为了使得宠物能在方块消除时进行摇晃，和功能无关
            SniffDestroyJump();
            // 【结束】
            
            // 宠物技能自动触发
            InvokePower();
		}
    }

    // normalmatch caused
    public void DestroyMeNormal(int delayFrames = 0)
    {
        // A match-driven removal clears any earlier power-hit flag before handing off to
        // DestroyMe.
        if (HaveDestroyedByPower)
        {
            HaveDestroyedByPower = false;
        }

        // delayFrames is raised by one before it is passed on. The default 0 reaches DestroyMe as
        // 1, and a caller's 2 arrives as 3. The second argument is always true from this path.
        delayFrames++;
        DestroyMe(delayFrames, true);
    }

	/// <summary>
	/// The blast effect becomes a sibling of the cube at the cube's local x and y, 30 lower in z.
	/// Because it is not a child, it survives the cube being destroyed.
	/// </summary>
	private void PlayBombEffect()
	{
		GameObject bombObj = GameObject.Instantiate (bombEffectPrefab);
		bombObj.transform.parent = transform.parent;
		bombObj.transform.localPosition = new Vector3 (transform.localPosition.x, transform.localPosition.y, transform.localPosition.z -30f);
		bombObj.transform.localScale = new Vector3(1f, 1f, 1f);
	}

    /// <summary>
    /// The musk effect is a child of the cube at z -10, so it moves with the cube and is destroyed
    /// along with it.
    /// </summary>
    private void PlayMuskDestroyEffect()
    {
        GameObject muskDestroyObj = GameObject.Instantiate (muskDestroyPrefab);
        muskDestroyObj.transform.parent = transform;
        muskDestroyObj.transform.localPosition = new Vector3 (0f, 0f, -10f);
        muskDestroyObj.transform.localScale = new Vector3(1f, 1f, 1f);
    }

	/// <summary>
	/// Defuses a bomb cube. Only types 111, 136, 161 and 186 do anything past the checks; any other
	/// bomb type returns with nothing changed. Passing checkChain as false skips CheckChainDestroy,
	/// so the bomb is resolved even when that check would have stopped it.
	/// </summary>
	public void DestroyMeBomb(bool checkChain = true)
	{
		if (!IsBombCube()) {
			return;
		}

		if (checkChain)
		{
			if (CheckChainDestroy())
			{
				return;
			}
		}

		// For types 111, 136 and 161, the order is effect, NotifyBombAt, DisableBomb, then type
		// 27. The engine therefore hears about the blast while the cube still carries its bomb
		// type, and NotifyCubeTypeChangedNoCheck then reports the new type.
		if (_type == 111) {
			PlayBombEffect();

			//eventhandler
			GameEngine.GetInstance().NotifyBombAt (_xCo, _yCo, _type, this);

			//close the bomb
			DisableBomb();
			SetCubeType (27, false);
			GameEngine.GetInstance().NotifyCubeTypeChangedNoCheck(_xCo, _yCo, _type, this);
		} else if (_type == 136) {
			PlayBombEffect();

			//eventhandler
			GameEngine.GetInstance().NotifyBombAt (_xCo, _yCo, _type, this);
			
			//close bomb
			DisableBomb();
			SetCubeType (27, false);

			//birth chain
			int rand = UnityEngine.Random.Range (1,2);
			// The drawn value picks which chain level is enabled. A value outside 1 to 5 enables
			// none.
			switch (rand) {
			case 1:
				EnableChain1 ();
				break;
			case 2:
				EnableChain2 ();
				break;
			case 3:
				EnableChain3 ();
				break;
			case 4:
				EnableChain4 ();
				break;
			case 5:
				EnableChain5 ();
				break;
			default:
				break;
			}

			// For type 136, the type-change notice goes out only after the chain overlay is
			// applied, so the engine sees the cube with its chain in place.
			GameEngine.GetInstance().NotifyCubeTypeChangedNoCheck(_xCo, _yCo, _type, this);
		} else if (_type == 161) {
			PlayBombEffect();

			//eventhandler
			GameEngine.GetInstance().NotifyBombAt (_xCo, _yCo, _type, this);

			//close bomb
			DisableBomb();
			SetCubeType (27, false);

			//birth chain
			int rand = UnityEngine.Random.Range (1,2);
			// The drawn value picks which cloud level is enabled. A value outside 1 to 3 enables
			// none.
			switch (rand) {
			case 1:
				EnableChainCloud1 ();
				break;
			case 2:
				EnableChainCloud2 ();
				break;
			case 3:
				EnableChainCloud3 ();
				break;
			default:
				break;
			}

			GameEngine.GetInstance().NotifyCubeTypeChangedNoCheck(_xCo, _yCo, _type, this);
		} else if (_type == 186) {
			PlayBombEffect();

			//eventhandler
			GameEngine.GetInstance().NotifyBombAt (_xCo, _yCo, _type, this);

			//close bomb
			DisableBomb();

			// For type 186, the cube does not become type 27. The drawn value selects one of types
			// 8 to 12 and sets OutputNum to 1, and the engine is informed through
			// NotifyCubeChangeToMushroom rather than the type-change notice. A value outside 1 to
			// 5 leaves the type unchanged.
			int rand = UnityEngine.Random.Range (1,2);
			switch (rand) {
			case 1:
				SetCubeType(8, false);
				OutputNum = 1;
				break;
			case 2:
				SetCubeType(9, false);
				OutputNum = 1;
				break;
			case 3:
				SetCubeType(10, false);
				OutputNum = 1;
				break;
			case 4:
				SetCubeType(11, false);
				OutputNum = 1;
				break;
			case 5:
				SetCubeType(12, false);
				OutputNum = 1;
				break;
			default:
				break;
			}

			GameEngine.GetInstance().NotifyCubeChangeToMushroom(_xCo, _yCo, gameObject);
		}
	}

    // 蘑菇类可消除
    public void DestroyMeMushroom()
    {
        if (!IsMushroomCube())
        {
            // 只有蘑菇方块可以消除自己
            return;
        }

        if (CheckChainDestroy())
        {
            return;
        }

        // The downgrade effect and sound play on every accepted hit, including the final one that
        // removes the cube.
        GameEngine.GetInstance().PlayMushroomDowngradeEffect1(transform.position);
        MusicManager.GetInstance().PlaySE(21, SE_VOLUME, 2);

        // Levels are tested from highest to lowest, and each hit drops one step: level 5 becomes
        // type 11, level 4 becomes 10, level 3 becomes 9, and level 2 becomes 8. Only level 1 is
        // removed.
        if (IsMushroom5())
        {
            // 变小朋友
            SetCubeType(11,false);
        }
        else if (IsMushroom4())
        {
            // 变小朋友
            SetCubeType(10,false);
        }
        else if (IsMushroom3())
        {
            // 变小朋友
            SetCubeType(9,false);
        }
        else if (IsMushroom2())
        {
            // 变小朋友
            SetCubeType(8,false);
        }
        else if (IsMushroom1())
        {
            // The engine is notified before Destroy. Unity defers Destroy to the end of the frame,
            // so the banner refresh that follows still runs while this object exists.
            GameEngine.GetInstance().NotifyMushroomDestroyed(_xCo, _yCo, gameObject, _lastCOX, _lastCOY);
            
            
            // 小朋友销毁，移除东西
            Destroy(gameObject);
            
            // gather刷新
            GameTopBannerView.GetInstance().UpdateTargetObj();
        }
    }

    /// <summary>
    /// Foam loses one level per hit. At the last level it is removed, and the stage's gather
    /// setting decides whether a foam bullet or just an effect appears.
    /// </summary>
    public void DestroyMeFoam()
    {
        if (!IsFoamCube())
        {
            return;
        }

        // If CheckChainDestroy reports true, the hit stops here and the foam keeps its level, with
        // no sound played.
        if (CheckChainDestroy())
        {
            return;
        }

        MusicManager.GetInstance().PlaySE(45, SE_VOLUME, 4);
        

        // Levels 2 to 6 drop by decrementing _type by one. This relies on each foam level's type
        // number sitting directly above the next lower level's. The variant checks then run
        // against the new type, so the effect variant played is the one the cube has after the
        // step down.
        if (IsFoamCubeLevel6() || IsFoamCubeLevel5() || IsFoamCubeLevel4() || IsFoamCubeLevel3() || IsFoamCubeLevel2())
        {
            SetCubeType(_type - 1 , false);
            if(IsFoamCube1())
            {
                GameEngine.GetInstance().PlayFoamDestroyEffect(transform.position , 1);
            }

            if(IsFoamCube2())
            {
                GameEngine.GetInstance().PlayFoamDestroyEffect(transform.position , 2);
            }

            if(IsFoamCube3())
            {
                GameEngine.GetInstance().PlayFoamDestroyEffect(transform.position , 3);
            }

            if(IsFoamCube4())
            {
                GameEngine.GetInstance().PlayFoamDestroyEffect(transform.position , 4);
            }

            if(IsFoamCube5())
            {
                GameEngine.GetInstance().PlayFoamDestroyEffect(transform.position , 5);
            }

            if(IsFoamCube6())
            {
                GameEngine.GetInstance().PlayFoamDestroyEffect(transform.position , 6);
            }
        }
        else if(IsFoamCubeLevel1()) 
        {
        
            // The final level notifies the engine with the same call used for mushrooms, then
            // destroys the object. Destroy is deferred to the end of the frame, so
            // transform.position is still valid for the bullet or effect spawned below.
            GameEngine.GetInstance().NotifyMushroomDestroyed(_xCo, _yCo, gameObject, _lastCOX, _lastCOY);
            Destroy(gameObject); 
            
            // Variants 1 to 6 and the normal variant (passed as 0) are checked in turn. On a
            // foam-gathering stage, a bullet is born from this cell carrying that variant number;
            // otherwise only the destroy effect for that variant plays.
            if(IsFoamCube1()) 
            {
                if(StageManager.GetInstance().IsGatherFoam())
                {
                    GameEngine.GetInstance().BirthAFoamBulletRandom(_xCo , _yCo , transform.position , 1);
                }
                else
                {
                    GameEngine.GetInstance().PlayFoamDestroyEffect(transform.position , 1);
                }
            }
            else if(IsFoamCube2())
            {
                if(StageManager.GetInstance().IsGatherFoam())
                {
                    GameEngine.GetInstance().BirthAFoamBulletRandom(_xCo , _yCo , transform.position , 2);
                }
                else
                {
                    GameEngine.GetInstance().PlayFoamDestroyEffect(transform.position , 2);
                }    
            }
            else if(IsFoamCube3())
            {
                if(StageManager.GetInstance().IsGatherFoam())
                {
                    GameEngine.GetInstance().BirthAFoamBulletRandom(_xCo , _yCo , transform.position , 3);
                }
                else
                {
                    GameEngine.GetInstance().PlayFoamDestroyEffect(transform.position , 3);
                }    
            }
            else if(IsFoamCube4())
            {
                if(StageManager.GetInstance().IsGatherFoam())
                {
                    GameEngine.GetInstance().BirthAFoamBulletRandom(_xCo , _yCo , transform.position , 4);
                }
                else
                {
                    GameEngine.GetInstance().PlayFoamDestroyEffect(transform.position , 4);
                }    
            }
            else if(IsFoamCube5())
            {
                if(StageManager.GetInstance().IsGatherFoam())
                {
                    GameEngine.GetInstance().BirthAFoamBulletRandom(_xCo , _yCo , transform.position , 5);
                }
                else
                {
                    GameEngine.GetInstance().PlayFoamDestroyEffect(transform.position , 5);
                }    
            }
            else if(IsFoamCube6())
            {
                if(StageManager.GetInstance().IsGatherFoam())
                {
                    GameEngine.GetInstance().BirthAFoamBulletRandom(_xCo , _yCo , transform.position , 6);
                }
                else
                {
                    GameEngine.GetInstance().PlayFoamDestroyEffect(transform.position , 6);   
                }
            }
            else if(IsFoamCubeNormal())
            {
                if(StageManager.GetInstance().IsGatherFoam())
                {
                    GameEngine.GetInstance().BirthAFoamBulletRandom(_xCo , _yCo , transform.position , 0);
                }
                else
                {
                    GameEngine.GetInstance().PlayFoamDestroyEffect(transform.position , 0);
                }
            }
        }
    }

    public void DestroyMeFoamFix()
    {
        if (!IsFoamCubeFix())
        {
            return;
        }

        if (CheckChainDestroy())
        {
            return;
        }
        
        // Level 2 of the fixed foam becomes type 702 and plays its downgrade effect. Level 1 is
        // removed outright.
        if(IsFoamCube_Fix_2())
        {
            SetCubeType(702, false);
            GameEngine.GetInstance().PlayFoamFixDowngradeEffect(transform.position);
        }
        else if(IsFoamCube_Fix_1()) 
        {
        
            GameEngine.GetInstance().NotifyMushroomDestroyed(_xCo, _yCo, gameObject, _lastCOX, _lastCOY);
            Destroy(gameObject);

            // Removing the last level spawns a fixed-foam bullet only when the stage gathers fixed
            // foam; otherwise just the effect plays.
            if(StageManager.GetInstance().IsGatherFoamFix())
            {
                GameEngine.GetInstance().BirthAFoamFixBulletRandom(_xCo , _yCo , transform.position);
            }
            else
            {
                GameEngine.GetInstance().PlayFoamFixDestroyEffect(transform.position);
            }
        }
    }

    public void DestroyMeMusk()
    {
        if (!IsMusked())
        {
            return;
        }
        
        if (CheckChainDestroy())
        {
            return;
        }

        // Spread-ice musk is handled first and always returns. One hit removes it with its own
        // sound and effect, and the layered musk steps below are skipped entirely.
        if(IsMuskSpreadIce())
        {
            MusicManager.GetInstance().PlaySE(52, SE_VOLUME, 4);
            GameEngine.GetInstance().PlaySpreadIceBreakEffect(transform.position);
            DisableMuskSpreadIce();
            GameEngine.GetInstance().NotifyCubeNMusked(_xCo, _yCo, this);
            return;
        }

        // The regular musk effect and sound play on every layered-musk hit, before the level
        // changes.
        PlayMuskDestroyEffect();

        MusicManager.GetInstance().PlaySE(45, SE_VOLUME, 4);


        // Musk steps down one level per hit: 3 to 2, 2 to 1, and 1 to none. Only the final step
        // notifies the engine and refreshes the banner target. The IsDMusk variant jumps straight
        // to level 1, so it always needs one further hit to clear.
        if (IsMusk3())
        {
            EnableMusk2();
        }
        else if (IsMusk2())
        {
            EnableMusk1();
        }
        else if (IsMusk1())
        {
            DisableMusk();
            
            
            GameEngine.GetInstance().NotifyCubeNMusked(_xCo, _yCo, this);
            
            // gather刷新
            GameTopBannerView.GetInstance().UpdateTargetObj();
        }
        else if(IsDMusk())
        {
            EnableMusk1();
        }
    }

    /// <summary>
    /// Cloud walls lose one level per hit. The effect is reparented to the board before any Destroy
    /// call, so it remains visible after the last level removes the cube.
    /// </summary>
    public void DestroyMeCloudWall()
    {
        if (!IsCloudWallCube())
        {
            return;
        }

        if (CheckChainDestroy())
        {
            return;
        }

        GameObject cloudDestroyObj = GameObject.Instantiate (cloudDestroyPrefab);
        cloudDestroyObj.transform.parent = transform;
        cloudDestroyObj.transform.localPosition = new Vector3 (0f, 0f, -30f);
        cloudDestroyObj.transform.localScale = new Vector3 (1f, 1f, 1f);
        cloudDestroyObj.transform.parent = transform.parent;

        MusicManager.GetInstance().PlaySE(45, SE_VOLUME, 4);

        // Level 3 becomes type 97 and level 2 becomes type 96. Level 1 goes through the
        // mushroom-destroyed notification and is removed.
        if (IsCloudWall3())
        {
            SetCubeType(97, false);
        }
        else if (IsCloudWall2())
        {
            SetCubeType(96, false);
        }
        else if (IsCloudWall1())
        {
            GameEngine.GetInstance().NotifyMushroomDestroyed(_xCo, _yCo, gameObject, _lastCOX, _lastCOY);
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// A washer keeps a hit counter instead of being destroyed. It runs no CheckChainDestroy, and
    /// any other cube kind is ignored.
    /// </summary>
    public void DestroyMeWasher()
    {
        if(IsWasherCube()) 
        {
            // Each hit raises _washerLevel. Once the level passes 3, it wraps to 1 and the engine
            // spawns mud at a random place using this cell. Starting from 1, the counter reads 2,
            // 3, then 4, which wraps, so mud appears on every third hit.
            _washerLevel++;
            if(_washerLevel > 3) 
            {
                _washerLevel = 1;
                GameEngine.GetInstance().BirthMudRandom(_xCo , _yCo);
            }
        }
    }
}
