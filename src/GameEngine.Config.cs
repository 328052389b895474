/*
 * Holds the constants, the CubeType enumeration and the Inspector-assigned fields of the partial
 * GameEngine MonoBehaviour, so the other partial files read their settings and prefabs from here.
 * Nothing in this part runs code; it only declares data. Public fields are serialized by Unity, so
 * values saved in the scene or prefab replace the initializers shown, and renaming a field loses
 * the value set in the editor. Private constants are visible only inside GameEngine's partial
 * files, while public ones such as the attack types and BLOCKS_POWER_BOMB3 can be read elsewhere
 * as GameEngine.NAME.
 */
using UnityEngine;

public partial class GameEngine : MonoBehaviour {

	// Constants.
	private const int PENDING_CHECK_FRAME_GAP = 25;
	private const int VIEW_WINDOW_MOVE_INIT_SPEED = 100;
	private const int GAME_CLEAR_FRAME_COUNTS = 200;
	private const int GAME_REINIT_FRAME_COUNT = 30;
	private const int GAME_STATE_INIT = 1;
	/// <summary>
	/// Public, unlike most constants here, so classes outside GameEngine can compare against it.
	/// </summary>
	public const int BLOCKS_POWER_BOMB3 = 13;
	private const float SPEED_FACTOR_ACC = 0.1f;
	private const float SPEED_MAX = 1.0f;
	private const float SHAKE_BACK_FACTOR = 0.3f;
	private const int SE_VOLUME = 100;
	private const int BGM_VOLUME = 100;
	private const int POWER_TIPS_FRAME_COUNT = 100;
	private const int FRUIT_BASE_SCORE = 100;
	private const int STAGE_TIER_1 = 100;
	private const int STAGE_TIER_2 = 200;
	private const int GATHER_BULLET_DEPTH = 200;
	private const int BOMB_BIRTH_RANGE = 30;
	private const int STAGE_MODE_BOSS = 13;
	private const float EFFECT_Z_OFFSET = 0.1f;
	private const float SQUARE_POWER_LAST_SECONDS = 0.3f;

	private const string PURCHASE_TOTAL_AMT_RECORD = "PurchaseTotalAmtRecord";
	private const string PURCHASE_TOTAL_TIMES_RECORD = "PurchaseTotalTimesRecord";

	/// <summary>
	/// Attack types run from 1 to 7 with no zero entry, so an int left at its default of 0 matches
	/// none of them.
	/// </summary>
	public const int ATTACK_TYPE_FIRE = 1;
	public const int ATTACK_TYPE_WATER = 2;
	public const int ATTACK_TYPE_WOOD = 3;
	public const int ATTACK_TYPE_WIND = 4;
	public const int ATTACK_TYPE_STONE = 5;
	public const int ATTACK_TYPE_DARK = 6;
	public const int ATTACK_TYPE_LIGHT = 7;

	// Plain jewel colours (bombs 111/136/161/186 stand for 1/2/3/5) and the jewel cases.
	public enum CubeType {
		/// <summary>
		/// Yellow is 5 and no member has the value 4; casting 4 to CubeType gives an unnamed value
		/// rather than an error.
		/// </summary>
		Red = 1,
		Blue = 2,
		White = 3,
		Yellow = 5,
		/// <summary>
		/// The jewel-case members take their numbers from CubeConstant, so changing those constants
		/// changes these enum values and any stored or compared int along with them.
		/// </summary>
		blue_cake_1 = CubeConstant.CUBE_JEWEL_CASE_1,
		green_cake_2 = CubeConstant.CUBE_JEWEL_CASE_2,
		yellow_cake_4 = CubeConstant.CUBE_JEWEL_CASE_4,
		pink_cake_5 = CubeConstant.CUBE_JEWEL_CASE_5,
		purple_cake_6 = CubeConstant.CUBE_JEWEL_CASE_6
	}

	// Scene references.
	public UIPanel _gamePanel;
	public UIPanel _backgroundPanel;
	public UIPanel _backgroundTilePanel;
	public UIPanel _background1Panel;
	public GameObject _powerPanel;
	public UISprite _fruitNumDraggedBgSprite;
	public UILabel _fruitsNumDraggedLabel;
	public GameObject bombButton;
	public GameObject brushButton;

	// Tuning set in the scene.
	public float _cubeMoveSpeed = 600f;
	public float updateInterval = 0.5f;
	public bool testCube = false;
	public int tileBgType = 1;
	public bool displayTileBgBorder = false;
	/// <summary>
	/// Defaults to opaque white.
	/// </summary>
	public Color tileBorderColor = new Color(1, 1, 1, 1);
	public bool SJQMode = false;

	// Prefabs.
	public GameObject cubePrefab;
	public GameObject cubeTestPrefab;
	public GameObject cubeBackgroundPrefab;
	public GameObject cubePowerPrefab;
	public GameObject cubePowerPiecePrefab;
	public GameObject cubeIcePowerPiecePrefab;
	public GameObject cubePowerGenBulletPrefab;
	public GameObject kingCubePowerPiecePrefab;
	public GameObject superPowerPiecePrefab;
	public GameObject magicPowerPiecePrefab;
	public GameObject magicSquarePrefab;
	public GameObject axPowerPiecePrefab;
	public GameObject sailBoatPowerPiecePrefab;
	public GameObject carriagePowerPiecePrefab;
	public GameObject spiderBulletPrefab;
	public GameObject dartsBulletPrefab;
	public GameObject crossBowBulletPrefab;
	public GameObject prop3BulletPrefab;
	public GameObject boost3BulletPrefab;
	public GameObject booster2Prefab;
	public GameObject whiteJewelsFlyPrefab;
	public GameObject splashTimeBulletPrefab;
	public GameObject gatherCandyBulletPrefab;
	public GameObject gatherGeneralBulletPrefab;
	public GameObject gatherGeneralSpriteBulletPrefab;
	public GameObject mudBulletPrefab;
	public GameObject fireBulletPrefab;
	public GameObject fireBurstPrefab;
	public GameObject honeyBulletPrefab;
	public GameObject pumpkinBulletPrefab;
	public GameObject piggyBulletPrefab;
	public GameObject eggyBulletPrefab;
	public GameObject ballBulletPrefab;
	public GameObject snowMonsterBulletPrefab;
	public GameObject spreadIceBulletPrefab;
	public GameObject victoryAnimPrefab;
	public GameObject victorySpritePrefab;
	public GameObject gameTextPrefab;
	public GameObject starScaleOutPrefab;
	public GameObject whiteSquareScaleOutPrefab;
	public GameObject volutionCirclePrefab;
	public GameObject borderDowngradePrefab;
	public GameObject mudDowngradePrefab;
	public GameObject DestroySandEffectPrefab;
	public GameObject enemyDowngradePrefab;
	public GameObject snowDowngradePrefab;
	public GameObject flowerDowngradePrefab;
	public GameObject mushroomDowngradePrefab;
	public GameObject piggyDowngradePrefab1;
	public GameObject piggyDowngradePrefab2;
	public GameObject iceStormEffectPrefab;
	public GameObject spreadIceBreakPrefab;
	public GameObject twoLightBreakPrefab;
	public GameObject destroyUFOPrefab;
	public GameObject destroyWindmillPrefab;
	public GameObject downgradeFoamPrefab;
	public GameObject destroyFoamEffectNormalPrefab;
	public GameObject destroyFoamEffect1Prefab;
	public GameObject destroyFoamEffect2Prefab;
	public GameObject destroyFoamEffect3Prefab;
	public GameObject destroyFoamEffect4Prefab;
	public GameObject destroyFoamEffect5Prefab;
	public GameObject destroyFoamEffect6Prefab;
	public GameObject destroyFoamFixPrefab;
	public GameObject candyPotBreakPrefab;
	public GameObject candyPotCoverBreakPrefab1;
	public GameObject candyPotCoverBreakPrefab2;
	public GameObject candyPotCoverBreakPrefab3;
	public GameObject candyPotCoverBreakPrefab4;
	public GameObject candyPotCoverBreakPrefab5;
	public GameObject candyPotCoverBreakPrefab6;
	public GameObject bowlingBallDropPrefab;
	public GameObject bowlingBreakPrefab;
	public GameObject bearDropEffectPrefab;
	public GameObject panBreakEffectPrefab;
	public GameObject panDropEffectPrefab_1;
	public GameObject panDropEffectPrefab_2;
	public GameObject panDropEffectPrefab_3;
	public GameObject panDropEffectPrefab_4;
	public GameObject panDropEffectPrefab_5;
	public GameObject panDropEffectPrefab_6;
	public GameObject driftingBottleBreakPrefab;
	public GameObject driftingBottleDowngradePrefab1;
	public GameObject driftingBottleDowngradePrefab2;
	public GameObject driftingBottleDowngradePrefab3;
	public GameObject driftingBottleDowngradePrefab4;
	public GameObject driftingBottleDowngradePrefab5;
	public GameObject driftingBottleDowngradePrefab6;
	public GameObject fireAttackEffectPrefab;
	public GameObject waterAttackEffectPrefab;
	public GameObject stoneAttackEffectPrefab;
	public GameObject blackAttackEffectPrefab;
	public GameObject lightAttackEffectPrefab;
}
