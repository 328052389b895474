/*
 * Keeps the cover layers that sit on a board tile in step with its state, and runs the per-frame
 * idle and shake animations of the special tile types. Cover layers are child sprites found by
 * name: "MuskSprite" for the musk, D-musk and spread-ice layers, and "Chain" for the chain layer.
 * Their kind is held in muskType and chainType. A musk moves to another tile by reparenting its
 * sprite and then sliding it home in UpdateMuskMove. GameEngine.MoveMuskNum counts the slides that
 * are in flight. The Update*Anim methods each return early unless _type (or the matching Is*
 * check) selects them, so a caller can run them all every frame.
 */
using UnityEngine;

public partial class GameCube : MonoBehaviour
{
  /// <summary>
  /// Does nothing when IsNonCanChangeToMushroom says no. Otherwise it switches the tile to type
  /// code 8, tells the engine about the change at this tile's coordinates and sets OutputNum to 1.
  /// </summary>
  public void ChangeToMushroom()
  {
    if (IsNonCanChangeToMushroom()) return;

    ChangeCubeType(8);
    GameEngine.GetInstance().NotifyCubeChangeToMushroom(_xCo,_yCo,gameObject);
    OutputNum = 1;        
  }
  
  /// <summary>
  /// Works like ChangeToMushroom, but uses type code 96 and skips the eligibility guard. It sends
  /// the same engine notification.
  /// </summary>
  public void ChangeToCloudWall()
  {
    ChangeCubeType(96);
    GameEngine.GetInstance().NotifyCubeChangeToMushroom(_xCo,_yCo,gameObject);
    OutputNum = 1;        
  }

  #region spread_ice
  /// <summary>
  /// Fades the spread-ice sprite by MUSK_ALPHA_SPEED per second. It fades in while muskType is 5,
  /// and fades out once any other muskType is set. For example, if MUSK_ALPHA_SPEED were 2, a full
  /// fade would take half a second.
  /// </summary>
  public void UpdateSpreadIceAnim()
  {
    if (_spreadIceSprite == null) return;

    if (muskType==5)
    {
      _spreadIceSprite.alpha+=MUSK_ALPHA_SPEED*Time.deltaTime;
      if (_spreadIceSprite.alpha>1f) _spreadIceSprite.alpha=1f;
    }
    else
    {
      _spreadIceSprite.alpha-=MUSK_ALPHA_SPEED*Time.deltaTime;
      if (_spreadIceSprite.alpha<=0f)
      {
        // When the fade-out reaches zero, the sprite is destroyed and the field is cleared, so the
        // next call returns at the null check.
        Destroy(_spreadIceSprite.gameObject);
        _spreadIceSprite=null;
      }
    }
  }

  /// <summary>
  /// Clearing muskType here makes UpdateSpreadIceAnim fade the sprite out over the next frames
  /// instead of removing it at once. The engine is told the ice is gone and spawns a spread-ice
  /// bullet from this tile's position.
  /// </summary>
  public void DisableMuskSpreadIce()
  {
    muskType=0;
    GameEngine.GetInstance().SpreadIceDestroyed=true;
    GameEngine.GetInstance().BirthASpreadIceBulletRandom(_xCo,_yCo,transform.position);
  }

  /// <summary>
  /// Reuses the existing spread-ice sprite or creates one scaled to a tile. It always restarts at
  /// alpha 0, so the layer fades in through UpdateSpreadIceAnim rather than popping in.
  /// </summary>
  public void EnableMuskSpreadIce()
  {
    if (_spreadIceSprite==null)
    {
      GameObject go=UnityEngine.Object.Instantiate(FruitChainPrefab);
      go.transform.parent=transform;
      go.transform.localPosition=new Vector3(0,0,0);
      go.transform.localScale=new Vector3(GameEngine.GetInstance().tileWidth,GameEngine.GetInstance().tileHeight,1);
      // This shares the "MuskSprite" name with the musk layers, so DisableMusk, the EnableMusk
      // methods and the move methods that use Find("MuskSprite") will also pick up this child.
      go.name="MuskSprite";
      _spreadIceSprite=go.GetComponent(typeof(UISprite)) as UISprite;
    }
    _spreadIceSprite.spriteName="CubeSpreadIce";
    _spreadIceSprite.alpha=0f;
    muskType=5;

    OutputNum=1;
  }

  #endregion
  #region musk
  /// <summary>
  /// Finds the "MuskSprite" child, or creates it at the tile centre and tile size, then sets the
  /// level-1 image and muskType 1. Reusing an existing child is what lets a moved sprite that was
  /// reparented onto this tile be adopted instead of duplicated.
  /// </summary>
  public void EnableMusk1()
  {
    UISprite sprite=null;
    if (transform.Find ("MuskSprite")==null)
    {
      GameObject go = GameObject.Instantiate(FruitChainPrefab);
      go.transform.parent=transform;
      go.transform.localPosition = new Vector3(0,0,0);
      go.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth,GameEngine.GetInstance().tileHeight,1);
      go.name = "MuskSprite";
      sprite=go.GetComponent(typeof(UISprite)) as UISprite;
    }
    else
    {
      Transform musk=transform.Find ("MuskSprite");
      sprite=musk.GetComponent(typeof(UISprite)) as UISprite;
    }

    sprite.spriteName="CubeMusk1";

    muskType=1;
  }

  /// <summary>
  /// Same find-or-create flow as EnableMusk1, with the level-2 image and muskType 2.
  /// </summary>
  public void EnableMusk2()
  {
    UISprite sprite=null;
    if (transform.Find ("MuskSprite")==null)
    {
      GameObject go = GameObject.Instantiate(FruitChainPrefab);
      go.transform.parent=transform;
      go.transform.localPosition = new Vector3(0,0,0);
      go.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth,GameEngine.GetInstance().tileHeight,1);
      go.name = "MuskSprite";
      sprite=go.GetComponent(typeof(UISprite)) as UISprite;
    }
    else
    {
      Transform musk=transform.Find ("MuskSprite");
      sprite=musk.GetComponent(typeof(UISprite)) as UISprite;
    }

    sprite.spriteName="CubeMusk2";

    muskType=2;
  }

  /// <summary>
  /// Same find-or-create flow as EnableMusk1, with the level-3 image and muskType 3.
  /// </summary>
  public void EnableMusk3()
  {
    UISprite sprite=null;
    if (transform.Find ("MuskSprite")==null)
    {
      GameObject go = GameObject.Instantiate(FruitChainPrefab);
      go.transform.parent=transform;
      go.transform.localPosition = new Vector3(0,0,0);
      go.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth,GameEngine.GetInstance().tileHeight,1);
      go.name = "MuskSprite";
      sprite=go.GetComponent(typeof(UISprite)) as UISprite;
    }
    else
    {
      Transform musk=transform.Find ("MuskSprite");
      sprite=musk.GetComponent(typeof(UISprite)) as UISprite;
    }

    sprite.spriteName="CubeMusk3";

    muskType=3;
  }

  /// <summary>
  /// Same find-or-create flow as the other musk levels, but for the D-musk image. It sets muskType
  /// 4, which only MoveDMuskToCube handles.
  /// </summary>
  public void EnableDMusk()
  {
    UISprite sprite=null;
    if (transform.Find ("MuskSprite")==null)
    {
      GameObject go = GameObject.Instantiate(FruitChainPrefab);
      go.transform.parent=transform;
      go.transform.localPosition = new Vector3(0,0,0);
      go.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth,GameEngine.GetInstance().tileHeight,1);
            go.name = "MuskSprite";
      sprite=go.GetComponent(typeof(UISprite)) as UISprite;
    }
    else
    {
      Transform musk=transform.Find ("MuskSprite");
      sprite=musk.GetComponent(typeof(UISprite)) as UISprite;
    }

    sprite.spriteName="CubeDMusk";

    muskType=4;
  }

  /// <summary>
  /// muskType is cleared even when no sprite child exists. So a tile whose sprite has already been
  /// moved away still ends up unmasked.
  /// </summary>
  public void DisableMusk()
  {
    muskType=0;
    if (transform.Find ("MuskSprite")==null)
    {
      return;
    }
    GameObject musk=transform.Find ("MuskSprite").gameObject;
    Destroy(musk);
  }

  /// <summary>
  /// Hands a level-1 to level-3 musk to targetCube. It returns without change if this tile has no
  /// such musk, if the target is already covered by any layer, or if the sprite child is missing.
  /// </summary>
  public void MoveMuskToCube(GameCube targetCube)
  {
    if (IsMusk1()==false
      && IsMusk2()==false 
      && IsMusk3()==false)
    {
      return;
    }

    if (targetCube.IsMusked()==true)
    {
      return;
    }

    if (transform.Find ("MuskSprite")==null)
    {
      return;
    }
    GameObject musk=transform.Find ("MuskSprite").gameObject;

    // The sprite is reparented before the target's EnableMusk call, so that call finds and reuses
    // this very object. Unity keeps the world position when the parent changes, so the local
    // offset now equals the distance back to this tile, and the slide animates it toward zero.
    musk.transform.parent=targetCube.transform;
    // Only one branch runs, because this tile's muskType stays unchanged until DisableMusk below.
    if (IsMusk1())
    {
      targetCube.EnableMusk1();

    }
    if (IsMusk2())
    {
      targetCube.EnableMusk2();
    }
    if (IsMusk3())
    {
      targetCube.EnableMusk3();
    }
    // The sprite now belongs to the target, so this DisableMusk only clears muskType and destroys
    // nothing.
    DisableMusk();

    Vector3 targetPos=targetCube.transform.localPosition;
    // This sets the target tile's _muskMoveDirection to 1 when the horizontal gap is larger than the
    // MUSK_FLIP_X_GAP value, and to 2 otherwise. UpdateMuskMove reads _muskMoveDirection
    // to pick the flip axis, Y for 1 and X for 2.
    if (Mathf.Abs(targetPos.x-transform.localPosition.x)>MUSK_FLIP_X_GAP)
    {
      targetCube._muskMoveDirection=1;
    }
    else
    {
      targetCube._muskMoveDirection=2;
    }
    targetCube.StartMuskMove();
    GameEngine.GetInstance().NotifyCubeNMusked(_xCo,_yCo,this);    

  }

  /// <summary>
  /// Applies only to a piggy-3 tile, and only when the target is not covered. The engine tries to
  /// spawn a piggy for these coordinates. This tile is reported destroyed and removed only if that
  /// spawn succeeds, passing _lastCOX/_lastCOY along.
  /// </summary>
  public void JumpPiggyToCube(GameCube targetCube)
  {
    if (IsPiggyCube3()==false)
    {
      return;
    }

    if (targetCube.IsMusked()==true)
    {
      return;
    }

    if (GameEngine.GetInstance().BirthPiggyRandom(_xCo,_yCo)==true)
    {
      GameEngine.GetInstance().NotifyCubeDestroyed(_xCo,_yCo,gameObject,_lastCOX,_lastCOY,false);      

      Destroy(gameObject);
    }
  }

  /// <summary>
  /// Moves a D-musk like MoveMuskToCube: reparent first, then clear this tile, then EnableDMusk on
  /// the target. EnableDMusk adopts the moved sprite, and the slide uses move type 2.
  /// </summary>
  public void MoveDMuskToCube(GameCube targetCube)
  {
    if (IsDMusk()==false)
    {
      return;
    }

    if (targetCube.IsMusked()==true)
    {
      return;
    }

    if (transform.Find ("MuskSprite")==null)
    {
      return;
    }
    GameObject musk=transform.Find ("MuskSprite").gameObject;

    musk.transform.parent=targetCube.transform;
    DisableMusk();
    targetCube.EnableDMusk();

    targetCube.StartDMuskMove();
    GameEngine.GetInstance().NotifyCubeNMusked(_xCo,_yCo,this);    


  }

  /// <summary>
  /// Starts the level-1 to level-3 slide on this tile's sprite. The sprite's current rotation is
  /// saved so UpdateMuskMove can restore it each frame before adding the flip.
  /// </summary>
  public void StartMuskMove()
  {
    if (transform.Find ("MuskSprite")==null)
    {
      return;
    }
    GameObject musk=transform.Find ("MuskSprite").gameObject;
    _muskSprite=musk.GetComponent(typeof(UISprite)) as UISprite;
    _muskMoveType=1;
    _muskMoveFrameIndex=0;
    _muskOrigRotation=_muskSprite.transform.localRotation;

    // Raised only when a slide really starts. UpdateMuskMove lowers it when the slide finishes, so
    // the engine can tell when all musk moves are done.
    GameEngine.GetInstance().MoveMuskNum+=1;
  }

  /// <summary>
  /// Starts the D-musk slide. No rotation is saved because move type 2 rises in an arc and does not
  /// flip.
  /// </summary>
  public void  StartDMuskMove()
  {
    if (transform.Find ("MuskSprite")==null)
    {
      return;
    }
    GameObject musk=transform.Find ("MuskSprite").gameObject;
    _muskSprite=musk.GetComponent(typeof(UISprite)) as UISprite;
    _muskMoveType=2;
    _muskMoveFrameIndex=0;

    GameEngine.GetInstance().MoveMuskNum+=1;
  }
  #endregion

  
  /// <summary>
  /// Resets the background to its resting rotation before the flower spin begins, so each play
  /// starts from the same pose.
  /// </summary>
  public void StartFlowerRotate()
  {
    _flowerRotateFrameIndex=0;
    _flowerRotating=true;
    _cubeBackgroundSprite.transform.localRotation=origRotation;
  }

  /// <summary>
  /// This is frame-counted. Frames 1 to 30 turn forward at FLOWER_ROATE_STEP degrees per second.
  /// Frames 31 to 45 turn back at 300 degrees per second. Forward turning then resumes until
  /// FLOWER_ROTATE_END_FRAME frames have passed, and after that the background eases back to
  /// rest.
  /// </summary>
  public void UpdateFlowerRotate()
  {
    if (_flowerRotating==true)
    {
      _flowerRotateFrameIndex++;

      if (_flowerRotateFrameIndex<=30)
      {
        _cubeBackgroundSprite.transform.Rotate(new Vector3(0, 0, 1), FLOWER_ROATE_STEP*Time.deltaTime);    
      }
      else if (_flowerRotateFrameIndex<=45)
      {
        _cubeBackgroundSprite.transform.Rotate(new Vector3(0, 0, 1), -FLOWER_ROATE_STEP*Time.deltaTime);    
      }
      else if (_flowerRotateFrameIndex<=FLOWER_ROTATE_END_FRAME)
      {
        _cubeBackgroundSprite.transform.Rotate(new Vector3(0, 0, 1), FLOWER_ROATE_STEP*Time.deltaTime);    
      }
      else
      {
        Quaternion q=_cubeBackgroundSprite.transform.localRotation;
        // The gap in the quaternion z component is scaled by 180/pi and compared with one frame's
        // step. Once the gap is within that step, the rotation snaps to rest and the animation
        // stops. Otherwise it steps toward rest from whichever side it is on.
        if (Mathf.Abs(q.z-origRotation.z)*180/3.1415926f <= FLOWER_ROATE_STEP*Time.deltaTime)
        {
          _cubeBackgroundSprite.transform.localRotation=origRotation;
          _flowerRotating=false;
        }
        else if (_cubeBackgroundSprite.transform.localRotation.z>origRotation.z)
        {
          _cubeBackgroundSprite.transform.Rotate(new Vector3(0, 0, 1), -FLOWER_ROATE_STEP*Time.deltaTime);    
        }
        else
        {
          _cubeBackgroundSprite.transform.Rotate(new Vector3(0, 0, 1), FLOWER_ROATE_STEP*Time.deltaTime);    
        }



      }

    }
  }

  /// <summary>
  /// Only for type code 714. Level 1 is still and uses the base scale of 80. Levels 2 and 3 spin
  /// the washer sprite clockwise at 1000 and 2000 degrees per second and jitter the background
  /// scale. Any other level leaves everything as it is.
  /// </summary>
  public void UpdateWasherAnim()
  {
    if (_type!=714)
    {
      return;
    }

    switch (_washerLevel)
    {
    case 1:
      _washerSprite.transform.localRotation=_washerOrigRotation;
      _cubeBackgroundSprite.transform.localScale=new Vector3(80,80,1);        
      break;
    case 2:
      _washerSprite.transform.Rotate(new Vector3(0, 0, -1), 1000*Time.deltaTime);  
      // The integer Random.Range excludes its maximum. So level 2 scales to 78 to 81, and level 3
      // to 76 to 83.
      _cubeBackgroundSprite.transform.localScale=new Vector3(80+Random.Range(-2,2),80+Random.Range(-2,2),1);        
      break;
    case 3:
        _washerSprite.transform.Rotate(new Vector3(0, 0, -1), 2000*Time.deltaTime);          
      _cubeBackgroundSprite.transform.localScale=new Vector3(80+Random.Range(-4,4),80+Random.Range(-4,4),1);        
      break;
    }
  }

  /// <summary>
  /// Only for type code 773. While _bearShakeFlag is set, every second frame moves the background
  /// by up to _bearShakeGap. The gap shrinks by 1 per second, and the background snaps back after
  /// BEAR_SHAKE_FRAME_COUNT frames.
  /// </summary>
  public void UpdateBearAnim()
  {
    if (_type!=773)
    {
      return;
    }


    if (_bearShakeFlag==true)
    {
      _bearFrameIndex++;
      if (_bearFrameIndex %2==0)
      {
        _cubeBackgroundSprite.transform.localPosition=new Vector3(_bearOrigPosition.x+Random.Range(-_bearShakeGap,_bearShakeGap),_bearOrigPosition.y+Random.Range(-_bearShakeGap,_bearShakeGap),_bearOrigPosition.z);
        _bearShakeGap-=1*Time.deltaTime;
      }
      if (_bearFrameIndex>BEAR_SHAKE_FRAME_COUNT)
      {
        _cubeBackgroundSprite.transform.localPosition=_bearOrigPosition;
        _bearShakeFlag=false;
      }
    }

    //lifebar
    _bearLifeBarBg_4.alpha=(BearMaxLevel<BEAR_BAR_4_LEVEL)?0:1;
    // There are four life-bar segments of 10 levels each. A background bar shows only when
    // BearMaxLevel reaches its threshold: 10, 20, 30, or the BEAR_BAR_4_LEVEL value for the
    // fourth. The foregrounds of bars 2 to 4 are hidden below the same thresholds.
    _bearLifeBarBg_3.alpha=(BearMaxLevel<30)?0:1;
    _bearLifeBarBg_2.alpha=(BearMaxLevel<20)?0:1;
    _bearLifeBarBg_1.alpha=(BearMaxLevel<10)?0:1;

    if (BearMaxLevel<BEAR_BAR_4_LEVEL)
    {
      _bearLifeBarFg_4.alpha=0;
    }
    if (BearMaxLevel<30)
    {
      _bearLifeBarFg_3.alpha=0;
    }
    if (BearMaxLevel<20)
    {
      _bearLifeBarFg_2.alpha=0;
    }

    // Each segment's target is its share of _bearLevel. For example, _bearLevel 25 gives targets
    // 2.5, 1.5, 0.5 and -0.5, so only bars 3 and 4 have targets below a full fill.
    float targetFillAmount_1=_bearLevel*1.0f/10.0f;
    float targetFillAmount_2=(_bearLevel-10)*1.0f/10.0f;
    float targetFillAmount_3=(_bearLevel-20)*1.0f/10.0f;
    float targetFillAmount_4=(_bearLevel-30)*1.0f/10.0f;

    // Fills only ever go down, by 0.1 per second, and only while above the target. A rising
    // _bearLevel never refills a bar here.
    if (_bearLifeBarFg_1.fillAmount>targetFillAmount_1)
    {
      _bearLifeBarFg_1.fillAmount-=0.1f*Time.deltaTime;
    }
    if (_bearLifeBarFg_2.fillAmount>targetFillAmount_2)
    {
      _bearLifeBarFg_2.fillAmount-=0.1f*Time.deltaTime;
    }
    if (_bearLifeBarFg_3.fillAmount>targetFillAmount_3)
    {
      _bearLifeBarFg_3.fillAmount-=0.1f*Time.deltaTime;
    }
    if (_bearLifeBarFg_4.fillAmount>targetFillAmount_4)
    {
      _bearLifeBarFg_4.fillAmount-=0.1f*Time.deltaTime;
    }
  }

  #region chain_spider

  /// <summary>
  /// Drains the spider life bar toward the fraction of life lost. For example, SpiderLife 3 of
  /// SpiderMaxLive 4 gives 0.25. It drains at 0.1 per second and never refills.
  /// </summary>
  public void UpdateSpiderAnim()
  {
    if (IsChainSpider()==false)
    {
      return;
    }

    float targetFillAmount=(SpiderMaxLive-SpiderLife)*1.0f/SpiderMaxLive;

    if (_spiderLifeBarFg.fillAmount>targetFillAmount)
    {
      _spiderLifeBarFg.fillAmount-=0.1f*Time.deltaTime;
    }
  }

  #endregion

  /// <summary>
  /// Only for type code 769. While shaking, every third frame jitters the background by up to
  /// _panShakeGap in both axes and the six ball sprites by half that, horizontally only. The shake
  /// ends after 90 frames with the background snapped back.
  /// </summary>
  public void UpdatePanAnim()
  {
    if (_type!=769)
    {
      return;
    }
    
    if (_panShakeFlag==true)
    {
      _panFrameIndex++;
      if (_panFrameIndex %3==0)
      {
        _cubeBackgroundSprite.transform.localPosition=new Vector3(_panOrigPosition.x+Random.Range(-_panShakeGap,_panShakeGap),_panOrigPosition.y+Random.Range(-_panShakeGap,_panShakeGap),_panOrigPosition.z);
        for (int i=0;i<6;i++)
        {
          _panSprites[i].transform.localPosition=new Vector3(_panBallOrigPosition[i].x+Random.Range(-_panShakeGap/2,_panShakeGap/2),
                                                             _panBallOrigPosition[i].y,
                                                             _panBallOrigPosition[i].z);
        }
        _panShakeGap-=1*Time.deltaTime;
      }
      if (_panFrameIndex>90)
      {
        _cubeBackgroundSprite.transform.localPosition=_panOrigPosition;
        _panShakeFlag=false;
      }
    }

    // The ball sprites are not moved back when the shake ends. They keep the offsets from the last
    // shaken frame.
    for (int i=0;i<6;i++)
    {
      _panSprites[i].alpha=1;
    }

    // All six balls are shown, then those from index 7 minus _panLevel upward are hidden. For
    // example, _panLevel 3 hides indices 4 and 5, and _panLevel 1 hides none.
    for (int i=7-_panLevel;i<6;i++)
    {
      _panSprites[i].alpha=0;
    }

  }

  /// <summary>
  /// Only for type code 765. This is the same shake as the pan, but with ten pins that also jitter
  /// vertically and tilt by up to 2 degrees from their saved rotation. It stops after
  /// BOWLING_SHAKE_FRAME_COUNT frames.
  /// </summary>
  public void UpdateBowlingAnim()
  {
    if (_type!=765)
    {
      return;
    }



    if (_bowlingShakeFlag==true)
    {
      _bowlingFrameIndex++;
      if (_bowlingFrameIndex %3==0)
      {
        _cubeBackgroundSprite.transform.localPosition=new Vector3(_bowlingOrigPosition.x+Random.Range(-_bowlingShakeGap,_bowlingShakeGap),_bowlingOrigPosition.y+Random.Range(-_bowlingShakeGap,_bowlingShakeGap),_bowlingOrigPosition.z);
        for (int i=0;i<10;i++)
        {
          _bowlingBallSprites[i].transform.localPosition=new Vector3(_bowlingBallOrigPosition[i].x+Random.Range(-_bowlingShakeGap/2,_bowlingShakeGap/2),
                                                                     _bowlingBallOrigPosition[i].y+Random.Range(-_bowlingShakeGap/2,_bowlingShakeGap/2),
                                                                     _bowlingBallOrigPosition[i].z);
          _bowlingBallSprites[i].transform.localRotation=_bowlingBallOrigRotation;
          _bowlingBallSprites[i].transform.Rotate(new Vector3(0, 0, 1), Random.Range(-2.0f,2.0f));
        }
        _bowlingShakeGap-=1*Time.deltaTime;
      }
      if (_bowlingFrameIndex>BOWLING_SHAKE_FRAME_COUNT)
      {
        _cubeBackgroundSprite.transform.localPosition=_bowlingOrigPosition;
        _bowlingShakeFlag=false;
      }
    }


    // The pins are not moved or rotated back when the shake ends. They keep the pose from the last
    // shaken frame.
    for (int i=0;i<10;i++)
    {
      _bowlingBallSprites[i].alpha=1;
    }

    // Shows all ten pins, then hides the first _bowlingLevel minus 1. For example, level 4 hides
    // pins 0 to 2, and level 1 hides none.
    for (int i=1;i<_bowlingLevel;i++)
    {
      _bowlingBallSprites[i-1].alpha=0;
    }

    switch (_bowlingLevel)
    {
    case 1:
      break;
    case 2:
      break;
    case 3:
      break;      
    }

  }

  /// <summary>
  /// For type codes 759 and 790. The spin speed decays by WINDMILL_ROTATE_MINUSE_ACC per second
  /// down to a floor of WINDMILL_ROTATE_MIN_SPEED, so the windmill never stops. The wrapper copies
  /// the background's rotation so both turn together.
  /// </summary>
  public void UpdateWindmillAnim()
  {
    if (_type!=759 && _type!=790)
    {
      return;
    }

    
    _windmillRotateSpeed-=WINDMILL_ROTATE_MINUSE_ACC*Time.deltaTime;
    if (_windmillRotateSpeed<WINDMILL_ROTATE_MIN_SPEED)
    {
      _windmillRotateSpeed=WINDMILL_ROTATE_MIN_SPEED;
    }
    _cubeBackgroundSprite.transform.Rotate(new Vector3(0, 0, 1), _windmillRotateSpeed*Time.deltaTime);

    _windmillWrapperObj.transform.localRotation=_cubeBackgroundSprite.transform.localRotation;

  }

  /// <summary>
  /// Only for type code 751. The background is looked up lazily by its "Background" child name.
  /// Each frame it resets to rest before a random tilt of up to 6 degrees, so the wobble never
  /// drifts.
  /// </summary>
  public void UpdateUFO2Anim()
  {
    if (_type!=751)
    {
      return;
    }
    
    if (_cubeBackgroundSprite==null)
    {
      _cubeBackgroundSprite=transform.Find ("Background").GetComponent(typeof(UISprite)) as UISprite;
    }
    _cubeBackgroundSprite.transform.localRotation=origRotation;
    _cubeBackgroundSprite.transform.Rotate(new Vector3(0, 0, 1), Random.Range(-6f,6f));  
  }

  /// <summary>
  /// Only for type code 746. Level 1 is still at scale 80 with the spot sprite hidden. Levels 2 and
  /// 3 show the spot and jitter the scale by the same integer ranges as the washer.
  /// </summary>
  public void UpdateBallSpotAnim()
  {
    if (_type!=746)
    {
      return;
    }

    switch(_ballSpotLevel)
    {
    case 1:
      _cubeBackgroundSprite.transform.localScale=new Vector3(80,80,1); 
      _ballSpotSprite.alpha=0;
      break;
    case 2:
       _cubeBackgroundSprite.transform.localScale=new Vector3(80+Random.Range(-2,2),80+Random.Range(-2,2),1); 
      _ballSpotSprite.alpha=1;
      break;
    case 3:
      _cubeBackgroundSprite.transform.localScale=new Vector3(80+Random.Range(-4,4),80+Random.Range(-4,4),1); 
      _ballSpotSprite.alpha=1;
      break;      
    }
    // Spin speed is 360 times the level divided by 3 degrees per second, clockwise. That is 120 at
    // level 1 (while hidden), 240 at level 2 and 360 at level 3.
    _ballSpotSprite.transform.Rotate(new Vector3(0, 0, -1), 360*Time.deltaTime*_ballSpotLevel/3);  

  }

  /// <summary>
  /// Type code 749 spins the piggy sprite clockwise at 90 degrees per second. Type codes 747 and
  /// 748 keep it hidden, provided the sprite exists.
  /// </summary>
  public void UpdatePiggyAnim()
  {
    if (_type==749)
    {
      _piggySprite.transform.Rotate(new Vector3(0, 0, -1), 90*Time.deltaTime);
      return;
    }

    if (_type==747 || _type==748)
    {
      if (_piggySprite!=null)
      {
        _piggySprite.alpha=0;
      }
      return;
    }
  }

  /// <summary>
  /// On carriage tiles, the back and front wheels spin at their own constant speeds every frame,
  /// while the body bobs up and down.
  /// </summary>
  public void UpdateCarriageAnim()
  {
    if (IsCarriageCube()==false)
    {
      return;
    }

    _carriageFrameIndex++;

    _carriageBackWSprite.transform.Rotate(new Vector3(0, 0, 1), CARRIAGE_BACK_W_ROTATE_SPEED*Time.deltaTime); 
    _carriageFrontWSprite.transform.Rotate(new Vector3(0, 0, 1), CARRIAGE_FRONT_W_ROTATE_SPEED*Time.deltaTime); 

    if (_carriageFloatUpFlag==true)
    {
      // The body moves 3 units per second. It turns down once y exceeds 2 and back up once y drops
      // below -2. From rest at 0, the first rise takes about two thirds of a second, and each full
      // sweep after that takes about 1.3 seconds.
      _cubeBackgroundSprite.transform.localPosition=new Vector3(_cubeBackgroundSprite.transform.localPosition.x,_cubeBackgroundSprite.transform.localPosition.y+3*Time.deltaTime,_cubeBackgroundSprite.transform.localPosition.z);

      if (_cubeBackgroundSprite.transform.localPosition.y>2)
      {
        _carriageFloatUpFlag=false;
      }
    }
    else
    {
      _cubeBackgroundSprite.transform.localPosition=new Vector3(_cubeBackgroundSprite.transform.localPosition.x,_cubeBackgroundSprite.transform.localPosition.y-3*Time.deltaTime,_cubeBackgroundSprite.transform.localPosition.z);
      if (_cubeBackgroundSprite.transform.localPosition.y< -2)
      {
        _carriageFloatUpFlag=true;
      }
    }
  }

  /// <summary>
  /// Advances whichever slide StartMuskMove or StartDMuskMove began. When its frame count is
  /// reached, the sprite snaps to the tile centre, SniffFallJump runs, the move type is cleared and
  /// the engine's move counter drops by one.
  /// </summary>
  public void UpdateMuskMove()
  {
    if (_muskMoveType==1)
    {
      _muskMoveFrameIndex++;

      if (_muskMoveFrameIndex>=MUSK_MOVE_FRAME_NORMAL)
      {
        _muskSprite.transform.localPosition=new Vector3(0,0,0);

        SniffFallJump();

        _muskMoveType=0;
        _muskSprite.transform.localRotation=_muskOrigRotation;
        GameEngine.GetInstance().MoveMuskNum-=1;
        return;
      }

      _muskSprite.transform.localRotation=_muskOrigRotation;
      // Removing the offset divided by the frames left makes the slide linear and finish exactly
      // on time. For example, with 50 frames, the offset left after frame i is d times (49 minus
      // i) over 48.
      _muskSprite.transform.localPosition-=_muskSprite.transform.localPosition/(MUSK_MOVE_FRAME_NORMAL-_muskMoveFrameIndex);
      // Direction 1 flips the sprite around the Y axis and any other value around the X axis. The
      // angle is 180 degrees times the frame index over 26, applied on top of the restored
      // rotation, so the turn speeds up as the slide goes on.
      if (_muskMoveDirection==1)
      {
        _muskSprite.transform.Rotate(new Vector3(0, 1, 0), 180f*_muskMoveFrameIndex/26f);    
      }
      else
      {
        _muskSprite.transform.Rotate(new Vector3(1, 0, 0), 180f*_muskMoveFrameIndex/26f);    
      }

    }
    else if (_muskMoveType==2)
    {
      _muskMoveFrameIndex++;
      

      if (_muskMoveFrameIndex>=50)
      {
        _muskSprite.transform.localPosition=new Vector3(0,0,0);

        SniffFallJump();

        _muskMoveType=0;
        GameEngine.GetInstance().MoveMuskNum-=1;
        return;
      }

      // The D-musk slide is 50 frames long. On top of the linear approach, it lifts the sprite by
      // the number of frames left, which is 49 on the first frame and shrinks to 1.
      _muskSprite.transform.localPosition-=_muskSprite.transform.localPosition/(50-_muskMoveFrameIndex);
      float distance=1*(50-_muskMoveFrameIndex);
      float maxHeight=GameEngine.GetInstance().tileHeight*(GameEngine.GetInstance().row-1);
      // The lift is capped so the sprite, measured in its parent's space, never rises above row
      // minus 1 tile heights, which is the top of the board.
      if (_muskSprite.transform.localPosition.y+distance+_muskSprite.transform.parent.localPosition.y>maxHeight)
      {
        _muskSprite.transform.localPosition=new Vector3(_muskSprite.transform.localPosition.x,
          maxHeight-_muskSprite.transform.parent.localPosition.y,
          _muskSprite.transform.localPosition.z);
      }
      else
      {
        _muskSprite.transform.localPosition=new Vector3(_muskSprite.transform.localPosition.x,
          _muskSprite.transform.localPosition.y+distance,
          _muskSprite.transform.localPosition.z);
      }
    }
  }

  public bool IsMuskSpreadIce()
  {
    if (muskType==5)
    {
      return true;
    }
    return false;
  }
  public bool IsMusk1()
  {
    if (muskType==1)
    {
      return true;
    }
    return false;
  }
  public bool IsMusk2()
  {
    if (muskType==2)
    {
      return true;
    }
    return false;
  }
  public bool IsMusk3()
  {
    if (muskType==3)
    {
      return true;
    }
    return false;
  }
  public bool IsDMusk()
  {
    if (muskType==4)
    {
      return true;
    }
    return false;
  }
  /// <summary>
  /// Covered means any musk kind from 1 to 5, spread ice included. The move methods use this to
  /// refuse a target that already carries a layer.
  /// </summary>
  public bool IsMusked()
  {
    if (muskType==1
      || muskType==2
      || muskType==3
      || muskType==4 
      || muskType==5)
    {
      return true;
    }
    return false;
  }


  #region Chain

  /// <summary>
  /// Finds or creates the "Chain" child, which is separate from "MuskSprite", so a tile can show a
  /// chain and a musk at once. It then sets the level-1 chain image and chainType 1.
  /// </summary>
  public void EnableChain1()
  {
    UISprite sprite=null;
    if (transform.Find ("Chain")==null)
    {
      GameObject go = GameObject.Instantiate(FruitChainPrefab);
      go.transform.parent=transform;
      go.transform.localPosition = new Vector3(0,0,0);
      go.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth,GameEngine.GetInstance().tileHeight,1);
            go.name = "Chain";
      sprite=go.GetComponent(typeof(UISprite)) as UISprite;
    }
    else
    {
      Transform musk=transform.Find ("Chain");
      sprite=musk.GetComponent(typeof(UISprite)) as UISprite;
    }
    
    // Picks a value from 1 to 5 only when none is set yet (below 0), so changing the chain level
    // keeps the same value.
    if (_cubeRandomIndex<0)
    {
      _cubeRandomIndex=Random.Range(1,6);
    }    
    sprite.spriteName="CubeWoodChain1";
    
    chainType=1;
  }

  /// <summary>
  /// Same find-or-create flow as EnableChain1, with the level-2 image and chainType 2.
  /// </summary>
  public void EnableChain2()
  {
    UISprite sprite=null;
    if (transform.Find ("Chain")==null)
    {
      GameObject go = GameObject.Instantiate(FruitChainPrefab);
      go.transform.parent=transform;
      go.transform.localPosition = new Vector3(0,0,0);
      go.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth,GameEngine.GetInstance().tileHeight,1);
            go.name = "Chain";
      sprite=go.GetComponent(typeof(UISprite)) as UISprite;
    }
    else
    {
      Transform musk=transform.Find ("Chain");
      sprite=musk.GetComponent(typeof(UISprite)) as UISprite;
    }
    
    if (_cubeRandomIndex<0)
    {
      _cubeRandomIndex=Random.Range(1,6);
    }
    sprite.spriteName="CubeWoodChain2";
    
    chainType=2;
  }

  /// <summary>
  /// Same find-or-create flow as EnableChain1, with the level-3 image and chainType 3.
  /// </summary>
  public void EnableChain3()
  {
    UISprite sprite=null;
    if (transform.Find ("Chain")==null)
    {
      GameObject go = GameObject.Instantiate(FruitChainPrefab);
      go.transform.parent=transform;
      go.transform.localPosition = new Vector3(0,0,0);
      go.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth,GameEngine.GetInstance().tileHeight,1);
            go.name = "Chain";
      sprite=go.GetComponent(typeof(UISprite)) as UISprite;
    }
    else
    {
      Transform musk=transform.Find ("Chain");
      sprite=musk.GetComponent(typeof(UISprite)) as UISprite;
    }
    
    if (_cubeRandomIndex<0)
    {
      _cubeRandomIndex=Random.Range(1,6);
    }
    sprite.spriteName="CubeWoodChain3";
    
    chainType=3;
  }

    #endregion
}
