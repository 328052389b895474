// State of StageData and the cell codes of the stage grids.
// A stage grid is int[R + 3, C]: rows 0..R-1 are the board (row 0 is the bottom, [x, y] = game cell),
// then three meta rows (see GetStageData and the getters in StageData.Convert/.Targets).
// Board codes: 0 plain cell, 1 no cell, 3..7 chain 1..5, 8/9 mushroom 1/2, 14..16 no-cube cell in mud 1..3.
// For objects that become cubes, the board code is the cube type (CubeConstant).
public partial class StageData
{
    /// <summary>
    /// Holds the shared StageData instance; it starts null until something assigns it.
    /// </summary>
    static StageData _instance = null;

    // the current stage grid (shared with the stageNData member, never written)
    private int[,] _data = null;

    // the frame grids of the current stage, addressed like the board, no meta rows
    private int[,] _dataArrow = null;
    /// <summary>
    /// Like _dataArrow, each of these grids is copied cell by cell into the caller's grid by
    /// GetStageData over GetStageRow() × GetStageColum() cells, so each must be at least that
    /// large. When _data is null those counts fall back to 10 × 9.
    /// </summary>
    private int[,] _dataBorder = null;
    private int[,] _dataVolution = null;
    private int[,] _dataColor = null;
    private int[,] _dataSand = null;
    private int[,] _dataMud = null;

    // number of board rows (the grid without its three meta rows)
    public int GetStageRow()
    {
        // With no stage loaded the board counts as 10 rows, the same number as MAX_VISIBLE_ROWS,
        // and GetStageColum falls back to 9.
        if (_data == null)
        {
            return 10;
        }
        // Drops the three meta rows, so a grid declared int[12, 9] gives 9 board rows.
        // GetStageRow() is then also the index of the first meta row, which the getters read as
        // _data[GetStageRow() + k, ...].
        return _data.GetLength(0) - 3;
    }

    /// <summary>
    /// Every row, meta rows included, has this many entries, so the count is the grid's second
    /// dimension; with no stage it falls back to 9.
    /// </summary>
    public int GetStageColum()
    {
        if (_data == null)
        {
            return 9;
        }
        return _data.GetLength(1);
    }

    // the cell counts toward "make all grid golden": every board cell but the ones that never turn
    // gold (no cell, mushrooms, sun), the same set GetStageData counts
    public bool IsBlockNeedToGolden(int x, int y)
    {
        // x is the row (0 at the bottom) and y the column, as in _data[x, y]. Off-board
        // coordinates and a missing stage both answer false instead of throwing.
        if (_data == null || x < 0 || x >= GetStageRow() || y < 0 || y >= GetStageColum())
        {
            return false;
        }

        // Example: code 0 (plain cell) or 13 (no-cube cell) gives true, while 1, 8, 9, 10, 11, 12
        // or 59 gives false. Any other code, including mud and objects, counts toward gold.
        int t = _data[x, y];
        return t != 1 && t != 8 && t != 9 && t != BACKGROUND_MUSHROOM_3 && t != BACKGROUND_MUSHROOM_4
            && t != BACKGROUND_MUSHROOM_5 && t != BACKGROUND_SUN;
    }

    // not board codes: number padding of the text converter, the shown-row cap, the boss-stage mode
    private const int TWO_DIGIT_MIN = 10;
    /// <summary>
    /// The converters pad each number with spaces by these bounds so values line up at width three:
    /// 7 is written as "  7", 42 as " 42", and 100 or more with no padding.
    /// </summary>
    private const int THREE_DIGIT_MIN = 100;
    /// <summary>
    /// GetActuralRowNum returns this at once for any stage with more board rows, without scanning
    /// the cells.
    /// </summary>
    private const int MAX_VISIBLE_ROWS = 10;
    /// <summary>
    /// IsBosstage compares entry 0 of the first meta row, the stage mode, with this value; it is a
    /// mode number and not the board code 13.
    /// </summary>
    private const int BOSS_STAGE_MODE = 13;

    // ---- board codes 10..110 (ascending, as ConvertSingle lists them) ----
    public const int BACKGROUND_MUSHROOM_3 = CubeConstant.CUBE_MUSHROOM_3;   // 10
    /// <summary>
    /// Mushrooms 3 to 5 share their numbers with the cube types. Together with codes 8 and 9 they
    /// are the mushroom codes that IsBlockNeedToGolden leaves out and GetStageData counts.
    /// </summary>
    public const int BACKGROUND_MUSHROOM_4 = CubeConstant.CUBE_MUSHROOM_4;   // 11
    public const int BACKGROUND_MUSHROOM_5 = CubeConstant.CUBE_MUSHROOM_5;   // 12
    /// <summary>
    /// ConvertSingle writes 13 for an input 21, and writes 14..17 for inputs 22..25.
    /// </summary>
    public const int BACKGROUND_BLANK_NO_CUBE = 13;
    public const int BACKGROUND_BLANK_NO_CUBE_MUD_4 = 17;   // 14, 15, 16 are mud 1..3
    /// <summary>
    /// Mud layers 1 to 4 over a plain cell are 18..21 in order; ConvertSingle produces them from
    /// inputs 13..16.
    /// </summary>
    public const int BACKGROUND_MUD_1 = 18;
    public const int BACKGROUND_MUD_2 = 19;
    public const int BACKGROUND_MUD_3 = 20;
    public const int BACKGROUND_MUD_4 = 21;
    /// <summary>
    /// ConvertSingle produces these two trapped-fruit codes from inputs 57 and 58.
    /// </summary>
    public const int BACKGROUND_BLANK_TRAPPED_FRUIT = 22;
    public const int BACKGROUND_BLANK_TRAPPED_INMUD_FRUIT = 23;
    /// <summary>
    /// GetEnemyTarget counts these three enemies together with their mud variants 211..222.
    /// </summary>
    public const int BACKGROUND_FRUIT_ENEMY_1 = CubeConstant.CUBE_ENEMY1;   // 24
    public const int BACKGROUND_FRUIT_ENEMY_2 = CubeConstant.CUBE_ENEMY2;   // 25
    public const int BACKGROUND_FRUIT_ENEMY_3 = CubeConstant.CUBE_ENEMY3;   // 26
    public const int BACKGROUND_BUG = CubeConstant.CUBE_BUG;                // 27
    /// <summary>
    /// A bug under mud layers 1..4 is 28..31, each one above the plain bug 27.
    /// </summary>
    public const int BACKGROUND_BUG_MUD_1 = 28;
    public const int BACKGROUND_BUG_MUD_2 = 29;
    public const int BACKGROUND_BUG_MUD_3 = 30;
    public const int BACKGROUND_BUG_MUD_4 = 31;
    /// <summary>
    /// GetGatherType reports any of the four egg stages 32..35 as 35, so an egg target reads as one
    /// type.
    /// </summary>
    public const int BACKGROUND_EGG_1 = CubeConstant.CUBE_EGG_1;            // 32
    public const int BACKGROUND_EGG_2 = CubeConstant.CUBE_EGG_2;
    public const int BACKGROUND_EGG_3 = CubeConstant.CUBE_EGG_3;
    public const int BACKGROUND_EGG_4 = CubeConstant.CUBE_EGG_4;            // 35
    /// <summary>
    /// GetFlowerTarget counts the three flower stages 36..38 wherever they stand on the board.
    /// </summary>
    public const int BACKGROUND_FLOWER_1 = CubeConstant.CUBE_FLOWER_1;      // 36
    public const int BACKGROUND_FLOWER_2 = CubeConstant.CUBE_FLOWER_2;
    public const int BACKGROUND_FLOWER_3 = CubeConstant.CUBE_FLOWER_3;      // 38
    /// <summary>
    /// Mushroom i under mud layer j is 39 + 4 * (i - 1) + (j - 1). For example, mushroom 3 in mud 2
    /// is 39 + 8 + 1 = 48, and mushroom 5 in mud 4 ends the block at 58.
    /// </summary>
    public const int BACKGROUND_MUSHROOM_1_MUD_1 = 39;
    public const int BACKGROUND_MUSHROOM_1_MUD_2 = 40;
    public const int BACKGROUND_MUSHROOM_1_MUD_3 = 41;
    public const int BACKGROUND_MUSHROOM_1_MUD_4 = 42;
    public const int BACKGROUND_MUSHROOM_2_MUD_1 = 43;
    public const int BACKGROUND_MUSHROOM_2_MUD_2 = 44;
    public const int BACKGROUND_MUSHROOM_2_MUD_3 = 45;
    public const int BACKGROUND_MUSHROOM_2_MUD_4 = 46;
    public const int BACKGROUND_MUSHROOM_3_MUD_1 = 47;
    public const int BACKGROUND_MUSHROOM_3_MUD_2 = 48;
    public const int BACKGROUND_MUSHROOM_3_MUD_3 = 49;
    public const int BACKGROUND_MUSHROOM_3_MUD_4 = 50;
    public const int BACKGROUND_MUSHROOM_4_MUD_1 = 51;
    public const int BACKGROUND_MUSHROOM_4_MUD_2 = 52;
    public const int BACKGROUND_MUSHROOM_4_MUD_3 = 53;
    public const int BACKGROUND_MUSHROOM_4_MUD_4 = 54;
    public const int BACKGROUND_MUSHROOM_5_MUD_1 = 55;
    public const int BACKGROUND_MUSHROOM_5_MUD_2 = 56;
    public const int BACKGROUND_MUSHROOM_5_MUD_3 = 57;
    public const int BACKGROUND_MUSHROOM_5_MUD_4 = 58;
    /// <summary>
    /// The sun is the only code above 12 that IsBlockNeedToGolden and GetStageData treat like no
    /// cell for the golden count.
    /// </summary>
    public const int BACKGROUND_SUN = 59;
    /// <summary>
    /// Pumpkin stages 1..4 run 60..63 in order; ConvertSingle turns inputs 54..56 into stages 2..4.
    /// </summary>
    public const int BACKGROUND_PUMPKIN_1 = CubeConstant.CUBE_PUMPKIN_1;    // 60
    public const int BACKGROUND_PUMPKIN_2 = CubeConstant.CUBE_PUMPKIN_2;
    public const int BACKGROUND_PUMPKIN_3 = CubeConstant.CUBE_PUMPKIN_3;
    public const int BACKGROUND_PUMPKIN_4 = CubeConstant.CUBE_PUMPKIN_4;    // 63
    /// <summary>
    /// The key takes its number from CubeConstant.CUBE_DIAMOND; ConvertSingle writes it for an
    /// input 39.
    /// </summary>
    public const int BACKGROUND_KEY = CubeConstant.CUBE_DIAMOND;            // 64
    public const int BACKGROUND_PIG = CubeConstant.CUBE_PIG;                // 65
    /// <summary>
    /// Chain c under mud layer j is 66 + 4 * (c - 1) + (j - 1). For example, chain 2 in mud 3 is 66
    /// + 4 + 2 = 72, and chain 5 in mud 4 is 85.
    /// </summary>
    public const int BACKGROUND_CHAIN_1_MUD_1 = 66;
    public const int BACKGROUND_CHAIN_1_MUD_2 = 67;
    public const int BACKGROUND_CHAIN_1_MUD_3 = 68;
    public const int BACKGROUND_CHAIN_1_MUD_4 = 69;
    public const int BACKGROUND_CHAIN_2_MUD_1 = 70;
    public const int BACKGROUND_CHAIN_2_MUD_2 = 71;
    public const int BACKGROUND_CHAIN_2_MUD_3 = 72;
    public const int BACKGROUND_CHAIN_2_MUD_4 = 73;
    public const int BACKGROUND_CHAIN_3_MUD_1 = 74;
    public const int BACKGROUND_CHAIN_3_MUD_2 = 75;
    public const int BACKGROUND_CHAIN_3_MUD_3 = 76;
    public const int BACKGROUND_CHAIN_3_MUD_4 = 77;
    public const int BACKGROUND_CHAIN_4_MUD_1 = 78;
    public const int BACKGROUND_CHAIN_4_MUD_2 = 79;
    public const int BACKGROUND_CHAIN_4_MUD_3 = 80;
    public const int BACKGROUND_CHAIN_4_MUD_4 = 81;
    public const int BACKGROUND_CHAIN_5_MUD_1 = 82;
    public const int BACKGROUND_CHAIN_5_MUD_2 = 83;
    public const int BACKGROUND_CHAIN_5_MUD_3 = 84;
    public const int BACKGROUND_CHAIN_5_MUD_4 = 85;
    /// <summary>
    /// Honey is 86, and honey pots 1..3 follow at 87..89 with the cube-type numbers.
    /// </summary>
    public const int BACKGROUND_HONEY = 86;
    public const int BACKGROUND_HONEY_POT_1 = CubeConstant.CUBE_POT_HONEY_1;  // 87
    public const int BACKGROUND_HONEY_POT_2 = CubeConstant.CUBE_POT_HONEY_2;
    public const int BACKGROUND_HONEY_POT_3 = CubeConstant.CUBE_POT_HONEY_3;  // 89
    /// <summary>
    /// Cloud chain 1..3 is 90..92, and the key in cloud chain 1..3 is 93..95; their mud variants
    /// are 223..246.
    /// </summary>
    public const int BACKGROUND_CLOUD_CHAIN_1 = 90;
    public const int BACKGROUND_CLOUD_CHAIN_2 = 91;
    public const int BACKGROUND_CLOUD_CHAIN_3 = 92;
    public const int BACKGROUND_KEY_CLOUD_CHAIN_1 = 93;
    public const int BACKGROUND_KEY_CLOUD_CHAIN_2 = 94;
    public const int BACKGROUND_KEY_CLOUD_CHAIN_3 = 95;
    /// <summary>
    /// Cloud walls 1..3 are 96..98; under mud they use the 99..110 block described below.
    /// </summary>
    public const int BACKGROUND_CLOUD_WALL_1 = CubeConstant.CUBE_CLOUD_WALL_1;  // 96
    public const int BACKGROUND_CLOUD_WALL_2 = CubeConstant.CUBE_CLOUD_WALL_2;
    public const int BACKGROUND_CLOUD_WALL_3 = CubeConstant.CUBE_CLOUD_WALL_3;  // 98
    // cloud wall i in mud j is 99 + 4 * (i - 1) + (j - 1), 99..110
    public const int BACKGROUND_CLOUD_WALL_1_MUD_2 = 100;

    // 111..210: bomb 1, 2, 3, 5 (cube type 111, 136, 161, 186) plus its age 0..24

    // ---- 211..291: objects in mud and overlays ----
    public const int BACKGROUND_FRUIT_ENEMY_1_MUD_1 = 211;
    /// <summary>
    /// Fruit enemy i under mud j is 211 + 4 * (i - 1) + (j - 1), so enemy 3 in mud 4 is 222. Cloud
    /// chains (223..234) and key cloud chains (235..246) follow the same pattern of four codes per
    /// object.
    /// </summary>
    public const int BACKGROUND_FRUIT_ENEMY_1_MUD_2 = 212;
    public const int BACKGROUND_FRUIT_ENEMY_1_MUD_3 = 213;
    public const int BACKGROUND_FRUIT_ENEMY_1_MUD_4 = 214;
    public const int BACKGROUND_FRUIT_ENEMY_2_MUD_1 = 215;
    public const int BACKGROUND_FRUIT_ENEMY_2_MUD_2 = 216;
    public const int BACKGROUND_FRUIT_ENEMY_2_MUD_3 = 217;
    public const int BACKGROUND_FRUIT_ENEMY_2_MUD_4 = 218;
    public const int BACKGROUND_FRUIT_ENEMY_3_MUD_1 = 219;
    public const int BACKGROUND_FRUIT_ENEMY_3_MUD_2 = 220;
    public const int BACKGROUND_FRUIT_ENEMY_3_MUD_3 = 221;
    public const int BACKGROUND_FRUIT_ENEMY_3_MUD_4 = 222;
    public const int BACKGROUND_CLOUD_CHAIN_1_MUD_1 = 223;
    public const int BACKGROUND_CLOUD_CHAIN_1_MUD_2 = 224;
    public const int BACKGROUND_CLOUD_CHAIN_1_MUD_3 = 225;
    public const int BACKGROUND_CLOUD_CHAIN_1_MUD_4 = 226;
    public const int BACKGROUND_CLOUD_CHAIN_2_MUD_1 = 227;
    public const int BACKGROUND_CLOUD_CHAIN_2_MUD_2 = 228;
    public const int BACKGROUND_CLOUD_CHAIN_2_MUD_3 = 229;
    public const int BACKGROUND_CLOUD_CHAIN_2_MUD_4 = 230;
    public const int BACKGROUND_CLOUD_CHAIN_3_MUD_1 = 231;
    public const int BACKGROUND_CLOUD_CHAIN_3_MUD_2 = 232;
    public const int BACKGROUND_CLOUD_CHAIN_3_MUD_3 = 233;
    public const int BACKGROUND_CLOUD_CHAIN_3_MUD_4 = 234;
    public const int BACKGROUND_KEY_CLOUD_CHAIN_1_MUD_1 = 235;
    public const int BACKGROUND_KEY_CLOUD_CHAIN_1_MUD_2 = 236;
    public const int BACKGROUND_KEY_CLOUD_CHAIN_1_MUD_3 = 237;
    public const int BACKGROUND_KEY_CLOUD_CHAIN_1_MUD_4 = 238;
    public const int BACKGROUND_KEY_CLOUD_CHAIN_2_MUD_1 = 239;
    public const int BACKGROUND_KEY_CLOUD_CHAIN_2_MUD_2 = 240;
    public const int BACKGROUND_KEY_CLOUD_CHAIN_2_MUD_3 = 241;
    public const int BACKGROUND_KEY_CLOUD_CHAIN_2_MUD_4 = 242;
    public const int BACKGROUND_KEY_CLOUD_CHAIN_3_MUD_1 = 243;
    public const int BACKGROUND_KEY_CLOUD_CHAIN_3_MUD_2 = 244;
    public const int BACKGROUND_KEY_CLOUD_CHAIN_3_MUD_3 = 245;
    public const int BACKGROUND_KEY_CLOUD_CHAIN_3_MUD_4 = 246;
    /// <summary>
    /// Musk 1..3 is 247..249, and musk k under mud j is 250 + 4 * (k - 1) + (j - 1), up to 261 for
    /// musk 3 in mud 4.
    /// </summary>
    public const int BACKGROUND_MUSK_1 = 247;
    public const int BACKGROUND_MUSK_2 = 248;
    public const int BACKGROUND_MUSK_3 = 249;
    public const int BACKGROUND_MUSK_1_MUD_1 = 250;
    public const int BACKGROUND_MUSK_1_MUD_2 = 251;
    public const int BACKGROUND_MUSK_1_MUD_3 = 252;
    public const int BACKGROUND_MUSK_1_MUD_4 = 253;
    public const int BACKGROUND_MUSK_2_MUD_1 = 254;
    public const int BACKGROUND_MUSK_2_MUD_2 = 255;
    public const int BACKGROUND_MUSK_2_MUD_3 = 256;
    public const int BACKGROUND_MUSK_2_MUD_4 = 257;
    public const int BACKGROUND_MUSK_3_MUD_1 = 258;
    public const int BACKGROUND_MUSK_3_MUD_2 = 259;
    public const int BACKGROUND_MUSK_3_MUD_3 = 260;
    public const int BACKGROUND_MUSK_3_MUD_4 = 261;
    /// <summary>
    /// The plain D_MUSK is 262, and its mud layers 1..4 are 263..266.
    /// </summary>
    public const int BACKGROUND_D_MUSK = 262;
    public const int BACKGROUND_D_MUSK_MUD_1 = 263;
    public const int BACKGROUND_D_MUSK_MUD_2 = 264;
    public const int BACKGROUND_D_MUSK_MUD_3 = 265;
    public const int BACKGROUND_D_MUSK_MUD_4 = 266;
    /// <summary>
    /// ConvertSingle turns an input 38 into this spread-ice code.
    /// </summary>
    public const int BACKGROUND_SPREAD_ICE = 267;
    /// <summary>
    /// ConvertSingle writes the chain lock for an input 40.
    /// </summary>
    public const int BACKGROUND_CHAIN_LOCK = 268;
    public const int BACKGROUND_BLACK_HOLE = 269;
    public const int BACKGROUND_BLACK_HOLE_CLOSE = 270;
    /// <summary>
    /// Black hole n is 270 + n for n from 1 to 9, after the open (269) and closed (270) holes.
    /// ConvertSingle maps inputs 42..52 onto 269..279 in this order.
    /// </summary>
    public const int BACKGROUND_BLACK_HOLE_1 = 271;
    public const int BACKGROUND_BLACK_HOLE_2 = 272;
    public const int BACKGROUND_BLACK_HOLE_3 = 273;
    public const int BACKGROUND_BLACK_HOLE_4 = 274;
    public const int BACKGROUND_BLACK_HOLE_5 = 275;
    public const int BACKGROUND_BLACK_HOLE_6 = 276;
    public const int BACKGROUND_BLACK_HOLE_7 = 277;
    public const int BACKGROUND_BLACK_HOLE_8 = 278;
    public const int BACKGROUND_BLACK_HOLE_9 = 279;
    /// <summary>
    /// ConvertSingle writes golden for an input 53, and the target chain below for an input 17.
    /// </summary>
    public const int BACKGROUND_GOLDEN = 280;
    public const int BACKGROUND_TARGET_CHAIN = 281;
    // 282 spider, 283 spider net, 284..288 cube 6 in chain 1..5, 289..291 cube 6 in cloud chain 1..3

    // ---- 300 + 10 * colour + count: jewel case of colour 1, 2, 4, 5, 6 that needs 1..9 jewels ----
    public const int BACKGROUND_CASE_1_1 = 311;
    /// <summary>
    /// Case codes skip colour 3, so 331..339 are not defined here. For example, a colour 5 case
    /// needing 7 jewels is 300 + 50 + 7 = 357.
    /// </summary>
    public const int BACKGROUND_CASE_1_2 = 312;
    public const int BACKGROUND_CASE_1_3 = 313;
    public const int BACKGROUND_CASE_1_4 = 314;
    public const int BACKGROUND_CASE_1_5 = 315;
    public const int BACKGROUND_CASE_1_6 = 316;
    public const int BACKGROUND_CASE_1_7 = 317;
    public const int BACKGROUND_CASE_1_8 = 318;
    public const int BACKGROUND_CASE_1_9 = 319;
    public const int BACKGROUND_CASE_2_1 = 321;
    public const int BACKGROUND_CASE_2_2 = 322;
    public const int BACKGROUND_CASE_2_3 = 323;
    public const int BACKGROUND_CASE_2_4 = 324;
    public const int BACKGROUND_CASE_2_5 = 325;
    public const int BACKGROUND_CASE_2_6 = 326;
    public const int BACKGROUND_CASE_2_7 = 327;
    public const int BACKGROUND_CASE_2_8 = 328;
    public const int BACKGROUND_CASE_2_9 = 329;
    public const int BACKGROUND_CASE_4_1 = 341;
    public const int BACKGROUND_CASE_4_2 = 342;
    public const int BACKGROUND_CASE_4_3 = 343;
    public const int BACKGROUND_CASE_4_4 = 344;
    public const int BACKGROUND_CASE_4_5 = 345;
    public const int BACKGROUND_CASE_4_6 = 346;
    public const int BACKGROUND_CASE_4_7 = 347;
    public const int BACKGROUND_CASE_4_8 = 348;
    public const int BACKGROUND_CASE_4_9 = 349;
    public const int BACKGROUND_CASE_5_1 = 351;
    public const int BACKGROUND_CASE_5_2 = 352;
    public const int BACKGROUND_CASE_5_3 = 353;
    public const int BACKGROUND_CASE_5_4 = 354;
    public const int BACKGROUND_CASE_5_5 = 355;
    public const int BACKGROUND_CASE_5_6 = 356;
    public const int BACKGROUND_CASE_5_7 = 357;
    public const int BACKGROUND_CASE_5_8 = 358;
    public const int BACKGROUND_CASE_5_9 = 359;
    public const int BACKGROUND_CASE_6_1 = 361;
    public const int BACKGROUND_CASE_6_2 = 362;
    public const int BACKGROUND_CASE_6_3 = 363;
    public const int BACKGROUND_CASE_6_4 = 364;
    public const int BACKGROUND_CASE_6_5 = 365;
    public const int BACKGROUND_CASE_6_6 = 366;
    public const int BACKGROUND_CASE_6_7 = 367;
    public const int BACKGROUND_CASE_6_8 = 368;
    public const int BACKGROUND_CASE_6_9 = 369;

    // ---- objects that become the cube of the same type ----
    public const int BACKGROUND_FOAMBLOCK_Normal_1 = CubeConstant.CUBE_FOAM_NORMAL_1;
    /// <summary>
    /// These board codes are the cube-type numbers themselves, so a stage cell names such a cube
    /// directly; the values are whatever CubeConstant holds.
    /// </summary>
    public const int BACKGROUND_FOAMBLOCK_Normal_2 = CubeConstant.CUBE_FOAM_NORMAL_2;
    public const int BACKGROUND_FOAMBLOCK_Normal_3 = CubeConstant.CUBE_FOAM_NORMAL_3;
    public const int BACKGROUND_FOAMBLOCK_Normal_4 = CubeConstant.CUBE_FOAM_NORMAL_4;
    public const int BACKGROUND_FOAMBLOCK_Normal_5 = CubeConstant.CUBE_FOAM_NORMAL_5;
    public const int BACKGROUND_FOAMBLOCK_Normal_6 = CubeConstant.CUBE_FOAM_NORMAL_6;
    public const int BACKGROUND_FOAMBLOCK_1_1 = CubeConstant.CUBE_FOAM_1_1;
    public const int BACKGROUND_FOAMBLOCK_1_2 = CubeConstant.CUBE_FOAM_1_2;
    public const int BACKGROUND_FOAMBLOCK_1_3 = CubeConstant.CUBE_FOAM_1_3;
    public const int BACKGROUND_FOAMBLOCK_1_4 = CubeConstant.CUBE_FOAM_1_4;
    public const int BACKGROUND_FOAMBLOCK_1_5 = CubeConstant.CUBE_FOAM_1_5;
    public const int BACKGROUND_FOAMBLOCK_1_6 = CubeConstant.CUBE_FOAM_1_6;
    public const int BACKGROUND_FOAMBLOCK_2_1 = CubeConstant.CUBE_FOAM_2_1;
    public const int BACKGROUND_FOAMBLOCK_2_2 = CubeConstant.CUBE_FOAM_2_2;
    public const int BACKGROUND_FOAMBLOCK_2_3 = CubeConstant.CUBE_FOAM_2_3;
    public const int BACKGROUND_FOAMBLOCK_2_4 = CubeConstant.CUBE_FOAM_2_4;
    public const int BACKGROUND_FOAMBLOCK_2_5 = CubeConstant.CUBE_FOAM_2_5;
    public const int BACKGROUND_FOAMBLOCK_2_6 = CubeConstant.CUBE_FOAM_2_6;
    public const int BACKGROUND_FOAMBLOCK_3_1 = CubeConstant.CUBE_FOAM_3_1;
    public const int BACKGROUND_FOAMBLOCK_3_2 = CubeConstant.CUBE_FOAM_3_2;
    public const int BACKGROUND_FOAMBLOCK_3_3 = CubeConstant.CUBE_FOAM_3_3;
    public const int BACKGROUND_FOAMBLOCK_3_4 = CubeConstant.CUBE_FOAM_3_4;
    public const int BACKGROUND_FOAMBLOCK_3_5 = CubeConstant.CUBE_FOAM_3_5;
    public const int BACKGROUND_FOAMBLOCK_3_6 = CubeConstant.CUBE_FOAM_3_6;
    public const int BACKGROUND_FOAMBLOCK_4_1 = CubeConstant.CUBE_FOAM_4_1;
    public const int BACKGROUND_FOAMBLOCK_4_2 = CubeConstant.CUBE_FOAM_4_2;
    public const int BACKGROUND_FOAMBLOCK_4_3 = CubeConstant.CUBE_FOAM_4_3;
    public const int BACKGROUND_FOAMBLOCK_4_4 = CubeConstant.CUBE_FOAM_4_4;
    public const int BACKGROUND_FOAMBLOCK_4_5 = CubeConstant.CUBE_FOAM_4_5;
    public const int BACKGROUND_FOAMBLOCK_4_6 = CubeConstant.CUBE_FOAM_4_6;
    public const int BACKGROUND_FOAMBLOCK_5_1 = CubeConstant.CUBE_FOAM_5_1;
    public const int BACKGROUND_FOAMBLOCK_5_2 = CubeConstant.CUBE_FOAM_5_2;
    public const int BACKGROUND_FOAMBLOCK_5_3 = CubeConstant.CUBE_FOAM_5_3;
    public const int BACKGROUND_FOAMBLOCK_5_4 = CubeConstant.CUBE_FOAM_5_4;
    public const int BACKGROUND_FOAMBLOCK_5_5 = CubeConstant.CUBE_FOAM_5_5;
    public const int BACKGROUND_FOAMBLOCK_5_6 = CubeConstant.CUBE_FOAM_5_6;
    public const int BACKGROUND_FOAMBLOCK_6_1 = CubeConstant.CUBE_FOAM_6_1;
    public const int BACKGROUND_FOAMBLOCK_6_2 = CubeConstant.CUBE_FOAM_6_2;
    public const int BACKGROUND_FOAMBLOCK_6_3 = CubeConstant.CUBE_FOAM_6_3;
    public const int BACKGROUND_FOAMBLOCK_6_4 = CubeConstant.CUBE_FOAM_6_4;
    public const int BACKGROUND_FOAMBLOCK_6_5 = CubeConstant.CUBE_FOAM_6_5;
    public const int BACKGROUND_FOAMBLOCK_6_6 = CubeConstant.CUBE_FOAM_6_6;
    public const int BACKGROUND_FOAMBLOCK_FIX_1 = CubeConstant.CUBE_FOAM_FIX_1;
    public const int BACKGROUND_FOAMBLOCK_FIX_2 = CubeConstant.CUBE_FOAM_FIX_2;
    public const int BACKGROUND_FOAMBLOCK_FIX_3 = CubeConstant.CUBE_FOAM_FIX_3;
    public const int BACKGROUND_FOAMBLOCK_FIX_4 = CubeConstant.CUBE_FOAM_FIX_4;
    public const int BACKGROUND_FOAMBLOCK_FIX_5 = CubeConstant.CUBE_FOAM_FIX_5;
    public const int BACKGROUND_FOAMBLOCK_FIX_6 = CubeConstant.CUBE_FOAM_FIX_6;
    public const int BACKGROUND_WASHER = CubeConstant.CUBE_WASHER;
    public const int BACKGROUND_SOAP = CubeConstant.CUBE_SOAP;
    public const int BACKGROUND_CANDY_BOX_1 = CubeConstant.CUBE_CANDYBOX_1;
    public const int BACKGROUND_CANDY_BOX_2 = CubeConstant.CUBE_CANDYBOX_2;
    public const int BACKGROUND_CANDY_BOX_3 = CubeConstant.CUBE_CANDYBOX_3;
    public const int BACKGROUND_CANDY_BOX_4 = CubeConstant.CUBE_CANDYBOX_4;
    public const int BACKGROUND_CANDY_POT_1_1 = CubeConstant.CUBE_CANDYPOT_1_1;
    public const int BACKGROUND_CANDY_POT_6_4 = CubeConstant.CUBE_CANDYPOT_6_4;
    public const int BACKGROUND_BALL = CubeConstant.CUBE_BALL;
    public const int BACKGROUND_WINDMILL = CubeConstant.CUBE_WINDMILL;
    public const int BACKGROUND_EGGY_POT = CubeConstant.CUBE_EGGYPOT;
    /// <summary>
    /// Unlike its neighbours, this one is a plain number and not a CubeConstant type.
    /// </summary>
    public const int BACKGROUND_WINDMILL_5 = 790;
    public const int BACKGROUND_CHAIN_KEY = CubeConstant.CUBE_CHAIN;
    public const int BACKGROUND_WHITE_MINE_1 = CubeConstant.CUBE_MINE_1;
    public const int BACKGROUND_WHITE_MINE_2 = CubeConstant.CUBE_MINE_2;
    public const int BACKGROUND_WHITE_MINE_3 = CubeConstant.CUBE_MINE_3;
    public const int BACKGROUND_DRIFTING_BOTTLE = CubeConstant.CUBE_DRIFTING_BOTTLE;

    // ---- 1000..1504: chained bugs and bombs, one run (GetChainedTarget counts it as a range) ----
    // bug in chain 1..5 is 1000..1004; bomb k (1, 2, 3, 5 in this order) in chain c with age a
    // (0..24) is 1005 + 25 * (5 * index(k) + c - 1) + a
    public const int BACKGROUND_BUG_CHAIN_1 = 1000;
    /// <summary>
    /// Bomb 5 is the fourth bomb (index 3), so in chain 5 at age 0 it is 1005 + 25 * (15 + 4) + 0 =
    /// 1480, and at age 24 it is 1504, the top of the run. A bug in chain c is 999 + c.
    /// </summary>
    public const int BACKGROUND_BOMB_5_CHAIN_5 = 1480;
    public const int BACKGROUND_BOMB_MAX_CHAIN_5 = 1504;

    // ---- sand frame codes (the frame types GameCubeBackgroundFrame uses) ----
    public const int FRAME_SAND_1 = 664;
    /// <summary>
    /// These are values of the frame grids, such as the sand grid that GetStageData copies, and not
    /// codes of the board rows.
    /// </summary>
    public const int FRAME_SAND_2 = 665;
}
