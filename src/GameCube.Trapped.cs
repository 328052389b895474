/*
 * Handles a cube's collectible-case, move-hint, trapped and related per-cube state. Case cubes
 * count jewels in _caseCredit. Once _caseTargetCredit is reached, the cube sends a gather bullet
 * to the top banner when the stage is a gather case, then removes itself through GameEngine. The
 * Trapped setter builds or reuses the named children CubeTrappedBg, CubeTrappedBg1 and
 * CubeTrappedFg, and only hides them when cleared, so repeated toggles reuse the same objects.
 * Trapped credit is counted against _targetTrappedCredit; reaching it frees the cube, raises
 * StageManager.RescueNum and fires a gather effect of type 22 or 23.
 */
using UnityEngine;

public partial class GameCube : MonoBehaviour {
	/// <summary>
	/// Adds one jewel to a case cube. Below the target it shows the remaining count as a sprite
	/// name; for example, target 5 with credit 3 gives "+2". On reaching the target it hides the
	/// counter, may launch a gather bullet, then reports and destroys the cube, so nothing should
	/// use the cube after a full case.
	/// </summary>
	public void CaseAddJewel()
	{
		_caseCredit ++;
		if(_caseCredit >= _caseTargetCredit)
		{
			_caseNumSprite.alpha = 0f; 
			if(StageManager.GetInstance().IsGatherCase())
			{
				// The bullet is parented two levels up and placed 0.1 in front on z, so it is not
				// removed with the cube. FlyingGatherBulletSpriteNum counts bullets in flight for
				// the engine.
				GameObject go = Instantiate(GatherBulletPrefab);
				go.transform.parent = this.transform.parent.parent;
				go.transform.position = new Vector3(this.transform.position.x,this.transform.position.y,this.transform.position.z-0.1f);
				go.transform.localScale = new Vector3(1,1,1);
				GameEngine.GetInstance().FlyingGatherBulletSpriteNum++;
				
				UISprite sprite = (go.transform.Find("s")).GetComponent(typeof(UISprite)) as UISprite;
	
				// Case types 1, 2, 4, 5 and 6 have their own full-case art; any other value,
				// including 3, uses the plain "caseFull" sprite.
				switch(_caseCubeType)
				{
				case 1:
				{
					sprite.spriteName = "caseFull_1";
				}
					break;
				case 2:
				{
					sprite.spriteName = "caseFull_2";
				}
					break;
				case 4:
				{
					sprite.spriteName = "caseFull_4";
				}
					break;
				case 5:
				{
					sprite.spriteName = "caseFull_5";
				}
					break;
				case 6:
				{
					sprite.spriteName = "caseFull_6";
				}
					break;
				default:
					sprite.spriteName = "caseFull";
					break;
				}
				sprite.depth = 50;
				// The bullet flies to the first of the four banner gather slots whose gather type
				// is 880. If no slot is, its target and cubeType are left unset.
				if(StageManager.GetInstance().GetGatherType(1) == 880)
				{
					GatherGeneralSpriteBulletScript bullet = go.GetComponent(typeof(GatherGeneralSpriteBulletScript)) as GatherGeneralSpriteBulletScript;
					bullet.targetTransform = GameTopBannerView.GetInstance()._gatherFruit1.transform;
					bullet.cubeType = 880;
				}else if(StageManager.GetInstance().GetGatherType(2) == 880)
				{
					GatherGeneralSpriteBulletScript bullet = go.GetComponent(typeof(GatherGeneralSpriteBulletScript)) as GatherGeneralSpriteBulletScript;
					bullet.targetTransform = GameTopBannerView.GetInstance()._gatherFruit2.transform;
					bullet.cubeType = 880;
				}else if(StageManager.GetInstance().GetGatherType(3) == 880)
				{
					GatherGeneralSpriteBulletScript bullet = go.GetComponent(typeof(GatherGeneralSpriteBulletScript)) as GatherGeneralSpriteBulletScript;
					bullet.targetTransform = GameTopBannerView.GetInstance()._gatherFruit3.transform;
					bullet.cubeType = 880;
				}else if(StageManager.GetInstance().GetGatherType(4) == 880)
				{
					GatherGeneralSpriteBulletScript bullet = go.GetComponent(typeof(GatherGeneralSpriteBulletScript)) as GatherGeneralSpriteBulletScript;
					bullet.targetTransform = GameTopBannerView.GetInstance()._gatherFruit4.transform;
					bullet.cubeType = 880;
				}
			}
			// Reported with the current and last coordinates before Destroy, so the engine sees
			// the cube leave its grid slot.
			GameEngine.GetInstance().NotifyCubeDestroyed(_xCo, _yCo, this.gameObject,this._lastCOX,this._lastCOY,false);
			Destroy(this.gameObject);
		}else{
			_caseNumSprite.spriteName = "+" + (_caseTargetCredit - _caseCredit);
		}
	}
	
	/// <summary>
	/// Uses the same comparison as the completion check in CaseAddJewel.
	/// </summary>
	public bool CaseFull()
	{
		return _caseCredit >= _caseTargetCredit;
	}
	
	public int GetCaseCubeType()
	{
		return _caseCubeType;
	}
	
	/// <summary>
	/// Starts a dot that traces a rectangle beside the cube to hint a move. Directions 1 to 4 each
	/// pick four corners stored as x,y pairs: 3 stretches the box to y=120, 4 to y=-120, 1 to
	/// x=-120 and 2 to x=120, with the other sides at ±40. Any previous dot is destroyed first, and
	/// the new one is kept in hintDot as well as returned.
	/// </summary>
	public GameObject HintWithDirection(int direct)
	{
		if(hintDot!=null)
			{
			Destroy(hintDot);
			}
		switch(direct)
		{
		case 3:
			hintPos = new int[8]{-40,120,40,120,40,-40,-40,-40};
			break;
		case 4:
			hintPos = new int[8]{-40,40,40,40,40,-120,-40,-120};
			break;
		case 1:
			hintPos = new int[8]{-120,40,40,40,40,-40,-120,-40};
			break;
		case 2:
			hintPos = new int[8]{-40,40,120,40,120,-40,-40,-40};
			break;
		}
		hintIndex = 0;
		hintDot = Instantiate(hintDotPrefab);
		hintDot.transform.parent = this.transform;
		hintDot.transform.localScale = new Vector3(1,1,1);
		// The dot starts at the last corner and first tweens to corner 0, so the path begins and
		// ends at the same point.
		hintDot.transform.localPosition = new Vector3(hintPos[6],hintPos[7],-10);

		// Each leg takes 0.4 s and calls HintDotMoveComplete on this object, which chains the next
		// leg.
		iTween.MoveTo(hintDot,iTween.Hash("position",new Vector3(hintPos[hintIndex*2],hintPos[hintIndex*2+1],-10),
			"time",0.4f,"easetype",iTween.EaseType.linear,"islocal",true,"onComplete","HintDotMoveComplete","onCompleteTarget",this.gameObject));
		hintIndex++;
		return hintDot;
	}
	/// <summary>
	/// Tween callback. Here hintIndex runs 1 to 7, moving the dot to corner hintIndex % 4. With the
	/// first leg that makes eight legs (two laps, 3.2 s), after which the dot is destroyed when
	/// hintIndex reaches 8. A null hintDot ends the chain.
	/// </summary>
	private void HintDotMoveComplete()
	{
		if(hintDot==null)
		{
			return;
		}
		if(hintIndex>=8)
		{
		Destroy(hintDot);
		hintDot = null;
		}
		else{
		iTween.MoveTo(hintDot,iTween.Hash("position",new Vector3(hintPos[hintIndex%4*2],hintPos[hintIndex%4*2+1],-10),
			"time",0.4f,"easetype",iTween.EaseType.linear,"islocal",true,"onComplete","HintDotMoveComplete","onCompleteTarget",this.gameObject));
		hintIndex++;
		}
	}

	public int TrappedType
	{
		get
		{
			return _trappedType;
		}
		set
		{
			_trappedType = value;
		}
	}
	/// <summary>
	/// Creates the debug coordinate label only once; Update fills it in for test cubes.
	/// </summary>
	public void InitTestLabel()
	{
		GameObject go = null;
		if(testLabel!=null) return;
		
		go = Instantiate(TrappedLabelPrefab);
		
		go.transform.parent = this.transform;
		go.transform.localPosition = new Vector3(0,-30,-10);
		
		go.name = "TestLabel";
		testLabel = go.GetComponent(typeof(UILabel)) as UILabel;
		testLabel.alpha = 1;
		testLabel.depth = 300;
		testLabel.transform.localScale = new Vector3(6,6,1);
	}
	/// <summary>
	/// Setting true builds or reuses the overlay children, found by name, and restarts them at full
	/// fill and opacity. Setting false only sets their alpha to 0 and keeps them for reuse.
	/// </summary>
	public bool Trapped
	{
		get
		{
			return _trapped;
		}
		set
		{
			_trapped = value;
			if(_trapped)
			{
				GameObject go = null;
				
				// Add trapped back ground sprite
				if(transform.Find("CubeTrappedBg") != null)
				{
					go = (transform.Find("CubeTrappedBg")).gameObject ;
				}
				else
				{
					go = Instantiate(TrappedPrefab);
					
					go.transform.parent = this.transform;
					go.transform.localPosition = new Vector3(0,0,0);
					go.transform.localScale = new Vector3(GameEngine.GetInstance().GetCubeSpriteWidth(),GameEngine.GetInstance().GetCubeSpriteHeight(),1);
					go.name = "CubeTrappedBg";
				}
				// Type 1 uses the "CubeTrappedFg" art; every other type uses mud.
				_trappedFillSprite = go.GetComponent(typeof(UIFilledSprite)) as UIFilledSprite;
				if(_trappedType == 1){
					_trappedFillSprite.spriteName = "CubeTrappedFg";
				}else{
					_trappedFillSprite.spriteName = "trappedMud";
				}
				
				_trappedFillSprite.fillAmount = 1;
				_trappedFillSprite.color = new Color(1,1,1,1);
				_trappedFillSprite.depth = 19;
				// Type 2 adds a second mud layer at depth 13, beneath the main overlay at 19 and
				// the count label at 20.
				if(_trappedType == 2){
					if(transform.Find("CubeTrappedBg1") != null)
					{
						go = (transform.Find("CubeTrappedBg1")).gameObject ;
					}
					else
					{
					go = Instantiate(TrappedPrefab);
					
					go.transform.parent = this.transform;
					go.transform.localPosition = new Vector3(0,0,0);
					go.transform.localScale = new Vector3(GameEngine.GetInstance().GetCubeSpriteWidth(),GameEngine.GetInstance().GetCubeSpriteHeight(),1);
					go.name = "CubeTrappedBg1";
					}
					UIFilledSprite fillsprite1 = go.GetComponent(typeof(UIFilledSprite)) as UIFilledSprite;
					fillsprite1.spriteName = "trappedMud1";
					fillsprite1.fillAmount = 1;
					fillsprite1.color = new Color(1,1,1,1);
					fillsprite1.depth = 13;	
				}
				
				if(transform.Find("CubeTrappedFg") != null)
				{
					go = (transform.Find("CubeTrappedFg")).gameObject ;
				}
				else
				{
					go = Instantiate(TrappedLabelPrefab);
					
					go.transform.parent = this.transform;
					// The label is centred for mud and placed at the lower right otherwise. The
					// scale of 35 set here is replaced by 25 below on every call.
					if(_trappedType == 2 ){
						go.transform.localPosition = new Vector3(0,-3,-10);
					}else{
						go.transform.localPosition = new Vector3(22,-30,-10);
					}
					go.transform.localScale = new Vector3(35,35,1);
					go.name = "CubeTrappedFg";
				}
				_trappedLabel = go.GetComponent(typeof(UILabel)) as UILabel;
				// Shows the remaining credits; for example, target 6 with 2 credits shows 4.
				_trappedLabel.text = (_targetTrappedCredit - _trappedCredit).ToString();
				_trappedLabel.alpha = 1;
				_trappedLabel.depth = 20;
				_trappedLabel.transform.localScale = new Vector3(25,25,1);
			}
			else
			{
				GameObject go = null;
				if(transform.Find("CubeTrappedBg") != null)
				{
					go = (transform.Find("CubeTrappedBg")).gameObject ;
					_trappedFillSprite = go.GetComponent(typeof(UIFilledSprite)) as UIFilledSprite;
					_trappedFillSprite.fillAmount = 1;
					_trappedFillSprite.alpha = 0f;
				}
				
				// When both backgrounds exist, _trappedFillSprite is left referring to
				// CubeTrappedBg1 until Trapped is set true again.
				if(transform.Find("CubeTrappedBg1") != null)
				{
					go = (transform.Find("CubeTrappedBg1")).gameObject ;
					_trappedFillSprite = go.GetComponent(typeof(UIFilledSprite)) as UIFilledSprite;
					_trappedFillSprite.fillAmount = 1;
					_trappedFillSprite.alpha = 0f;
				}
				
				if(transform.Find("CubeTrappedFg") != null)
				{
					go = (transform.Find("CubeTrappedFg")).gameObject ;
					_trappedLabel = go.GetComponent(typeof(UILabel)) as UILabel;
					_trappedLabel.alpha = 0f;
				}
			}
		}
	}
	
	
	/// <summary>
	/// Folds the collected credits into the target: target 5 with 2 credits becomes 3, clamped at
	/// 0. _trappedCredit is not reset here. When the TargetTrappedCredit property reports 0 or
	/// less, the cube is freed with gather effect 22 (type 1) or 23 (otherwise) and counted as a
	/// rescue. Unlike the TrappedCredit setter, this neither destroys the cube nor checks victory.
	/// </summary>
	public void UpdateTrappedCredit()
	{
		_targetTrappedCredit = _targetTrappedCredit - _trappedCredit;
		if(_targetTrappedCredit < 0 )
			_targetTrappedCredit = 0;
		if (TargetTrappedCredit <= 0) {
			if (_trappedType == 1) {
				GameEngine.GetInstance().GatherWithType(this.transform.position,22);
			} else {
				GameEngine.GetInstance().GatherWithType(this.transform.position,23);
			}
			this.Trapped = false;
			StageManager.GetInstance().RescueNum += 1;
		}
	}
	/// <summary>
	/// The setter writes to _trappedLabel, so Trapped must have been set true first. Once credits
	/// reach the target, it frees and destroys the cube, counts a rescue, plays the gather effect
	/// and may start the victory sequence.
	/// </summary>
	public int TrappedCredit
	{
		get
		{
			return _trappedCredit;
		}
		set
		{
			_trappedCredit = value;
			if(_targetTrappedCredit > _trappedCredit)
			{
				_trappedLabel.text = (_targetTrappedCredit - _trappedCredit).ToString();
			}
			else
			{
				_trappedLabel.text = string.Empty;
				
				this.Trapped = false;
				DestroyMe(0,true);
				StageManager.GetInstance().RescueNum +=1;
				if(_trappedType == 1){
					GameEngine.GetInstance().GatherWithType(this.transform.position,22);
					}else{
					GameEngine.GetInstance().GatherWithType(this.transform.position,23);
				}
				if(StageManager.GetInstance().CheckVictory())
				{
					GameEngine.GetInstance().GameVictoryPending();
				}
			}
		}
	}
	
	public int FruitScore
	{
		get
		{
			return _fruitScore;
		}
		set
		{
			_fruitScore = value;
		}
	}
	
	public bool FireTargetted
	{
		get
		{
			return _fireTargetted;
		}
		set
		{
			_fireTargetted = value;
		}
	}
	
	public bool DartsTargetted
	{
		get
		{
			return _dartsTargetted;
		}
		set
		{
			_dartsTargetted = value;
		}
	}
	public bool CrossBowTargetted
	{
		get
		{
			return _crossBowTargetted;
		}
		set
		{
			_crossBowTargetted = value;
		}
	}

	public int WindmillSecNum
	{
		get{ return _windmillSecNum;}
		set{ _windmillSecNum = value;}
	}

	public GameCube PanBaseCube
	{
		get{return _panBaseCube;}
		set{_panBaseCube = value;}
	}
	
	public GameCube BearBaseCube
	{
		get{ return _bearBaseCube;}
		set{ _bearBaseCube = value;}
	}
	public int BearMaxLevel
	{
		get 
		{
			return _bearMaxLevel;
		}
		set
		{
			// Setting the maximum also resets the current bear level to it.
			_bearMaxLevel = value;
			_bearLevel = value;
		}
	}

	public int SpiderMaxLive
	{
		get 
		{
			return _spiderMaxLive;
		}
		set
		{
			_spiderMaxLive = value;
		}
	}
	
	public int SpiderLife
	{
		get 
		{
			return _spiderLife;
		}
		set
		{
			_spiderLife = value;
		}
	}
	
	public bool SpiderDestroyed
	{
		get
		{
			return _spiderDestroyed;
		}
		set
		{
			// Chain spiders log every change.
			if(IsChainSpider())
			{
				Debug.Log ("Spider [" + _xCo + "," + _yCo + "] set value to "+value);
			}
			_spiderDestroyed = value;
		}
	}
	
	/// <summary>
	/// Goes through the property, so chain spiders log the reset.
	/// </summary>
	public void ResetSpiderDestroyFlag(){
		SpiderDestroyed = false;
	}
}
