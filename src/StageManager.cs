/*
 * Holds the state of the round in play and the player's saved progress behind one lazily created
 * instance. ReInitStageData must run before any board query: until then _board is null, so InBoard
 * fails, every cell reads as -1 (a wall to the wall predicates) and every frame grid reads as 0.
 * It allocates fresh 40 x 9 grids, has StageData fill them, caches the targets, counts golden
 * targets and pre-placed keys, and zeroes the per-round counters. Gathered objects reach
 * AddGatherTypeN, which bumps a slot or counter and may raise a flag that Update consumes on a
 * later frame to refresh the banner and report a pending victory. Progress is read from and
 * written to PlayerPrefs on every call, so the static progress members work without an instance.
 */
using UnityEngine;

// The stage being played and the player's progress.
// ReInitStageData copies the stage's board and frame grids out of StageData (GetStageData) and
// keeps its mode, moves, colours and targets; the game then reads and changes its own copies
// through the Background* predicates and the SetBackground* setters, cell (x, y) with x the row
// (0 at the bottom) and y the column. Cells outside the board are walls to the wall predicates and
// nothing to the others. Gathered objects arrive through AddGatherType(N), and CheckVictory and
// CheckLose decide the round. The highest cleared stage and each stage's stars are kept in
// PlayerPrefs. A plain singleton: GameEngine calls Update() every frame.
public class StageManager
{
	/// <summary>
	/// Created by the first GetInstance call and never replaced, so per-round fields keep their
	/// values from one round to the next until ReInitStageData resets them.
	/// </summary>
	static StageManager _instance = null;

	/// <summary>
	/// These values are compared with _stageMode in CheckVictory, so they share one number space
	/// with the MODE_ constants below.
	/// </summary>
	public enum StageType
	{
		EStage_Carrot = 4,
		TRAPPED_TWO_FRUITS = 7,
		TRAPED_TWO_FRUITS_RANDOM = 8,
	}

	/// <summary>
	/// CheckVictory matches some modes by literal numbers (3, 9, 12) and others through StageType;
	/// any mode it does not list is decided by score.
	/// </summary>
	public const int MODE_SCORE = 0;
	public const int MODE_GROUND_MUSK = 1;
	public const int MODE_NORMAL_FRUIT = 2;
	public const int MODE_SLZ = 3;
	public const int MODE_DIG_OUT_MUSH = 4;
	public const int MODE_CLEAR_ALL_SPIDER = 5;
	public const int MODE_CLEAR_ALL_ESSENCE = 6;
	public const int MODE_RESCUE_CAPTIVE = 7;
	public const int MODE_RESCUE_MUSK_FRUIT = 8;
	public const int MODE_SETUP_TARGET = 9;

	/// <summary>
	/// PlayerPrefs key of the highest cleared stage; a missing key reads as 0, meaning nothing
	/// cleared.
	/// </summary>
	const string HIGHEST_STAGE_RECORD = "HighestStageRecord";
	/// <summary>
	/// The per-stage key is this prefix followed by the decimal stage number, for example stage 12
	/// is stored under "StageStarsRecordPrefix12".
	/// </summary>
	const string STAGE_STARS_RECORD_PREFIX = "StageStarsRecordPrefix";

	// gather type of "make all cells golden": its target and count come from the board
	const int GATHER_GOLDEN = 879;

	// the copies are allocated before the stage's size is known
	const int MAX_ROW = 40;
	const int MAX_COLUM = 9;

	/// <summary>
	/// The stage's real size, taken from StageData; every loop and InBoard use these rather than
	/// MAX_ROW and MAX_COLUM, so grid cells beyond them are treated as outside the board.
	/// </summary>
	int _row = 0;
	int _colum = 0;
	/// <summary>
	/// One code per cell: 1 is no cell, 0 a blank cell, anything else a StageData or CubeConstant
	/// code. The setters below change it during play.
	/// </summary>
	int[,] _board = null;
	/// <summary>
	/// The frame layers are read only through Frame, which gives 0 outside the board; the encoding
	/// of each one is described at its accessors, and _color is only ever tested for non-zero.
	/// </summary>
	int[,] _arrow = null;
	int[,] _border = null;
	int[,] _color = null;
	int[,] _volution = null;
	int[,] _sand = null;
	int[,] _mud = null;

	int _stageMode = 0;
	/// <summary>
	/// Counted down by callers through the StageMoves setter; CheckLose reports a loss once it
	/// reaches 0 or below.
	/// </summary>
	int _stageMoves = 0;
	/// <summary>
	/// Public field and the CubeTypeCount property expose the same value; ReInitStageData
	/// overwrites it with the stage's colour count.
	/// </summary>
	public int cubeTypeCount = 5;
	int _targetScore = 0;
	/// <summary>
	/// Only passed through by FullScore; no rule here reads it.
	/// </summary>
	int _fullScore = 0;
	int _targetDiamondNum = 0;
	/// <summary>
	/// Fallback pig goal, used by PigTarget only when no gather slot holds the pig type.
	/// </summary>
	int _pigTarget = 0;
	int _rescueTarget = 0;
	int _rescueCredit1 = 0;
	/// <summary>
	/// Credit 3 and 4 from StageData are dropped in ReInitStageData; only these two are kept for
	/// GetRescueCredit.
	/// </summary>
	int _rescueCredit2 = 0;
	int _colorSeqTotal = 0;
	/// <summary>
	/// Counted once when the stage loads; later board changes do not update it.
	/// </summary>
	int _stageKeyNum = 0;
	int _toppestRow = 0;

	/// <summary>
	/// Indexed by slot 1..4; index 0 is never written and stays 0, which GatherTargetEnable reads
	/// as a disabled slot.
	/// </summary>
	int[] _gatherType = new int[5];
	int[] _gatherTarget = new int[5];
	int[] _gatherNum = new int[5];

	/// <summary>
	/// Round counters, zeroed by ReInitStageData. _pigNum and _diamondNum grow only through
	/// AddGatherTypeN, while _rescueNum and _colorSeqCount are set from outside through their
	/// properties.
	/// </summary>
	int _pigNum = 0;
	int _rescueNum = 0;
	int _diamondNum = 0;
	int _colorSeqCount = 0;
	/// <summary>
	/// Seven entries read by GetColorSeq; ReInitStageData does not clear or fill it.
	/// </summary>
	public int[] _colorSeq = new int[7];
	/// <summary>
	/// Raised by AddGatherTypeN and cleared by Update, so each batch of landings between two frames
	/// triggers one banner refresh.
	/// </summary>
	bool _gatherLanded = false;

	/// <summary>
	/// Creates the instance on first use; the constructor sets nothing beyond the field
	/// initialisers.
	/// </summary>
	public static StageManager GetInstance()
	{
		if (_instance == null)
		{
			_instance = new StageManager();
		}
		return _instance;
	}

	// a gathered object that landed before the round was won: the banner counts it, and a target it
	// meets ends the round won (the cubes check victory when they settle, which may be before it lands)
	public void Update()
	{
		// The flag is only raised when the round was not yet won before the landing was counted.
		// Example: target 10 with 9 gathered, a landing sets the flag and makes it 10; the next
		// Update refreshes the banner, sees the target met and reports a pending victory.
		if (_gatherLanded)
		{
			_gatherLanded = false;
			GameTopBannerView.GetInstance().UpdateTargetObj();
			// Victory is tested after the banner refresh and against the counts as they stand now,
			// so landings counted in the same frame are all included.
			if (CheckVictory())
			{
				GameEngine.GetInstance().GameVictoryPending();
			}
		}
	}

	//===================================================================================
	// stage flow

	public void GotoStage(int stage)
	{
		// Only records the chosen stage on UserManager; nothing is loaded here, and
		// ReInitStageData takes its stage number as a parameter rather than reading this.
		UserManager.GetInstance().Stage = stage;
	}

	/// <summary>
	/// Must run before a round starts; everything the round reads from this class comes from here.
	/// </summary>
	public void ReInitStageData(int stage)
	{
		StageData sd = StageData.GetInstance();
		int mode, moves, colours, rescueCredit3, rescueCredit4;

		// Fresh arrays on each call, so changes the setters made during the previous round do not
		// carry over; they are passed by ref, so GetStageData can fill them or hand back others.
		_board = new int[MAX_ROW, MAX_COLUM];
		_arrow = new int[MAX_ROW, MAX_COLUM];
		_border = new int[MAX_ROW, MAX_COLUM];
		_color = new int[MAX_ROW, MAX_COLUM];
		_volution = new int[MAX_ROW, MAX_COLUM];
		_sand = new int[MAX_ROW, MAX_COLUM];
		_mud = new int[MAX_ROW, MAX_COLUM];
		// The colours output becomes cubeTypeCount below, and mode and moves become _stageMode and
		// _stageMoves.
		sd.GetStageData(stage, ref _board, ref _arrow, ref _border, ref _color, ref _volution, ref _sand, ref _mud,
			out mode, out moves, out colours);
		// Read after GetStageData; every loop below and every board query depends on these two
		// values.
		_row = sd.GetStageRow();
		_colum = sd.GetStageColum();

		_stageMode = mode;
		_stageMoves = moves;
		cubeTypeCount = colours;
		sd.GetStageTargetScore(out _targetScore, out _fullScore);
		_targetDiamondNum = sd.GetDiamondTarget();
		_pigTarget = sd.GetPigTarget();
		// The third and fourth credits go into locals and are not kept.
		_rescueTarget = sd.GetRescueTarget(out _rescueCredit1, out _rescueCredit2, out rescueCredit3, out rescueCredit4);
		_colorSeqTotal = sd.GetColorSeq();

		// Slots 1..4 only; a slot whose type is not positive stays disabled for CheckVictory and
		// the Is* helpers.
		for (int slot = 1; slot <= 4; slot++)
		{
			_gatherType[slot] = sd.GetGatherType(slot);
			_gatherTarget[slot] = sd.GetGatherTarget(slot);
			_gatherNum[slot] = 0;
			// A golden slot ignores the stored target and counts the cells StageData marks as
			// needing gold, read from StageData's layout rather than this copy. Example: 12 such
			// cells give a target of 12, and GetGatherNum later counts how many of those 12 are
			// golden on the board copy.
			if (_gatherType[slot] == GATHER_GOLDEN)
			{
				_gatherTarget[slot] = 0;
				for (int i = 0; i < _row; i++)
				{
					for (int j = 0; j < _colum; j++)
					{
						if (sd.IsBlockNeedToGolden(i, j))
						{
							_gatherTarget[slot]++;
						}
					}
				}
			}
		}

		// A key cell is a plain key, a key in cloud chain 1..3, or any code in the inclusive range
		// between the two key-cloud-chain-mud constants, so every code numbered between them is
		// counted as well.
		_stageKeyNum = 0;
		_toppestRow = 0;
		for (int i = 0; i < _row; i++)
		{
			for (int j = 0; j < _colum; j++)
			{
				if (BackgroundKey(i, j) || BackgroundKeyCloudChain1(i, j) || BackgroundKeyCloudChain2(i, j) || BackgroundKeyCloudChain3(i, j)
					|| In(i, j, StageData.BACKGROUND_KEY_CLOUD_CHAIN_1_MUD_1, StageData.BACKGROUND_KEY_CLOUD_CHAIN_3_MUD_4))
				{
					_stageKeyNum++;
				}
				// Rows are scanned from the bottom up, so the last row holding any code other than
				// 1 wins. Example: a 9-row board whose row 8 is all 1 and whose row 7 has a cell
				// gives 7. A board with no cell at all leaves it at 0.
				if (_board[i, j] != 1)
				{
					_toppestRow = i;
				}
			}
		}

		// Zeroed after loading; the gather counters were already zeroed slot by slot in the loop
		// above.
		_pigNum = 0;
		_rescueNum = 0;
		_diamondNum = 0;
		_colorSeqCount = 0;
	}

	public int StageMode
	{
		get { return _stageMode; }
	}

	/// <summary>
	/// Callers decrement this through the setter; CheckLose reads it directly.
	/// </summary>
	public int StageMoves
	{
		get { return _stageMoves; }
		set { _stageMoves = value; }
	}

	public int TargetScore
	{
		get { return _targetScore; }
	}

	public int FullScore
	{
		get { return _fullScore; }
	}

	/// <summary>
	/// Same value as the public field cubeTypeCount.
	/// </summary>
	public int CubeTypeCount
	{
		get { return cubeTypeCount; }
	}

	public int TargetDiamondNum
	{
		get { return _targetDiamondNum; }
	}

	public int PigNum
	{
		get { return _pigNum; }
	}

	// pigs to collect: the pig slot's target when pigs are gathered, else the stage's pig target
	public int PigTarget
	{
		get
		{
			// The first slot holding the pig type wins; later slots are not checked.
			for (int slot = 1; slot <= 4; slot++)
			{
				if (_gatherType[slot] == CubeConstant.CUBE_PIG)
				{
					return _gatherTarget[slot];
				}
			}
			return _pigTarget;
		}
	}

	public int RescueNum
	{
		get { return _rescueNum; }
		set { _rescueNum = value; }
	}

	/// <summary>
	/// Any index other than 1, including 0, 3 or negative values, returns the second credit.
	/// </summary>
	public int GetRescueCredit(int index)
	{
		return (index == 1) ? _rescueCredit1 : _rescueCredit2;
	}

	public int ColorSeqCount
	{
		get { return _colorSeqCount; }
		set { _colorSeqCount = value; }
	}

	public int GetColorSeq(int index)
	{
		// Out-of-range indexes return 0 instead of throwing, so callers may probe past the seven
		// entries.
		if (index < 0 || index >= _colorSeq.Length)
		{
			return 0;
		}
		return _colorSeq[index];
	}

	// keys (diamonds) the stage places on the board itself
	public int GetStageKeyNum()
	{
		// Fixed at load time by ReInitStageData, not recounted from the current board.
		return _stageKeyNum;
	}

	/// <summary>
	/// Chooses the winning rule by _stageMode; Update and CheckLose both call it, and the default
	/// branch reads the live score from GameView.
	/// </summary>
	public bool CheckVictory()
	{
		switch (_stageMode)
		{
		// Every enabled slot must reach its target. Example: slots 1 and 3 enabled with targets 10
		// and 5 and counts 10 and 4 returns false at slot 3. Golden slots are recounted from the
		// board on every call through GetGatherNum.
		case 3:
			bool anySlot = false;
			for (int slot = 1; slot <= 4; slot++)
			{
				if (GatherTargetEnable(slot))
				{
					anySlot = true;
					if (GetGatherNum(slot) < GetGatherTarget(slot))
					{
						return false;
					}
				}
			}
			// With no enabled slot this mode is never won here, since anySlot stays false.
			return anySlot;
		case (int)StageType.EStage_Carrot:
			// The diamond count only grows through AddGatherTypeN with the diamond type.
			return _diamondNum >= _targetDiamondNum;
		case 9:
			// _colorSeqCount is set from outside through ColorSeqCount; nothing here advances it.
			return _colorSeqCount >= _colorSeqTotal;
		case 12:
			// Goes through PigTarget, so a pig gather slot's target takes priority over the
			// stage's pig target.
			return _pigNum >= PigTarget;
		case (int)StageType.TRAPPED_TWO_FRUITS:
		case (int)StageType.TRAPED_TWO_FRUITS_RANDOM:
			// _rescueNum is set by callers; both trapped-fruit types share this rule.
			return _rescueNum >= _rescueTarget;
		default:
			// Every mode not listed above is won by score alone.
			return GameView.GetInstance().Score >= _targetScore;
		}
	}

	public bool CheckLose()
	{
		// A loss needs both no moves left and the goal still unmet, so a last move that reaches
		// the goal counts as a win. Example: moves 0 and score at or above target returns false.
		return _stageMoves <= 0 && !CheckVictory();
	}

	// a loss waits while gathered objects are still flying to the banner
	public bool IsPendingCheckLose()
	{
		// Either kind of flying gathered object is enough to hold the loss back, since the objects
		// still in flight may yet be counted by AddGatherTypeN.
		return GameEngine.GetInstance().FlyingGatherBulletNum > 0 || GameEngine.GetInstance().FlyingGatherBulletSpriteNum > 0;
	}

	//===================================================================================
	// progress

	public static int HighestStage
	{
		// Read from PlayerPrefs on each access; 0 when nothing has been stored.
		get { return PlayerPrefs.GetInt(HIGHEST_STAGE_RECORD, 0); }
	}

	public static bool StageLocked(int stage)
	{
		// The stage right after the highest cleared one is always open. Example: with no record,
		// stage 1 is open and stage 2 locked; after clearing stage 5, stage 6 is open and stage 7
		// locked.
		return stage > HighestStage + 1;
	}

	public static int StageStars(int stage)
	{
		// A stage never cleared, or one cleared with no stars stored, reads 0.
		return PlayerPrefs.GetInt(STAGE_STARS_RECORD_PREFIX + stage.ToString(), 0);
	}

	// a won stage: keeps its best stars and raises the highest cleared stage
	public void StageClear(int stage, int stars)
	{
		// Stars are only ever raised, so replaying a stage with fewer stars keeps the better
		// result.
		if (stars > StageStars(stage))
		{
			PlayerPrefs.SetInt(STAGE_STARS_RECORD_PREFIX + stage.ToString(), stars);
		}
		// Clearing an earlier stage again never lowers the record.
		if (stage > HighestStage)
		{
			PlayerPrefs.SetInt(HIGHEST_STAGE_RECORD, stage);
		}
		// Written out at once, so a crash right after a win does not lose the result.
		PlayerPrefs.Save();
	}

	public void ResetAllStages()
	{
		// The loop bound reads the record on every pass, which is why the record is zeroed only
		// after the loop; star keys for stages above the recorded highest are left as they are.
		for (int stage = 1; stage <= HighestStage; stage++)
		{
			PlayerPrefs.SetInt(STAGE_STARS_RECORD_PREFIX + stage.ToString(), 0);
		}
		PlayerPrefs.SetInt(HIGHEST_STAGE_RECORD, 0);
		PlayerPrefs.Save();
	}

	// the server knows a higher cleared stage than this device
	public void SyncToStageByFacebook(int level)
	{
		// Only raises the local record, never lowers it, so a lower server value leaves the
		// device's progress in place.
		if (level > HighestStage)
		{
			PlayerPrefs.SetInt(HIGHEST_STAGE_RECORD, level);
			PlayerPrefs.Save();
		}
	}

	//===================================================================================
	// gathering

	public int GetGatherType(int slot)
	{
		// The slot is not range-checked: 0 returns the unused element (always 0) and anything
		// above 4 throws IndexOutOfRangeException.
		return _gatherType[slot];
	}

	public bool GatherTargetEnable(int slot)
	{
		// Zero or negative types mean the slot is off; index 0 is therefore always off.
		return _gatherType[slot] > 0;
	}

	public bool NeedUpdateTargetObjs(int slot)
	{
		// Gives the same answer as GatherTargetEnable; any enabled slot needs its banner object
		// refreshed.
		return GatherTargetEnable(slot);
	}

	public int GetGatherTarget(int slot)
	{
		return _gatherTarget[slot];
	}

	public int GetGatherNum(int slot)
	{
		// A golden slot ignores _gatherNum and recounts the board copy on every call: cells
		// StageData marks as needing gold that are golden now. Example: 12 marked cells of which 5
		// are BACKGROUND_GOLDEN returns 5.
		if (_gatherType[slot] == GATHER_GOLDEN)
		{
			int num = 0;
			for (int i = 0; i < _row; i++)
			{
				for (int j = 0; j < _colum; j++)
				{
					if (StageData.GetInstance().IsBlockNeedToGolden(i, j) && BackgroundGolden(i, j))
					{
						num++;
					}
				}
			}
			return num;
		}
		// For other slots this is the running total kept by AddGatherTypeN.
		return _gatherNum[slot];
	}

	public void AddGatherType(int gatherType)
	{
		// Counts a single object; all counting goes through AddGatherTypeN.
		AddGatherTypeN(gatherType, 1);
	}

	/// <summary>
	/// Counts count objects of one type toward the first slot holding that type and, separately,
	/// toward the pig and diamond counters, so one landing can advance both a slot and _pigNum.
	/// </summary>
	public void AddGatherTypeN(int cubeType, int count)
	{
		// Tested before the landing is counted, so landings after the goal is already met do not
		// raise the flag, while a landing that completes the goal does and lets Update report the
		// victory.
		_gatherLanded = _gatherLanded || !CheckVictory();
		// every egg stage counts for the egg target, as StageData.GetGatherType maps them
		if (cubeType >= StageData.BACKGROUND_EGG_1 && cubeType <= StageData.BACKGROUND_EGG_4)
		{
			cubeType = StageData.BACKGROUND_EGG_4;
		}
		// Only the first matching slot is credited; if two slots hold the same type, the second
		// never grows.
		for (int slot = 1; slot <= 4; slot++)
		{
			if (_gatherType[slot] == cubeType)
			{
				_gatherNum[slot] += count;
				break;
			}
		}
		// The pig and diamond counters do not depend on the slots, so they grow even on stages
		// without such a slot.
		if (cubeType == CubeConstant.CUBE_PIG)
		{
			_pigNum += count;
		}
		if (cubeType == CubeConstant.CUBE_DIAMOND)
		{
			_diamondNum += count;
		}
	}

	/// <summary>
	/// Inclusive range over slots 1..4; a disabled slot holds 0 and matches only ranges that
	/// contain 0.
	/// </summary>
	bool HasGatherType(int from, int to)
	{
		for (int slot = 1; slot <= 4; slot++)
		{
			if (_gatherType[slot] >= from && _gatherType[slot] <= to)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// The positive check keeps disabled slots out: without it, asking about type 0 would match any
	/// empty slot.
	/// </summary>
	public bool IsCubeTypeInGather(int cubeType) { return cubeType > 0 && HasGatherType(cubeType, cubeType); }
	public bool CubeTypeInGather(int cubeType) { return IsCubeTypeInGather(cubeType); }

	/// <summary>
	/// Each helper tests the slot types against a fixed inclusive range; IsGatherTrapped, for
	/// example, is true for either 22 or 23, so it covers both IsGatherRescue and
	/// IsGatherRescueInMud.
	/// </summary>
	public bool IsGatherMud() { return HasGatherType(18, 18); }
	public bool IsGatherTrapped() { return HasGatherType(22, 23); }
	public bool IsGatherRescue() { return HasGatherType(22, 22); }
	public bool IsGatherRescueInMud() { return HasGatherType(23, 23); }
	public bool IsGatherEnemy() { return HasGatherType(24, 26); }
	public bool IsGatherBird() { return HasGatherType(35, 35); }
	public bool IsGatherFlower() { return HasGatherType(36, 38); }
	public bool IsGatherMushroom() { return HasGatherType(8, 8); }
	public bool IsGatherCube6() { return HasGatherType(6, 6); }
	public bool IsGatherDiamond() { return HasGatherType(64, 64); }
	public bool IsGatherPig() { return HasGatherType(65, 65); }
	public bool IsGatherMusk() { return HasGatherType(602, 605); }
	public bool IsGatherChain() { return HasGatherType(606, 606); }
	public bool IsGatherSuperBlock() { return HasGatherType(663, 663); }
	/// <summary>
	/// Tests the same type as IsGatherSuperBlock.
	/// </summary>
	public bool IsGather5Power() { return HasGatherType(663, 663); }
	public bool IsGatherSand() { return HasGatherType(664, 664); }
	public bool IsGatherFoam() { return HasGatherType(666, 666); }
	public bool IsGatherFoamFix() { return HasGatherType(702, 702); }
	public bool IsGatherCandy() { return HasGatherType(716, 716); }
	public bool IsGatherBall() { return HasGatherType(745, 745); }
	public bool IsGatherPiggy() { return HasGatherType(747, 747); }
	public bool IsGatherUFO() { return HasGatherType(751, 751); }
	public bool IsGatherHat() { return HasGatherType(752, 752); }
	/// <summary>
	/// True for either of two separate types.
	/// </summary>
	public bool IsGatherWindmill() { return HasGatherType(759, 759) || HasGatherType(790, 790); }
	public bool IsGatherEggy() { return HasGatherType(763, 763); }
	public bool IsGatherBowling() { return HasGatherType(765, 765); }
	public bool IsGatherPan() { return HasGatherType(769, 769); }
	public bool IsGatherBear() { return HasGatherType(773, 773); }
	public bool IsGatherBomb5() { return HasGatherType(786, 786); }
	public bool IsGatherSpreadIce() { return HasGatherType(787, 787); }
	public bool IsGatherCase() { return HasGatherType(880, 880); }
	public bool IsGatherTwoLight() { return HasGatherType(948, 948); }
	public bool IsGatherIceHeart() { return HasGatherType(956, 958); }
	public bool IsGatherDriftingBottle() { return HasGatherType(960, 960); }

	// eggs are born as the first egg stage
	public int GetGatherBirtStartType()
	{
		// Births use the first egg code while AddGatherTypeN folds every egg code into
		// BACKGROUND_EGG_4, so slots have to hold the fourth code to count eggs.
		return StageData.BACKGROUND_EGG_1;
	}

	/// <summary>
	/// Birth settings are read from StageData on each call; nothing about births is cached here.
	/// </summary>
	public bool IsBirthBall() { return StageData.GetInstance().IsBirthBall(); }
	public bool IsBirthDarts() { return StageData.GetInstance().IsBirthDarts(); }
	public bool IsBirthSailBoat() { return StageData.GetInstance().IsBirthSailBoat(); }
	public int GetBirthDartsRate() { return StageData.GetInstance().GetBirthDartsRate(); }
	public int GetBirthSailBoatRate() { return StageData.GetInstance().GetBirthSailBoatRate(); }

	//===================================================================================
	// layout

	public int GetActuralColumNum() { return StageData.GetInstance().GetActuralColumNum(); }
	/// <summary>
	/// Both come straight from StageData on each call, not from _row and _colum.
	/// </summary>
	public int GetActuralRowNum() { return StageData.GetInstance().GetActuralRowNum(); }

	// the highest row holding a cell: cubes and diamonds are born there
	public int GetToppestRow()
	{
		// Fixed when the stage loads; later changes to the board do not move it.
		return _toppestRow;
	}

	// the lowest row of column y holding a cell
	public int GetBottomRow(int y)
	{
		// Walks up from row 0 to the first cell that is not a wall (no cell, sun or outside).
		// Example: rows 0 and 1 of column y hold 1 and row 2 is blank, so it returns 2. A column
		// without any cell, or a y off the board, also returns 0, the same as a column starting at
		// row 0.
		for (int i = 0; i < _row; i++)
		{
			if (!BackgroundBlockWall(i, y))
			{
				return i;
			}
		}
		return 0;
	}

	// no diamond is born in a column without a cell in the birth row
	public bool IsDiamondForbiddenBirthInColum(int y)
	{
		// Uses the wall test, so a sun in the birth row forbids the column as well, and any column
		// off the board is forbidden.
		return BackgroundBlockWall(_toppestRow, y);
	}

	// rows of the (up to) 10 x 9 view and the columns without any cell at each edge
	int ViewRows()
	{
		// Caps the rows considered at 10: a 12-row stage gives 10 and a 7-row stage gives 7.
		return (_row < 10) ? _row : 10;
	}

	bool EmptyColum(int y)
	{
		// Only the view rows count, so a column empty in rows 0..9 but with cells higher up is
		// still treated as empty. An off-board column reads -1 and is never empty.
		for (int i = 0; i < ViewRows(); i++)
		{
			if (Cell(i, y) != 1)
			{
				return false;
			}
		}
		return true;
	}

	bool EmptyRow(int x)
	{
		// Checks every column of row x; an off-board row reads -1 and is not empty.
		for (int j = 0; j < _colum; j++)
		{
			if (Cell(x, j) != 1)
			{
				return false;
			}
		}
		return true;
	}

	public int GetLeftGap()
	{
		// Counts empty columns from the left edge. Example: 9 columns with columns 0 and 1 empty
		// and column 2 not gives 2. A board with no cell in its view rows gives _colum.
		int gap = 0;
		while (gap < _colum && EmptyColum(gap)) gap++;
		return gap;
	}

	public int GetRightGap()
	{
		// The mirror of GetLeftGap from column _colum - 1 inward. Example: column 8 empty and
		// column 7 not gives 1.
		int gap = 0;
		while (gap < _colum && EmptyColum(_colum - 1 - gap)) gap++;
		return gap;
	}

	public int GetBottomGap()
	{
		// Counts empty rows from row 0 upward, never past the view rows.
		int gap = 0;
		while (gap < ViewRows() && EmptyRow(gap)) gap++;
		return gap;
	}

	public int GetTopGap()
	{
		// Starts at the top view row, not the top board row: on a 14-row stage the scan begins at
		// row 9, so rows 10..13 never count.
		int gap = 0;
		while (gap < ViewRows() && EmptyRow(ViewRows() - 1 - gap)) gap++;
		return gap;
	}

	//===================================================================================
	// board cells (codes: StageData.BACKGROUND_*)

	bool InBoard(int x, int y)
	{
		// The null check lets board queries made before ReInitStageData return out-of-board values
		// rather than throw.
		return _board != null && x >= 0 && x < _row && y >= 0 && y < _colum;
	}

	int Cell(int x, int y)
	{
		// -1 marks outside the board; the wall predicates treat it as a wall and the Is and In
		// tests match it to none of the codes they use.
		if (!InBoard(x, y))
		{
			return -1;
		}
		return _board[x, y];
	}

	bool Is(int x, int y, int v)
	{
		return Cell(x, y) == v;
	}

	bool In(int x, int y, int from, int to)
	{
		int t = Cell(x, y);
		// Both bounds are inclusive.
		return t >= from && t <= to;
	}

	void SetCell(int x, int y, int v)
	{
		// Writes outside the board are dropped without notice.
		if (InBoard(x, y))
		{
			_board[x, y] = v;
		}
	}

	/// <summary>
	/// The raw code, -1 outside the board; used where an object on the board turns into the cube of
	/// the same type.
	/// </summary>
	public int GetBackgroundBlockType(int x, int y)
	{
		return Cell(x, y);
	}

	/// <summary>
	/// Blank is code 0: a plain cell with nothing on it.
	/// </summary>
	public void SetBackgroundBlank(int x, int y) { SetCell(x, y, 0); }
	public void SetBackgroundGold(int x, int y) { SetCell(x, y, StageData.BACKGROUND_GOLDEN); }
	public void SetBackgroundMud1(int x, int y) { SetCell(x, y, StageData.BACKGROUND_MUD_1); }
	public void SetBackgroundMud2(int x, int y) { SetCell(x, y, StageData.BACKGROUND_MUD_2); }
	public void SetBackgroundMud3(int x, int y) { SetCell(x, y, StageData.BACKGROUND_MUD_3); }
	public void SetBackgroundMud4(int x, int y) { SetCell(x, y, StageData.BACKGROUND_MUD_4); }

	// no cell (1) is a wall; so is the sun, which never holds a cube; outside the board is wall
	public bool BackgroundBlockWall(int x, int y) { int t = Cell(x, y); return t == -1 || t == 1 || t == StageData.BACKGROUND_SUN; }
	/// <summary>
	/// Like BackgroundBlockWall but without the sun, so a sun cell is not a wall here.
	/// </summary>
	public bool BackgroundWallSingle(int x, int y) { int t = Cell(x, y); return t == -1 || t == 1; }
	/// <summary>
	/// Same test as BackgroundWallSingle.
	/// </summary>
	public bool BackgroundWallNoBg(int x, int y) { int t = Cell(x, y); return t == -1 || t == 1; }
	public bool BackgroundBlockBlank(int x, int y) { return Is(x, y, 0); }
	public bool BackgroundGolden(int x, int y) { return Is(x, y, StageData.BACKGROUND_GOLDEN); }
	public bool BackgroundBlockGold(int x, int y) { return Is(x, y, StageData.BACKGROUND_GOLDEN); }
	public bool BackgroundSun(int x, int y) { return Is(x, y, StageData.BACKGROUND_SUN); }
	public bool BackgroundBlockBlankNoCube(int x, int y) { return Is(x, y, StageData.BACKGROUND_BLANK_NO_CUBE); }
	public bool BackgroundBlankNoCubeMud1(int x, int y) { return Is(x, y, 14); }
	public bool BackgroundBlankNoCubeMud2(int x, int y) { return Is(x, y, 15); }
	public bool BackgroundBlankNoCubeMud3(int x, int y) { return Is(x, y, 16); }
	public bool BackgroundBlankNoCubeMud4(int x, int y) { return Is(x, y, StageData.BACKGROUND_BLANK_NO_CUBE_MUD_4); }
	public bool BackgroundBlockBlankTrappedFruit(int x, int y) { return Is(x, y, StageData.BACKGROUND_BLANK_TRAPPED_FRUIT); }
	public bool BackgroundBlockTrappedInMudFruit(int x, int y) { return Is(x, y, StageData.BACKGROUND_BLANK_TRAPPED_INMUD_FRUIT); }

	public bool BackgroundMud1(int x, int y) { return Is(x, y, StageData.BACKGROUND_MUD_1); }
	public bool BackgroundMud2(int x, int y) { return Is(x, y, StageData.BACKGROUND_MUD_2); }
	public bool BackgroundMud3(int x, int y) { return Is(x, y, StageData.BACKGROUND_MUD_3); }
	public bool BackgroundMud4(int x, int y) { return Is(x, y, StageData.BACKGROUND_MUD_4); }
	/// <summary>
	/// Any code in the inclusive range between BACKGROUND_MUD_1 and BACKGROUND_MUD_4 counts, so the
	/// four mud codes must stay numbered inside that range.
	/// </summary>
	public bool BackgroundMudAll(int x, int y) { return In(x, y, StageData.BACKGROUND_MUD_1, StageData.BACKGROUND_MUD_4); }

	/// <summary>
	/// Chains 1..5 are the literal codes 3..7.
	/// </summary>
	public bool BackgroundBlockChain1(int x, int y) { return Is(x, y, 3); }
	public bool BackgroundBlockChain2(int x, int y) { return Is(x, y, 4); }
	public bool BackgroundBlockChain3(int x, int y) { return Is(x, y, 5); }
	public bool BackgroundBlockChain4(int x, int y) { return Is(x, y, 6); }
	public bool BackgroundBlockChain5(int x, int y) { return Is(x, y, 7); }

	public bool BackgroundMushroom1(int x, int y) { return Is(x, y, 8); }
	public bool BackgroundMushroom2(int x, int y) { return Is(x, y, 9); }
	public bool BackgroundMushroom3(int x, int y) { return Is(x, y, StageData.BACKGROUND_MUSHROOM_3); }
	public bool BackgroundMushroom4(int x, int y) { return Is(x, y, StageData.BACKGROUND_MUSHROOM_4); }
	public bool BackgroundMushroom5(int x, int y) { return Is(x, y, StageData.BACKGROUND_MUSHROOM_5); }
	/// <summary>
	/// Two inclusive ranges: 8 up to BACKGROUND_MUSHROOM_5, and the mushroom-in-mud range; every
	/// code in either range counts, not only the ones with their own predicate.
	/// </summary>
	public bool BackgroundMushroomAll(int x, int y) { return In(x, y, 8, StageData.BACKGROUND_MUSHROOM_5) || In(x, y, StageData.BACKGROUND_MUSHROOM_1_MUD_1, StageData.BACKGROUND_MUSHROOM_5_MUD_4); }
	public bool BackgroundBlankMushroom1Mud1(int x, int y) { return Is(x, y, StageData.BACKGROUND_MUSHROOM_1_MUD_1); }
	public bool BackgroundBlankMushroom1Mud2(int x, int y) { return Is(x, y, StageData.BACKGROUND_MUSHROOM_1_MUD_2); }
	public bool BackgroundBlankMushroom1Mud3(int x, int y) { return Is(x, y, StageData.BACKGROUND_MUSHROOM_1_MUD_3); }
	public bool BackgroundBlankMushroom1Mud4(int x, int y) { return Is(x, y, StageData.BACKGROUND_MUSHROOM_1_MUD_4); }
	public bool BackgroundBlankMushroom2Mud1(int x, int y) { return Is(x, y, StageData.BACKGROUND_MUSHROOM_2_MUD_1); }
	public bool BackgroundBlankMushroom2Mud2(int x, int y) { return Is(x, y, StageData.BACKGROUND_MUSHROOM_2_MUD_2); }
	public bool BackgroundBlankMushroom2Mud3(int x, int y) { return Is(x, y, StageData.BACKGROUND_MUSHROOM_2_MUD_3); }
	public bool BackgroundBlankMushroom2Mud4(int x, int y) { return Is(x, y, StageData.BACKGROUND_MUSHROOM_2_MUD_4); }
	public bool BackgroundBlankMushroom3Mud1(int x, int y) { return Is(x, y, StageData.BACKGROUND_MUSHROOM_3_MUD_1); }
	public bool BackgroundBlankMushroom3Mud2(int x, int y) { return Is(x, y, StageData.BACKGROUND_MUSHROOM_3_MUD_2); }
	public bool BackgroundBlankMushroom3Mud3(int x, int y) { return Is(x, y, StageData.BACKGROUND_MUSHROOM_3_MUD_3); }
	public bool BackgroundBlankMushroom3Mud4(int x, int y) { return Is(x, y, StageData.BACKGROUND_MUSHROOM_3_MUD_4); }
	public bool BackgroundBlankMushroom4Mud1(int x, int y) { return Is(x, y, StageData.BACKGROUND_MUSHROOM_4_MUD_1); }
	public bool BackgroundBlankMushroom4Mud2(int x, int y) { return Is(x, y, StageData.BACKGROUND_MUSHROOM_4_MUD_2); }
	public bool BackgroundBlankMushroom4Mud3(int x, int y) { return Is(x, y, StageData.BACKGROUND_MUSHROOM_4_MUD_3); }
	public bool BackgroundBlankMushroom4Mud4(int x, int y) { return Is(x, y, StageData.BACKGROUND_MUSHROOM_4_MUD_4); }
	public bool BackgroundBlankMushroom5Mud1(int x, int y) { return Is(x, y, StageData.BACKGROUND_MUSHROOM_5_MUD_1); }
	public bool BackgroundBlankMushroom5Mud2(int x, int y) { return Is(x, y, StageData.BACKGROUND_MUSHROOM_5_MUD_2); }
	public bool BackgroundBlankMushroom5Mud3(int x, int y) { return Is(x, y, StageData.BACKGROUND_MUSHROOM_5_MUD_3); }
	public bool BackgroundBlankMushroom5Mud4(int x, int y) { return Is(x, y, StageData.BACKGROUND_MUSHROOM_5_MUD_4); }

	public bool BackgroundBlockEnemy1(int x, int y) { return Is(x, y, StageData.BACKGROUND_FRUIT_ENEMY_1); }
	public bool BackgroundBlockEnemy2(int x, int y) { return Is(x, y, StageData.BACKGROUND_FRUIT_ENEMY_2); }
	public bool BackgroundBlockEnemy3(int x, int y) { return Is(x, y, StageData.BACKGROUND_FRUIT_ENEMY_3); }
	/// <summary>
	/// Two inclusive ranges, like BackgroundMushroomAll: the plain enemies and the enemies in mud.
	/// </summary>
	public bool BackgroundBlockEnemyAll(int x, int y) { return In(x, y, StageData.BACKGROUND_FRUIT_ENEMY_1, StageData.BACKGROUND_FRUIT_ENEMY_3) || In(x, y, StageData.BACKGROUND_FRUIT_ENEMY_1_MUD_1, StageData.BACKGROUND_FRUIT_ENEMY_3_MUD_4); }
	public bool BackgroundEnemy1Mud1(int x, int y) { return Is(x, y, StageData.BACKGROUND_FRUIT_ENEMY_1_MUD_1); }
	public bool BackgroundEnemy1Mud2(int x, int y) { return Is(x, y, StageData.BACKGROUND_FRUIT_ENEMY_1_MUD_2); }
	public bool BackgroundEnemy1Mud3(int x, int y) { return Is(x, y, StageData.BACKGROUND_FRUIT_ENEMY_1_MUD_3); }
	public bool BackgroundEnemy1Mud4(int x, int y) { return Is(x, y, StageData.BACKGROUND_FRUIT_ENEMY_1_MUD_4); }
	public bool BackgroundEnemy2Mud1(int x, int y) { return Is(x, y, StageData.BACKGROUND_FRUIT_ENEMY_2_MUD_1); }
	public bool BackgroundEnemy2Mud2(int x, int y) { return Is(x, y, StageData.BACKGROUND_FRUIT_ENEMY_2_MUD_2); }
	public bool BackgroundEnemy2Mud3(int x, int y) { return Is(x, y, StageData.BACKGROUND_FRUIT_ENEMY_2_MUD_3); }
	public bool BackgroundEnemy2Mud4(int x, int y) { return Is(x, y, StageData.BACKGROUND_FRUIT_ENEMY_2_MUD_4); }
	public bool BackgroundEnemy3Mud1(int x, int y) { return Is(x, y, StageData.BACKGROUND_FRUIT_ENEMY_3_MUD_1); }
	public bool BackgroundEnemy3Mud2(int x, int y) { return Is(x, y, StageData.BACKGROUND_FRUIT_ENEMY_3_MUD_2); }
	public bool BackgroundEnemy3Mud3(int x, int y) { return Is(x, y, StageData.BACKGROUND_FRUIT_ENEMY_3_MUD_3); }
	public bool BackgroundEnemy3Mud4(int x, int y) { return Is(x, y, StageData.BACKGROUND_FRUIT_ENEMY_3_MUD_4); }

	public bool BackgroundBlankFruitBug(int x, int y) { return Is(x, y, StageData.BACKGROUND_BUG); }
	public bool BackgroundBugMud1(int x, int y) { return Is(x, y, StageData.BACKGROUND_BUG_MUD_1); }
	public bool BackgroundBugMud2(int x, int y) { return Is(x, y, StageData.BACKGROUND_BUG_MUD_2); }
	public bool BackgroundBugMud3(int x, int y) { return Is(x, y, StageData.BACKGROUND_BUG_MUD_3); }
	public bool BackgroundBugMud4(int x, int y) { return Is(x, y, StageData.BACKGROUND_BUG_MUD_4); }
	public bool BackgroundBugChain1(int x, int y) { return Is(x, y, StageData.BACKGROUND_BUG_CHAIN_1); }
	/// <summary>
	/// Chain n is BACKGROUND_BUG_CHAIN_1 + n - 1, so bug chains 1..5 occupy five consecutive codes.
	/// </summary>
	public bool BackgroundBugChain2(int x, int y) { return Is(x, y, StageData.BACKGROUND_BUG_CHAIN_1 + 1); }
	public bool BackgroundBugChain3(int x, int y) { return Is(x, y, StageData.BACKGROUND_BUG_CHAIN_1 + 2); }
	public bool BackgroundBugChain4(int x, int y) { return Is(x, y, StageData.BACKGROUND_BUG_CHAIN_1 + 3); }
	public bool BackgroundBugChain5(int x, int y) { return Is(x, y, StageData.BACKGROUND_BUG_CHAIN_1 + 4); }

	public bool BackgroundFlower1(int x, int y) { return Is(x, y, StageData.BACKGROUND_FLOWER_1); }
	public bool BackgroundPumpkin1(int x, int y) { return Is(x, y, StageData.BACKGROUND_PUMPKIN_1); }
	public bool BackgroundPumpkin2(int x, int y) { return Is(x, y, StageData.BACKGROUND_PUMPKIN_2); }
	public bool BackgroundPumpkin3(int x, int y) { return Is(x, y, StageData.BACKGROUND_PUMPKIN_3); }
	public bool BackgroundPumpkin4(int x, int y) { return Is(x, y, StageData.BACKGROUND_PUMPKIN_4); }
	public bool BackgroundKey(int x, int y) { return Is(x, y, StageData.BACKGROUND_KEY); }
	public bool BackgroundHoney(int x, int y) { return Is(x, y, StageData.BACKGROUND_HONEY); }
	public bool BackgroundHoneyPot1(int x, int y) { return Is(x, y, StageData.BACKGROUND_HONEY_POT_1); }
	public bool BackgroundHoneyPot2(int x, int y) { return Is(x, y, StageData.BACKGROUND_HONEY_POT_2); }
	public bool BackgroundHoneyPot3(int x, int y) { return Is(x, y, StageData.BACKGROUND_HONEY_POT_3); }

	public bool BackgroundChain1Mud1(int x, int y) { return Is(x, y, StageData.BACKGROUND_CHAIN_1_MUD_1); }
	public bool BackgroundChain1Mud2(int x, int y) { return Is(x, y, StageData.BACKGROUND_CHAIN_1_MUD_2); }
	public bool BackgroundChain1Mud3(int x, int y) { return Is(x, y, StageData.BACKGROUND_CHAIN_1_MUD_3); }
	public bool BackgroundChain1Mud4(int x, int y) { return Is(x, y, StageData.BACKGROUND_CHAIN_1_MUD_4); }
	public bool BackgroundChain2Mud1(int x, int y) { return Is(x, y, StageData.BACKGROUND_CHAIN_2_MUD_1); }
	public bool BackgroundChain2Mud2(int x, int y) { return Is(x, y, StageData.BACKGROUND_CHAIN_2_MUD_2); }
	public bool BackgroundChain2Mud3(int x, int y) { return Is(x, y, StageData.BACKGROUND_CHAIN_2_MUD_3); }
	public bool BackgroundChain2Mud4(int x, int y) { return Is(x, y, StageData.BACKGROUND_CHAIN_2_MUD_4); }
	public bool BackgroundChain3Mud1(int x, int y) { return Is(x, y, StageData.BACKGROUND_CHAIN_3_MUD_1); }
	public bool BackgroundChain3Mud2(int x, int y) { return Is(x, y, StageData.BACKGROUND_CHAIN_3_MUD_2); }
	public bool BackgroundChain3Mud3(int x, int y) { return Is(x, y, StageData.BACKGROUND_CHAIN_3_MUD_3); }
	public bool BackgroundChain3Mud4(int x, int y) { return Is(x, y, StageData.BACKGROUND_CHAIN_3_MUD_4); }
	public bool BackgroundChain4Mud1(int x, int y) { return Is(x, y, StageData.BACKGROUND_CHAIN_4_MUD_1); }
	public bool BackgroundChain4Mud2(int x, int y) { return Is(x, y, StageData.BACKGROUND_CHAIN_4_MUD_2); }
	public bool BackgroundChain4Mud3(int x, int y) { return Is(x, y, StageData.BACKGROUND_CHAIN_4_MUD_3); }
	public bool BackgroundChain4Mud4(int x, int y) { return Is(x, y, StageData.BACKGROUND_CHAIN_4_MUD_4); }
	public bool BackgroundChain5Mud1(int x, int y) { return Is(x, y, StageData.BACKGROUND_CHAIN_5_MUD_1); }
	public bool BackgroundChain5Mud2(int x, int y) { return Is(x, y, StageData.BACKGROUND_CHAIN_5_MUD_2); }
	public bool BackgroundChain5Mud3(int x, int y) { return Is(x, y, StageData.BACKGROUND_CHAIN_5_MUD_3); }
	public bool BackgroundChain5Mud4(int x, int y) { return Is(x, y, StageData.BACKGROUND_CHAIN_5_MUD_4); }

	public bool BackgroundCloudChain1(int x, int y) { return Is(x, y, StageData.BACKGROUND_CLOUD_CHAIN_1); }
	public bool BackgroundCloudChain2(int x, int y) { return Is(x, y, StageData.BACKGROUND_CLOUD_CHAIN_2); }
	public bool BackgroundCloudChain3(int x, int y) { return Is(x, y, StageData.BACKGROUND_CLOUD_CHAIN_3); }
	public bool BackgroundCloudChain1Mud1(int x, int y) { return Is(x, y, StageData.BACKGROUND_CLOUD_CHAIN_1_MUD_1); }
	public bool BackgroundCloudChain1Mud2(int x, int y) { return Is(x, y, StageData.BACKGROUND_CLOUD_CHAIN_1_MUD_2); }
	public bool BackgroundCloudChain1Mud3(int x, int y) { return Is(x, y, StageData.BACKGROUND_CLOUD_CHAIN_1_MUD_3); }
	public bool BackgroundCloudChain1Mud4(int x, int y) { return Is(x, y, StageData.BACKGROUND_CLOUD_CHAIN_1_MUD_4); }
	public bool BackgroundCloudChain2Mud1(int x, int y) { return Is(x, y, StageData.BACKGROUND_CLOUD_CHAIN_2_MUD_1); }
	public bool BackgroundCloudChain2Mud2(int x, int y) { return Is(x, y, StageData.BACKGROUND_CLOUD_CHAIN_2_MUD_2); }
	public bool BackgroundCloudChain2Mud3(int x, int y) { return Is(x, y, StageData.BACKGROUND_CLOUD_CHAIN_2_MUD_3); }
	public bool BackgroundCloudChain2Mud4(int x, int y) { return Is(x, y, StageData.BACKGROUND_CLOUD_CHAIN_2_MUD_4); }
	public bool BackgroundCloudChain3Mud1(int x, int y) { return Is(x, y, StageData.BACKGROUND_CLOUD_CHAIN_3_MUD_1); }
	public bool BackgroundCloudChain3Mud2(int x, int y) { return Is(x, y, StageData.BACKGROUND_CLOUD_CHAIN_3_MUD_2); }
	public bool BackgroundCloudChain3Mud3(int x, int y) { return Is(x, y, StageData.BACKGROUND_CLOUD_CHAIN_3_MUD_3); }
	public bool BackgroundCloudChain3Mud4(int x, int y) { return Is(x, y, StageData.BACKGROUND_CLOUD_CHAIN_3_MUD_4); }

	public bool BackgroundKeyCloudChain1(int x, int y) { return Is(x, y, StageData.BACKGROUND_KEY_CLOUD_CHAIN_1); }
	public bool BackgroundKeyCloudChain2(int x, int y) { return Is(x, y, StageData.BACKGROUND_KEY_CLOUD_CHAIN_2); }
	public bool BackgroundKeyCloudChain3(int x, int y) { return Is(x, y, StageData.BACKGROUND_KEY_CLOUD_CHAIN_3); }
	public bool BackgroundKeyCloudChain1Mud1(int x, int y) { return Is(x, y, StageData.BACKGROUND_KEY_CLOUD_CHAIN_1_MUD_1); }
	public bool BackgroundKeyCloudChain1Mud2(int x, int y) { return Is(x, y, StageData.BACKGROUND_KEY_CLOUD_CHAIN_1_MUD_2); }
	public bool BackgroundKeyCloudChain1Mud3(int x, int y) { return Is(x, y, StageData.BACKGROUND_KEY_CLOUD_CHAIN_1_MUD_3); }
	public bool BackgroundKeyCloudChain1Mud4(int x, int y) { return Is(x, y, StageData.BACKGROUND_KEY_CLOUD_CHAIN_1_MUD_4); }
	public bool BackgroundKeyCloudChain2Mud1(int x, int y) { return Is(x, y, StageData.BACKGROUND_KEY_CLOUD_CHAIN_2_MUD_1); }
	public bool BackgroundKeyCloudChain2Mud2(int x, int y) { return Is(x, y, StageData.BACKGROUND_KEY_CLOUD_CHAIN_2_MUD_2); }
	public bool BackgroundKeyCloudChain2Mud3(int x, int y) { return Is(x, y, StageData.BACKGROUND_KEY_CLOUD_CHAIN_2_MUD_3); }
	public bool BackgroundKeyCloudChain2Mud4(int x, int y) { return Is(x, y, StageData.BACKGROUND_KEY_CLOUD_CHAIN_2_MUD_4); }
	public bool BackgroundKeyCloudChain3Mud1(int x, int y) { return Is(x, y, StageData.BACKGROUND_KEY_CLOUD_CHAIN_3_MUD_1); }
	public bool BackgroundKeyCloudChain3Mud2(int x, int y) { return Is(x, y, StageData.BACKGROUND_KEY_CLOUD_CHAIN_3_MUD_2); }
	public bool BackgroundKeyCloudChain3Mud3(int x, int y) { return Is(x, y, StageData.BACKGROUND_KEY_CLOUD_CHAIN_3_MUD_3); }
	public bool BackgroundKeyCloudChain3Mud4(int x, int y) { return Is(x, y, StageData.BACKGROUND_KEY_CLOUD_CHAIN_3_MUD_4); }

	// cloud wall i in mud j: 99 + 4 * (i - 1) + (j - 1)
	public bool BackgroundCloudWall1(int x, int y) { return Is(x, y, StageData.BACKGROUND_CLOUD_WALL_1); }
	public bool BackgroundCloudWall2(int x, int y) { return Is(x, y, StageData.BACKGROUND_CLOUD_WALL_2); }
	public bool BackgroundCloudWall3(int x, int y) { return Is(x, y, StageData.BACKGROUND_CLOUD_WALL_3); }
	/// <summary>
	/// Ends at 110, the formula's value for wall 3 in mud 4: 99 + 4 * 2 + 3 = 110. Likewise wall 2
	/// in mud 3 is 99 + 4 + 2 = 105.
	/// </summary>
	public bool BackgroundCloudWallAll(int x, int y) { return In(x, y, StageData.BACKGROUND_CLOUD_WALL_1, 110); }
	public bool BackgroundCloudWall1Mud1(int x, int y) { return Is(x, y, 99); }
	public bool BackgroundCloudWall1Mud2(int x, int y) { return Is(x, y, StageData.BACKGROUND_CLOUD_WALL_1_MUD_2); }
	public bool BackgroundCloudWall1Mud3(int x, int y) { return Is(x, y, 101); }
	public bool BackgroundCloudWall1Mud4(int x, int y) { return Is(x, y, 102); }
	public bool BackgroundCloudWall2Mud1(int x, int y) { return Is(x, y, 103); }
	public bool BackgroundCloudWall2Mud2(int x, int y) { return Is(x, y, 104); }
	public bool BackgroundCloudWall2Mud3(int x, int y) { return Is(x, y, 105); }
	public bool BackgroundCloudWall2Mud4(int x, int y) { return Is(x, y, 106); }
	public bool BackgroundCloudWall3Mud1(int x, int y) { return Is(x, y, 107); }
	public bool BackgroundCloudWall3Mud2(int x, int y) { return Is(x, y, 108); }
	public bool BackgroundCloudWall3Mud3(int x, int y) { return Is(x, y, 109); }
	public bool BackgroundCloudWall3Mud4(int x, int y) { return Is(x, y, 110); }

	public bool BackgroundMusk1(int x, int y) { return Is(x, y, StageData.BACKGROUND_MUSK_1); }
	public bool BackgroundMusk2(int x, int y) { return Is(x, y, StageData.BACKGROUND_MUSK_2); }
	public bool BackgroundMusk3(int x, int y) { return Is(x, y, StageData.BACKGROUND_MUSK_3); }
	public bool BackgroundMusk1Mud1(int x, int y) { return Is(x, y, StageData.BACKGROUND_MUSK_1_MUD_1); }
	public bool BackgroundMusk1Mud2(int x, int y) { return Is(x, y, StageData.BACKGROUND_MUSK_1_MUD_2); }
	public bool BackgroundMusk1Mud3(int x, int y) { return Is(x, y, StageData.BACKGROUND_MUSK_1_MUD_3); }
	public bool BackgroundMusk1Mud4(int x, int y) { return Is(x, y, StageData.BACKGROUND_MUSK_1_MUD_4); }
	public bool BackgroundMusk2Mud1(int x, int y) { return Is(x, y, StageData.BACKGROUND_MUSK_2_MUD_1); }
	public bool BackgroundMusk2Mud2(int x, int y) { return Is(x, y, StageData.BACKGROUND_MUSK_2_MUD_2); }
	public bool BackgroundMusk2Mud3(int x, int y) { return Is(x, y, StageData.BACKGROUND_MUSK_2_MUD_3); }
	public bool BackgroundMusk2Mud4(int x, int y) { return Is(x, y, StageData.BACKGROUND_MUSK_2_MUD_4); }
	public bool BackgroundMusk3Mud1(int x, int y) { return Is(x, y, StageData.BACKGROUND_MUSK_3_MUD_1); }
	public bool BackgroundMusk3Mud2(int x, int y) { return Is(x, y, StageData.BACKGROUND_MUSK_3_MUD_2); }
	public bool BackgroundMusk3Mud3(int x, int y) { return Is(x, y, StageData.BACKGROUND_MUSK_3_MUD_3); }
	public bool BackgroundMusk3Mud4(int x, int y) { return Is(x, y, StageData.BACKGROUND_MUSK_3_MUD_4); }
	public bool BackgroundDMusk(int x, int y) { return Is(x, y, StageData.BACKGROUND_D_MUSK); }
	public bool BackgroundDMuskMud1(int x, int y) { return Is(x, y, StageData.BACKGROUND_D_MUSK_MUD_1); }
	public bool BackgroundDMuskMud2(int x, int y) { return Is(x, y, StageData.BACKGROUND_D_MUSK_MUD_2); }
	public bool BackgroundDMuskMud3(int x, int y) { return Is(x, y, StageData.BACKGROUND_D_MUSK_MUD_3); }
	public bool BackgroundDMuskMud4(int x, int y) { return Is(x, y, StageData.BACKGROUND_D_MUSK_MUD_4); }
	public bool BackgroundSpreadIce(int x, int y) { return Is(x, y, StageData.BACKGROUND_SPREAD_ICE); }

	public bool BackgroundChainLock(int x, int y) { return Is(x, y, StageData.BACKGROUND_CHAIN_LOCK); }
	public bool BackgroundChainKey(int x, int y) { return Is(x, y, StageData.BACKGROUND_CHAIN_KEY); }
	public bool BackgroundBlackHole1(int x, int y) { return Is(x, y, StageData.BACKGROUND_BLACK_HOLE_1); }
	public bool BackgroundBlackHole2(int x, int y) { return Is(x, y, StageData.BACKGROUND_BLACK_HOLE_2); }
	public bool BackgroundBlackHole3(int x, int y) { return Is(x, y, StageData.BACKGROUND_BLACK_HOLE_3); }
	public bool BackgroundBlackHole4(int x, int y) { return Is(x, y, StageData.BACKGROUND_BLACK_HOLE_4); }
	public bool BackgroundBlackHole5(int x, int y) { return Is(x, y, StageData.BACKGROUND_BLACK_HOLE_5); }
	public bool BackgroundBlackHole6(int x, int y) { return Is(x, y, StageData.BACKGROUND_BLACK_HOLE_6); }
	public bool BackgroundBlackHole7(int x, int y) { return Is(x, y, StageData.BACKGROUND_BLACK_HOLE_7); }
	public bool BackgroundBlackHole8(int x, int y) { return Is(x, y, StageData.BACKGROUND_BLACK_HOLE_8); }
	public bool BackgroundBlackHole9(int x, int y) { return Is(x, y, StageData.BACKGROUND_BLACK_HOLE_9); }
	/// <summary>
	/// Spider and spider net are the literal codes 282 and 283.
	/// </summary>
	public bool BackgroundSpider(int x, int y) { return Is(x, y, 282); }
	public bool BackgroundSpiderNet(int x, int y) { return Is(x, y, 283); }

	// cube 6 in chain 1..5: 284..288, in cloud chain 1..3: 289..291
	public bool BackgroundCube6Chain1(int x, int y) { return Is(x, y, 284); }
	public bool BackgroundCube6Chain2(int x, int y) { return Is(x, y, 285); }
	public bool BackgroundCube6Chain3(int x, int y) { return Is(x, y, 286); }
	public bool BackgroundCube6Chain4(int x, int y) { return Is(x, y, 287); }
	public bool BackgroundCube6Chain5(int x, int y) { return Is(x, y, 288); }
	public bool BackgroundCube6CloudChain1(int x, int y) { return Is(x, y, 289); }
	public bool BackgroundCube6CloudChain2(int x, int y) { return Is(x, y, 290); }
	public bool BackgroundCube6CloudChain3(int x, int y) { return Is(x, y, 291); }
	/// <summary>
	/// Covers all eight codes, the five chains and the three cloud chains.
	/// </summary>
	public bool BackgroundCube6ChainAll(int x, int y) { return In(x, y, 284, 291); }

	// jewel case: 300 + 10 * colour (1, 2, 4, 5, 6) + jewels needed (1..9); becomes that colour's case cube
	public bool BackgroundCase(int x, int y)
	{
		// Worked cases: 342 is colour 4 needing 2 jewels and passes; 335 (colour 3), 320 (zero
		// jewels) and 300 itself fail, as does any code outside 301..369.
		int t = Cell(x, y);
		int c = (t - 300) / 10;
		return t > 300 && t < 370 && t % 10 != 0 && c != 3;
	}

	public void GetBackgroundCaseTypeAndNum(int x, int y, out int type, out int inner, out int num)
	{
		// Does not check BackgroundCase first; any inner other than 1, 2, 4 or 5 falls to the
		// colour-6 case. Example: a blank cell (0) gives inner -30, num 0 and CUBE_JEWEL_CASE_6,
		// so callers should test BackgroundCase before calling this.
		int t = Cell(x, y);
		inner = (t - 300) / 10;
		num = t % 10;
		switch (inner)
		{
		case 1: type = CubeConstant.CUBE_JEWEL_CASE_1; break;
		case 2: type = CubeConstant.CUBE_JEWEL_CASE_2; break;
		case 4: type = CubeConstant.CUBE_JEWEL_CASE_4; break;
		case 5: type = CubeConstant.CUBE_JEWEL_CASE_5; break;
		default: type = CubeConstant.CUBE_JEWEL_CASE_6; break;
		}
	}

	// bomb n: its cube type plus the age (0..24); chained, one run from 1005 (see StageData)
	bool Bomb(int x, int y, int from, out int age)
	{
		// Each bomb kind owns 25 consecutive codes from its start, and the age is the offset.
		// Example: 1062 lies in 1055..1079, so BackgroundBomb1Chain3 returns true with age 7. On
		// false the age is 0.
		int t = Cell(x, y);
		if (t >= from && t < from + 25)
		{
			age = t - from;
			return true;
		}
		age = 0;
		return false;
	}

	/// <summary>
	/// Unchained bombs start at their CubeConstant cube code, so their 25-code window begins at
	/// that code.
	/// </summary>
	public bool BackgroundBomb1(int x, int y, out int age) { return Bomb(x, y, CubeConstant.CUBE_BOMB_1, out age); }
	public bool BackgroundBomb2(int x, int y, out int age) { return Bomb(x, y, CubeConstant.CUBE_BOMB_2, out age); }
	public bool BackgroundBomb3(int x, int y, out int age) { return Bomb(x, y, CubeConstant.CUBE_BOMB_3, out age); }
	public bool BackgroundBomb5(int x, int y, out int age) { return Bomb(x, y, CubeConstant.CUBE_BOMB_5, out age); }
	/// <summary>
	/// Literal starts step by 25 per chain and by 125 per bomb kind: bomb 2 chain 1 is 1005 + 125 =
	/// 1130, and bomb 5 chain 1 is 1005 + 3 * 125 = 1380.
	/// </summary>
	public bool BackgroundBomb1Chain1(int x, int y, out int age) { return Bomb(x, y, 1005, out age); }
	public bool BackgroundBomb1Chain2(int x, int y, out int age) { return Bomb(x, y, 1030, out age); }
	public bool BackgroundBomb1Chain3(int x, int y, out int age) { return Bomb(x, y, 1055, out age); }
	public bool BackgroundBomb1Chain4(int x, int y, out int age) { return Bomb(x, y, 1080, out age); }
	public bool BackgroundBomb1Chain5(int x, int y, out int age) { return Bomb(x, y, 1105, out age); }
	public bool BackgroundBomb2Chain1(int x, int y, out int age) { return Bomb(x, y, 1130, out age); }
	public bool BackgroundBomb2Chain2(int x, int y, out int age) { return Bomb(x, y, 1155, out age); }
	public bool BackgroundBomb2Chain3(int x, int y, out int age) { return Bomb(x, y, 1180, out age); }
	public bool BackgroundBomb2Chain4(int x, int y, out int age) { return Bomb(x, y, 1205, out age); }
	public bool BackgroundBomb2Chain5(int x, int y, out int age) { return Bomb(x, y, 1230, out age); }
	public bool BackgroundBomb3Chain1(int x, int y, out int age) { return Bomb(x, y, 1255, out age); }
	public bool BackgroundBomb3Chain2(int x, int y, out int age) { return Bomb(x, y, 1280, out age); }
	public bool BackgroundBomb3Chain3(int x, int y, out int age) { return Bomb(x, y, 1305, out age); }
	public bool BackgroundBomb3Chain4(int x, int y, out int age) { return Bomb(x, y, 1330, out age); }
	public bool BackgroundBomb3Chain5(int x, int y, out int age) { return Bomb(x, y, 1355, out age); }
	public bool BackgroundBomb5Chain1(int x, int y, out int age) { return Bomb(x, y, 1380, out age); }
	public bool BackgroundBomb5Chain2(int x, int y, out int age) { return Bomb(x, y, 1405, out age); }
	public bool BackgroundBomb5Chain3(int x, int y, out int age) { return Bomb(x, y, 1430, out age); }
	public bool BackgroundBomb5Chain4(int x, int y, out int age) { return Bomb(x, y, 1455, out age); }
	/// <summary>
	/// The last run starts at the StageData constant instead of a literal.
	/// </summary>
	public bool BackgroundBomb5Chain5(int x, int y, out int age) { return Bomb(x, y, StageData.BACKGROUND_BOMB_5_CHAIN_5, out age); }

	// objects that become the cube of the same type (GetBackgroundBlockType)
	public bool BackgroundFoamBlocksAll(int x, int y) { return In(x, y, StageData.BACKGROUND_FOAMBLOCK_Normal_1, StageData.BACKGROUND_FOAMBLOCK_FIX_6); }
	public bool BackgroundWasher(int x, int y) { return Is(x, y, StageData.BACKGROUND_WASHER); }
	public bool BackgroundSoap(int x, int y) { return Is(x, y, StageData.BACKGROUND_SOAP); }
	/// <summary>
	/// Any code from the first to the fourth candy box counts.
	/// </summary>
	public bool BackgroundCandyBox(int x, int y) { return In(x, y, StageData.BACKGROUND_CANDY_BOX_1, StageData.BACKGROUND_CANDY_BOX_4); }
	/// <summary>
	/// One inclusive range covers every candy pot code from 1_1 up to 6_4.
	/// </summary>
	public bool BackgroundCandyPot(int x, int y) { return In(x, y, StageData.BACKGROUND_CANDY_POT_1_1, StageData.BACKGROUND_CANDY_POT_6_4); }
	public bool BackgroundBall(int x, int y) { return Is(x, y, StageData.BACKGROUND_BALL); }
	public bool BackgroundBallSpot(int x, int y) { return Is(x, y, CubeConstant.CUBE_BALLSPOT); }
	/// <summary>
	/// Inclusive CubeConstant ranges: three piggies, two UFOs, seven hats.
	/// </summary>
	public bool BackgroundPiggy(int x, int y) { return In(x, y, CubeConstant.CUBE_PIGGY1, CubeConstant.CUBE_PIGGY3); }
	public bool BackgroundUFO(int x, int y) { return In(x, y, CubeConstant.CUBE_U_F_O_1, CubeConstant.CUBE_U_F_O_2); }
	public bool BackgroundHat(int x, int y) { return In(x, y, CubeConstant.CUBE_HAT_1, CubeConstant.CUBE_HAT_7); }
	public bool BackgroundWindmill(int x, int y) { return Is(x, y, StageData.BACKGROUND_WINDMILL); }
	public bool BackgroundWindmill5(int x, int y) { return Is(x, y, StageData.BACKGROUND_WINDMILL_5); }
	/// <summary>
	/// Three eggy codes in one inclusive range.
	/// </summary>
	public bool BackgroundEggy(int x, int y) { return In(x, y, CubeConstant.CUBE_EGGY_1, CubeConstant.CUBE_EGGY_3); }
	public bool BackgroundEggyPot(int x, int y) { return Is(x, y, StageData.BACKGROUND_EGGY_POT); }
	/// <summary>
	/// Four bowling codes in one inclusive range.
	/// </summary>
	public bool BackgroundBowlingAll(int x, int y) { return In(x, y, CubeConstant.CUBE_BOWLING_1, CubeConstant.CUBE_BOWLING_4); }
	public bool BackgroundFire1(int x, int y) { return Is(x, y, CubeConstant.CUBE_FIRE_1); }
	public bool BackgroundFire2(int x, int y) { return Is(x, y, CubeConstant.CUBE_FIRE_2); }
	public bool BackgroundFire3(int x, int y) { return Is(x, y, CubeConstant.CUBE_FIRE_3); }
	public bool BackgroundFire4(int x, int y) { return Is(x, y, CubeConstant.CUBE_FIRE_4); }
	public bool BackgroundTwoLight(int x, int y) { return Is(x, y, CubeConstant.CUBE_LIGHTBULB); }
	public bool BackgroundSailBoat(int x, int y) { return Is(x, y, CubeConstant.CUBE_SAILBOAT); }
	public bool BackgroundDarts(int x, int y) { return Is(x, y, CubeConstant.CUBE_DART); }
	public bool BackgroundCrossBow(int x, int y) { return Is(x, y, CubeConstant.CUBE_CROSSBOW); }
	public bool BackgroundCrossBowReady(int x, int y) { return Is(x, y, CubeConstant.CUBE_CROSSBOW_READY); }
	public bool BackgroundCarriage(int x, int y) { return Is(x, y, CubeConstant.CUBE_CARRIAGE); }
	public bool BackgroundSpreadIceSource(int x, int y) { return Is(x, y, CubeConstant.CUBE_ICE_SOURCE); }
	public bool BackgroundIceHeart1(int x, int y) { return Is(x, y, CubeConstant.CUBE_HEART_ICE_LEVEL_1); }
	public bool BackgroundIceHeart2(int x, int y) { return Is(x, y, CubeConstant.CUBE_HEART_ICE_LEVEL_2); }
	public bool BackgroundIceHeart3(int x, int y) { return Is(x, y, CubeConstant.CUBE_HEART_ICE_LEVEL_3); }
	public bool BackgroundAX(int x, int y) { return Is(x, y, CubeConstant.CUBE_AX); }
	public bool BackgroundDriftingBottle(int x, int y) { return Is(x, y, StageData.BACKGROUND_DRIFTING_BOTTLE); }
	public bool BackgroundSnowMonster1(int x, int y) { return Is(x, y, CubeConstant.CUBE_SNOWMONSTER_1); }
	public bool BackgroundSnowMonster2(int x, int y) { return Is(x, y, CubeConstant.CUBE_SNOWMONSTER_2); }
	public bool BackgroundSnowMonster3(int x, int y) { return Is(x, y, CubeConstant.CUBE_SNOWMONSTER_3); }

	// 2 x 2 objects: the base cell, then its top, right and top-right parts; bears 20/30/40 are 777..779
	public bool BackgroundPan(int x, int y) { return Is(x, y, CubeConstant.CUBE_PAN_1); }
	public bool BackgroundPanTop(int x, int y) { return Is(x, y, CubeConstant.CUBE_PAN_2); }
	public bool BackgroundPanRight(int x, int y) { return Is(x, y, CubeConstant.CUBE_PAN_3); }
	public bool BackgroundPanTopRight(int x, int y) { return Is(x, y, CubeConstant.CUBE_PAN_4); }
	/// <summary>
	/// Any of the four parts matches, so a caller can find the whole object from any cell it
	/// covers.
	/// </summary>
	public bool BackgroundPanAll(int x, int y) { return In(x, y, CubeConstant.CUBE_PAN_1, CubeConstant.CUBE_PAN_4); }
	public bool BackgroundBear(int x, int y) { return Is(x, y, CubeConstant.CUBE_BEAR_1); }
	public bool BackgroundBearTop(int x, int y) { return Is(x, y, CubeConstant.CUBE_BEAR_2); }
	public bool BackgroundBearRight(int x, int y) { return Is(x, y, CubeConstant.CUBE_BEAR_3); }
	public bool BackgroundBearTopRight(int x, int y) { return Is(x, y, CubeConstant.CUBE_BEAR_4); }
	public bool BackgroundBear20(int x, int y) { return Is(x, y, 777); }
	public bool BackgroundBear30(int x, int y) { return Is(x, y, 778); }
	public bool BackgroundBear40(int x, int y) { return Is(x, y, 779); }
	/// <summary>
	/// Inclusive range from CUBE_BEAR_1 up to the literal 779.
	/// </summary>
	public bool BackgroundBearAll(int x, int y) { return In(x, y, CubeConstant.CUBE_BEAR_1, 779); }

	//===================================================================================
	// frame grids

	int Frame(int[,] grid, int x, int y)
	{
		// Outside the board every frame layer reads 0, the same as an empty frame.
		if (!InBoard(x, y))
		{
			return 0;
		}
		return grid[x, y];
	}

	/// <summary>
	/// Mud frames store the same codes as the board's mud cells.
	/// </summary>
	public bool BackgroundFrameMud1(int x, int y) { return Frame(_mud, x, y) == StageData.BACKGROUND_MUD_1; }
	public bool BackgroundFrameMud2(int x, int y) { return Frame(_mud, x, y) == StageData.BACKGROUND_MUD_2; }
	public bool BackgroundFrameMud3(int x, int y) { return Frame(_mud, x, y) == StageData.BACKGROUND_MUD_3; }
	public bool BackgroundFrameMud4(int x, int y) { return Frame(_mud, x, y) == StageData.BACKGROUND_MUD_4; }

	/// <summary>
	/// Any non-zero colour counts; the value itself is not read here.
	/// </summary>
	public bool BackgroundFrameColor(int x, int y) { return Frame(_color, x, y) != 0; }

	public bool BackgroundFrameSand1(int x, int y) { return Frame(_sand, x, y) == StageData.FRAME_SAND_1; }
	public bool BackgroundFrameSand2(int x, int y) { return Frame(_sand, x, y) == StageData.FRAME_SAND_2; }
	public bool BackgroundFrameSandAll(int x, int y) { return BackgroundFrameSand1(x, y) || BackgroundFrameSand2(x, y); }
	/// <summary>
	/// Sand writes outside the board are dropped.
	/// </summary>
	public void SetBackgroundFrameSand0(int x, int y) { if (InBoard(x, y)) _sand[x, y] = 0; }
	public void SetBackgroundFrameSand1(int x, int y) { if (InBoard(x, y)) _sand[x, y] = StageData.FRAME_SAND_1; }
	public void SetBackgroundFrameSand2(int x, int y) { if (InBoard(x, y)) _sand[x, y] = StageData.FRAME_SAND_2; }

	// border: the right edge's level in the units, the bottom edge's in the tens (1..4 breakable, 5 fixed)
	int BorderRight(int x, int y) { return Frame(_border, x, y) % 10; }
	/// <summary>
	/// Example: 23 is right level 3 and bottom level 2; 51 is right level 1 and a fixed bottom.
	/// Digits above the tens are ignored.
	/// </summary>
	int BorderBottom(int x, int y) { return Frame(_border, x, y) / 10 % 10; }
	/// <summary>
	/// Rebuilds the whole value from the two levels, so any digits above the tens are lost: 123
	/// becomes 20 after SetBackgroundFrameBorderRight0.
	/// </summary>
	void SetBorder(int x, int y, int right, int bottom) { if (InBoard(x, y)) _border[x, y] = right + bottom * 10; }

	public bool BackgroundFrameBorderRight1(int x, int y) { return BorderRight(x, y) == 1; }
	public bool BackgroundFrameBorderRight2(int x, int y) { return BorderRight(x, y) == 2; }
	public bool BackgroundFrameBorderRight3(int x, int y) { return BorderRight(x, y) == 3; }
	public bool BackgroundFrameBorderRight4(int x, int y) { return BorderRight(x, y) == 4; }
	public bool BackgroundFrameBorderRightFix(int x, int y) { return BorderRight(x, y) == 5; }
	public bool BackgroundFrameBorderBottom1(int x, int y) { return BorderBottom(x, y) == 1; }
	public bool BackgroundFrameBorderBottom2(int x, int y) { return BorderBottom(x, y) == 2; }
	public bool BackgroundFrameBorderBottom3(int x, int y) { return BorderBottom(x, y) == 3; }
	public bool BackgroundFrameBorderBottom4(int x, int y) { return BorderBottom(x, y) == 4; }
	public bool BackgroundFrameBorderBottomFix(int x, int y) { return BorderBottom(x, y) == 5; }
	/// <summary>
	/// Each setter reads the other edge first and writes it back, so changing one edge keeps the
	/// other.
	/// </summary>
	public void SetBackgroundFrameBorderRight0(int x, int y) { SetBorder(x, y, 0, BorderBottom(x, y)); }
	public void SetBackgroundFrameBorderRight1(int x, int y) { SetBorder(x, y, 1, BorderBottom(x, y)); }
	public void SetBackgroundFrameBorderRight2(int x, int y) { SetBorder(x, y, 2, BorderBottom(x, y)); }
	public void SetBackgroundFrameBorderRight3(int x, int y) { SetBorder(x, y, 3, BorderBottom(x, y)); }
	public void SetBackgroundFrameBorderBottom0(int x, int y) { SetBorder(x, y, BorderRight(x, y), 0); }
	public void SetBackgroundFrameBorderBottom1(int x, int y) { SetBorder(x, y, BorderRight(x, y), 1); }
	public void SetBackgroundFrameBorderBottom2(int x, int y) { SetBorder(x, y, BorderRight(x, y), 2); }
	public void SetBackgroundFrameBorderBottom3(int x, int y) { SetBorder(x, y, BorderRight(x, y), 3); }

	// arrow: direction in the units (1 left, 2 right, 3 up, 4 down), role in the tens (0 arrow,
	// 1 start, 2 end), and from the hundreds the linked cell k * 100 + l (the end's wrap-around target)
	bool Arrow(int x, int y, int direction, int role, out int k, out int l)
	{
		// Example: 30521 is a left arrow (1) with role 2, an end, linked to row 3, column 5. k and
		// l are filled even when the match fails, and are 0 for an empty cell.
		int v = Frame(_arrow, x, y);
		k = v / 10000;
		l = v / 100 % 100;
		return v != 0 && v % 10 == direction && v / 10 % 10 == role;
	}

	/// <summary>
	/// Plain arrows have no linked cell, so the decoded k and l are discarded.
	/// </summary>
	public bool BackgroundFrameArrowLeft(int x, int y) { int k, l; return Arrow(x, y, 1, 0, out k, out l); }
	public bool BackgroundFrameArrowRight(int x, int y) { int k, l; return Arrow(x, y, 2, 0, out k, out l); }
	public bool BackgroundFrameArrowUp(int x, int y) { int k, l; return Arrow(x, y, 3, 0, out k, out l); }
	public bool BackgroundFrameArrowDown(int x, int y) { int k, l; return Arrow(x, y, 4, 0, out k, out l); }
	public bool BackgroundFrameArrowLeftStart(int x, int y, out int k, out int l) { return Arrow(x, y, 1, 1, out k, out l); }
	public bool BackgroundFrameArrowRightStart(int x, int y, out int k, out int l) { return Arrow(x, y, 2, 1, out k, out l); }
	public bool BackgroundFrameArrowUpStart(int x, int y, out int k, out int l) { return Arrow(x, y, 3, 1, out k, out l); }
	public bool BackgroundFrameArrowDownStart(int x, int y, out int k, out int l) { return Arrow(x, y, 4, 1, out k, out l); }
	public bool BackgroundFrameArrowLeftEnd(int x, int y, out int k, out int l) { return Arrow(x, y, 1, 2, out k, out l); }
	public bool BackgroundFrameArrowRightEnd(int x, int y, out int k, out int l) { return Arrow(x, y, 2, 2, out k, out l); }
	public bool BackgroundFrameArrowUpEnd(int x, int y, out int k, out int l) { return Arrow(x, y, 3, 2, out k, out l); }
	public bool BackgroundFrameArrowDownEnd(int x, int y, out int k, out int l) { return Arrow(x, y, 4, 2, out k, out l); }

	// volution: 1 + (target row * 100 + column) of an entry in the low four digits, 1 + (source row *
	// 100 + column) of an exit above them
	bool Volution(int part, out int a, out int b)
	{
		// The stored value is one more than row * 100 + column, so row 0, column 0 is stored as 1
		// and stays distinct from an empty 0.
		if (part <= 0)
		{
			a = b = 0;
			return false;
		}
		// Example: 1204 gives 1203, so a is row 12 and b is column 3.
		a = (part - 1) / 100;
		b = (part - 1) % 100;
		return true;
	}

	/// <summary>
	/// Example: 81204 holds an entry to row 12, column 3 (81204 % 10000 = 1204) and an exit from
	/// row 0, column 7 (81204 / 10000 = 8).
	/// </summary>
	public bool BackgroundFrameVolumIn(int x, int y, out int tx, out int ty) { return Volution(Frame(_volution, x, y) % 10000, out tx, out ty); }
	public bool BackgroundFrameVolumOut(int x, int y, out int sx, out int sy) { return Volution(Frame(_volution, x, y) / 10000, out sx, out sy); }
}
