/*
 * Manages the overlays drawn on a cube and the calls that remove it. Each covering is a child
 * GameObject found by name: Chain, plus Chain2 for clouds and SpiderChainF/SpiderChainB for the
 * spider life bar. It is created from a prefab on first use, while chainType records which
 * covering is active. The IsChainX queries read only chainType. DisableChain tears down Chain and
 * Chain2 and resets chainType to 0. DestroyMeByPower routes a power hit to the matching per-kind
 * method in the other part of the class.
 */
using UnityEngine;
using System;

public partial class GameCube : MonoBehaviour {
	/// <summary>
	/// Creates the Chain child at tile size if it is missing and reuses it otherwise, so on a
	/// level-5 chain only the sprite and chainType change. _cubeRandomIndex is drawn from 1 to 5
	/// (the upper bound is excluded) only while it is still negative.
	/// </summary>
	public void EnableChain4()
	{
		UISprite	chainSprite;
		if(null == transform.Find("Chain"))
		{
			GameObject	go;
			go = GameObject.Instantiate(FruitChainPrefab);
			go.transform.parent = transform;
			go.transform.localPosition = new Vector3(0.0f,0.0f,0.0f);
			go.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth,GameEngine.GetInstance().tileHeight,1.0f);
			go.name = "Chain";
				
			chainSprite = go.GetComponent(typeof(UISprite)) as UISprite;
		}else
		{
			chainSprite = transform.Find("Chain").GetComponent(typeof(UISprite)) as UISprite;
		}
		if(_cubeRandomIndex < 0)
		{
			_cubeRandomIndex = UnityEngine.Random.Range(1, 6);
		}
		
		chainSprite.spriteName = "CubeWoodChain4";
		chainType = 4;
	}
	/// <summary>
	/// Same pattern as EnableChain4 with chainType 5, the top of the numbered sequence that
	/// CheckChainDestroy counts down.
	/// </summary>
	public void EnableChain5()
	{
		UISprite	chainSprite;
		if(null == transform.Find("Chain"))
		{
			GameObject	go;
			go = GameObject.Instantiate(FruitChainPrefab);
			go.transform.parent = transform;
			go.transform.localPosition = new Vector3(0.0f,0.0f,0.0f);
			go.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth,GameEngine.GetInstance().tileHeight,1.0f);
			go.name = "Chain";
				
			chainSprite = go.GetComponent(typeof(UISprite)) as UISprite;
		}else
		{
			chainSprite = transform.Find("Chain").GetComponent(typeof(UISprite)) as UISprite;
		}
		if(_cubeRandomIndex < 0)
		{
			_cubeRandomIndex = UnityEngine.Random.Range(1, 6);
		}
		chainSprite.spriteName = "CubeWoodChain5";
		chainType = 5;
	}
	/// <summary>
	/// Honey uses the same Chain child but leaves _cubeRandomIndex alone.
	/// </summary>
	public void EnableChainHoney()
	{
		UISprite	chainSprite;
		if(null == transform.Find("Chain"))
		{
			GameObject	go;
			go = GameObject.Instantiate(FruitChainPrefab);
			go.transform.parent = transform;
			go.transform.localPosition = new Vector3(0.0f,0.0f,0.0f);
			go.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth,GameEngine.GetInstance().tileHeight,1.0f);
			go.name = "Chain";
				
			chainSprite = go.GetComponent(typeof(UISprite)) as UISprite;
		}else
		{
			chainSprite = transform.Find("Chain").GetComponent(typeof(UISprite)) as UISprite;
		}
		chainSprite.spriteName = "CubeHoney";
		chainType = 6;
	}
	
	/// <summary>
	/// Removes the spider life-bar children and turns Chain into a net with chainType 12. That is
	/// the state EnableChainSpiderNet sets, but without its IsChained guard or scale-in tween.
	/// </summary>
	public void ChangeChainFromSpiderToSpiderNet()
	{
		if(null != transform.Find("SpiderChainF"))
		{
			GameObject go = transform.Find("SpiderChainF").gameObject;
			GameObject.Destroy(go);
		}
		if(null != transform.Find("SpiderChainB"))
		{
			GameObject go = transform.Find("SpiderChainB").gameObject;
			GameObject.Destroy(go);
		}
		
		UISprite	chainSprite;
		if(null == transform.Find("Chain"))
		{
			GameObject	go;
			go = GameObject.Instantiate(FruitChainPrefab);
			go.transform.parent = transform;
			go.transform.localPosition = new Vector3(0.0f,0.0f,0.0f);
			go.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth,GameEngine.GetInstance().tileHeight,1.0f);
			go.name = "Chain";
				
			chainSprite = go.GetComponent(typeof(UISprite)) as UISprite;
		}else
		{
			chainSprite = transform.Find("Chain").GetComponent(typeof(UISprite)) as UISprite;
		}
		chainSprite.spriteName = "CubeSpiderNet";
		chainType = 12;
	}
	
	public void EnableChainSpider(int currentLife)
	{
		// DisableChain renames the old Chain before destroying it, so the Find below returns null
		// even within the same frame. The creation branch, which sets SpiderMaxLive and
		// SpiderLife, therefore runs even when a chain was present.
		DisableChain();
		UISprite	chainSprite;
		if(null == transform.Find("Chain"))
		{
			GameObject	go;
			go = GameObject.Instantiate(FruitChainPrefab);
			go.transform.parent = transform;
			go.transform.localPosition = new Vector3(0.0f,0.0f,0.0f);
			go.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth,GameEngine.GetInstance().tileHeight,1.0f);
			go.name = "Chain";
				
			chainSprite = go.GetComponent(typeof(UISprite)) as UISprite;
			
			
			// SpiderMaxLive grows by one every 100 stages. For an integer Stage, stages 0 to 99
			// give 5 and stage 340 gives 5 + 3 = 8. currentLife sets the starting point, so a
			// saved spider resumes its count.
			SpiderMaxLive = 5 + UserManager.GetInstance().Stage / 100;
			SpiderLife = currentLife;
			//show life sliders
			int yOffset = 30;
			int barWidth = 60;
			int barHeight = 6;
			//background
			go = GameObject.Instantiate(FruitChainPrefab);
			go.transform.parent = transform;
			go.name = "SpiderChainB";
			_spiderLifeBarBg = go.GetComponent(typeof(UISprite)) as UISprite;
			_spiderLifeBarBg.type = UISprite.Type.Filled;
			_spiderLifeBarBg.spriteName = "CubeBear_Bg";
			_spiderLifeBarBg.depth = 16;
			
			_spiderLifeBarBg.transform.localScale = new Vector3(barWidth, barHeight, 1.0f);
			_spiderLifeBarBg.transform.localPosition = new Vector3(0.0f, yOffset, 0.0f);
			
			//fg
			go = GameObject.Instantiate(SliderSpritePrefab);
			go.transform.parent = transform;
			go.name = "SpiderChainF";
			_spiderLifeBarFg = go.GetComponent(typeof(UISprite)) as UISprite;
			
			_spiderLifeBarFg.spriteName = "CubeBear_Fg_1";
			_spiderLifeBarFg.depth = 17;
			_spiderLifeBarFg.transform.localScale = new Vector3(barWidth, barHeight, 1.0f);
			_spiderLifeBarFg.transform.localPosition = new Vector3(0.0f, yOffset, 0.0f);
			_spiderLifeBarFg.fillAmount = 1;
			
		}else
		{
			chainSprite = transform.Find("Chain").GetComponent(typeof(UISprite)) as UISprite;
		}
		chainSprite.spriteName = "CubeSpider1";
		chainType = CHAIN_SPIDER;
		
		
	}	
	
	/// <summary>
	/// Empty handler named as the onComplete of the tween in EnableChainSpiderNet. iTween finds it
	/// by name on this gameObject, so renaming it needs the string changed too.
	/// </summary>
	void SpiderNetTweenComplete()
	{
	}
	
	/// <summary>
	/// Does nothing on a cube with any covering, since IsChained lists every chainType set in this
	/// class. A new net starts at zero scale and grows to tile size over 0.5 seconds with an
	/// elastic ease. A Chain child that already exists is reused at its current scale.
	/// </summary>
	public void EnableChainSpiderNet()
	{
		if(IsChained()){
			return;
		}
		
		UISprite	chainSprite;
		if(null == transform.Find("Chain"))
		{
			GameObject	go;
			go = GameObject.Instantiate(FruitChainPrefab);
			go.transform.parent = transform;
			go.transform.localPosition = new Vector3(0.0f,0.0f,0.0f);
			go.transform.localScale = new Vector3(0f,0f,0f);
			iTween.ScaleTo(go,iTween.Hash("scale", new Vector3(GameEngine.GetInstance().tileWidth,GameEngine.GetInstance().tileHeight,1.0f), "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.easeOutElastic,"onComplete","SpiderNetTweenComplete","onCompleteTarget",gameObject));
			go.name = "Chain";
				
			chainSprite = go.GetComponent(typeof(UISprite)) as UISprite;
		}else
		{
			chainSprite = transform.Find("Chain").GetComponent(typeof(UISprite)) as UISprite;
		}
		chainSprite.spriteName = "CubeSpiderNet";
		chainType = 12;
		
		
	}	
	
	/// <summary>
	/// Cloud chains use two layers: Chain carries the level sprite and Chain2 a bottom sprite at
	/// depth 14. Both are created on first use and reused by the other cloud levels, so stepping
	/// down only swaps the Chain sprite.
	/// </summary>
	public void EnableChainCloud1()
	{
		UISprite	chainSprite;
		if(null == transform.Find("Chain"))
		{
			GameObject	go;
			go = GameObject.Instantiate(FruitChainPrefab);
			go.transform.parent = transform;
			go.transform.localPosition = new Vector3(0.0f,0.0f,0.0f);
			go.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth,GameEngine.GetInstance().tileHeight,1.0f);
			go.name = "Chain";
				
			chainSprite = go.GetComponent(typeof(UISprite)) as UISprite;
		}else
		{
			chainSprite = transform.Find("Chain").GetComponent(typeof(UISprite)) as UISprite;
		}
		chainSprite.spriteName = "CloudChain1";
		
		if(null == transform.Find("Chain2"))
		{
			GameObject	go;
			go = GameObject.Instantiate(FruitChainPrefab);
			go.transform.parent = transform;
			go.transform.localPosition = new Vector3(0.0f,0.0f,0.0f);
			go.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth,GameEngine.GetInstance().tileHeight,1.0f);
			go.name = "Chain2";
				
			chainSprite = go.GetComponent(typeof(UISprite)) as UISprite;
		}else
		{
			chainSprite = transform.Find("Chain2").GetComponent(typeof(UISprite)) as UISprite;
		}
		chainSprite.spriteName = "CloudChainBottom";
		chainSprite.depth = 14;
		
		chainType = 7;
	}
	
	/// <summary>
	/// Middle cloud level, chainType 8. CheckChainDestroy moves it to EnableChainCloud1 on the next
	/// hit.
	/// </summary>
	public void EnableChainCloud2()
	{
		UISprite	chainSprite;
		if(null == transform.Find("Chain"))
		{
			GameObject	go;
			go = GameObject.Instantiate(FruitChainPrefab);
			go.transform.parent = transform;
			go.transform.localPosition = new Vector3(0.0f,0.0f,0.0f);
			go.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth,GameEngine.GetInstance().tileHeight,1.0f);
			go.name = "Chain";
				
			chainSprite = go.GetComponent(typeof(UISprite)) as UISprite;
		}else
		{
			chainSprite = transform.Find("Chain").GetComponent(typeof(UISprite)) as UISprite;
		}
		chainSprite.spriteName = "CloudChain2";
		
		if(null == transform.Find("Chain2"))
		{
			GameObject	go;
			go = GameObject.Instantiate(FruitChainPrefab);
			go.transform.parent = transform;
			go.transform.localPosition = new Vector3(0.0f,0.0f,0.0f);
			go.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth,GameEngine.GetInstance().tileHeight,1.0f);
			go.name = "Chain2";
				
			chainSprite = go.GetComponent(typeof(UISprite)) as UISprite;
		}else
		{
			chainSprite = transform.Find("Chain2").GetComponent(typeof(UISprite)) as UISprite;
		}
		chainSprite.spriteName = "CloudChainBottom";
		chainSprite.depth = 14;
			
		chainType = 8;
	}	
	
	/// <summary>
	/// Top cloud level, chainType 9, the first of the three layers CheckChainDestroy removes one
	/// per hit.
	/// </summary>
	public void EnableChainCloud3()
	{
		UISprite	chainSprite;
		if(null == transform.Find("Chain"))
		{
			GameObject	go;
			go = GameObject.Instantiate(FruitChainPrefab);
			go.transform.parent = transform;
			go.transform.localPosition = new Vector3(0.0f,0.0f,0.0f);
			go.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth,GameEngine.GetInstance().tileHeight,1.0f);
			go.name = "Chain";
				
			chainSprite = go.GetComponent(typeof(UISprite)) as UISprite;
		}else
		{
			chainSprite = transform.Find("Chain").GetComponent(typeof(UISprite)) as UISprite;
		}
		chainSprite.spriteName = "CloudChain3";
		
		if(null == transform.Find("Chain2"))
		{
			GameObject	go;
			go = GameObject.Instantiate(FruitChainPrefab);
			go.transform.parent = transform;
			go.transform.localPosition = new Vector3(0.0f,0.0f,0.0f);
			go.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth,GameEngine.GetInstance().tileHeight,1.0f);
			go.name = "Chain2";
				
			chainSprite = go.GetComponent(typeof(UISprite)) as UISprite;
		}else
		{
			chainSprite = transform.Find("Chain2").GetComponent(typeof(UISprite)) as UISprite;
		}
		chainSprite.spriteName = "CloudChainBottom";
		chainSprite.depth = 14;
		
		chainType = 9;
	}

	/// <summary>
	/// Leaves the children alone when none exist, but always resets chainType to 0 and refreshes
	/// the banner target. The spider life-bar children are not removed here.
	/// </summary>
	public void DisableChain()
	{
		if(null == transform.Find("Chain"))
		{
			
		}else
		{
			GameObject	chainGo = transform.Find("Chain").gameObject;
			// Renaming matters because Unity's Destroy waits until the end of the frame. Without
			// the rename, a Find("Chain") later in the same frame would still return the dying
			// child, as in EnableChainSpider right after its DisableChain call.
			chainGo.name = "ChainRemoved";
			Destroy(chainGo);
		}
		if(null == transform.Find("Chain2"))
		{
			
		}else
		{
			GameObject	chainGo = transform.Find("Chain2").gameObject;
			Destroy(chainGo);
		}
		chainType = 0;
		GameTopBannerView.GetInstance().UpdateTargetObj();
	}
	public void EnableChainLock()
	{
		UISprite	chainSprite;
		if(null == transform.Find("Chain"))
		{
			GameObject	go;
			go = GameObject.Instantiate(FruitChainPrefab);
			go.transform.parent = transform;
			go.transform.localPosition = new Vector3(0.0f,0.0f,0.0f);
			go.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth,GameEngine.GetInstance().tileHeight,1.0f);
			go.name = "Chain";
				
			chainSprite = go.GetComponent(typeof(UISprite)) as UISprite;
		}else
		{
			chainSprite = transform.Find("Chain").GetComponent(typeof(UISprite)) as UISprite;
		}
		
		chainSprite.spriteName = "ChainLock";
		
		// The chain sprite's rotation is stored in origRotation when the lock is applied.
		origRotation = chainSprite.transform.localRotation;
		
		chainType = 10;
	}
	public bool IsChain1()
	{
		if(chainType == 1)return true;
		return false;
	}
	public bool IsChain2()
	{
		if(chainType == 2)return true;
		return false;
	}
	public bool IsChain3()
	{
		if(chainType == 3)return true;
		return false;
	}
	public bool IsChain4()
	{
		if(chainType == 4)return true;
		return false;
	}
	public bool IsChain5()
	{
		if(chainType == 5)return true;
		return false;
	} 
	public bool IsChainHoney()
	{
		if(chainType == 6)return true;
		return false;
	}
	public bool IsChainSpider()
	{
		if(chainType == CHAIN_SPIDER)return true;
		return false;
	}
	
	public bool IsChainSpiderNet()
	{
		if(chainType == 12)return true;
		return false;
	}
	
	/// <summary>
	/// True for any of the three cloud levels, 7 to 9.
	/// </summary>
	public bool IsCloudChained()
	{
		if(chainType == 7 || chainType == 8 || chainType == 9)return true;
		return false;
	}	
	
	public bool IsChainCloud1()
	{
		if(chainType == 7)return true;
		return false;
	}
	public bool IsChainCloud2()
	{
		if(chainType == 8)return true;
		return false;
	}
	
	public bool IsChainCloud3()
	{
		if(chainType == 9)return true;
		return false;
	}
	
	/// <summary>
	/// Covers only numbered levels 1 to 5. IsChained adds honey 6, clouds 7 to 9, lock 10,
	/// CHAIN_SPIDER and net 12.
	/// </summary>
	public bool IsChainedSingle()
	{
		if(chainType == 2 || chainType == 1 || chainType == 3 || chainType == 4 || chainType == 5)return true;
		return false;
	}
	
	public bool IsChained()
	{
		if(chainType == 2 || chainType == 1 || chainType == 3 || chainType == 4 || chainType == 5 || chainType == 6 || chainType == 7 || chainType == 8 || chainType == 9 || chainType == 10 || chainType == CHAIN_SPIDER || chainType == 12)return true;
		return false;
	}
	public int GetBombCounter()
	{
		return _bombCounter;
	}
	/// <summary>
	/// The first call creates the label child at local (-3, -14), scale 20 and depth 150. It is
	/// coloured by cube type for 111, 136, 161 and 186; other types keep the prefab colour. Later
	/// calls reuse the label and only update the stored number and text.
	/// </summary>
	public void SetBombCounter(int c)
	{
		if(null == transform.Find("bombCounter"))
		{
			GameObject	counterLabelObj = GameObject.Instantiate(bombCounterLabelPrefab);
			counterLabelObj.transform.parent = transform;
			counterLabelObj.transform.localPosition = new Vector3(-3.0f,-14.0f, 0.0f);
			counterLabelObj.transform.localScale = new Vector3(20.0f, 20.0f, 1.0f);
			counterLabelObj.name = "bombCounter";
			_bombCounterLabel =  counterLabelObj.GetComponent(typeof(UILabel)) as UILabel;
			_bombCounterLabel.depth = 150;
			switch(_type)
			{
			case 111:
				_bombCounterLabel.color = new Color(0.0f, 1.0f, 0.0f, 1.0f);
				break;
			case 136:
				_bombCounterLabel.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
				break;
			case 161:
				_bombCounterLabel.color = new Color(1.0f, 1.0f, 0.0f, 1.0f);
				break;
			case 186:
				_bombCounterLabel.color = new Color(1.0f, 0.5f, 0.0f, 1.0f);
				break;
			default:
				break;
			}
			
		}else
		{
			_bombCounterLabel = transform.Find("bombCounter").GetComponent(typeof(UILabel)) as UILabel;
			
		}
		_bombCounter = c;
		_bombCounterLabel.text = c.ToString();
	}
	
	public void DisableBomb()
	{
		if(null != transform.Find("bombCounter"))
		{
			GameObject	go = transform.Find("bombCounter").gameObject;
			GameObject.Destroy(go);
		}
		// Clearing _bombCounterLabel makes later UpdateBombCounter calls return without changing
		// the counter.
		_bombCounterLabel = null;
	}
	
	/// <summary>
	/// Decrements the stored counter but does not rewrite the label text. It only raises
	/// _bombLabelDownFlag and lowers _bombLabelUpFlag.
	/// </summary>
	public void UpdateBombCounter()
	{
		if(_bombCounterLabel == null)return;
		_bombCounter --;
		_bombLabelDownFlag = true;
		_bombLabelUpFlag = false;
	}
	
	public bool IsChainLock()
	{
		if(chainType == 10)return true;
		return false;
	}
	
	/// <summary>
	/// Removes the object without notifying the engine or playing an effect, unlike
	/// DestroyMeNoDelay.
	/// </summary>
	public void DestroyMeIm(){
		if(gameObject != null)GameObject.Destroy(gameObject);
	}
	
	public void TrappedRefill()
	{
		_trappedFill = false;
	}
	
	public bool HaveDestroyed {
		get {
			return haveDestroyed;
		}
		set {
			haveDestroyed = value;
		}
	}

	public bool HaveDestroyedByPower {
		get {
			return haveDestroyedByPower;
		}
		set {
			haveDestroyedByPower = value;
		}
	}

	public bool PowerFruitsLiveOneStepFlag {
		get {
			return powerFruitsLiveOneStepFlag;
		}
		set {
			powerFruitsLiveOneStepFlag = value;
		}
	}
	
	public bool IsKeyCube()
	{
		if(_type == 867){
			return true;
		}
		return false;
	}
	public void ShowDestroyStarParticle()
	{
	}
	
	/// <summary>
	/// Entry point for a hit from a power. It returns at once if the cube is already being
	/// destroyed or already carries HaveDestroyedByPower, then sets that flag before dispatching.
	/// Exactly one branch runs, in the listed order, so a cube matching two kinds goes to the
	/// earlier one. Windmill cubes ignore power hits, and normalMatchFlag is passed only to
	/// bowling, pan and bear.
	/// </summary>
	public void DestroyMeByPower(bool normalMatchFlag = false)
	{
		if(IsDestroying())return;
		if(HaveDestroyedByPower)return;
		HaveDestroyedByPower = true;
		if(IsEnemyCube()){
			DestroyMeEnemy();
		}
		else if(IsPiggyCube())
		{
			DestroyMePiggy();
		}
		else if(IsEggyCube())
		{
			DestroyMeEggy();
		}
		else if(IsWindmillCube())
		{
			return;
		}
		else if(IsUFOCube())
		{
			DestroyMeUFO();
		}
		else if(IsBallCube())
		{
			DestroyMeBall();
		}
		else if(IsSailBoatCube())
		{
			DestroyMeSailBoat(-1);
		}
		else if(IsDartsCube())
		{
			DestroyMeDarts();
		}
		else if(IsTwoLightCube())
		{
			DestroyMeTwoLight();
		}
		else if(IsBugCube())
		{
			DestroyMeBug();
		}
		else if(IsPigCube())
		{
			DestoryMePig(true);
		}
		else if(IsMushroomCube())
		{
			DestroyMeMushroom();
		}
		else if(IsFoamCube())
		{
			DestroyMeFoam();
		}
		else if(IsFoamCubeFix())
		{
			DestroyMeFoamFix();
		}
		else if(IsCloudWallCube())
		{
			DestroyMeCloudWall();
		}
		else if(IsPumpkinCube())
		{
			DestroyMePumpkin();
		}
		else if(IsHoneyPotCube())
		{
			DestroyMeHoneyPot();
		}
		else if(IsCandyBoxCube())
		{
			DestroyMeCandyBox();
		}
		else if(IsMusked())
		{
			DestroyMeMusk();
		}
		else if(IsCandyPotCube())
		{
			DestroyMeCandyPot();
		}
		else if(IsDriftingBottleCube())
		{
			DestroyMeDriftingBottle(-1);
		}
		else if(IsFireCube())
		{
			DestroyMeFire();
		}
		else if(IsHatCube())
		{
			DestroyMeHat();
		}
		else if(IsFlowerCube())
		{
			DestroyMeFlower();
		}
		else if(IsIceHeartCube())
		{
			DestroyMeIceHeart();
		}
		else if(IsAXCube())
		{
			DestroyMeAx(-1);
		}
		else if(IsWasherCube())
		{
			DestroyMeWasher();
		}
		else if(IsEggyPotCube())
		{
			DestroyMeEggyPot();
		}
		else if(IsBowlingCubeAll())
		{
			DestroyMeBowling(normalMatchFlag);
		}
		else if(IsPanCubeAll())
		{
			DestroyMePan(normalMatchFlag);
		}
		else if(IsBearCubeAll())
		{
			DestroyMeBear(normalMatchFlag);
		}
		else if(IsBallSpotCube())
		{
			DestroyMeBallSpot();
		}
		else if(IsCrossBowCube())
		{
			DestroyMeCrossBow();
		}
		else if(IsCarriageCube())
		{
			DestroyMeCarriage(-1);
		}
		else if(IsSnowMonsterCube())
		{
			DestroyMeSnowMonster();
		}
		else if(IsSpreadIceSourceCube())
		{
			DestroyMeSpreadIceSource();
		}
		else if(IsSoapCube())
		{
			DestroyMeSoap();
		}
		else if(IsEggCube()){
			DestroyMeEgg();
		}else{
			// Remaining cubes: a trapped cube gains 5 TrappedCredit, and only types below 10 or
			// type 64 are destroyed. Any other type just keeps the HaveDestroyedByPower mark.
			if(Trapped)TrappedCredit += 5;
			if(_type < 10 || _type == 64)DestroyMe(0, true);
		}
	}
										   
	/// <summary>
	/// pigDestroyFlag is set for any uncovered pig, but only type 65 is removed here. A gatherFlag
	/// of false removes it without launching a bullet.
	/// </summary>
	public void DestoryMePig(bool gatherFlag = true)
	{	
		if(IsPigCube() == false)return;
		if(CheckChainDestroy())return;
		
		pigDestroyFlag = true;
		
		if(_type == 65){

			DestroyMeNoDelay();
			if(gatherFlag){
				GameEngine.GetInstance().BirthPigBulletRandom(_xCo, _yCo, transform.position, 1, _type);
			}
			return;
		}
	}
	/// <summary>
	/// _destroying is set before the effect and notification; DestroyMeUFO reads it to ignore later
	/// hits.
	/// </summary>
	public void DestroyMeNoDelay()
	{
		_destroying = true;
		InvokeDestroyEffect(true);
		NotifyDestroyed(false);
	}
		
	/// <summary>
	/// StopSniff runs on every call. Only the first call sets _pendingDestroy, resets
	/// _pendingDestroyFrameCount to 0, starts the destroy effect and clears Focus. The engine is
	/// not notified here.
	/// </summary>
	public void DestroyMeExt(int score, int flyIndex)
	{
		StopSniff();
		if(_pendingDestroy)return;
		_pendingDestroy = true;
		_pendingDestroyFrameCount = 0;
		InvokeDestroyEffect(true);
		Focus = false;
	}
	
	/// <summary>
	/// Spawns a power object at the cube, then moves it under the engine's power panel, keeping its
	/// world x and y but setting local z to 0. Each set power flag is cleared as it is read. If
	/// several are set, each later check overwrites PowerType, so the last true one wins in the
	/// order bomb eight, bomb five, row, column, this type.
	/// </summary>
	public void FruitPowerFlyToRandomFruit()
	{
		if (IsPowerCube() == false) return;
		GameObject movingPowerInstance = GameObject.Instantiate(cubePowerPrefab);
		movingPowerInstance.transform.parent = transform;
		movingPowerInstance.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
		movingPowerInstance.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);

		movingPowerInstance.transform.parent = 
			GameEngine.GetInstance()._powerPanel.transform;
		movingPowerInstance.transform.localPosition =
			new Vector3(movingPowerInstance.transform.localPosition.x,
		            movingPowerInstance.transform.localPosition.y,
		            0f);
		CubePowerScript cObj = movingPowerInstance.GetComponent(typeof(CubePowerScript)) as CubePowerScript;
		if (_powerBomb) {
			cObj.PowerType = (int)CubePowerScript.POWER_TYPE.POWER_TYPE_BOMB_EIGHT;
			_powerBomb = false;
		}
		if (_powerBomb5) {
			cObj.PowerType = (int)CubePowerScript.POWER_TYPE.POWER_TYPE_BOMB_FIVE;
			_powerBomb5 = false;
		}
		if (PowerDestroyRow) {
			cObj.PowerType = (int)CubePowerScript.POWER_TYPE.POWER_TYPE_DESTROY_ROW;
			PowerDestroyRow = false;
		}
		if (_powerDestroyColum) {
			cObj.PowerType = (int)CubePowerScript.POWER_TYPE.POWER_TYPE_DESTROY_COLUMN;
			_powerDestroyColum = false;
		}
		if (_powerDestroyThisType) {
			cObj.PowerType = (int)CubePowerScript.POWER_TYPE.POWER_TYPE_DESTROY_THIS_TYPE;
			_powerDestroyThisType = false;
		}
		cObj.FlyToRandomFruit();
		
	}
	
	public void DestroyMeKey()
	{
		if(IsKeyCube() == false)return;
		
		
		// The frame flag is raised before the engine is told of the removal. No destroy effect is
		// played for a key.
		GameEngine.GetInstance().DestroyCubeCurrentFrameFlag = true;	
		GameEngine.GetInstance().NotifyCubeDestroyed(_xCo, _yCo, gameObject, _lastCOX, _lastCOY, false);
		Destroy(gameObject);
	}
	
}
