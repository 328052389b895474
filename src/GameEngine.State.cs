/*
 * Declares the fields shared by every part of the partial GameEngine MonoBehaviour, which the
 * other parts read and write. They cover board geometry, per-cell cube and background grids, and
 * flags and frame counters for game phases, pending checks, switching, power cubes, obstacles,
 * stage targets, view window, shake and purchase records. Nothing here runs logic, and only the
 * field initializers set starting values. Geometry starts as a 9-column, 10-row grid of 72-unit
 * tiles. The grid arrays have no initializer, so each must be allocated before any per-cell loop
 * indexes it.
 */
using UnityEngine;
using System;
using System.Collections;

public partial class GameEngine : MonoBehaviour {

	/// <summary>
	/// A single static slot shared by every GameEngine instance, not one per component.
	/// </summary>
	private static GameEngine _instance;

	// Board size and tile geometry (the 72-unit 9x10 layout until GameStart picks one).
	public int row = 10;
	public int colum = 9;
	/// <summary>
	/// Tiles are 72 units apart on both axes; the background builder places cell [x, y] at (y *
	/// tileWidth, x * tileHeight), so row runs vertically and colum horizontally.
	/// </summary>
	public float tileWidth = 72f;
	public float tileHeight = 72f;
	/// <summary>
	/// Cube sprites are 70 units, two less than the 72-unit tile pitch.
	/// </summary>
	private int cubeSpriteWidth = 70;
	private int cubeSpriteHeight = 70;
	/// <summary>
	/// Both start equal to colum and row; the background builder tests acturalColum, not colum,
	/// when it sets its shadow frame width.
	/// </summary>
	private int acturalColum = 9;
	private int acturalRow = 10;
	/// <summary>
	/// Has no initializer, so it is 0 until assigned.
	/// </summary>
	public int _cubeTypeCount;

	// Board contents, [row, colum]: cube type (0 empty, -1 destroying, -2 switching) and cube object.
	private int[,] _data;
	private GameObject[,] _cubeData;
	private int[,] cubesTypeReflection;
	private GameCube[,] cubesScriptReflection;
	private bool _userCubesReflection = false;
	/// <summary>
	/// ArrayList and Queue hold plain object references, so every item read back has to be cast to
	/// its real type.
	/// </summary>
	private ArrayList allCubes;
	private ArrayList fallingCubes;
	private Queue birthQueue;
	private int birthQueueIndex;

	// Background layers.
	private GameObject _cubeBackground;
	/// <summary>
	/// None of these grids has an initializer, so each is null until allocated.
	/// GenerateGameTileBackground writes _backgroundTileBlockSprite and _backgroundBlockObjs at
	/// every [x, y] it builds, so both must already span at least row by colum before it runs.
	/// </summary>
	private GameObject[,] _backgroundBlock;
	private GameObject[,] _backgroundBlockObjs;
	private UISprite[,] _backgroundTileBlockSprite;
	private UISprite[,] _backgroundShadowBlock;
	private GameObject[,] _backgroundFrameArrow;
	private GameObject[,] _backgroundFrameBorderRight;
	private GameObject[,] _backgroundFrameBorderBottom;
	private GameObject[,] _backgroundFrameColor;
	private GameObject[,] _backgroundFrameVolutionIn;
	private GameObject[,] _backgroundFrameVolutionOut;
	private GameObject[,] _backgroundFrameSand;
	private bool[,] backgroundBlockDestroyFlag;
	private bool[,] _backgroundFrameBorderRightDestroyFlag;
	private bool[,] _backgroundFrameBorderBottomDestroyFlag;
	private bool[] shadowRowFlag;
	private bool[] shadowColumFlag;
	private int shadowDirect;
	private int lastShadowDirect;
	private int shadowPowerSelectedNum;

	// Game state.
	private int _gameState;
	private bool gameInitFinished;
	private int _gameInitIndexX;
	private int _gameInitIndexY;
	private int _gameInitFrameIndex;
	private bool _newGameFlag;
	private bool _gamePlaying;
	private bool _gamePause;
	private bool _gamePendingV;
	private bool _userPlayedThisRound;
	private bool _videoAdsBonusFlag;
	private bool timeMode;
	private int timeLimit;
	/// <summary>
	/// Field initializers run when the component object is constructed. These two therefore hold
	/// the construction time, not the start of a round, until something reassigns them.
	/// </summary>
	private DateTime _gameStartTime = DateTime.Now;
	private DateTime backupPauseTime;
	private DateTime lastMatchTime = DateTime.Now;
	private int StarNum;
	private bool pigTrainied;
	private bool stage2PowerFlag;
	private bool stage3PowerFlag;
	private bool _checkTraningPending;
	private int _checkTraningPendingFrameIndex;

	// Victory, loss, clear and time bonus.
	private bool _pendingGameLose;
	private bool _pendingGameVictory;
	private int _pendingFrameCount;
	private bool victoryAnimingFlag = false;
	private bool _loseAnimingFlag = false;
	private bool _victoryDialogAniming;
	private bool _gameClear = false;
	private int _gameClearIndex;
	private bool _timeBonus;
	private int _timeBonusValue;
	/// <summary>
	/// Gap and step both start at 1 rather than the int default 0.
	/// </summary>
	private int _timeBonusFrameGap = 1;
	private int _timeBonusStep = 1;
	private int _timeFrameIndex;

	// Splash time.
	private bool _splashTime;
	private int _splashTimeIndex;
	private int _splashMaxStep;
	private int splashBulletNum;

	// Pending checks.
	private bool _pendingCheckIfCanSwitch;
	private int _pendingCheckFrameIndex;
	private bool _pendingCheckEmpty;
	private int _pendingCheckEmptyFrameIndex;
	private bool _pendingCheckFruitsMoveFlag;
	private int _pendingCheckFruitsFrameIndex;
	private bool _checkFruitsMovingFlag;

	// Reinit (shuffle).
	private bool _gameNewReinitFlaging;
	private int _gameNewReinitFrameIndex;
	private bool _gameReinitFlaging;
	private int _gameReinitFrameIndex;
	private int _gameReinitX;
	private int _gameReinitY;
	private int reinitTryTimes = 0;

	// Press, drag and switch.
	private int _pressedCubeX = -1;
	private int _pressedCubeY = -1;
	private int _draggedCubeX;
	private int _draggedCubeY;
	private int _lastDragX;
	private int _lastDragY;
	private bool _userDragFlag;
	private bool _userDragMatched;
	private bool _switching;
	private bool _switchingPass;
	private int _switchingCount;
	private int _switchingCube1X;
	private int _switchingCube1Y;
	private int _switchingCube2X;
	private int _switchingCube2Y;
	private int moveBlankCubeX = -1;
	private int moveBlankCubeY = -1;
	private bool escPressed;

	// Score and combos.
	private int scoreFactor = 1;
	private int scoreFactorMagic;
	private int magicFactor = 1;
	private int matchCombo;
	private int totalJewels;
	private int _selectedJewels;
	private int _selectedJewelType;
	private GameCube _lastEggScript;

	// Hint.
	private int hintX = -1;
	private int hintY = -1;
	private int hintDirection;
	private bool _hintValid;

	// Power cubes and super bombs.
	private GameObject cubePowerObj;
	private int _cubePower;
	private int _cubePowerX;
	private int _cubePowerY;
	private int _cubePower1Direction;
	private int _5PowerCubeType;
	private int _5PowerX;
	private int _5PowerY;
	private bool powerAnimingFlag;
	private int _powerGenNum;
	private int _powerFlyNum;
	private int flyingCubePowerCount;
	private int flyingPropsNum;
	private bool _superPowerFlag;
	private int _superPowerFrameIndex;
	private int _superPowerBlockPosX;
	private int _superPowerBlockPosy;
	private GameObject _superBombTargetCube;
	private int _superBombTargetCubeType;
	/// <summary>
	/// Starts at -1, unlike the surrounding int fields, which start at 0, the value the board grid
	/// uses for an empty cell.
	/// </summary>
	private int _superBombTargetPowerType = -1;
	private GameCube _superTargetCubeScript;
	private bool _powerCubesCombine;
	private int _powerCubeType1;
	private int _powerCubeType2;
	private GameCube _powerCubeScript1;
	private GameCube _powerCubeScript2;
	private int powerAmtType1;
	private int powerAmtType2;
	private int powerAmtType3;
	private int powerAmtType4;
	private int powerAmtType5;
	private int _whiteJewelsFlying;

	// Destroying.
	private bool destroyCubeCurrentFrameFlag;
	private bool destroyingCubesFlag = false;
	private int destroyingCubesFrameIndex;
	private int destroyingCubesLastIndex;
	private DateTime destroyingTime;

	// Obstacles and flying bullets.
	private bool _bugDestroyed;
	private bool _iceHeartDestroyed;
	private bool _spreadIceDestroyed;
	private int _cubeArrowMovingNum;
	private int _cubeColorChangingNum;
	private int _cubeColorTypeChangingNum;
	private int _moveMuskNum;
	private int _eggFlyingNum;
	private int _flyingBeansNum;
	private int _flyingMudNum;
	private int _flyingHoneyNum;
	private int flyingGatherBulletNum;
	private int flyingGatherBulletSpriteNum;
	private int flyingBossBullet;
	private int _elivatorNum;
	private float speedFactor;

	// Stage targets.
	private int _currentDiamondNum;
	private int _leftDiamondNum;
	private int _nextDiamondPos;
	private int gatherType1;
	private int gatherType2;
	private int gatherType3;
	private int gatherType4;
	private bool _stageBomb1Flag;
	private bool _stageBomb2Flag;
	private bool _stageBomb3Flag;
	private bool _stageBomb5Flag;
	private int _stageBomb1CounterBase;
	private int _stageBomb2CounterBase;
	private int _stageBomb3CounterBase;
	private int _stageBomb5CounterBase;
	private GameObject _trappedFruit1;
	private GameObject _trappedFruit2;
	private int _trappedFruit1Type;
	private int _trappedFruit2Type;
	private bool _trapped1FruitSelected;
	private bool _trapped2FruitSelected;

	// Hammer ("chui") mode.
	private bool chuiMode;
	private int chuiX = -1;
	private int chuiY = -1;

	// View window.
	private int _currentWindowStartRow;
	private bool _viewWindowSlipping;
	/// <summary>
	/// Seeded from the VIEW_WINDOW_MOVE_INIT_SPEED constant; as a field initializer it is set once
	/// per instance, not once per round.
	/// </summary>
	private float viewWindowSpeed = VIEW_WINDOW_MOVE_INIT_SPEED;
	/// <summary>
	/// Saved Vector3 positions like this one and _shakeOrigPosition start at (0, 0, 0) until
	/// assigned.
	/// </summary>
	private Vector3 _orignalPosition;

	// Shake.
	private bool _shaking;
	private int shakeFrameIndex;
	private int shakeAmt;
	private Vector3 _shakeOrigPosition;

	// Frame counters.
	private float timeleft;
	private int frames;
	private int currentFrameRate;
	private int _powerTipsFrameIndex;
	/// <summary>
	/// The only bool in this class that starts true; every other flag starts false, either by
	/// default or explicitly.
	/// </summary>
	private bool _powerTipsFlashWhiteFlag = true;
	private bool _bombPressed;

	// Purchase records.
	private int _purchaseTotalAmount;
	private int _purchaseTotalTimes;
	private bool _purchaseTestFlag;
}
