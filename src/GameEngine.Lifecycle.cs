using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using System.Diagnostics;

#if UNITY_IPHONE
using UnityEngine.SocialPlatforms.GameCenter;
#endif

public partial class GameEngine : MonoBehaviour
{
  // powers caused by row match
  private void InvokeRowPowerAt(int xCo, int yCo)
  {
    GameObject leftPieceObj = Instantiate(cubePowerPiecePrefab);
    leftPieceObj.transform.parent = _gamePanel.transform;
    leftPieceObj.transform.localScale = new Vector3(1, 1, 1);
    leftPieceObj.transform.localPosition = GetCubePosition(xCo, yCo);
    CubePowerPieceScript leftPiece =
      (leftPieceObj.GetComponent(typeof(CubePowerPieceScript))) as CubePowerPieceScript;
    leftPiece.SetDirection(CubePowerPieceScript.DIRECT_LFET);
    if (Splashing) {
      leftPiece.DestroyFlag = true;
    }
    leftPieceObj.name = "powerTag";

    GameObject rightPieceObj = Instantiate(cubePowerPiecePrefab);
    rightPieceObj.transform.parent = _gamePanel.transform;
    rightPieceObj.transform.localScale = new Vector3(1, 1, 1);
    rightPieceObj.transform.localPosition = GetCubePosition(xCo, yCo);
    rightPieceObj.transform.Rotate(new Vector3(0, 0, 1), 180);

    CubePowerPieceScript rightPiece =
      (rightPieceObj.GetComponent(typeof(CubePowerPieceScript))) as CubePowerPieceScript;
    rightPiece.SetDirection(CubePowerPieceScript.DIRECT_RIGHT);
    if (Splashing) {
      rightPiece.DestroyFlag = true;
    }
    rightPieceObj.name = "powerTag";
  }

  // powers caused by column match
  private void InvokeColumPowerAt(int xCo, int yCo)
  {
    GameObject upPieceObj = Instantiate(cubePowerPiecePrefab);
    upPieceObj.transform.parent = _gamePanel.transform;
    upPieceObj.transform.localScale = new Vector3(1, 1, 1);
    upPieceObj.transform.localPosition = GetCubePosition(xCo, yCo);
    upPieceObj.transform.Rotate(new Vector3(0, 0, 1), 90);
    CubePowerPieceScript upPiece =
      (upPieceObj.GetComponent(typeof(CubePowerPieceScript))) as CubePowerPieceScript;
    upPiece.SetDirection(CubePowerPieceScript.DIRECT_UP);
    upPieceObj.name = "powerTag";
    if (Splashing) {
      upPiece.DestroyFlag = true;
    }

    GameObject downPieceObj = Instantiate(cubePowerPiecePrefab);
    downPieceObj.transform.parent = _gamePanel.transform;
    downPieceObj.transform.localScale = new Vector3(1, 1, 1);
    downPieceObj.transform.localPosition = GetCubePosition(xCo, yCo);
    downPieceObj.transform.Rotate(new Vector3(0, 0, 1), 270);

    CubePowerPieceScript downPiece =
      (downPieceObj.GetComponent(typeof(CubePowerPieceScript))) as CubePowerPieceScript;
    downPiece.SetDirection(CubePowerPieceScript.DIRECT_DOWN);
    downPieceObj.name = "powerTag";
    if (Splashing) {
      downPiece.DestroyFlag = true;
    }
  }

  public bool WhiteJewelsFlying
  {
    get {
      return _whiteJewelsFlying > 0;
    }
  }

  public void WhiteJewelsFlyFinish()
  {
    _whiteJewelsFlying--;
    if (_whiteJewelsFlying <= 0) {
      CheckDisappearAll();
    }
  }

  public void NotifyWhiteJewelsAt(int xCo, int yCo)
  {
    for (int i = 0; i < 3; i++) {

      GameObject obj = Instantiate(whiteJewelsFlyPrefab);
      obj.transform.parent = _gamePanel.transform;
      obj.transform.localPosition = GetCubePosition(xCo, yCo);
      WhiteJewelsFlyingScript flyScript =
        (obj.GetComponent(typeof(WhiteJewelsFlyingScript))) as WhiteJewelsFlyingScript;
      int txCo, tyCo;
      GameCube cube;
      GetARandomJewelForWhite(out txCo, out tyCo, out cube);
      if (cube == null) {
        Destroy(obj);
        continue;
      }
      flyScript.SetTarget(txCo, tyCo, cube);
      _whiteJewelsFlying++;
    }
  }

  private void MoveCubePowerTo(int xCo, int yCo, int power)
  {
    if (cubePowerObj == null) {
      cubePowerObj = Instantiate(cubePowerPrefab);
      if (power == 1) {
        if (_cubePower1Direction != 0) {
          cubePowerObj.transform.Rotate(new Vector3(0, 0, 1), 90);
        }
      }

      cubePowerObj.transform.parent = _gamePanel.transform;
      UISprite us = (cubePowerObj.GetComponent(typeof(UISprite))) as UISprite;
      us.MakePixelPerfect();
    }
    UISprite powerSprite = (cubePowerObj.GetComponent(typeof(UISprite))) as UISprite;
    powerSprite.spriteName = "power" + (power - 1);
    cubePowerObj.transform.localPosition = GetCubePosition(xCo, yCo);
    _cubePower = power;
    _cubePowerX = xCo;
    _cubePowerY = yCo;
  }

  private void NotifyCubeSelected(int xCo, int yCo)
  {
  }

  private void NotifyCubeDeselected(int xCo, int yCo)
  {
  }

  public void CoverCubesEx(int[] ppos)
  {
    for (int i = 0; i < ppos.Length - 1; i += 2) {
      if (_cubeData[ppos[i], ppos[i + 1]] == null) {
        UnityEngine.Debug.Log("CoverCubesExceptPos  [" + ppos[i] + ",]" + ppos[i + 1] + " NULL");
        continue;
      }
      GameCube gc = (_cubeData[ppos[i], ppos[i + 1]].GetComponent(typeof(GameCube))) as GameCube;
      if (gc == null) {
        continue;
      }
      gc.CoveredEx = true;
    }
  }

  public void CoverCubesExceptPos(int[] ppos)
  {
    GameCube gc = null;
    foreach (GameObject obj in allCubes) {
      gc = (obj.GetComponent(typeof(GameCube))) as GameCube;
      if (gc == null) {
      continue;
      }

      gc.Covered = true;
    }

    for (int i = 0; i < ppos.Length - 1; i += 2) {
      if (_cubeData[ppos[i], ppos[i + 1]] == null) {
        UnityEngine.Debug.Log("CoverCubesExceptPos  [" + ppos[i] + ",]" + ppos[i + 1] + " NULL");
        continue;
      }
      gc = (_cubeData[ppos[i], ppos[i + 1]].GetComponent(typeof(GameCube))) as GameCube;
      if (gc == null) {
        continue;
      }
      gc.Covered = false;
    }
  }

  public void CoverCubesExceptType(int t)
  {
    GameCube gc = null;
    foreach (GameObject obj in allCubes) {
      gc = (obj.GetComponent(typeof(GameCube))) as GameCube;

      if (gc.GetCubeType() != t) {
        gc.Covered = true;
      }
    }
  }

  public void UnCoverAllCubes()
  {
    GameCube gc = null;
    foreach (GameObject obj in allCubes) {
      gc = (obj.GetComponent(typeof(GameCube))) as GameCube;
      gc.Covered = false;
    }
  }

  public void CoverAllCubes()
  {
    GameCube gc = null;
    foreach (GameObject obj in allCubes) {
      gc = (obj.GetComponent(typeof(GameCube))) as GameCube;
      gc.Covered = true;
    }
  }

  public void CoverCube(int xCo, int yCo)
  {
    GameCube gc = null;
    foreach (GameObject obj in allCubes) {
      gc = (obj.GetComponent(typeof(GameCube))) as GameCube;
      if (gc.GetCOX() == xCo && gc.GetCOY() == yCo) {
        gc.Covered =true;
      }
    }
  }

  public void UnCoverCube(int xCo, int yCo)
  {
    GameCube gc = null;
    foreach (GameObject obj in allCubes) {
      gc = (obj.GetComponent(typeof(GameCube))) as GameCube;
      if (gc.GetCOX() == xCo && gc.GetCOY() == yCo) {
        gc.Covered =false;
      }
    }
  }

  static public GameEngine GetInstance()
  {
    return _instance;
  }

  public bool GameTimePlaying()
  {
    return _gamePlaying;
  }

  public void CheckTrainingPending()
  {
    _checkTraningPending = true;
    _checkTraningPendingFrameIndex = 0;
  }

  public bool GamePendingEnd()
  {
    return _pendingGameLose || _pendingGameVictory;
  }

  public void GameLosePending()
  {
    if (_pendingGameLose || _pendingGameVictory) {
      return;
    }
    if (HaveMovingCubes()) {
      return;
    }

    if (_loseAnimingFlag) {
      return;
    }

    if (HaveGatherBulletFlying()) {

      return;
    }

    _pendingFrameCount = 0;
    _pendingGameLose = true;
    UnityEngine.Debug.Log("GameLosePending  enter");
    _gamePlaying = false;
    FireBaseManager.GetInstance().AnalyticsLevelFail(UserManager.GetInstance().Stage);
  }

  public void GameVictoryPending()
  {
    if (_pendingGameLose) {
      _pendingGameLose = false;
      _pendingGameVictory = true;
      return;
    }

    if (_pendingGameLose || _pendingGameVictory)  {
      return;
    }
    if (victoryAnimingFlag) {
      return;
    }

    _pendingFrameCount = 1;
    _pendingGameVictory = true;
    _gamePendingV = true;
    DateTime n = DateTime.Now;
    double ts = n.Subtract(_gameStartTime).TotalMilliseconds;

    // stage->time bonus
    _timeBonusValue = timeLimit - (int)(ts / 1000);
    FireBaseManager.GetInstance().AnalyticsLevelFinish(UserManager.GetInstance().Stage);
  }

  IEnumerator WaitForCheckReinit()
  {
    yield return new WaitForSeconds(0.8f);
    _gameReinitFlaging = false;

    if (CheckDisappearAll()) {
      yield break;
    }
    if (!CheckIfCanSwitch()) {
      GameReinit();
    }
  }

  private bool HaveCubesReinitFlying()
  {
    GameCube gc = null;
    foreach (GameObject obj in allCubes) {
      gc = (obj.GetComponent(typeof(GameCube))) as GameCube;
      if (gc.IsReinitFlying()) {
        return true;
      }
    }
    return false;
  }

  IEnumerator WaitForCheckNewReinit()
  {
    while (HaveCubesReinitFlying()) {
      yield return new WaitForSeconds(0.1f);
    }
    ResetBackgroundBlockFlags();

    yield return new WaitForSeconds(0.4f);

    _gameNewReinitFlaging = false;

    if (CheckDisappearAll()) {
      reinitTryTimes = 0;
    } else if (!CheckIfCanSwitch()) {
      GameReinit();
    } else {
      reinitTryTimes = 0;// successful!
      UpdateAllCubesPowerTips();
    }
  }

  public void GameReinitEx()
  {
    UnityEngine.Debug.Log("GameReinitEx  enter");

    _gameReinitFlaging = true;
    _gameReinitFrameIndex = 0;
    _gameReinitX = row - 1;
    _gameReinitY = 0;
  }

  public bool IsGameReiniting()
  {
    return _gameReinitFlaging || _gameNewReinitFlaging;
  }
  private void SetAllCubesScale(float ts)
  {
    GameCube gc = null;
    foreach (GameObject obj in allCubes) {
      gc = (obj.GetComponent(typeof(GameCube))) as GameCube;
      if (gc.IsNonCanReinitCube()) {
        continue;
      }

      gc.transform.localScale = new Vector3(ts, ts, 1);
    }
  }

  private void ReinitCubesTypes()
  {
    GameCube gc;
    for (int i = 0; i < _gamePanel.transform.childCount; i++) {
      gc = (_gamePanel.transform.GetChild(i).GetComponent(typeof(GameCube))) as GameCube;
      if (gc == null) {
        continue;
      }
      if (gc.IsNonCanReinitCube()) {
        continue;
      }

      int newType = UnityEngine.Random.Range(1, _cubeTypeCount + 1);
      gc.SetCubeType(newType, false);
      NotifyCubeTypeChangedNoCheck(gc.GetCOX(), gc.GetCOY(), newType, gc);
    }
  }

  public void GameReinit()
  {
    GameReinitNew();
  }

  public void GameReinitNew()
  {

    if (reinitTryTimes > 9) {
      GetInstance().GameDestroy();
      return;
    }
    _gameNewReinitFlaging = true;
    UnityEngine.Debug.Log("GameReinitNew  enter");
    _gameNewReinitFrameIndex = 0;

  }

  public void GenerateGatherType()
  {

    gatherType1 = StageManager.GetInstance().GetGatherType(1);
    gatherType2 = StageManager.GetInstance().GetGatherType(2);
    gatherType3 = StageManager.GetInstance().GetGatherType(3);
    gatherType4 = StageManager.GetInstance().GetGatherType(4);
  }
  public int GetGatherType(int ii)
  {
    if (ii == 1) {
      return gatherType1;
    }
    if (ii == 2) {
      return gatherType2;
    }
    if (ii == 3) {
      return gatherType3;
    }
    if (ii == 4) {
      return gatherType4;
    }
    return 0;
  }

  public void GenerateTrappedCubes()
  {
  }

  public bool UserPlayedThisRound
  {
    get { return _userPlayedThisRound; }
  }
  public bool TimeMode
  {
    get  { return timeMode;  }
  }
  public void HideAllJewels(bool hide)
  {

    if (true == hide) {
      foreach (GameObject obj in allCubes) {
        obj.transform.localScale = new Vector3(0, 0, 0);
      }
    } else {
      foreach (GameObject obj in allCubes) {
        obj.transform.localScale = new Vector3(1, 1, 1);
      }
    }
  }

  public int GetCubeSpriteWidth()
  {
    return cubeSpriteWidth;
  }

  public int GetCubeSpriteHeight()
  {
    return cubeSpriteHeight;
  }

  public bool VideoAdsBonusFlag
  {
    get { return _videoAdsBonusFlag; }
    set { _videoAdsBonusFlag = value; }
  }

  public void GameStart()
  {

    VideoAdsBonusFlag = false;


    _stageBomb1Flag = false;
    _stageBomb2Flag = false;
    _stageBomb3Flag = false;
    _stageBomb5Flag = false;

    gameInitFinished = false;
    _userPlayedThisRound = false;
    StarNum = 0;
    pigTrainied = false;

    timeMode = true;

    if (UserManager.GetInstance().Stage < STAGE_TIER_1) {
      timeLimit = 300; //计时模式的初始时间值
    } else if (UserManager.GetInstance().Stage < STAGE_TIER_2) {
      timeLimit = 330;
    } else if (UserManager.GetInstance().Stage < 300) {
      timeLimit = 360;
    } else {
      timeLimit = 360;
    }
    if (UserManager.GetInstance().Plus2Min) {
      timeLimit += 120;
    }
    if (UserManager.GetInstance().Plus5Min) {
      timeLimit += 300;
    }
    lastMatchTime = DateTime.Now;

    _newGameFlag = true;
    GameView.GetInstance().Score = 0;
    matchCombo = 0;
    totalJewels = 0;

    stage3PowerFlag = true;
    stage2PowerFlag = true;

    _currentDiamondNum = 0;
    ToState(GAME_STATE_INIT);

    if (false == _gamePlaying) {
      _gameStartTime = DateTime.Now;
    }
    _gamePause = false;

    _pendingGameLose = false;

    _gamePlaying = true;
    _gamePendingV = false;

    StageManager.GetInstance().ReInitStageData(GameView.GetInstance().Stage);
    row = StageData.GetInstance().GetStageRow();
    colum = StageData.GetInstance().GetStageColum();

    _cubeTypeCount = StageManager.GetInstance().CubeTypeCount;
    _leftDiamondNum = StageManager.GetInstance().TargetDiamondNum;

    if (StageManager.GetInstance().GetActuralColumNum() == 9 ||
        StageManager.GetInstance().GetActuralRowNum() >= 10) {
      tileWidth = tileHeight = 72f;
      cubeSpriteWidth = cubeSpriteHeight = 70; // ATTENTION!!DELICATE!!
      acturalColum = 9;
      acturalRow = 10;
    } else {
      tileWidth = tileHeight = 80f; // 80f
      cubeSpriteWidth = cubeSpriteHeight = 74;
      acturalColum = 8;
      acturalRow = 9;
    }

    int leftGap = StageManager.GetInstance().GetLeftGap();
    int rightGap = StageManager.GetInstance().GetRightGap();
    int topGap = StageManager.GetInstance().GetTopGap();
    int bottomGap = StageManager.GetInstance().GetBottomGap();
    if (acturalColum <= 8 && rightGap >= 1) {
      rightGap--;
    }
    if (acturalColum <= 8 && topGap >= 1) {
      topGap--;
    }
    float tpX = (leftGap + rightGap) * tileWidth;
    float tpY = (bottomGap + topGap) * tileHeight;

    if (row <= 10) {
      _gamePanel.transform.localPosition = new Vector3(tpX / 2f - leftGap * tileWidth,
                                                     tpY / 2f - bottomGap * tileHeight, 0);
      _backgroundPanel.transform.localPosition = new Vector3(tpX / 2f - leftGap * tileWidth,
                                                           tpY / 2f - bottomGap * tileHeight, 0);
      _backgroundTilePanel.transform.localPosition =
        new Vector3(tpX / 2f - leftGap * tileWidth, tpY / 2f - bottomGap * tileHeight, 0);
      _powerPanel.transform.localPosition =
        new Vector3(tpX / 2f - leftGap * tileWidth, tpY / 2f - bottomGap * tileHeight, -10);
    } else {
      _gamePanel.transform.localPosition = new Vector3(tpX / 2f - leftGap * tileWidth,
                                                     0, 0);
      _backgroundPanel.transform.localPosition = new Vector3(tpX / 2f - leftGap * tileWidth,  0, 0);
      _backgroundTilePanel.transform.localPosition = new Vector3(tpX / 2f - leftGap * tileWidth,  0, 0);
      _powerPanel.transform.localPosition =
        new Vector3(tpX / 2f - leftGap * tileWidth, 0, -10);
    }

    if (StageManager.GetInstance().StageMode == StageMode.GATHER) {
      GenerateGatherType();
    }
    if (StageManager.GetInstance().StageMode == StageManager.MODE_DIG_OUT_MUSH ||
        StageManager.GetInstance().IsGatherDiamond()) {
      GenerateDiamondPos();
    }

    GameTopBannerView.GetInstance().UpdateMoves();
    InitViewWindow();
    InitCubeData();
    GenerateGameBackground();
    InitCubeFocus();
  }

  private void InitCubeFocus()
  {
  }


  private void InitCubeData()
  {
    _data = new int[row, colum];
    _cubeData = new GameObject[row, colum];
    _backgroundBlockObjs = new GameObject[row, colum];

    birthQueue = new Queue();
    fallingCubes = new ArrayList();
    allCubes = new ArrayList();

    cubesTypeReflection = new int[row, colum];
    cubesScriptReflection = new GameCube[row, colum];
    for (int i = 0; i < row; i++) {
      for (int j = 0; j < colum; j++) {
        cubesTypeReflection[i, j] = 0;
      }
    }

    _gameInitIndexX = 0;
    _gameInitIndexY = 0;
    _gameInitFrameIndex = 0;
    _pressedCubeX = -1;
    _pressedCubeY = -1;
  }

  private int ToState(int newState)
  {
    int oldState = _gameState;
    _gameState = newState;
    return oldState;
  }
  private bool InState(int state)
  {
    return _gameState == state;
  }

  private void SetBirthPlace(GameObject obj, int xCo, int yCo)
  {
    obj.transform.localPosition = new Vector3((yCo + 1) * tileWidth - tileWidth / 2,
                                              (row + 1) * tileHeight, 0);
  }

  public int GetCubeTypeEx(int xCo, int yCo)
  {
    if (xCo < 0 || xCo >= row) {
      return -1;
    }
    if (yCo < 0 || yCo >= colum) {
      return -1;
    }
    if (_cubeData[xCo, yCo] == null) {
      return -1;
    }
    return _data[xCo, yCo];
  }

  public int CurrentDiamondNum
  {
    get { return _currentDiamondNum; }
    set { _currentDiamondNum = value; }
  }
  private void GenerateDiamondPos()
  {
    _nextDiamondPos = UnityEngine.Random.Range(0, colum);
    while (
      StageManager.GetInstance().BackgroundBlankFruitBug(StageManager.GetInstance().GetToppestRow(),
                                                         _nextDiamondPos)
      || StageManager.GetInstance().BackgroundCube6ChainAll(StageManager.GetInstance().GetToppestRow(),
                                                            _nextDiamondPos)
      || StageManager.GetInstance().BackgroundMushroomAll(StageManager.GetInstance().GetToppestRow(),
                                                          _nextDiamondPos)
      || StageManager.GetInstance().BackgroundFlower1(StageManager.GetInstance().GetToppestRow(),
                                                      _nextDiamondPos)
      || StageManager.GetInstance().BackgroundBlockEnemyAll(StageManager.GetInstance().GetToppestRow(),
                                                            _nextDiamondPos)
      || StageManager.GetInstance().BackgroundCloudWallAll(StageManager.GetInstance().GetToppestRow(),
                                                           _nextDiamondPos)
      || StageManager.GetInstance().IsDiamondForbiddenBirthInColum(
           _nextDiamondPos) || StageManager.GetInstance().BackgroundBlockWall(StageManager.GetInstance().GetToppestRow(),
                                                                              _nextDiamondPos)
    ) {
      _nextDiamondPos = UnityEngine.Random.Range(0, colum);
    }
    UnityEngine.Debug.Log("GenerateDiamondPos IIIIIIIIIII  pos=" + _nextDiamondPos);
  }



  private int GetCubeTypeEx1(int xCo, int yCo)
  {
    GameCube gc = null;
    foreach (GameObject obj in allCubes) {
      gc = (obj.GetComponent(typeof(GameCube))) as GameCube;
      if (gc.GetCOX() == xCo && gc.GetCOY() == yCo) {
        return gc.GetCubeType();
      }
    }
    return -1;
  }

  public bool IsTheSameType(int t1, int t2)
  {
    if (t1 <= 0 || t2 <= 0) {
      return false;
    }
    if (t1 == t2) {
      return true;
    }
    if (t1 == 111 && t2 == 1) {
      return true;
    }
    if (t1 == 136 && t2 == 2) {
      return true;
    }
    if (t1 == 161 && t2 == 3) {
      return true;
    }
    if (t1 == 186 && t2 == 5) {
      return true;
    }

    if (t2 == 111 && t1 == 1) {
      return true;
    }
    if (t2 == 136 && t1 == 2) {
      return true;
    }
    if (t2 == 161 && t1 == 3) {
      return true;
    }
    if (t2 == 186 && t1 == 5) {
      return true;
    }
    return false;
  }

  private int GenerateRandomType(int xCo, int yCo)
  {

    int rd = UnityEngine.Random.Range(1, _cubeTypeCount + 1);
    if (InState(GAME_STATE_INIT)) {
      //check straight match
      int a = -1, b = -1, c = -1, d = -1;
      a = GetCubeTypeEx1(xCo - 1, yCo);
      if (StageManager.GetInstance().IsGatherBird() && a == StageManager.GetInstance().GetGatherBirtStartType()) {
        a = 4;
      }

      b = GetCubeTypeEx1(xCo - 2, yCo);
      if (StageManager.GetInstance().IsGatherBird() && b == StageManager.GetInstance().GetGatherBirtStartType()) {
        b = 4;
      }

      c = GetCubeTypeEx1(xCo, yCo - 1);
      if (StageManager.GetInstance().IsGatherBird() && c == StageManager.GetInstance().GetGatherBirtStartType()) {
        c = 4;
      }

      d = GetCubeTypeEx1(xCo, yCo - 2);
      if (StageManager.GetInstance().IsGatherBird() && d == StageManager.GetInstance().GetGatherBirtStartType()) {
        d = 4;
      }
      while ((IsTheSameType(rd, a) && IsTheSameType(rd, b)) ||
             (IsTheSameType(rd, c) && IsTheSameType(rd, d))) {
        rd = UnityEngine.Random.Range(1, _cubeTypeCount + 1);
      }
    } else if (StageManager.GetInstance().IsBirthBall() && UnityEngine.Random.Range(1, _cubeTypeCount + 2) == _cubeTypeCount + 1) {
      rd = 745;//生成气球
    } else if (StageManager.GetInstance().IsBirthSailBoat() &&
               UnityEngine.Random.Range(1, StageManager.GetInstance().GetBirthSailBoatRate()) == 1) {
      rd = 949;//生成帆船
    } else if (StageManager.GetInstance().IsBirthDarts() &&
               UnityEngine.Random.Range(1, StageManager.GetInstance().GetBirthDartsRate()) == 1) {
      rd = 950;//生成飞镖
    }


    if (!InState(GAME_STATE_INIT) &&
        xCo == StageManager.GetInstance().GetToppestRow() && !StageManager.GetInstance().IsDiamondForbiddenBirthInColum(
          yCo)) {
      if (StageManager.GetInstance().StageMode == StageManager.MODE_DIG_OUT_MUSH ||
          StageManager.GetInstance().IsGatherDiamond()) {
        if (_leftDiamondNum > 0) {
          if (_currentDiamondNum < 1) {
            rd = 64; //JewelType.Diamond;
            _currentDiamondNum++;
            _leftDiamondNum--;
            return rd;
          }
        }
      }
    }
    if (StageManager.GetInstance().IsGatherBird() && rd == 4) {
      rd = StageManager.GetInstance().GetGatherBirtStartType();
    }

    if (rd == 64) {
      return rd;
    }

    if (!InState(GAME_STATE_INIT) && _stageBomb1Flag && UnityEngine.Random.Range(1, BOMB_BIRTH_RANGE) == 2) {
      rd = 111;
      return rd;
    }
    if (!InState(GAME_STATE_INIT) && _stageBomb2Flag && UnityEngine.Random.Range(1, BOMB_BIRTH_RANGE) == 2) {
      rd = 136;
      return rd;
    }
    if (!InState(GAME_STATE_INIT) && _stageBomb3Flag && UnityEngine.Random.Range(1, BOMB_BIRTH_RANGE) == 2) {
      rd = 161;
      return rd;
    }

    if (!InState(GAME_STATE_INIT) && StageManager.GetInstance().cubeTypeCount >= 5 && _stageBomb5Flag &&
        UnityEngine.Random.Range(1, BOMB_BIRTH_RANGE) == 2) {
      rd = 186;
      return rd;
    }
    return rd;
  }

  public int GetMagicFactor()
  {
    return magicFactor;
  }

  public void Shake(int amount)
  {
    _shaking = true;
    shakeFrameIndex = 0;
    shakeAmt = amount;
    _shakeOrigPosition = _gamePanel.transform.localPosition;
  }
  public bool CheckDisappearAll()
  {
    bool rc = false;
    for (int i = _currentWindowStartRow; i < _currentWindowStartRow + 10; i++) {
      for (int j = 0; j < colum; j++) {
        if (ISDestroying(i, j)) continue;
        if (CheckDisappear(i, j)) {
          rc = true;
        }
      }
    }
    return rc;
  }
} //GameEngine
