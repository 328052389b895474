/*
 * Applies one hit to a tile that is a multi-step obstacle. Most DestroyMe* methods first return
 * unless the tile is their kind, and most then let CheckChainDestroy absorb the hit. After that,
 * the hit either steps the kind code with ChangeCubeType and reports it through
 * NotifyCubeTypeChanged so the engine's grid matches, or, at the last step, removes the tile and
 * spawns its reward. Bowling, pan and bear cover 2x2 cells: hits on the top, right or top-right
 * cell are forwarded to the lower-left base, which clears the other three cells when it breaks.
 * Several kinds cycle back to their first code and release something at the wrap instead of being
 * removed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class GameCube : MonoBehaviour  {

	public void DestroyMeBowling(bool normalMatchFlag)
	{
		// The base is the lower-left cell. The top cell forwards to x-1, the right cell to y-1 and
		// the top-right cell to both; only the cell is passed on, not normalMatchFlag.
		if(IsBowlingTopCube()) {
			GameEngine.GetInstance().GrowBowlingWithTarget(_xCo-1, _yCo);
			return;
		}
		if(IsBowlingRightCube()) {
			GameEngine.GetInstance().GrowBowlingWithTarget(_xCo, _yCo-1);
			return;
		}
		if(IsBowlingTopRightCube()) {
			GameEngine.GetInstance().GrowBowlingWithTarget(_xCo-1, _yCo-1);
			return;
		}
		
		if(IsBowlingCube()==false) {
			return;
		}

		// The ball sprite index is level - 2, so the first hit (level 2) drops ball 0 and the
		// ninth (level 10) drops ball 8. Past 10 only the break at ball 9 plays. A non-match hit
		// counts twice and can drop two balls in one call.
		_bowlingLevel++;

		if(_bowlingLevel<=10) {
			GameEngine.GetInstance().PlayBowlingBallDropEffect(_bowlingBallSprites[_bowlingLevel-2].transform.position);
		}

		if(normalMatchFlag==false) {
			_bowlingLevel++;
			if(_bowlingLevel<=10) {
				GameEngine.GetInstance().PlayBowlingBallDropEffect(_bowlingBallSprites[_bowlingLevel-2].transform.position);
			}
		}
		
		_bowlingFrameIndex = 0;
		_bowlingShakeFlag = true;
		_bowlingShakeGap = 2.0f;
		
		// For example, a non-match hit at level 9 gives 10 then 11: ball 8 drops, then the bowling
		// breaks.
		if(_bowlingLevel>10) {//destroy bowling
			GameEngine.GetInstance().PlayBowlingBreakEffect(_bowlingBallSprites[9].transform.position);
			
			GameEngine.GetInstance().BirthABowlingRandom(_xCo, _yCo, this.transform.position);
			
			GameEngine.GetInstance().NotifyCubeDestroyed(_xCo, _yCo, this.gameObject, _lastCOX, _lastCOY);
			// Unity's Destroy takes effect after the current update, so the lines below still run
			// and read _xCo/_yCo.
			Destroy(this.gameObject);
			
			//notify three neighbors to update it
			GameEngine.GetInstance().DestroyCubeIm(_xCo+1, _yCo);
			GameEngine.GetInstance().DestroyCubeIm(_xCo, _yCo+1);
			GameEngine.GetInstance().DestroyCubeIm(_xCo+1, _yCo+1);
		}
	}


	public void DestroyMePan(bool normalMatchFlag)
	{
		// Same forwarding as bowling, with the base's pan colour passed along.
		if(IsPanTopCube()) {
			GameEngine.GetInstance().GrowPanWithTarget(_xCo-1, _yCo, PanBaseCube.GetPanOfCubeType());
			return;
		}
		if(IsPanRightCube()) {
			GameEngine.GetInstance().GrowPanWithTarget(_xCo, _yCo-1, PanBaseCube.GetPanOfCubeType());
			return;
		}
		if(IsPanTopRightCube()) {
			GameEngine.GetInstance().GrowPanWithTarget(_xCo-1, _yCo-1, PanBaseCube.GetPanOfCubeType());
			return;
		}
		
		if(IsPanCube()==false) {
			return;
		}

		// The sprite index is 7 - level, so hits drop sprites 5 down to 1 for levels 2 to 6, and
		// level 7 breaks the pan at sprite 0.
		this._panLevel++;

		if(this._panLevel<=6) {
			GameEngine.GetInstance().PlayPanDropEffect(_panSprites[7-this._panLevel].transform.position, _panLevel-1);
		}
		
		_panFrameIndex = 0;
		_panShakeFlag = true;
		_panShakeGap = 2.0f;
		
		if(_panLevel>6) {//destroy pan
			GameEngine.GetInstance().PlayPanBreakEffect(_panSprites[0].transform.position);

			// The break also plays the drop for sprite 0, which the level check above never plays.
			GameEngine.GetInstance().PlayPanDropEffect(_panSprites[0].transform.position, this._panLevel-1);

			GameEngine.GetInstance().BirthAPanRandom(_xCo, _yCo, this.transform.position);
			
			GameEngine.GetInstance().NotifyCubeDestroyed(_xCo, _yCo, this.gameObject, _lastCOX, _lastCOY);
			Destroy(this.gameObject);
			
			//notify three neighbors to update it
			GameEngine.GetInstance().DestroyCubeIm(_xCo+1, _yCo);
			GameEngine.GetInstance().DestroyCubeIm(_xCo, _yCo+1);
			GameEngine.GetInstance().DestroyCubeIm(_xCo+1, _yCo+1);
		}
	}


	//bear attack
	public void DestroyMeBear(bool normalMatchFlag)
	{
		if(IsBearTopCube()) {
			GameEngine.GetInstance().GrowBearWithTarget(_xCo-1, _yCo);
			return;
		}
		if(IsBearRightCube()) {
			GameEngine.GetInstance().GrowBearWithTarget(_xCo, _yCo-1);
			return;
		}
		if(IsBearTopRightCube()) {
			GameEngine.GetInstance().GrowBearWithTarget(_xCo-1, _yCo-1);
			return;
		}

		if(IsBearCube()==false) {
			return;
		}

		_bearFrameIndex = 0;
		_bearShakeFlag = true;
		_bearShakeGap = 2.0f;

		GameEngine.GetInstance().PlayBearDropEffect(this.transform.position);

		// A match hit lowers the counter and the level by one, and any other hit lowers them by
		// two. With the counter at 3, four match hits reach -1 and trigger InvokeBearAttack, after
		// which the counter resets to 3; two non-match hits reach -1 as well.
		_bearAttackCounter--;
		_bearLevel--;

		if(normalMatchFlag==false) {
			_bearLevel--;
			_bearAttackCounter--;
		}

		if(_bearAttackCounter<0) {
			GameEngine.GetInstance().InvokeBearAttack(_xCo, _yCo);
			_bearAttackCounter = 3;
		}

		// The bear breaks once its level drops below 0, so a bear at level 0 breaks on the next
		// hit.
		if(_bearLevel<0) {//destroy bear
			GameEngine.GetInstance().BirthABearRandom(_xCo, _yCo, this.transform.position);

			GameEngine.GetInstance().NotifyCubeDestroyed(_xCo, _yCo, this.gameObject, _lastCOX, _lastCOY);
			Destroy(this.gameObject);

			//notify three neighbors to update it
			GameEngine.GetInstance().DestroyCubeIm(_xCo+1, _yCo);
			GameEngine.GetInstance().DestroyCubeIm(_xCo, _yCo+1);
			GameEngine.GetInstance().DestroyCubeIm(_xCo+1, _yCo+1);
		}
	}


	public void DestroyMeWindmill(int cType)
	{
		if(IsWindmillCube()==false) {
			return;
		}

		if(CheckChainDestroy()) {
			return;
		}
		
		// Each colour lights one section: 6 lights section 1, 1 section 2, 3 section 3, 5 section
		// 4, 2 section 6, and 4 or 32..35 section 5 with its two sprites. A colour already lit
		// adds no new section.
		if(cType==6) {
			if(this._windmillSec1Flag==false) {
				this._windmillSec1Flag = true;
				this._windmillSec1.alpha = 1.0f;
				this._windmillRotateSpeed = WINDMILL_ROTATE_MAX_SPEED;
			}
		}
		if(cType==1) {
			if(this._windmillSec2Flag==false) {
				this._windmillSec2Flag = true;
				this._windmillSec2.alpha = 1.0f;
				this._windmillRotateSpeed = WINDMILL_ROTATE_MAX_SPEED;
			}
		}
		if(cType==3) {
			if(this._windmillSec3Flag==false) {
				this._windmillSec3Flag = true;
				this._windmillSec3.alpha = 1.0f;
				this._windmillRotateSpeed = WINDMILL_ROTATE_MAX_SPEED;
			}
		}
		if(cType==5) {
			if(this._windmillSec4Flag==false) {
				this._windmillSec4Flag = true;
				this._windmillSec4.alpha = 1.0f;
				this._windmillRotateSpeed = WINDMILL_ROTATE_MAX_SPEED;
			}
		}
		if(cType==2) {
			if(this._windmillSec6Flag==false) {
				this._windmillSec6Flag = true;
				this._windmillSec6.alpha = 1.0f;
				this._windmillRotateSpeed = WINDMILL_ROTATE_MAX_SPEED;
			}
		}
		if(cType==4 || cType==32 || cType==33 || cType==34 || cType==35) {
			if(this._windmillSec5Flag==false) {
				this._windmillSec5Flag = true;
				this._windmillSec5_1.alpha = 1.0f;
				this._windmillSec5_2.alpha = 1.0f;
				this._windmillRotateSpeed = WINDMILL_ROTATE_MAX_SPEED;
			}
		}

		// With all six lit, the engine is told before the reward spawns and the object is
		// destroyed; otherwise only the banner is refreshed.
		if(this._windmillSec1Flag==true && this._windmillSec2Flag==true && this._windmillSec3Flag==true && 
		   this._windmillSec4Flag==true && this._windmillSec5Flag==true && this._windmillSec6Flag==true) {//destroy windmill
			GameEngine.GetInstance().NotifyCubeDestroyed(_xCo, _yCo, this.gameObject, _lastCOX, _lastCOY);
			
			GameEngine.GetInstance().BirthAWindmillRandom(_xCo, _yCo, this.transform.position, 6);
			
			Destroy(this.gameObject);
			
			return;
		}
		
		GameTopBannerView.GetInstance().UpdateTargetObj();
	}


	public void DestroyMeEggyPot()
	{
		if(IsEggyPotCube()==false) {
			return;
		}

		// For example, starting at 1, the fourth hit makes 5 and starts MakeEggyCo. Until its
		// first wait ends the level stays above 4, so another hit in that window starts a second
		// run.
		this._eggyPotLevel++;
		
		if(this._eggyPotLevel>4) {//destroy eggypot
			StartCoroutine("MakeEggyCo");
		}
	}
	
	IEnumerator MakeEggyCo() 
	{
		// Runs three rounds, i = 4, 3, 2, each after a 0.1 s wait, setting the level to 3, 2, 1
		// and growing one egg. That makes three eggs over 0.3 s, the span passed to
		// StartPowerLastForSeconds.
		GameEngine.GetInstance().StartPowerLastForSeconds(0.3f);

		int restNum = 3;
		
		for(int i=(restNum+1); i>1; i--) {
			yield return new WaitForSeconds(0.1f);
			_eggyPotLevel = i-1;
			GameEngine.GetInstance().GrowOneEggyRandom(_xCo, _yCo);
		}
	}


	//in level editor, set to cube type 951
	public void DestroyMeCrossBow()
	{
		if(this.IsCrossBowCube()==false) {
			return;
		}

		if(CheckChainDestroy()) {
			return;
		}
		
		// The bow alternates. A hit on 951 arms it as 952 and starts the rotation; the next hit on
		// 952 turns it back and fires one bullet, so every second hit shoots.
		if(this._type==951) {
			this.ChangeCubeType(952);//change type
			GameEngine.GetInstance().NotifyCubeTypeChanged(_xCo, _yCo, this._type, this);
			
			this.StartFlowerRotate();//notify to rotate
		}
		else if(this._type==952) {
			this.ChangeCubeType(951);//change type
			GameEngine.GetInstance().NotifyCubeTypeChanged(_xCo, _yCo, this._type, this);

			GameEngine.GetInstance().BirthCrossBowBulletRandom(_xCo, _yCo, 1);//shoot bullet
		}
	}


	//edit type 956, 957, 958 in level editor
	public void DestroyMeIceHeart()
	{
		bool DEBUG_FLAG = false;
		if(DEBUG_FLAG) {
			Debug.Log("DestroyMeIceHeart  enter");
		}

		if(this.IsIceHeartCube()==false) {
			return;
		}

		if(CheckChainDestroy()) {
			return;
		}

		// A heart already being destroyed ignores further hits.
		if(_destroying) {
			if(DEBUG_FLAG) {
				Debug.Log("DestroyMeIceHeart  _destroying");
			}
			return;
		}
		
		// Each hit steps 958 to 957 to 956, zeroing LiveLives, marking HaveDestroyedByPower and
		// setting the engine's IceHeartDestroyed flag. A hit on 956 removes the tile and spawns
		// its bullet.
		if(this._type==958) {
			this.ChangeCubeType(957);
			GameEngine.GetInstance().NotifyCubeTypeChanged(_xCo, _yCo, this._type, this);

			GameEngine.GetInstance().PlayFlowerDowngradeEffect(this.transform.position);

			this.LiveLives = 0;

			this.HaveDestroyedByPower = true;

			GameEngine.GetInstance().IceHeartDestroyed = true;
		}
		else if(this._type==957) {
			this.ChangeCubeType(956);
			GameEngine.GetInstance().NotifyCubeTypeChanged(_xCo, _yCo, this._type, this);

			GameEngine.GetInstance().PlayFlowerDowngradeEffect(this.transform.position);

			this.LiveLives = 0;

			this.HaveDestroyedByPower = true;

			GameEngine.GetInstance().IceHeartDestroyed = true;
		}
		else if(this._type==956) {
			GameEngine.GetInstance().PlayFlowerDowngradeEffect(this.transform.position);
			
			this.DestroyMeNoDelay();

			GameEngine.GetInstance().BirthAIceHeartBulletRandom(_xCo, _yCo, this.transform.position);

			GameEngine.GetInstance().IceHeartDestroyed = true;
		}
		else {
			GameTopBannerView.GetInstance().UpdateTargetObj();
		}
	}


	//SnowMonster 963, 964, 965
	public void DestroyMeSnowMonster()
	{
		if(this.IsSnowMonsterCube()==false) {
			return;
		}

		if(CheckChainDestroy()) {
			return;
		}
		
		// The monster cycles 963, 964, 965 and back to 963. Only the wrap from 965 calls
		// PlaySnowMonsterAttack, so it attacks every third hit and is never removed here.
		if(this._type==963) {
			this.ChangeCubeType(964);//change type
			GameEngine.GetInstance().NotifyCubeTypeChanged(_xCo, _yCo, this._type, this);
			
			GameEngine.GetInstance().PlaySnowEffect(this.transform.position);
		}
		else if(this._type==964) {
			this.ChangeCubeType(965);//change type
			GameEngine.GetInstance().NotifyCubeTypeChanged(_xCo, _yCo, this._type, this);
			
			GameEngine.GetInstance().PlaySnowEffect(this.transform.position);
		}
		else if(this._type==965) {
			this.ChangeCubeType(963);//change type
			GameEngine.GetInstance().NotifyCubeTypeChanged(_xCo, _yCo, this._type, this);

			GameEngine.GetInstance().PlaySnowMonsterAttack();

			GameEngine.GetInstance().PlaySnowEffect(this.transform.position);
		}
		else {
			GameTopBannerView.GetInstance().UpdateTargetObj();
		}
	}


	//Carriage
	public void DestroyMeCarriage(int direction=-1)
	{
		if(this.IsCarriageCube()==false) {
			return;
		}
		
		if(CheckChainDestroy()) {
			return;
		}

		// HaveDestroyed is set on the first hit, so later hits return here while the flag stays
		// set, and one hit sends one bullet.
		if(HaveDestroyed) {
			return;
		}

		HaveDestroyed = true;

		//bullet fly out 4 x-axis and y-axis direction random
		if(direction<0) {
			// Random.Range with ints excludes 5, so the picked direction is 1 to 4.
			direction = Random.Range(1, 5);
		}
		GameEngine.GetInstance().BirthCarriageBulletRandom(_xCo, _yCo, direction);
	}


	//SpreadIceSource
	public int SpreadIceSourceLevel {
		get {
			return _spreadIceSourceLevel;
		}
		set {
			_spreadIceSourceLevel = value;
			
			// The bubble shows from level 2 up; with no bubble object, only the level is stored.
			if(_spreadIceSourceBubbleObj!=null) {
				if(_spreadIceSourceLevel>=2) {
					_spreadIceSourceBubbleObj.SetActive(true);
				}
				else {
					_spreadIceSourceBubbleObj.SetActive(false);
				}
			}
		}
	}
	public void DestroyMeSpreadIceSource()
	{
		// Level 0 also hides the bubble through the setter.
		SpreadIceSourceLevel = 0;
	}


	public int EggBulletNum {
		get {
			return _eggBulletNum;
		}
		set {
			_eggBulletNum = value;
		}
	}

	//pig
	private void DestroyMePig()
	{
		if(IsPigCube()==false) {
			return;
		}
		
		if(CheckChainDestroy()) {
			return;
		}
		MusicManager.GetInstance().PlaySE(21, SE_VOLUME, 2);

		DestroyMeNoDelay();
	}

	private void DestroyMeWhiteMine()
	{
		// The flag is set before the kind check, so even a non-mine tile is marked by this call; a
		// later call returns at once while it stays set.
		if(HaveDestroyedByPower) {
			return;
		}
		HaveDestroyedByPower = true;
		
		if(IsWhiteMineCube()==false) {
			return;
		}
		
		// The mine cycles 931, 932, 933 and back to 931. Only the hit on 933 calls
		// NotifyWhiteJewelsAt, so white jewels appear every third step.
		if(IsWhiteMineCube1()) {
			ChangeCubeType(932);
			GameEngine.GetInstance().NotifyCubeTypeChanged(_xCo, _yCo, this._type, this);
			this.SniffSelectJump();
			
			GameEngine.GetInstance().PlayMudowngradeEffect(this.transform.position);
			MusicManager.GetInstance().PlaySE(21, SE_VOLUME, 2);
			return;
		}
		if(IsWhiteMineCube2()) {
			ChangeCubeType(933);
			GameEngine.GetInstance().NotifyCubeTypeChanged(_xCo, _yCo, this._type, this);
			this.SniffSelectJump();
			
			GameEngine.GetInstance().PlayMudowngradeEffect(this.transform.position);
			MusicManager.GetInstance().PlaySE(21, SE_VOLUME, 2);
			return;
		}
		if(IsWhiteMineCube3()) {//generate white jewel
			Debug.Log("GameCube  white mine generate white jewels");
			GameEngine.GetInstance().NotifyWhiteJewelsAt(_xCo, _yCo);
			ChangeCubeType(931);
			GameEngine.GetInstance().NotifyCubeTypeChanged(_xCo, _yCo, this._type, this);
			this.SniffSelectJump();
			
			GameEngine.GetInstance().PlayMudowngradeEffect(this.transform.position);
			MusicManager.GetInstance().PlaySE(21, SE_VOLUME, 2);
			return;
		}
	}

	//in level editor, set to cube type 60, 61, 62, 63
	public void DestroyMePumpkin()
	{
		if(this.IsPumpkinCube()==false) {
			return;
		}
		
		if(CheckChainDestroy()) {
			return;
		}
		
		// The pumpkin cycles 60 to 63 and back to 60; the wrap from 63 calls GrowPumpkingRandom in
		// place of the snow effect.
		if(this._type==60) {
			ChangeCubeType(61);
			GameEngine.GetInstance().NotifyCubeTypeChanged(_xCo, _yCo, this._type, this);
			
			GameEngine.GetInstance().PlaySnowEffect(this.transform.position);
			MusicManager.GetInstance().PlaySE(20, SE_VOLUME, 3);
		}
		else if(this._type==61) {
			ChangeCubeType(62);
			GameEngine.GetInstance().NotifyCubeTypeChanged(_xCo, _yCo, this._type, this);
			
			GameEngine.GetInstance().PlaySnowEffect(this.transform.position);
			MusicManager.GetInstance().PlaySE(20, SE_VOLUME, 3);
		}
		else if(this._type==62) {
			ChangeCubeType(63);
			GameEngine.GetInstance().NotifyCubeTypeChanged(_xCo, _yCo, this._type, this);

			GameEngine.GetInstance().PlaySnowEffect(this.transform.position);
			MusicManager.GetInstance().PlaySE(20, SE_VOLUME, 3);
		}
		else if(this._type==63) {
			ChangeCubeType(60);
			GameEngine.GetInstance().NotifyCubeTypeChanged(_xCo, _yCo, this._type, this);

			GameEngine.GetInstance().GrowPumpkingRandom(_xCo, _yCo);
			MusicManager.GetInstance().PlaySE(20, SE_VOLUME, 3);
		}
		else {
			GameTopBannerView.GetInstance().UpdateTargetObj();
		}
	}

	//in level editor, set to cube type 36, 37, 38
	public void DestroyMeFlower()
	{
		if(this.IsFlowerCube()==false) {
			return;
		}
		
		if(CheckChainDestroy()) {
			return;
		}
		
		if(this._type==36) {
			this.ChangeCubeType(37);
			GameEngine.GetInstance().NotifyCubeTypeChanged(_xCo, _yCo, this._type, this);

			GameEngine.GetInstance().PlayFlowerDowngradeEffect(this.transform.position);
		}
		else if(this._type==37) {
			this.ChangeCubeType(38);
			GameEngine.GetInstance().NotifyCubeTypeChanged(_xCo, _yCo, this._type, this);

			GameEngine.GetInstance().PlayFlowerDowngradeEffect(this.transform.position);
		}
		else if(this._type==38) {//destroy flower when flower level becomes 3
			GameObject bulletObj = Instantiate(this.GatherBulletPrefab);
			bulletObj.transform.parent = this.transform.parent.parent;
			bulletObj.transform.position = new Vector3(this.transform.position.x, this.transform.position.y, this.transform.position.z-0.01f);
			bulletObj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			GameEngine.GetInstance().FlyingGatherBulletSpriteNum++;

			UISprite buttleSprite = bulletObj.transform.Find("s").GetComponent(typeof (UISprite)) as UISprite;
			buttleSprite.spriteName = "cubeFlower3";
			buttleSprite.depth = 50;
			
			GatherGeneralSpriteBulletScript bullet;
			// The bullet aims at the first of gather slots 1 to 4 whose gather type is 38. If none
			// is, its script fields stay as the prefab set them, though the in-flight count was
			// already raised.
			if(StageManager.GetInstance().GetGatherType(1)==38) {
				bullet = bulletObj.GetComponent(typeof (GatherGeneralSpriteBulletScript)) as GatherGeneralSpriteBulletScript;
				bullet.targetTransform = GameTopBannerView.GetInstance()._gatherFruit1.transform;
				bullet.cubeType = this._type;
			}
			else if(StageManager.GetInstance().GetGatherType(2)==38) {
				bullet = bulletObj.GetComponent(typeof (GatherGeneralSpriteBulletScript)) as GatherGeneralSpriteBulletScript;
				bullet.targetTransform = GameTopBannerView.GetInstance()._gatherFruit2.transform;
				bullet.cubeType = this._type;
			}
			else if(StageManager.GetInstance().GetGatherType(3)==38) {
				bullet = bulletObj.GetComponent(typeof (GatherGeneralSpriteBulletScript)) as GatherGeneralSpriteBulletScript;
				bullet.targetTransform = GameTopBannerView.GetInstance()._gatherFruit3.transform;
				bullet.cubeType = this._type;
			}
			else if(StageManager.GetInstance().GetGatherType(4)==38) {
				bullet = bulletObj.GetComponent(typeof (GatherGeneralSpriteBulletScript)) as GatherGeneralSpriteBulletScript;
				bullet.targetTransform = GameTopBannerView.GetInstance()._gatherFruit4.transform;
				bullet.cubeType = this._type;
			}

			GameEngine.GetInstance().NotifyCubeDestroyed(_xCo, _yCo, this.gameObject, _lastCOX, _lastCOY);

			Destroy(this.gameObject);
		}
		else {
			GameTopBannerView.GetInstance().UpdateTargetObj();
		}
	}

	//in level editor, set to cube type 934, 935, 936, 937
	public void DestroyMeFire()
	{
		if(this.IsFireCube()==false) {
			return;
		}
		
		if(CheckChainDestroy()) {
			return;
		}
		
		// The fire cycles 934 to 937 and back; the wrap from 937 calls GrowFireAround at this
		// cell.
		if(this._type==934) {
			this.ChangeCubeType(935);
			GameEngine.GetInstance().NotifyCubeTypeChanged(_xCo, _yCo, this._type, this);
		}
		else if(this._type==935) {
			this.ChangeCubeType(936);
			GameEngine.GetInstance().NotifyCubeTypeChanged(_xCo, _yCo, this._type, this);
		}
		else if(this._type==936) {
			this.ChangeCubeType(937);
			GameEngine.GetInstance().NotifyCubeTypeChanged(_xCo, _yCo, this._type, this);
		}
		else if(this._type==937) {
			this.ChangeCubeType(934);
			GameEngine.GetInstance().NotifyCubeTypeChanged(_xCo, _yCo, this._type, this);

			GameEngine.GetInstance().GrowFireAround(_xCo, _yCo);
		}
		else {
			GameTopBannerView.GetInstance().UpdateTargetObj();
		}
	}


	//in level editor, set to cube type 87, 88, 89
	public void DestroyMeHoneyPot()
	{
		if(this.IsHoneyPotCube()==false) {
			return;
		}
		
		if(CheckChainDestroy()) {
			return;
		}
		
		// The pot cycles 87, 88, 89 and back to 87 with a jump on each hit; the wrap calls
		// GrowHoneyRandom.
		if(this._type==87) {
			this.ChangeCubeType(88);
			GameEngine.GetInstance().NotifyCubeTypeChanged(_xCo, _yCo, this._type, this);
			
			this.SniffSelectJump();
		}
		else if(this._type==88) {
			this.ChangeCubeType(89);
			GameEngine.GetInstance().NotifyCubeTypeChanged(_xCo, _yCo, this._type, this);
			
			this.SniffSelectJump();
		}
		else if(this._type==89) {
			this.ChangeCubeType(87);
			GameEngine.GetInstance().NotifyCubeTypeChanged(_xCo, _yCo, this._type, this);
			
			this.SniffSelectJump();

			GameEngine.GetInstance().GrowHoneyRandom(_xCo, _yCo);
		}
		else {
			GameTopBannerView.GetInstance().UpdateTargetObj();
		}
	}


	//in level editor, set to cube type 717, 718, 719, 720
	public void DestroyMeCandyBox()
	{
		if(this.IsCandyBoxCube()==false) {
			return;
		}
		
		if(CheckChainDestroy()) {
			return;
		}
		
		// The box cycles 717 to 720 and back. The wrap calls BirthCandyRandom with a colour drawn
		// from 1 to 6, since Random.Range with ints excludes 7.
		if(this._type==717) {
			this.ChangeCubeType(718);
			GameEngine.GetInstance().NotifyCubeTypeChanged(_xCo, _yCo, this._type, this);
			
			this.SniffSelectJump();
		}
		else if(this._type==718) {
			this.ChangeCubeType(719);
			GameEngine.GetInstance().NotifyCubeTypeChanged(_xCo, _yCo, this._type, this);
			
			this.SniffSelectJump();
		}
		else if(this._type==719) {
			this.ChangeCubeType(720);
			GameEngine.GetInstance().NotifyCubeTypeChanged(_xCo, _yCo, this._type, this);
			
			this.SniffSelectJump();
		}
		else if(this._type==720) {
			this.ChangeCubeType(717);
			GameEngine.GetInstance().NotifyCubeTypeChanged(_xCo, _yCo, this._type, this);
			
			this.SniffSelectJump();

			GameEngine.GetInstance().BirthCandyRandom(_xCo, _yCo, this.transform.position, 3, Random.Range(1, 7));
		}
	}


	//in level editor, set to cube type 721, 722, 723, 724
	public void DestroyMeCandyPot()
	{
		if(this.IsCandyPotCube()==false) {
			return;
		}
		
		if(CheckChainDestroy()) {
			return;
		}

		// Levels 1 to 3 step to the next type code, for example 721 to 722; level 4 breaks the
		// pot.
		if(this.IsCandyPotCubeLevel1() || this.IsCandyPotCubeLevel2() || this.IsCandyPotCubeLevel3()) {
			ChangeCubeType(this._type+1);
			GameEngine.GetInstance().NotifyCubeTypeChanged(_xCo, _yCo, this._type, this);
			
			this.SniffSelectJump();
		}
		else if(this.IsCandyPotCubeLevel4()) {
			GameEngine.GetInstance().NotifyCubeDestroyed(_xCo, _yCo, this.gameObject, _lastCOX, _lastCOY);
			
			// Only the test for the pot's own colour matches, so the candies and the break effect
			// both use that colour. The arguments are the same as the candy box's apart from the
			// colour.
			if(this.IsCandyPotCube1()) {
				GameEngine.GetInstance().BirthCandyRandom(_xCo, _yCo, this.transform.position, 3, 1);
				GameEngine.GetInstance().PlayCandyPotBreakEffect(this.transform.position, 1);
			}
			if(this.IsCandyPotCube2()) {
				GameEngine.GetInstance().BirthCandyRandom(_xCo, _yCo, this.transform.position, 3, 2);
				GameEngine.GetInstance().PlayCandyPotBreakEffect(this.transform.position, 2);
			}
			if(this.IsCandyPotCube3()) {
				GameEngine.GetInstance().BirthCandyRandom(_xCo, _yCo, this.transform.position, 3, 3);
				GameEngine.GetInstance().PlayCandyPotBreakEffect(this.transform.position, 3);
			}
			if(this.IsCandyPotCube4()) {
				GameEngine.GetInstance().BirthCandyRandom(_xCo, _yCo, this.transform.position, 3, 4);
				GameEngine.GetInstance().PlayCandyPotBreakEffect(this.transform.position, 4);
			}
			if(this.IsCandyPotCube5()) {
				GameEngine.GetInstance().BirthCandyRandom(_xCo, _yCo, this.transform.position, 3, 5);
				GameEngine.GetInstance().PlayCandyPotBreakEffect(this.transform.position, 5);
			}
			if(this.IsCandyPotCube6()) {
				GameEngine.GetInstance().BirthCandyRandom(_xCo, _yCo, this.transform.position, 3, 6);
				GameEngine.GetInstance().PlayCandyPotBreakEffect(this.transform.position, 6);
			}
			Destroy(this.gameObject);
		}
		else {
			GameTopBannerView.GetInstance().UpdateTargetObj();
		}
	}


	//DriftingBottle
	public void DestroyMeDriftingBottle(int cType=-1)
	{
		if(this.IsDriftingBottleCube()==false) {
			return;
		}
		
		if(CheckChainDestroy()) {
			return;
		}

		// 32..35 count as 4, as in IsDriftingBottleCubeType.
		if(cType==32 || cType==33 || cType==34 || cType==35) {
			cType = 4;
		}

		if(_driftingBottleLevel==1) {
			_driftingBottleLevel = 2;

			// A colour of 0 or less, or above the stage's type count, as with the default -1, is
			// replaced by a random one from 1 to CubeTypeCount.
			if(cType<=0 || cType>StageManager.GetInstance().CubeTypeCount) {
				cType = Random.Range(1, (StageManager.GetInstance().CubeTypeCount+1));
			}

			_driftingBottleType = cType;
			
			SetCubeType(this._type);
			GameEngine.GetInstance().PlayDriftingBottleDowngradeEffect(this.transform.position, _driftingBottleType);

			MusicManager.GetInstance().PlaySE(56, SE_VOLUME, 4);
		}
		else if(_driftingBottleLevel==2) {
			SetCubeType(this._type);
			
			_driftingBottleLevel = 3;	
			SetCubeType(this._type);
			
			GameEngine.GetInstance().PlayDriftingBottleDowngradeEffect(this.transform.position, _driftingBottleType);

			MusicManager.GetInstance().PlaySE(56, SE_VOLUME, 4);
		}
		else if(_driftingBottleLevel==3) {
			// The third hit removes the tile and sends one bullet carrying its type code.
			DestroyMeNoDelay();
			GameEngine.GetInstance().BirthDriftingBottleBulletRandom(_xCo, _yCo, this.transform.position, 1, this._type);

			GameEngine.GetInstance().PlayDriftingBottleBreakEffect(this.transform.position);

			MusicManager.GetInstance().PlaySE(52, SE_VOLUME, 4);
		}
	}


	//BallSpot
	public void DestroyMeBallSpot()
	{
		if(this.IsBallSpotCube()==false) {
			return;
		}
		
		// For example, from 1 the third hit makes 4 and starts MakeBallCo. Like MakeEggyCo, it
		// grows three items over 0.3 s and sets the level back to 1.
		this._ballSpotLevel++;
		
		if(this._ballSpotLevel>3) {//destroy ballspot
			StartCoroutine("MakeBallCo");
		}
	}
	
	IEnumerator MakeBallCo() 
	{
		GameEngine.GetInstance().StartPowerLastForSeconds(0.3f);
		
		int restNum = 3;
		
		for(int i=(restNum+1); i>1; i--) {
			yield return new WaitForSeconds(0.1f);
			_ballSpotLevel = i-1;
			GameEngine.GetInstance().GrowOneBallRandom(_xCo, _yCo);
		}
	}


	//Soap
	public void DestroyMeSoap()
	{
		if(this.IsSoapCube()==false) {
			return;
		}
		
		if(CheckChainDestroy()) {
			return;
		}

		// The soap is not removed here; every hit calls BirthMudAround at its cell and the soap
		// stays.
		GameEngine.GetInstance().BirthMudAround(_xCo, _yCo);
	}

	//TwoLight
	public void DestroyMeTwoLight()
	{
		if(this.IsTwoLightCube()==false) {
			return;
		}
		
		if(CheckChainDestroy()) {
			return;
		}
		
		// Level 0 takes no hits, and level 1 moves to 2. Level 2 breaks the tile, sending a bullet
		// only when the stage gathers this kind.
		if(this.CubeLightLevel==0) {
			return;
		}
		else if(this.CubeLightLevel==1) {
			this.CubeLightLevel+= 1;
			SetCubeType(this._type);
		}
		else if(this.CubeLightLevel==2) {
			GameEngine.GetInstance().NotifyCubeDestroyed(_xCo, _yCo, this.gameObject, _lastCOX, _lastCOY);

			if(StageManager.GetInstance().IsGatherTwoLight()) {
				GameEngine.GetInstance().BirthTwoLightBullet(_xCo, _yCo, this.transform.position, 1);
				GameEngine.GetInstance().PlayTwoLightBreakEffect(this.transform.position, 1);
			}
			else {
				GameEngine.GetInstance().PlayTwoLightBreakEffect(this.transform.position);
			}
			Destroy(this.gameObject);
		}
	}


	//DestroyMeHat
	public void DestroyMeHat()
	{
		if(this.IsHatCube()==false) {
			return;
		}
		
		if(CheckChainDestroy()) {
			return;
		}
		
		// Exactly one of these tests matches, since the hat codes differ. Colours 1 to 6 pass
		// their colour and the universal hat passes 0; then the banner refreshes.
		if(this.IsHatCube1()) {
			GameEngine.GetInstance().BirthAHatRandom(_xCo, _yCo, this.transform.position, 1);
		}
		if(this.IsHatCube2()) {
			GameEngine.GetInstance().BirthAHatRandom(_xCo, _yCo, this.transform.position, 2);
		}
		if(this.IsHatCube3()) {
			GameEngine.GetInstance().BirthAHatRandom(_xCo, _yCo, this.transform.position, 3);
		}
		if(this.IsHatCube4()) {
			GameEngine.GetInstance().BirthAHatRandom(_xCo, _yCo, this.transform.position, 4);
		}
		if(this.IsHatCube5()) {
			GameEngine.GetInstance().BirthAHatRandom(_xCo, _yCo, this.transform.position, 5);
		}
		if(this.IsHatCube6()) {
			GameEngine.GetInstance().BirthAHatRandom(_xCo, _yCo, this.transform.position, 6);
		}
		if(this.IsHatCubeNormal()) {
			GameEngine.GetInstance().BirthAHatRandom(_xCo, _yCo, this.transform.position, 0);
		}
		
		GameTopBannerView.GetInstance().UpdateTargetObj();
	}

}
