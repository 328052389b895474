/*
 * Holds one board tile's state and the tests that turn its integer kind code, _type, into obstacle
 * kinds for the rest of GameCube. The Is* methods map fixed ranges of _type to kinds. The IsNon*
 * predicates each reduce to either IsFixedCube or a bare _type > 7 check, so editing one of those
 * two changes every caller at once. The remaining fields are per-feature state, grouped under the
 * comments above them, that the movement and obstacle parts of the class read and step. Fields
 * that start at 1, 3 or -1 hold the starting level, counter or "no value yet" mark those parts
 * rely on.
 */
using UnityEngine;

public partial class GameCube : MonoBehaviour
{
	// Musk kinds, as CubeColorMuskScript reads them from the cell type.
	public const int TYPE_MUSK_1 = 1;
	public const int TYPE_MUSK_2 = 2;
	public const int TYPE_MUSK_3 = 3;
	public const int TYPE_MUSK_4 = 4;
	public const int TYPE_MUSK_5 = 5;
	public const int TYPE_MUSK_6 = 6;

	// Power kinds a super bomb hands on; the values are those ChangeToPowerCube takes.
	public const int POWER_CUBE_SUN = 1;
	public const int POWER_CUBE_LINE = 2;
	public const int POWER_CUBE_HEART = 3;
	public const int SLZ_CAPTIVE = 5;

	/// <summary>
	/// The values are not consecutive, so this enum cannot index an array or be walked by adding
	/// one.
	/// </summary>
	public enum CUBE_COLOR {
		F_TYPE = 6,
		G_TYPE = 7,
		O_TYPE = 15,
		S_TYPE = 19,
		T_TYPE = 20,
		P_TYPE = 32,
		Q_TYPE = 33,
		R_TYPE = 34
	}

	public enum CommandPower {
		POWER_SQURE = 1,
		POWER_ROW = 2,
		POWER_COLUM = 3,
		POWER_ROTAE = 4,
		POWER_SAME_TYPE = 5,
		POWER_FLASHEXTENDPSQURE = 6,
		POWER_ALL_SAME = 7,
		/// <summary>
		/// Shares the value 3 with POWER_COLUM, so a switch over CommandPower can hold only one
		/// case label for 3, and turning the value 3 back into a name may give either.
		/// </summary>
		FORCE_DESTROY_COUNT = 3,
		/// <summary>
		/// Starting at 1000 keeps the gem and double kinds apart from the single powers 1 to 7.
		/// </summary>
		POWER_GEM = 1000,
		DOUBLE_POWER_ALL_TYPE = 1001,
		DOUBLE_POWER_ROW_TYPE = 1002,
		DOUBLE_POWER_COLUM_TYPE = 1003,
		DOUBLE_POWER_SUPER_TYPE = 1004
	}

	private const int MAX_CUBE_DEPTH = 15;
	private const int CHAIN_SPIDER = 11;
	private const int SHAKE_HALF_FRAMES = 40;
	/// <summary>
	/// Volume handed to every PlaySE call in DestroyMePig, DestroyMeWhiteMine, DestroyMePumpkin and
	/// DestroyMeDriftingBottle.
	/// </summary>
	private const int SE_VOLUME = 100;
	private const float POWER_TIPS_HIDE_ALPHA_SPEED = 1.414f;
	private const float WINDMILL_ROTATE_MIN_SPEED = 30f;
	/// <summary>
	/// DestroyMeWindmill sets the spin to this each time a section lights for the first time.
	/// </summary>
	private const float WINDMILL_ROTATE_MAX_SPEED = 720f;
	private const float WINDMILL_ROTATE_MINUSE_ACC = 360f;
	private const float WINDMILL_ALPHA_MINUSE_ACC = 2f;
	private const int BOWLING_SHAKE_FRAME_COUNT = 60;
	private const int BEAR_SHAKE_FRAME_COUNT = 60;
	private const int MUSK_MOVE_FRAME_NORMAL = 26;
	private const float BALL_SPOT_SCALE_TWEEN_TIME = 0.5f;
	private const float BOMB_LABEL_ALPHA_STEP = 0.1f;
	private const float CARRIAGE_BACK_W_ROTATE_SPEED = 180f;
	private const float CARRIAGE_FRONT_W_ROTATE_SPEED = 240f;
	private const float FLOWER_ROATE_STEP = 300f;
	private const float MUSK_ALPHA_SPEED = 2f;
	private const float SNIFF_SHAKE_SCALE_STEP = 0.005f;
	/// <summary>
	/// Base value of _speedFactor for the movement starters; StartMove multiplies it by its
	/// argument, so StartMove(2f) gives 2.
	/// </summary>
	private const float SPEED_FACTOR_STEP = 1f;
	private const float SPLIT_SCALE_STEP = 1.04f;
	private const int BEAR_BAR_4_LEVEL = 40;
	/// <summary>
	/// About the square root of 2, the ratio of a square's diagonal to its side.
	/// </summary>
	private const float DIAGONAL_LINE_FACTOR = 1.414f;
	private const float BALL_SPOT_L3_SMALL_SCALE = 30f;
	private const float MUSK_FLIP_X_GAP = 30f;
	private const int FLOWER_ROTATE_END_FRAME = 60;

	// Prefabs and settings a cube prefab holds.
	public GameObject FruitChainPrefab;
	public GameObject SliderSpritePrefab;
	public GameObject GatherBulletPrefab;
	public GameObject EggBulletPrefab;
	public GameObject fruitTrappedBulletPrefab;
	public GameObject cubePowerPrefab;
	public GameObject bombSplashPrefab;
	public GameObject TrappedPrefab;
	public GameObject TrappedLabelPrefab;
	public GameObject caseNumPrefab;
	public GameObject blackHoleNumPrefab;
	public GameObject bombCounterLabelPrefab;
	public GameObject cubeLinePrefab;
	public GameObject hintDotPrefab;
	public GameObject firePrefab;
	public GameObject firePrefab2;
	public GameObject firePrefab3;
	public GameObject pumpkinFirePrefab;
	public GameObject DestroyEffectSand;
	public GameObject DestroyEffectCube1;
	public GameObject DestroyEffectCube2;
	public GameObject DestroyEffectCube3;
	public GameObject DestroyEffectCube4;
	public GameObject DestroyEffectCube5;
	public GameObject DestroyEffectCube6;
	public GameObject DestroyRockEffectPrefab;
	public GameObject rockDestroyEffectPrefab;
	public GameObject chainDestroyPrefab;
	public GameObject cloudDestroyPrefab;
	public GameObject spiderDestroyPrefab;
	public GameObject spiderNetDestroyPrefab;
	public GameObject muskDestroyPrefab;
	public GameObject bombEffectPrefab;
	public GameObject bombPowerStarBurstPrefab;
	public GameObject eggGrowStarPrefab;
	public GameObject iceStormPrefab;
	public GameObject mineParticlePrefab;
	public GameObject skullDeathPrefab;
	public GameObject snoMonsterEffectPrefab;
	public GameObject soapPaoEffectPrefab;
	public GameObject spreadIceSourceParticlePrefab;
	public GameObject superPowerLightPrefab;
	public GameObject coinsLightPrefab;
	public GameObject coinsBulletPrefab;
	public bool testCube;
	/// <summary>
	/// Public, so Unity serializes it and a value set on the prefab replaces this default.
	/// </summary>
	public float destroyingShakeFactor = 1f;
	public float sniffStageJumpScaleStep = 0.02f;

	// Type and coordinates.
	private int _type;
	/// <summary>
	/// Grid cell. x is the vertical index, since a fall lowers it and a 2x2 block's top cells sit
	/// at x+1. y is the horizontal one.
	/// </summary>
	private int _xCo;
	private int _yCo;
	private int _lastCOX;
	private int _lastCOY;
	/// <summary>
	/// -1 means no cell reported yet, so the first SetGameCoordinate stores the cell without a
	/// NotifyMoveCubes call.
	/// </summary>
	private int _lastXTemp = -1;
	private int _lastYTemp = -1;

	// Move and fall.
	private bool _moving;
	private bool _falling;
	private bool _falled;
	private bool _fallingClear;
	private bool _pendingFall;
	/// <summary>
	/// Reset to 0 whenever FallNLevel or FallOneLevel queues a new fall.
	/// </summary>
	private int _pendingFallFrameCount;
	private bool _reinitFlying;
	private int _reinitFlyFrameIndex;
	/// <summary>
	/// Each is -1, 0 or 1, drawn by StartReinitFly.
	/// </summary>
	private int _reinitFlyDirectionX;
	private int _reinitFlyDirectionY;
	private bool _pendingSlide;
	private int _pendingSlideFrameIndex;
	private int _pendingSlideX;
	private int _pendingSlideY;
	private bool _fruitsMoveFlag;
	private bool _fruitsDragFlag;
	private bool _volutionMovingFlag;
	private bool _volutionHalfFlag;
	/// <summary>
	/// Points handed to StartMoveVolution, kept with _volutionHalfFlag, which that call sets
	/// together with them.
	/// </summary>
	private Vector3 volutionP1;
	private Vector3 volutionP2;
	private bool _arrowMovingHalfFlag;
	private int _arrowMovingDirection;
	/// <summary>
	/// Half a tile from the start toward the arrow direction, set by StartMoveArrow.
	/// </summary>
	private Vector3 _arrowMovingHalfPos;
	private float _moveSpeed;
	private float _speedFactor;

	// Destroy.
	private bool _pendingDestroy;
	private bool _destroying;
	private int _delayFrames;
	private int _pendingDestroyFrameCount;
	private bool haveDestroyed;
	private bool haveDestroyedByPower;
	private bool powerFruitsLiveOneStepFlag;
	/// <summary>
	/// When set, InvokeCubeAttack sends no gather bullet for a type 65 tile and goes on to the
	/// GATHER check instead.
	/// </summary>
	private bool pigDestroyFlag;
	private bool _pendingDiamondGather;
	private int _pendingDiamondFrameIndex;
	private int _bugFrameIndex;
	private Vector3 lastPosition;

	// Selection, input and colour change.
	private bool _selected;
	private int _selectedType;
	private bool _focus;
	private bool _press;
	private bool _covered;
	private bool _coveredEx;
	private Vector3 _touchStartPosition;
	private bool _colorTypeChanging;
	private bool _colorTypeChangingDownFlag;
	private bool _colorTypeChangedFlag;
	private UISprite _cubeLine;
	private Quaternion cubeLineOrigRotation;
	private GameObject hintDot;
	private int[] hintPos;
	private int hintIndex;
	private UILabel testLabel;

	// Child sprites of the tile itself.
	private UISprite _cubeBackgroundSprite;
	private Quaternion origRotation;
	/// <summary>
	/// -1 until assigned; GetCubeRandomIndex hands it out as is.
	/// </summary>
	private int _cubeRandomIndex = -1;
	private int _cubeDiamondIndex = -1;

	// Sniff (bounce) animations.
	private int _sniff;
	private bool _backupedPos;
	private bool _sniffFlag;
	private float _sniffHorAmt;
	private float _sniffHorAmtMax;
	private Vector3 _sniffOriPosition;
	private Vector3 _sniffOriScale;
	private Quaternion _sniffOriRotate;
	private bool sniffFallJumpDirection;
	private int sniffFallJumpScaleTimes;
	private float sniffFallJumpWScaleAmt;
	private bool sniffSelectJumpDirection;
	private int sniffSelectJumpScaleTimes;
	private float sniffSelectJumpWScaleAmt;
	private bool sniffStageJumpDirection;
	private int sniffStageJumpScaleTimes;
	private float sniffStageJumpWScaleAmt;
	private bool sniffDragSwipeDirection;
	private int sniffDragSwipeScaleTimes;
	private float sniffDragSwipeWScaleAmt;
	private bool sniffDragSwiping;
	private bool sniffDragSwipLeft;
	private bool sniffDragSwipMagicFlag;
	private bool sniffOutputIncreaseDirection;
	private int sniffOutputIncreaseScaleTimes;
	private float sniffOutputIncreaseWScaleAmt;
	private float sniffOutputIncreaseAmt;
	private bool sniffDestroyScaleDirection;
	private int sniffDestroyScaleTimes;
	private float sniffDestroyScaleAmt;
	private bool sniffHintFlag;
	private int sniffHintTimes;
	private int maxSniffHintTimes;
	private int sniffHintDirection;
	private int sniffHintFrameIndex;
	private int shakeSniffIndex;

	// Power.
	private bool _powerBomb;
	private bool _powerBomb5;
	private bool _powerDestroyRow;
	private bool _powerDestroyColum;
	private bool _powerDestroyCross;
	private bool _powerDestroyThisType;
	private bool _powerDestroyAll;
	private bool _powerFlag;
	private bool _powerToBeFlag;
	private int _powerFrameIndex;
	private int _cubePowerDirection;
	private GameObject _cubePowerObj;
	private bool _powerTipsFlag;
	private bool _powerTipsAlphaIncreaseFlag;
	private int _powerTipsType;
	private int _powerTipsTargetBlockNum;
	private GameCube _powerTipsTargetCube;
	private UISprite _powerTipsSprite;

	// Trapped.
	private bool _trapped;
	private bool _trappedFill;
	private int _trappedType;
	private int _trappedCredit;
	private int _targetTrappedCredit;
	private UIFilledSprite _trappedFillSprite;
	private UILabel _trappedLabel;

	// Case, black hole, mine.
	private bool _case;
	private int _caseCredit;
	private int _caseTargetCredit;
	private int _caseCubeType;
	private UISprite _caseNumSprite;
	private UISprite _caseBulletSprite;
	private bool _blackHole;
	private int _blackHoleSize;
	private int _holeType;
	private UILabel _blackHoleNumLabel;
	private GameObject _mineParticle;

	// Bomb counter.
	private int _bombCounter;
	private UILabel _bombCounterLabel;
	private bool _bombLabelDownFlag;
	private bool _bombLabelUpFlag;

	// Chain and musk.
	private int chainType;
	private int muskType;
	private UISprite _muskSprite;
	private UISprite _spreadIceSprite;
	private int _muskMoveType;
	private int _muskMoveFrameIndex;
	private int _muskMoveDirection;
	private Quaternion _muskOrigRotation;
	private UISprite _spiderLifeBarBg;
	private UISprite _spiderLifeBarFg;
	private int _spiderMaxLive;
	private int _spiderLife;
	private bool _spiderDestroyed;

	// Egg and eggy pot.
	private bool _eggGrowFlag;
	private int _eggBulletNum;
	private GameCube _lastEggScript;
	/// <summary>
	/// Raised by each DestroyMeEggyPot call; past 4 it releases eggs and MakeEggyCo walks it back
	/// to 1.
	/// </summary>
	private int _eggyPotLevel = 1;
	private UISprite _eggyPotBg;
	private UISprite _eggyEgg1;
	private UISprite _eggyEgg2;
	private UISprite _eggyEgg3;
	private Vector3 _eggyEggOrigPosition1;
	private Vector3 _eggyEggOrigPosition2;
	private Vector3 _eggyEggOrigPosition3;

	// Bear.
	private int _bearMaxLevel;
	private int _bearLevel;
	private int _bearFrameIndex;
	/// <summary>
	/// Counts down in DestroyMeBear; below 0 the bear attacks and the counter returns to 3.
	/// </summary>
	private int _bearAttackCounter = 3;
	private bool _bearShakeFlag;
	private float _bearShakeGap;
	private Vector3 _bearOrigPosition;
	private GameCube _bearBaseCube;
	private UISprite _bearLifeBarBg_1;
	private UISprite _bearLifeBarBg_2;
	private UISprite _bearLifeBarBg_3;
	private UISprite _bearLifeBarBg_4;
	private UISprite _bearLifeBarFg_1;
	private UISprite _bearLifeBarFg_2;
	private UISprite _bearLifeBarFg_3;
	private UISprite _bearLifeBarFg_4;

	// Pan.
	private int _panLevel = 1;
	private int _panFrameIndex;
	private bool _panShakeFlag;
	private float _panShakeGap;
	private Vector3 _panOrigPosition;
	private UISprite[] _panSprites;
	private Vector3[] _panBallOrigPosition;
	private GameCube _panBaseCube;

	// Bowling.
	private int _bowlingLevel = 1;
	private int _bowlingFrameIndex;
	private bool _bowlingShakeFlag;
	private float _bowlingShakeGap;
	private Vector3 _bowlingOrigPosition;
	private UISprite[] _bowlingBallSprites;
	private Vector3[] _bowlingBallOrigPosition;
	private Quaternion _bowlingBallOrigRotation;

	// Windmill.
	private int _windmillSecNum;
	/// <summary>
	/// One flag per windmill section; DestroyMeWindmill removes the windmill once all six are set.
	/// </summary>
	private bool _windmillSec1Flag;
	private bool _windmillSec2Flag;
	private bool _windmillSec3Flag;
	private bool _windmillSec4Flag;
	private bool _windmillSec5Flag;
	private bool _windmillSec6Flag;
	private float _windmillRotateSpeed;
	private GameObject _windmillWrapperObj;
	private Quaternion _windmillOrigRotation;
	private UISprite _windmillSec1;
	private UISprite _windmillSec2;
	private UISprite _windmillSec3;
	private UISprite _windmillSec4;
	private UISprite _windmillSec5_1;
	private UISprite _windmillSec5_2;
	private UISprite _windmillSec6;
	private UISprite _windmillBall;

	// Washer, ball spot, piggy, carriage, fire, enemy, flower.
	private int _washerLevel = 1;
	private UISprite _washerSprite;
	private Quaternion _washerOrigRotation;
	/// <summary>
	/// Raised by each DestroyMeBallSpot call; past 3 MakeBallCo releases balls and walks it back to
	/// 1.
	/// </summary>
	private int _ballSpotLevel = 1;
	private UISprite _ballSpotSprite;
	private bool _ballScaleDirectionFlag;
	private Quaternion _ballSpotOrigRotation;
	private UISprite _piggySprite;
	private bool _piggyTarget;
	private UISprite _carriageBackWSprite;
	private UISprite _carriageFrontWSprite;
	private int _carriageFrameIndex;
	private bool _carriageFloatUpFlag;
	private GameObject fireParticleObj;
	private ParticleSystem fireParticleSystem;
	private GameObject enemy1FireObj_1;
	private GameObject enemy1FireObj_2;
	private int _flowerRotateFrameIndex;
	private bool _flowerRotating;

	// Drifting bottle, spread-ice source.
	private int _driftingBottleLevel = 1;
	private int _driftingBottleType;
	/// <summary>
	/// Set through SpreadIceSourceLevel, which shows the bubble object at 2 or more and hides it
	/// below.
	/// </summary>
	private int _spreadIceSourceLevel;
	private GameObject _spreadIceSourceBubbleObj;

	// Misc.
	private int _fruitScore;
	private int _liveLives;
	private bool _fireTargetted;
	private bool _dartsTargetted;
	private bool _crossBowTargetted;

	private bool MatchRowFlag;
	private bool MatchColumFlag;

	/// <summary>
	/// Both start at 1, so OutputUpdate shows no bounce until OutputNum is raised above
	/// PendingOutput.
	/// </summary>
	public int OutputNum { get; set; } = 1;
	public int PendingOutput { get; set; } = 1;
	public int CubeLightLevel { get; set; }

	public bool Covered {
		get { return _covered; }
		set { _covered = value; }
	}

	/// <summary>
	/// Write-only; _coveredEx can be set from outside but not read.
	/// </summary>
	public bool CoveredEx {
		set { _coveredEx = value; }
	}

	public int GetCubeRandomIndex()
	{
		return _cubeRandomIndex;
	}

	/// <summary>
	/// Bounces only when the count has grown, then syncs the two, so a repeat call with no new
	/// growth does nothing. OutputNum 3 with PendingOutput 1 bounces once and leaves both at 3; a
	/// drop from 3 to 2 just syncs.
	/// </summary>
	public void OutputUpdate()
	{
		if (OutputNum > PendingOutput) {
			SniffOutputIncrease ();
		}
		PendingOutput = OutputNum;
	}

	public void HideOutputNum()
	{
		// The tile draws no output number of its own: nothing to hide.
	}

	public void UpdateDragHighlightScale()
	{
		// The tile has no drag highlight of its own: nothing to scale.
	}

	/// <summary>
	/// The hint is shown as the same jump used for selection.
	/// </summary>
	public void ShowHint()
	{
		SniffSelectJump ();
	}

	// Mushrooms 8..12.
	public bool IsMushroomCube()
	{
		return _type >= 8 && _type <= 12;
	}

	public bool IsMushroom1() { return _type == 8; }
	public bool IsMushroom2() { return _type == 9; }
	public bool IsMushroom3() { return _type == 10; }
	public bool IsMushroom4() { return _type == 11; }
	public bool IsMushroom5() { return _type == 12; }

	public bool IsBugCube()
	{
		return _type == 27;
	}

	public bool IsDiamondCube()
	{
		return _type == 64;
	}

	// Foam: normal 660..665 (level 1..6), colour c level l at 666 + 6(c-1) + (l-1), up to 701.
	public bool IsFoamCube()
	{
		// Covers both normal foam and colour foam, but not the fixed foam range 702..713 that
		// IsFoamCubeFix tests.
		return _type >= 660 && _type <= 701;
	}

	public bool IsFoamCubeNormal()
	{
		return _type >= 660 && _type <= 665;
	}

	public bool IsFoamCube1() { return _type >= 666 && _type <= 671; }
	public bool IsFoamCube2() { return _type >= 672 && _type <= 677; }
	public bool IsFoamCube3() { return _type >= 678 && _type <= 683; }
	public bool IsFoamCube4() { return _type >= 684 && _type <= 689; }
	public bool IsFoamCube5() { return _type >= 690 && _type <= 695; }
	public bool IsFoamCube6() { return _type >= 696 && _type <= 701; }

	public bool IsFoamCubeLevel1() { return IsFoamCubeLevel(1); }
	public bool IsFoamCubeLevel2() { return IsFoamCubeLevel(2); }
	public bool IsFoamCubeLevel3() { return IsFoamCubeLevel(3); }
	public bool IsFoamCubeLevel4() { return IsFoamCubeLevel(4); }
	public bool IsFoamCubeLevel5() { return IsFoamCubeLevel(5); }
	public bool IsFoamCubeLevel6() { return IsFoamCubeLevel(6); }

	/// <summary>
	/// Normal foam counts the level from 660, and colour foam counts it from 666 in steps of 6.
	/// Type 662 is level 3, and type 680 gives (680 - 666) % 6 + 1 = 3 too. Any other type has no
	/// level.
	/// </summary>
	private bool IsFoamCubeLevel(int level)
	{
		if (IsFoamCubeNormal()) {
			return _type - 660 + 1 == level;
		}
		if (IsFoamCube()) {
			return (_type - 666) % 6 + 1 == level;
		}
		return false;
	}

	public bool IsFoamCubeFix()
	{
		return _type >= 702 && _type <= 713;
	}

	/// <summary>
	/// Normal foam matches every colour. Colour foam takes its colour from its block of six: 680
	/// gives 14 / 6 + 1 = 3. Other types match none.
	/// </summary>
	public bool IsFoamOfCubeType(int cubeType)
	{
		if (IsFoamCubeNormal()) {
			return true;
		}
		if (IsFoamCube()) {
			return (_type - 666) / 6 + 1 == cubeType;
		}
		return false;
	}

	// Hats: 752 universal, 753..758 for colours 1..6.
	public bool IsHatCube()
	{
		return _type >= 752 && _type <= 758;
	}

	public bool IsHatCubeNormal() { return _type == 752; }
	public bool IsHatCube1() { return _type == 753; }
	public bool IsHatCube2() { return _type == 754; }
	public bool IsHatCube3() { return _type == 755; }
	public bool IsHatCube4() { return _type == 756; }
	public bool IsHatCube5() { return _type == 757; }
	public bool IsHatCube6() { return _type == 758; }

	/// <summary>
	/// The universal hat 752 matches any colour before the subtraction is reached. The others give
	/// colour _type - 752, so 755 matches 3.
	/// </summary>
	public bool IsHatOfCubeType(int cubeType)
	{
		if (IsHatCubeNormal()) {
			return true;
		}
		return IsHatCube() && _type - 752 == cubeType;
	}

	// White mines 931..933.
	public bool IsWhiteMineCube()
	{
		return _type >= 931 && _type <= 933;
	}

	public bool IsWhiteMineCube1() { return _type == 931; }
	public bool IsWhiteMineCube2() { return _type == 932; }
	public bool IsWhiteMineCube3() { return _type == 933; }

	public bool IsBlackHole()
	{
		return _blackHole;
	}

	public bool IsCaseCube()
	{
		return _case;
	}

	// A pan takes any colour.
	public int GetPanOfCubeType()
	{
		return 0;
	}

	public bool IsPanOfCubeType(int cubeType)
	{
		return true;
	}

	/// <summary>
	/// Four type codes per colour, counted from 721: 726 gives 5 / 4 + 1 = 2, and 721..724 are
	/// colour 1.
	/// </summary>
	public bool IsCandyPotOfCubeType(int cubeType)
	{
		return IsCandyPotCube() && (_type - 721) / 4 + 1 == cubeType;
	}

	/// <summary>
	/// A level 1 bottle takes any colour. After that the colour must equal the one fixed on the
	/// first hit, with 32..35 counted as 4, the same way DestroyMeDriftingBottle folds them.
	/// </summary>
	public bool IsDriftingBottleCubeType(int cubeType)
	{
		if (_driftingBottleLevel == 1) {
			return true;
		}
		if (cubeType == 32 || cubeType == 33 || cubeType == 34 || cubeType == 35) {
			cubeType = 4;
		}
		return cubeType == _driftingBottleType;
	}

	// Blocks that keep their cell: they never fall and cannot be swapped.
	public bool IsFixedCube()
	{
		return IsHoneyPotCube() || IsCloudWallCube() || IsFoamCube() || IsFoamCubeFix() || IsHatCube()
			|| IsWasherCube() || IsSoapCube() || IsCandyBoxCube() || IsCandyPotCube() || IsBallSpotCube()
			|| IsWindmillCube() || IsEggyPotCube() || IsBowlingCubeAll() || IsPanCubeAll() || IsBearCubeAll()
			|| IsBlackHole() || IsCaseCube() || IsWhiteMineCube() || IsFireCube() || IsTwoLightCube()
			|| IsCrossBowCube() || IsSpreadIceSourceCube() || IsSnowMonsterCube() || IsDriftingBottleCube()
			|| IsPumpkinCube() || IsFlowerCube();
	}

	public bool IsNonDraggableCube()
	{
		return IsFixedCube();
	}

	public bool IsNonDraggingCube()
	{
		return IsFixedCube();
	}

	public bool IsNonClickableCube()
	{
		return IsFixedCube();
	}

	public bool IsNonNormalCubeWithTarget()
	{
		return IsFixedCube();
	}

	public bool IsNonRocketPowerObstacle()
	{
		return IsFixedCube();
	}

	// Plain fruit is 1..7; everything above is a special tile.
	public bool IsNonNormalTargetCube()
	{
		// Power cubes count too, whatever their type code.
		return _type > 7 || IsPowerCube();
	}

	public bool IsNonMudTargetCube()
	{
		// Same bare threshold as the predicates down to IsNonCanDestroyMudCube; any type of 7 or
		// less, including 0 and negative values, counts as normal here.
		return _type > 7;
	}

	public bool IsNonPigTargetCube()
	{
		return _type > 7;
	}

	public bool IsNonBossTargetCube()
	{
		return _type > 7;
	}

	public bool IsNonFireTargetCube()
	{
		return _type > 7;
	}

	public bool IsNonBugCanDuplicateCube()
	{
		return _type > 7;
	}

	public bool IsNonSpreadIceCanSpreadCube()
	{
		return _type > 7;
	}

	public bool IsNonCanReinitCube()
	{
		return _type > 7;
	}

	public bool IsNonMuskCanMoveCube()
	{
		return _type > 7;
	}

	public bool IsNonPiggyCanMoveCube()
	{
		return _type > 7;
	}

	public bool IsNonNormalMuskCube()
	{
		return _type > 7;
	}

	public bool IsNonCanDestroyMudCube()
	{
		return _type > 7;
	}

	/// <summary>
	/// As with IsNonNormalTargetCube, a power cube is excluded whatever its type.
	/// </summary>
	public bool IsNonCanChangeToMushroom()
	{
		return _type > 7 || IsPowerCube();
	}

	// Boosters leave black holes, jewel cases and white mines alone.
	public bool IsNonBoosterCanUse()
	{
		// The two booster tests return the same expression, so changing one alone splits what a
		// booster may target from what it may remove.
		return IsBlackHole() || IsCaseCube() || IsWhiteMineCube();
	}

	public bool IsNonBoosterCanDestroy()
	{
		return IsBlackHole() || IsCaseCube() || IsWhiteMineCube();
	}
}
