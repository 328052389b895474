/*
 * Handles a hit on the special cube kinds. Most DestroyMeX methods first confirm the cube is their
 * kind, then call CheckChainDestroy. CheckChainDestroy peels one layer off any covering (spread
 * ice, numbered chain, honey, spider net, spider, cloud) and returns true when it did, so the cube
 * underneath survives that hit. Only an uncovered cube steps its type down a stage, or is removed
 * with DestroyMeNoDelay while GameEngine launches a bullet or effect. MatchRowFlag,
 * MatchColumFlag, HaveDestroyed and chainType are shared with the chain helpers in the other part
 * of the class.
 */
using UnityEngine;

public partial class GameCube : MonoBehaviour {
	/// <summary>
	/// Counts EggBulletNum down and goes on only on the call that brings it to zero or below. For
	/// example, with EggBulletNum 3 the first two calls return at once and the third continues.
	/// HaveDestroyed then lets the rest run once, and it is set before the egg-type check, so a
	/// non-egg cube reaching here is marked too. Types 32 and 33 each grow one stage and clear
	/// HaveDestroyed so the cube can be hit again. Type 34 becomes 35, sends a gather bullet to the
	/// banner and is removed.
	/// </summary>
	public void DestroyMeEgg () {
		EggBulletNum -= 1;
		if (EggBulletNum > 0) {
			return;
		}

		if(HaveDestroyed){
			return;
		}

		HaveDestroyed = true;
		
		if(!IsEggCube()){
			return;
		}
		
		if (CheckChainDestroy()) {
			return;
		}
		
		if (_type == 32) {
			_eggGrowFlag = true;
			if (!_eggGrowFlag) {
				return;
			}
			else {
				_eggGrowFlag = false;
			}

			MatchRowFlag = false;
			MatchColumFlag = false;
			// HaveDestroyed is cleared again so the next hit on the grown egg gets past the
			// HaveDestroyed guard at the top of this method.
			HaveDestroyed = false;
			// The engine is passed the target type 33 explicitly, before SetCubeType switches the
			// cube itself. DestroyMeEnemy does the reverse and reads _type after ChangeCubeType.
			GameEngine.GetInstance().NotifyCubeTypeChanged(_xCo, _yCo, 33, this);
			SetSelectedType(0);
			_selected = false;
			SetCubeType(33, false);
			DisplayCubeStarsEffect();
			GameEngine.GetInstance().NotifyEggGrowedAt(_xCo, _yCo, gameObject, _lastCOX, _lastCOY);
			GameEngine.GetInstance().NotifyCubeNChained(_xCo, _yCo, _type, gameObject);
			MusicManager.GetInstance().PlaySE(21, 100, 2);
			
			// The effect is parented to the cube first so the local offset (0, 0, -30) and unit
			// scale are relative to the cube. It is then moved to the cube's parent; Unity keeps
			// its world position, and it is no longer a child that would be destroyed with the
			// cube.
			GameObject newCubeType1Effect = GameObject.Instantiate(rockDestroyEffectPrefab);		
			newCubeType1Effect.transform.parent = transform;
			newCubeType1Effect.transform.localPosition = new Vector3(0, 0, -30);
			newCubeType1Effect.transform.localScale = new Vector3(1, 1, 1);
			newCubeType1Effect.transform.parent = transform.parent;	
		}
		else if(_type == 33) {
			// Same sequence as type 32, one stage further: the cube becomes type 34 and stays on
			// the board.
			_eggGrowFlag = true;
			if (!_eggGrowFlag) {
				return;
			}
			else {
				_eggGrowFlag = false;
			}
			MatchRowFlag = false;
			MatchColumFlag = false;
			HaveDestroyed = false;
			GameEngine.GetInstance().NotifyCubeTypeChanged(_xCo, _yCo, 34, this);
			SetSelectedType(0);
			_selected = false;
			SetCubeType(34, false);
			DisplayCubeStarsEffect();
			GameEngine.GetInstance().NotifyEggGrowedAt(_xCo, _yCo, gameObject, _lastCOX, _lastCOY);
			GameEngine.GetInstance().NotifyCubeNChained(_xCo, _yCo, _type, gameObject);
			MusicManager.GetInstance().PlaySE(21, 100, 2);
			
			GameObject newCubeType1Effect = GameObject.Instantiate(rockDestroyEffectPrefab);		
			newCubeType1Effect.transform.parent = transform;
			newCubeType1Effect.transform.localPosition = new Vector3(0, 0, -30);
			newCubeType1Effect.transform.localScale = new Vector3(1, 1, 1);
			newCubeType1Effect.transform.parent = transform.parent;	
		}
		else if (_type == 34) {
			// Final stage. The bullet is placed under the cube's grandparent at the cube's world
			// position, with z reduced by 0.01 (10 * 0.001). It is then counted in
			// FlyingGatherBulletSpriteNum.
			SetCubeType(35, false);
			GameObject newGatherBullet = GameObject.Instantiate(GatherBulletPrefab);
			newGatherBullet.transform.parent = transform.parent.parent;
			newGatherBullet.transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z - 10 * 0.001f);
			newGatherBullet.transform.localScale = new Vector3(1, 1, 1);
			GameEngine.GetInstance().FlyingGatherBulletSpriteNum += 1;
			UISprite sprite = (newGatherBullet.transform.Find("s").GetComponent(typeof(UISprite))) as UISprite;
			sprite.spriteName = "cubeEgg4";
			sprite.depth = 50;
			// Both branches run the same search: the first of banner slots 1 to 4 whose gather
			// type is 35 becomes the bullet's target. If no slot holds 35, no target is assigned
			// here.
			if (StageManager.GetInstance().IsGatherBird()) {
				if (StageManager.GetInstance().GetGatherType(1) == 35) {
					GatherGeneralSpriteBulletScript newGatherBullet_CS = (newGatherBullet.GetComponent(typeof(GatherGeneralSpriteBulletScript))) as GatherGeneralSpriteBulletScript;
					newGatherBullet_CS.targetTransform = GameTopBannerView.GetInstance()._gatherFruit1.transform;
					newGatherBullet_CS.cubeType = _type;
				}
				else if (StageManager.GetInstance().GetGatherType(2) == 35) {
					GatherGeneralSpriteBulletScript newGatherBullet_CS = (newGatherBullet.GetComponent(typeof(GatherGeneralSpriteBulletScript))) as GatherGeneralSpriteBulletScript;
					newGatherBullet_CS.targetTransform = GameTopBannerView.GetInstance()._gatherFruit2.transform;
					newGatherBullet_CS.cubeType = _type;
				}
				else if (StageManager.GetInstance().GetGatherType(3) == 35) {
					GatherGeneralSpriteBulletScript newGatherBullet_CS = (newGatherBullet.GetComponent(typeof(GatherGeneralSpriteBulletScript))) as GatherGeneralSpriteBulletScript;
					newGatherBullet_CS.targetTransform = GameTopBannerView.GetInstance()._gatherFruit3.transform;
					newGatherBullet_CS.cubeType = _type;
				}
				else if (StageManager.GetInstance().GetGatherType(4) == 35) {
					GatherGeneralSpriteBulletScript newGatherBullet_CS = (newGatherBullet.GetComponent(typeof(GatherGeneralSpriteBulletScript))) as GatherGeneralSpriteBulletScript;
					newGatherBullet_CS.targetTransform = GameTopBannerView.GetInstance()._gatherFruit4.transform;
					newGatherBullet_CS.cubeType = _type;
				}
			}
			else {
				if (StageManager.GetInstance().GetGatherType(1) == 35) {
					GatherGeneralSpriteBulletScript newGatherBullet_CS = (newGatherBullet.GetComponent(typeof(GatherGeneralSpriteBulletScript))) as GatherGeneralSpriteBulletScript;
					newGatherBullet_CS.targetTransform = GameTopBannerView.GetInstance()._gatherFruit1.transform;
					newGatherBullet_CS.cubeType = _type;
				}
				else if (StageManager.GetInstance().GetGatherType(2) == 35) {
					GatherGeneralSpriteBulletScript newGatherBullet_CS = (newGatherBullet.GetComponent(typeof(GatherGeneralSpriteBulletScript))) as GatherGeneralSpriteBulletScript;
					newGatherBullet_CS.targetTransform = GameTopBannerView.GetInstance()._gatherFruit2.transform;
					newGatherBullet_CS.cubeType = _type;
				}
				else if (StageManager.GetInstance().GetGatherType(3) == 35) {
					GatherGeneralSpriteBulletScript newGatherBullet_CS = (newGatherBullet.GetComponent(typeof(GatherGeneralSpriteBulletScript))) as GatherGeneralSpriteBulletScript;
					newGatherBullet_CS.targetTransform = GameTopBannerView.GetInstance()._gatherFruit3.transform;
					newGatherBullet_CS.cubeType = _type;
				}
				else if (StageManager.GetInstance().GetGatherType(4) == 35) {
					GatherGeneralSpriteBulletScript newGatherBullet_CS = (newGatherBullet.GetComponent(typeof(GatherGeneralSpriteBulletScript))) as GatherGeneralSpriteBulletScript;
					newGatherBullet_CS.targetTransform = GameTopBannerView.GetInstance()._gatherFruit4.transform;
					newGatherBullet_CS.cubeType = _type;
				}				
			}
			
			// Unity's Destroy takes effect at the end of the frame, so gameObject is still valid
			// while the engine handles the notification.
			GameEngine.GetInstance().NotifyCubeDestroyed (_xCo, _yCo, gameObject, _lastCOX, _lastCOY, false);
			Destroy(gameObject);
		}
	}
	
	/// <summary>
	/// Removes one layer of whatever covers the cube and returns true when a layer was found;
	/// callers treat that as the hit being absorbed. Branches are tried in a fixed order and only
	/// the first match acts, so spread ice goes before any chain. Numbered chains drop one level
	/// per call (5, 4, 3, 2, 1, then none), and clouds drop 3, 2, 1, then none. Honey, spider net
	/// and a worn-out spider go in one hit. Returns false when nothing covers the cube.
	/// </summary>
	private bool CheckChainDestroy () {
		bool destroy = false;
		if (IsMuskSpreadIce()) {
			MusicManager.GetInstance().PlaySE(52, 100, 4);
			GameEngine.GetInstance().PlaySpreadIceBreakEffect(transform.position);
			DisableMuskSpreadIce();
			GameEngine.GetInstance().NotifyCubeNMusked(_xCo, _yCo, this);
			MatchRowFlag = false;
			MatchColumFlag = false;
			
			destroy = true;
		}
		else if(IsChain5()) {
			// EnableChain4 reuses the existing Chain child and only swaps its sprite and
			// chainType, so the chain stays on the cube one level lower.
			EnableChain4();
			
			GameObject newCubeType1Effect = GameObject.Instantiate(chainDestroyPrefab);		
			newCubeType1Effect.transform.parent = transform;
			newCubeType1Effect.transform.localPosition = new Vector3(0, 0, -30);
			newCubeType1Effect.transform.localScale = new Vector3(1, 1, 1);
			newCubeType1Effect.transform.parent = transform.parent;		
	
			MusicManager.GetInstance().PlaySE(16, 100, 2);
			MatchRowFlag = false;
			MatchColumFlag = false;
			
			destroy = true;
		}
		else if(IsChain4()) {
			EnableChain3();
			
			GameObject newCubeType1Effect = GameObject.Instantiate(chainDestroyPrefab);		
			newCubeType1Effect.transform.parent = transform;
			newCubeType1Effect.transform.localPosition = new Vector3(0, 0, -30);
			newCubeType1Effect.transform.localScale = new Vector3(1, 1, 1);
			newCubeType1Effect.transform.parent = transform.parent;		
	          
			MusicManager.GetInstance().PlaySE(16, 100, 2);
			MatchRowFlag = false;
			MatchColumFlag = false;
			
			destroy = true;
		}
		else if(IsChain3()) {
			EnableChain2();
			
			GameObject newCubeType1Effect = GameObject.Instantiate(chainDestroyPrefab);		
			newCubeType1Effect.transform.parent = transform;
			newCubeType1Effect.transform.localPosition = new Vector3(0, 0, -30);
			newCubeType1Effect.transform.localScale = new Vector3(1, 1, 1);
			newCubeType1Effect.transform.parent = transform.parent;		
	
			MusicManager.GetInstance().PlaySE(16, 100, 2);
			MatchRowFlag = false;
			MatchColumFlag = false;
			
			destroy = true;
		}
		else if(IsChain2()) {
			EnableChain1();
			
			GameObject newCubeType1Effect = GameObject.Instantiate(chainDestroyPrefab);		
			newCubeType1Effect.transform.parent = transform;
			newCubeType1Effect.transform.localPosition = new Vector3(0, 0, -30);
			newCubeType1Effect.transform.localScale = new Vector3(1, 1, 1);
			newCubeType1Effect.transform.parent = transform.parent;		
	
			MusicManager.GetInstance().PlaySE(16, 100, 2);
			MatchRowFlag = false;
			MatchColumFlag = false;
			
			destroy = true;
		}
		else if(IsChain1()) {
			// Last numbered level. DisableChain removes the Chain and Chain2 children and sets
			// chainType to 0, so later calls match no chain branch.
			HaveDestroyed = true;
			DisableChain();			
			
			GameObject newCubeType1Effect = GameObject.Instantiate(chainDestroyPrefab);		
			newCubeType1Effect.transform.parent = transform;
			newCubeType1Effect.transform.localPosition = new Vector3(0, 0, -30);
			newCubeType1Effect.transform.localScale = new Vector3(1, 1, 1);
			newCubeType1Effect.transform.parent = transform.parent;		
			
			MusicManager.GetInstance().PlaySE(16, 100, 2);
			MatchRowFlag = false;
			MatchColumFlag = false;
			
			destroy = true;
		}
		else if (IsChainHoney()) {
			HaveDestroyed = true;
			DisableChain();
			SetSelectedType(0);
			Selected = false;
					
			GameEngine.GetInstance().NotifyCubeNChained(_xCo, _yCo, _type, gameObject);                
			MusicManager.GetInstance().PlaySE(45, 100, 4);
	
			GameObject newGatherBullet = GameObject.Instantiate(GatherBulletPrefab);
			newGatherBullet.transform.parent = transform.parent.parent;
			newGatherBullet.transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z - 100 * 0.001f);
			newGatherBullet.name = "HoneyBullet";
			newGatherBullet.transform.localScale = new Vector3(1, 1, 1);
			GameEngine.GetInstance().FlyingGatherBulletSpriteNum += 1;
			UISprite sprite = (newGatherBullet.transform.Find("s").GetComponent(typeof(UISprite))) as UISprite;
			sprite.spriteName = "CubeHoneyGather";
			sprite.depth = 50;
			
			if (StageManager.GetInstance().GetGatherType(1) == 86) {
				GatherGeneralSpriteBulletScript newGatherBullet_CS = (newGatherBullet.GetComponent(typeof(GatherGeneralSpriteBulletScript))) as GatherGeneralSpriteBulletScript;
				newGatherBullet_CS.targetTransform = GameTopBannerView.GetInstance()._gatherFruit1.transform;
				newGatherBullet_CS.cubeType = 86;
			}
			else if (StageManager.GetInstance().GetGatherType(2) == 86) {
				GatherGeneralSpriteBulletScript newGatherBullet_CS = (newGatherBullet.GetComponent(typeof(GatherGeneralSpriteBulletScript))) as GatherGeneralSpriteBulletScript;
				newGatherBullet_CS.targetTransform = GameTopBannerView.GetInstance()._gatherFruit2.transform;
				newGatherBullet_CS.cubeType = 86;
			}
			else if (StageManager.GetInstance().GetGatherType(3) == 86) {
				GatherGeneralSpriteBulletScript newGatherBullet_CS = (newGatherBullet.GetComponent(typeof(GatherGeneralSpriteBulletScript))) as GatherGeneralSpriteBulletScript;
				newGatherBullet_CS.targetTransform = GameTopBannerView.GetInstance()._gatherFruit3.transform;
				newGatherBullet_CS.cubeType = 86;
			}
			else if (StageManager.GetInstance().GetGatherType(4) == 86) {
				GatherGeneralSpriteBulletScript newGatherBullet_CS = (newGatherBullet.GetComponent(typeof(GatherGeneralSpriteBulletScript))) as GatherGeneralSpriteBulletScript;
				newGatherBullet_CS.targetTransform = GameTopBannerView.GetInstance()._gatherFruit4.transform;
				newGatherBullet_CS.cubeType = 86;
			}
			
			MatchRowFlag = false;
			MatchColumFlag = false;
			
			destroy = true;
		}
		else if (IsChainSpiderNet()) {
			HaveDestroyed = true;
			DisableChain();
			SetSelectedType(0);
			Selected = false;
			
			GameEngine.GetInstance().NotifyCubeNChained(_xCo, _yCo, _type, gameObject);
			
			GameObject newCubeType1Effect = GameObject.Instantiate(spiderNetDestroyPrefab);		
			newCubeType1Effect.transform.parent = transform;
			newCubeType1Effect.transform.localPosition = new Vector3(0, 0, -30);
			newCubeType1Effect.transform.localScale = new Vector3(1, 1, 1);
			newCubeType1Effect.transform.parent = transform.parent;
			
			// A power object carried by the cube is moved under the engine's power panel, with z
			// zeroed, before it flies off. The reference is then cleared so it is handed over only
			// once.
			if (_cubePowerObj != null) {
				_cubePowerObj.transform.parent = GameEngine.GetInstance()._powerPanel.transform;
				_cubePowerObj.transform.localPosition = new Vector3(_cubePowerObj.transform.localPosition.x, _cubePowerObj.transform.localPosition.y, 0);
				CubePowerScript cubePower_CS = (_cubePowerObj.GetComponent(typeof(CubePowerScript))) as CubePowerScript;
				cubePower_CS.FlyToRandomFruit();
				_cubePowerObj = null;
			}
			
			MatchRowFlag = false;
			MatchColumFlag = false;
			
			destroy = true;
		}
		else if (IsChainSpider()) {
			HaveDestroyed = true;
			SpiderLife += 1;
			
			if (SpiderLife >= SpiderMaxLive) {
				DisableChain();
				// The life-bar children made by EnableChainSpider are not touched by DisableChain,
				// so they are removed here by name.
				if (transform.Find("SpiderChainF") != null) {
					GameObject spiderChain = (transform.Find("SpiderChainF")).gameObject;
					Destroy(spiderChain);
				}
				if (transform.Find("SpiderChainB") != null) {
					GameObject spiderChain = (transform.Find("SpiderChainB")).gameObject;
					Destroy(spiderChain);
				}
				
				SetSelectedType(0);
				Selected = false;
				
				GameEngine.GetInstance().NotifyCubeNChained(_xCo, _yCo, _type, gameObject);
				
				GameObject newCubeType1Effect = GameObject.Instantiate(spiderDestroyPrefab);		
				newCubeType1Effect.transform.parent = transform;
				newCubeType1Effect.transform.localPosition = new Vector3(0, 0, -30);
				newCubeType1Effect.transform.localScale = new Vector3(1, 1, 1);
				newCubeType1Effect.transform.parent = transform.parent;
				           		
				if (_cubePowerObj != null) {
					_cubePowerObj.transform.parent = GameEngine.GetInstance()._powerPanel.transform;
					_cubePowerObj.transform.localPosition = new Vector3(_cubePowerObj.transform.localPosition.x, _cubePowerObj.transform.localPosition.y, 0);
					CubePowerScript cubePower_CS = (_cubePowerObj.GetComponent(typeof(CubePowerScript))) as CubePowerScript;
					cubePower_CS.FlyToRandomFruit();
					_cubePowerObj = null;
				}
				
				MatchRowFlag = false;
				MatchColumFlag = false;
	            
				destroy = true;
			}
			else {
				SpiderDestroyed = true;
				destroy = true;
			}
		}
		else if (IsChainCloud1()) {
			// Last cloud layer: DisableChain removes both the Chain sprite and the Chain2 bottom
			// sprite.
			HaveDestroyed = true;
			DisableChain();
			SetSelectedType(0);
			Selected = false;
			
			GameEngine.GetInstance().NotifyCubeNChained(_xCo, _yCo, _type, gameObject);
			
			MusicManager.GetInstance().PlaySE(45, 100, 4);
			GameObject newCubeType1Effect = GameObject.Instantiate(cloudDestroyPrefab);		
			newCubeType1Effect.transform.parent = transform;
			newCubeType1Effect.transform.localPosition = new Vector3(0, 0, -30);
			newCubeType1Effect.transform.localScale = new Vector3(1, 1, 1);
	
			MatchRowFlag = false;
			MatchColumFlag = false;
			
			destroy = true;
		}
		else if (IsChainCloud2()) {
			// Cloud levels 3 and 2 only step down through EnableChainCloudN, which reuses Chain
			// and Chain2. No chained notification goes to the engine until the last layer.
			EnableChainCloud1();
			SetSelectedType(0);
			Selected = false;
			
			MusicManager.GetInstance().PlaySE(45, 100, 4);
			GameObject newCubeType1Effect = GameObject.Instantiate(cloudDestroyPrefab);		
			newCubeType1Effect.transform.parent = transform;
			newCubeType1Effect.transform.localPosition = new Vector3(0, 0, -30);
			newCubeType1Effect.transform.localScale = new Vector3(1, 1, 1);
	
			MatchRowFlag = false;
			MatchColumFlag = false;
			
			destroy = true;
		}
		else if (IsChainCloud3()) {
			EnableChainCloud2();
			SetSelectedType(0);
			Selected = false;
			
			MusicManager.GetInstance().PlaySE(45, 100, 4);
			GameObject newCubeType1Effect = GameObject.Instantiate(cloudDestroyPrefab);		
			newCubeType1Effect.transform.parent = transform;
			newCubeType1Effect.transform.localPosition = new Vector3(0, 0, -30);
			newCubeType1Effect.transform.localScale = new Vector3(1, 1, 1);
	
			MatchRowFlag = false;
			MatchColumFlag = false;
			
			destroy = true;
		}
		
		return destroy;
	}
	
	/// <summary>
	/// Enemies drop one type per uncovered hit, 26 to 25 to 24, and are removed at 24. After
	/// removal, GrowFireRandom is called with the cube's last coordinates, and the banner target is
	/// refreshed.
	/// </summary>
	public void DestroyMeEnemy () {
		if (!IsEnemyCube()) {
			return;
		}
		if(CheckChainDestroy()) {
			return;
		}
		if (_type == 26) {
			ChangeCubeType(25);
			GameEngine.GetInstance().NotifyCubeTypeChanged(_xCo, _yCo, _type, this);
			GameEngine.GetInstance().PlayEnemyDowngradeEffect(transform.position);
		}
		else if (_type == 25) {
			ChangeCubeType(24);
			GameEngine.GetInstance().NotifyCubeTypeChanged(_xCo, _yCo, _type, this);
			GameEngine.GetInstance().PlayEnemyDowngradeEffect(transform.position);
		}
		else if (_type == 24) {
			GameEngine.GetInstance().PlayEnemyDowngradeEffect(transform.position);
			DestroyMeNoDelay();
			GameEngine.GetInstance().GrowFireRandom(_lastCOX, _lastCOY, 2);
	        GameTopBannerView.GetInstance().UpdateTargetObj();
		}
	}
	
	/// <summary>
	/// Piggies drop 749 to 748 to 747. The downgrade effect gets stage 1 and then 2, and
	/// SniffSelectJump follows each downgrade. A 747 is removed and a piggy bullet is launched from
	/// its position.
	/// </summary>
	public void DestroyMePiggy () {
		if (!IsPiggyCube()) {
			return;
		}
		if(CheckChainDestroy()) {
			return;
		}
		if (_type == 749) {
			ChangeCubeType(748);
			GameEngine.GetInstance().NotifyCubeTypeChanged(_xCo, _yCo, _type, this);
			GameEngine.GetInstance().PlayPiggyDowngradeEffect(transform.position, 1);
			SniffSelectJump();
		}
		else if (_type == 748) {
			ChangeCubeType(747);
			GameEngine.GetInstance().NotifyCubeTypeChanged(_xCo, _yCo, _type, this);
			GameEngine.GetInstance().PlayPiggyDowngradeEffect(transform.position, 2);
			SniffSelectJump();
		}
		else if (_type == 747) {
			DestroyMeNoDelay();
			GameEngine.GetInstance().BirthAPiggyBulletRandom(_xCo, _yCo, transform.position);
		}
	}
	
	/// <summary>
	/// Eggy types count upward, 760 to 761 to 762, and a 762 is removed with a bullet.
	/// </summary>
	public void DestroyMeEggy () {
		if (!IsEggyCube()) {
			return;
		}
		if(CheckChainDestroy()) {
			return;
		}
		if (_type == 760) {
			ChangeCubeType(761);
			GameEngine.GetInstance().NotifyCubeTypeChanged(_xCo, _yCo, _type, this);
			GameEngine.GetInstance().PlayEggyDowngradeEffect(transform.position);
		}
		else if (_type == 761) {
			ChangeCubeType(762);
			GameEngine.GetInstance().NotifyCubeTypeChanged(_xCo, _yCo, _type, this);
			GameEngine.GetInstance().PlayEggyDowngradeEffect(transform.position);
		}
		else if (_type == 762) {
			DestroyMeNoDelay();
			GameEngine.GetInstance().BirthAEggyBulletRandom(_xCo, _yCo, transform.position);
		}
	}

	public int LiveLives {
		get{
			return _liveLives;
		}
		set{
			_liveLives = value;
		}
	}

	/// <summary>
	/// _destroying is set by DestroyMeNoDelay, so a UFO already being removed ignores further hits.
	/// A 750 becomes 751 and sets HaveDestroyedByPower, the same flag DestroyMeByPower checks on
	/// entry. A 751 is removed with a bullet.
	/// </summary>
	public void DestroyMeUFO () {
		if (!IsUFOCube()) {
			return;
		}
		if(CheckChainDestroy()) {
			return;
		}
		if (_destroying) {
			return;
		}

		if (_type == 750) {// this UFO has 2 lives
			ChangeCubeType(751); // reduce to a life
			GameEngine.GetInstance().NotifyCubeTypeChanged(_xCo, _yCo, _type, this);
			LiveLives = 0;
			HaveDestroyedByPower = true; 
		}
		else if (_type == 751) {
			DestroyMeNoDelay();
			GameEngine.GetInstance().BirthAUFOBulletRandom(_xCo, _yCo, transform.position);
		}
	}
	
	public void DestroyMeBall () {
		if (!IsBallCube()) {
			return;
		}
		if(CheckChainDestroy()) {
			return;
		}
		if (_type == 745) {
			DestroyMeNoDelay();
			GameEngine.GetInstance().BirthBallBulletRandom(_xCo, _yCo, transform.position, 1, _type);
		}
	}
	
	/// <summary>
	/// A negative direction means random. Random.Range with int arguments excludes the upper bound,
	/// so it yields 1 to 4.
	/// </summary>
	public void DestroyMeAx (int direction = -1) {
		if (!IsAXCube()) {
			return;
		}
		if(CheckChainDestroy()) {
			return;
		}
		if (direction < 0) {
			direction = Random.Range(1, 5);
		}
		DestroyMeNoDelay();
		GameEngine.GetInstance().BirthAxBulletRandom(_lastCOX, _lastCOY, direction);
	}
	
	public void DestroyMeSailBoat (int direction = -1) {
		if (!IsSailBoatCube()) {
			return;
		}
		if(CheckChainDestroy()) {
			return;
		}
		// Same random rule as DestroyMeAx: a negative direction becomes 1 to 4.
		if (direction < 0) {
			direction = Random.Range(1, 5);
		}
		DestroyMeNoDelay();
		GameEngine.GetInstance().BirthSailBoatBulletRandom(_lastCOX, _lastCOY, direction);
	}
	
	public void DestroyMeDarts () {
		if (!IsDartsCube()) {
			return;
		}
		if(CheckChainDestroy()) {
			return;
		}
		// The bullet is launched and the power timer started before the cube is removed, unlike
		// most kinds here.
		GameEngine.GetInstance().BirthDartsBulletRandom(_lastCOX, _lastCOY, 1);
		GameEngine.GetInstance().StartPowerLastForSeconds(0.05f);
		DestroyMeNoDelay();
	}

	public void DestroyMeBug () {
		if (!IsBugCube()) {
			return;
		}
		if(CheckChainDestroy()) {
			return;
		}
		
		// Plays the rock effect and sound, then makes the two calls DestroyMeNoDelay makes, but
		// leaves _destroying unchanged.
		GameObject newCubeType1Effect = GameObject.Instantiate(rockDestroyEffectPrefab);		
		newCubeType1Effect.transform.parent = transform;
		newCubeType1Effect.transform.localPosition = new Vector3(0, 0, -30);
		newCubeType1Effect.transform.localScale = new Vector3(1, 1, 1);
		newCubeType1Effect.transform.parent = transform.parent;	
		
		MusicManager.GetInstance().PlaySE(21, 100, 2);
		InvokeDestroyEffect(true);
		NotifyDestroyed(false);
	}
}
