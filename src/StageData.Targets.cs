/*
 * Reads a stage's layout grid to work out its goals and which features it contains. The grid _data
 * holds board cells in rows 0 to GetStageRow() minus one and in columns 0 to
 * GameEngine.GetInstance().colum minus one. The row at index GetStageRow() carries the score and
 * gather targets, and the row after it carries spawn settings. The counting methods walk every
 * board cell and add one per matching code, while the Have methods return at the first match;
 * _dataSand and _dataMud are parallel grids read over the same cells. None of these methods writes
 * to any grid, so they can be called in any order once the grids are filled.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class StageData
{
    /// <summary>
    /// Counts board cells holding a musk code: twenty codes in all, the four bare ones plus the
    /// four _MUD_ variants of each. Every matching cell adds one, so two musk cells anywhere on the
    /// board give 2, and a board of zero rows gives 0 without reading _data.
    /// </summary>
    public int GetMuskTarget()
    {
        int result = 0;

        // Both bounds are read again on every pass: the row count from GetStageRow() and the
        // column count from the engine singleton. _data must be at least that wide, or the index
        // throws.
        for (int i = 0; i < GetStageRow(); ++i)
        {
            for (int j = 0; j < GameEngine.GetInstance().colum; ++j)
            {
                if (_data[i, j] == BACKGROUND_MUSK_1 || _data[i, j] == BACKGROUND_MUSK_2 || _data[i, j] == BACKGROUND_MUSK_3 || _data[i, j] == BACKGROUND_D_MUSK ||
                    _data[i, j] == BACKGROUND_MUSK_1_MUD_1 || _data[i, j] == BACKGROUND_MUSK_1_MUD_2 || _data[i, j] == BACKGROUND_MUSK_1_MUD_3 || _data[i, j] == BACKGROUND_MUSK_1_MUD_4 ||
                    _data[i, j] == BACKGROUND_MUSK_2_MUD_1 || _data[i, j] == BACKGROUND_MUSK_2_MUD_2 || _data[i, j] == BACKGROUND_MUSK_2_MUD_3 || _data[i, j] == BACKGROUND_MUSK_2_MUD_4 ||
                    _data[i, j] == BACKGROUND_MUSK_3_MUD_1 || _data[i, j] == BACKGROUND_MUSK_3_MUD_2 || _data[i, j] == BACKGROUND_MUSK_3_MUD_3 || _data[i, j] == BACKGROUND_MUSK_3_MUD_4 ||
                    _data[i, j] == BACKGROUND_D_MUSK_MUD_1 || _data[i, j] == BACKGROUND_D_MUSK_MUD_2 || _data[i, j] == BACKGROUND_D_MUSK_MUD_3 || _data[i, j] == BACKGROUND_D_MUSK_MUD_4)
                {
                    result += 1;
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Counts chained cells using three separate tests on each cell: a list of literal codes, one
    /// numeric span of chain-with-mud codes, and one span running from the bug chain codes to the
    /// bomb chain codes.
    /// </summary>
    public int GetChainedTarget()
    {
        int result = 0;

        for (int i = 0; i < GetStageRow(); ++i)
        {
            for(int j = 0; j < GameEngine.GetInstance().colum; ++j)
            {
                // Matches the literal codes 3, 4, 5, 6, 7 and 659; any one true comparison is
                // enough to add one.
                if (_data[i, j] == 3 || _data[i, j] == 4 || _data[i, j] == 5 || _data[i, j] == 6 || _data[i, j] == 7 || 
                    _data[i, j] == 659 || _data[i, j] == 659 || _data[i, j] == 659 ||
                    _data[i, j] == 659   || _data[i, j] == 659 )
                {
                    result += 1;
                }

                // Span tests count every code that lies numerically between the two constants
                // inclusive, so they rely on how those constants are ordered.
                if (_data[i, j] >= BACKGROUND_CHAIN_1_MUD_1 && _data[i, j] <= BACKGROUND_CHAIN_5_MUD_4)
                {
                    result += 1;
                }

                // This is a separate if rather than an else-if, so a code that fell in more than
                // one of the three tests would add once for each test it passes.
                if (_data[i, j] >= BACKGROUND_BUG_CHAIN_1 && _data[i, j] <= BACKGROUND_BOMB_MAX_CHAIN_5)
                {
                    result += 1;
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Counts sand from the parallel _dataSand grid instead of the board codes, adding one per cell
    /// that holds FRAME_SAND_1 or FRAME_SAND_2. It covers the same rows and columns as the _data
    /// scans.
    /// </summary>
    public int GetTargetSand()
    {
        int result = 0;
        for (int i = 0; i < GetStageRow(); ++i)
        {
            for (int j = 0; j < GameEngine.GetInstance().colum; j++)
            {
                if (_dataSand[i, j] == FRAME_SAND_1 || _dataSand[i, j] == FRAME_SAND_2)
                {
                    result += 1;
                }

            }
        }
        return result;
    }



    /// <summary>
    /// Counts cells equal to the single code BACKGROUND_CHAIN_LOCK. GetStageKeyLockNum tests the
    /// same code over the same cells, so both return the same number.
    /// </summary>
    public int GetChainLockTarget()
    {
        int result = 0;

        for (int i = 0; i < GetStageRow(); ++i)
        {
            for (int j = 0; j < GameEngine.GetInstance().colum; ++j)
            {
                if (_data[i, j] == BACKGROUND_CHAIN_LOCK ) 
                {
                    result += 1;
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Adds one per cell equal to BACKGROUND_BLACK_HOLE; no variant codes are counted.
    /// </summary>
    public int GetBlackHoleTarget()
    {
        int result = 0;

        for (int i = 0; i < GetStageRow(); ++i)
        {
            for (int j = 0; j < GameEngine.GetInstance().colum; ++j)
            {
                if (_data[i, j] == BACKGROUND_BLACK_HOLE)
                {
                    result += 1;
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Counts mushroom cells over twenty-five codes: the literals 8 and 9, BACKGROUND_MUSHROOM_3 to
    /// 5, and the four _MUD_ variants of each of the five mushroom kinds.
    /// </summary>
    public int GetMushroomTarget()
    {
        int result = 0;

        for (int i = 0; i < GetStageRow(); ++i)
        {
            for (int j = 0; j < GameEngine.GetInstance().colum; ++j)
            {
                if (_data[i, j] == 8 || _data[i, j] == 9 || _data[i, j] == BACKGROUND_MUSHROOM_3 ||
                    _data[i, j] == BACKGROUND_MUSHROOM_4 || _data[i, j] == BACKGROUND_MUSHROOM_5 ||
                    _data[i, j] == BACKGROUND_MUSHROOM_1_MUD_1 || _data[i, j] == BACKGROUND_MUSHROOM_1_MUD_2 || _data[i, j] == BACKGROUND_MUSHROOM_1_MUD_3 || _data[i, j] == BACKGROUND_MUSHROOM_1_MUD_4 ||
                    _data[i, j] == BACKGROUND_MUSHROOM_2_MUD_1 || _data[i, j] == BACKGROUND_MUSHROOM_2_MUD_2 || _data[i, j] == BACKGROUND_MUSHROOM_2_MUD_3 || _data[i, j] == BACKGROUND_MUSHROOM_2_MUD_4 ||
                    _data[i, j] == BACKGROUND_MUSHROOM_3_MUD_1 || _data[i, j] == BACKGROUND_MUSHROOM_3_MUD_2 || _data[i, j] == BACKGROUND_MUSHROOM_3_MUD_3 || _data[i, j] == BACKGROUND_MUSHROOM_3_MUD_4 ||
                    _data[i, j] == BACKGROUND_MUSHROOM_4_MUD_1 || _data[i, j] == BACKGROUND_MUSHROOM_4_MUD_2 || _data[i, j] == BACKGROUND_MUSHROOM_4_MUD_3 || _data[i, j] == BACKGROUND_MUSHROOM_4_MUD_4 ||
                    _data[i, j] == BACKGROUND_MUSHROOM_5_MUD_1 || _data[i, j] == BACKGROUND_MUSHROOM_5_MUD_2 || _data[i, j] == BACKGROUND_MUSHROOM_5_MUD_3 || _data[i, j] == BACKGROUND_MUSHROOM_5_MUD_4)
                {
                    result += 1;
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Adds one per cell holding any of the three cloud wall codes.
    /// </summary>
    public int GetCloudWallTarget()
    {
        int result = 0;

        for (int i = 0; i < GetStageRow(); ++i)
        {
            for (int j = 0; j < GameEngine.GetInstance().colum; ++j)
            {
                if (_data[i, j] == BACKGROUND_CLOUD_WALL_1 || _data[i, j] == BACKGROUND_CLOUD_WALL_2 || _data[i, j] == BACKGROUND_CLOUD_WALL_3)
                {
                    result += 1;
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Returns the raw value in column 4 of the settings row just below the board. This is the same
    /// cell that GetGatherTarget(1) reads and that GetTotalGatherTarget adds for slot 1.
    /// </summary>
    public int GetDiamondTarget()
    {
        return _data[GetStageRow(), 4];
    }
    /// <summary>
    /// Sums the four gather targets in columns 4 to 7 of the settings row, counting a slot only
    /// when GetGatherTypeEx for it returns zero or more. For example, with slots 1 and 3 active and
    /// 10 and 5 stored in columns 4 and 6, the result is 15 whatever columns 5 and 7 hold.
    /// </summary>
    public int GetTotalGatherTarget()
    {
        int result = 0;

        // Award and Candy
        if (GetGatherTypeEx(1) >= 0)
        {
            // Slot k of GetGatherTypeEx pairs with column 3 plus k, the same mapping that
            // GetGatherTarget uses.
            result += _data[GetStageRow(), 4];
        }

        // Candy Can
        if (GetGatherTypeEx(2) >= 0)
        {
            result += _data[GetStageRow(), 5];
        }

        // Fish
        if (GetGatherTypeEx(3) >= 0)
        {
            result += _data[GetStageRow(), 6];
        }

        // Crate
        if (GetGatherTypeEx(4) >= 0)
        {
            result += _data[GetStageRow(),7];
        }
        return result;
    }

    /// <summary>
    /// Reads from two rows below the board, so _data needs at least GetStageRow() plus two rows.
    /// </summary>
    public bool IsBirthBall()
    {
        // Column 8 of the second settings row holds a code rather than a rate, so that row needs
        // at least nine columns. The method returns true only when the cell equals
        // BACKGROUND_BALL.
        int rateType = _data[GetStageRow() + 1, 8];

        return rateType == BACKGROUND_BALL;
    }

    /// <summary>
    /// Column 7 of the second settings row is treated as a rate. The test is strictly greater than
    /// 1, so a stored 0 or 1 both mean no sail boat, while 2 turns it on.
    /// </summary>
    public bool IsBirthSailBoat()
    {
        int rate = _data[GetStageRow() + 1, 7];

        return rate > 1;
    }

    /// <summary>
    /// Returns the same cell that IsBirthSailBoat tests, without its greater-than-1 filter, so
    /// callers may see 0 or 1 here.
    /// </summary>
    public int GetBirthSailBoatRate()
    {
        return _data[GetStageRow() + 1, 7];
    }

    /// <summary>
    /// Applies the sail boat rule to column 6 instead: a stored 2 gives true, and 1 or 0 gives
    /// false.
    /// </summary>
    public bool IsBirthDarts()
    {
        int rate = _data[GetStageRow() + 1, 6];

        return rate > 1;
    }

    /// <summary>
    /// Returns the raw column 6 value that IsBirthDarts compares against 1.
    /// </summary>
    public int GetBirthDartsRate()
    {
        return _data[GetStageRow() + 1, 6];
    }

    /// <summary>
    /// Maps a slot number to column 3 plus iindex of the settings row: 1 gives column 4 and 4 gives
    /// column 7.
    /// </summary>
    public int GetGatherTarget(int iindex)
    {
        int result = 0;

        // An iindex of 0 lands on column 3, the value that GetStageTargetScore returns as
        // stageFullScore, and a value past the row's width throws.
        result = _data[GetStageRow(), 3 + iindex];

        return result;
    }

    /// <summary>
    /// Copies columns 4 to 7 of the settings row into the four out values in slot order. The return
    /// value is always 0 and carries no data.
    /// </summary>
    public int GetStageGatherTarget(out int t1, out int t2, out int t3, out int t4)
    {
        t1 = _data[GetStageRow(), 4];
        t2 = _data[GetStageRow(), 5];
        t3 = _data[GetStageRow(), 6];
        t4 = _data[GetStageRow(), 7];

        return 0;
    }

    /// <summary>
    /// Returns column 7 of the second settings row, the same cell read as the sail boat rate, so
    /// the case target and the sail boat setting share one stored number.
    /// </summary>
    public int GetStageCaseTarget()
    {
        return _data[GetStageRow()+1,7];
    }

    /// <summary>
    /// Reads column 2 as the target score and column 3 as the full score from the settings row. The
    /// target score is both written to the out value and returned.
    /// </summary>
    public int GetStageTargetScore(out int targetScore, out int stageFullScore)
    {
        targetScore = _data[GetStageRow(), 2];
        stageFullScore = _data[GetStageRow(), 3];
        return targetScore;
    }

    /// <summary>
    /// Counts cells whose code lies in the inclusive span from BACKGROUND_CANDY_POT_1_1 to
    /// BACKGROUND_CANDY_POT_6_4, so every code between those two constants counts, named or not.
    /// </summary>
    public int GetStageCandyPotNum()
    {
        int result = 0;
        for (int i = 0; i < GetStageRow(); ++i)
        {
            for (int j = 0; j < GameEngine.GetInstance().colum; ++j)
            {
                if (_data[i, j] >= BACKGROUND_CANDY_POT_1_1 && _data[i, j] <= BACKGROUND_CANDY_POT_6_4)
                {
                    result++;
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Counts mud from two grids: the long list of mud-carrying codes in _data, which includes the
    /// literals 14, 15 and 16, and the four plain mud codes in the parallel _dataMud grid.
    /// </summary>
    public int GetStageTargetMud()
    {
        int result = 0;
        for (int i = 0; i < GetStageRow(); ++i)
        {
            for (int j = 0; j < GameEngine.GetInstance().colum; ++j)
            {
                // Every test sits in one OR chain, so a cell adds only one even when both _data
                // and _dataMud hold mud there.
                if (_data[i, j] == BACKGROUND_MUD_1 || _data[i, j] == BACKGROUND_MUD_2 || _data[i, j] == BACKGROUND_MUD_3 || _data[i, j] == BACKGROUND_MUD_4 ||
                    _data[i, j] == 14 || _data[i, j] == 15 || _data[i, j] == 16 || _data[i, j] == BACKGROUND_BLANK_NO_CUBE_MUD_4 ||
                    _data[i, j] == BACKGROUND_BUG_MUD_1 || _data[i, j] == BACKGROUND_BUG_MUD_2 || _data[i, j] == BACKGROUND_BUG_MUD_3 || _data[i, j] == BACKGROUND_BUG_MUD_4 ||
                    _data[i, j] == BACKGROUND_MUSHROOM_1_MUD_1 || _data[i, j] == BACKGROUND_MUSHROOM_1_MUD_2 || _data[i, j] == BACKGROUND_MUSHROOM_1_MUD_3 || _data[i, j] == BACKGROUND_MUSHROOM_1_MUD_4 ||
                    _data[i, j] == BACKGROUND_MUSHROOM_2_MUD_1 || _data[i, j] == BACKGROUND_MUSHROOM_2_MUD_2 || _data[i, j] == BACKGROUND_MUSHROOM_2_MUD_3 || _data[i, j] == BACKGROUND_MUSHROOM_2_MUD_4 ||
                    _data[i, j] == BACKGROUND_MUSHROOM_3_MUD_1 || _data[i, j] == BACKGROUND_MUSHROOM_3_MUD_2 || _data[i, j] == BACKGROUND_MUSHROOM_3_MUD_3 || _data[i, j] == BACKGROUND_MUSHROOM_3_MUD_4 ||
                    _data[i, j] == BACKGROUND_MUSHROOM_4_MUD_1 || _data[i, j] == BACKGROUND_MUSHROOM_4_MUD_2 || _data[i, j] == BACKGROUND_MUSHROOM_4_MUD_3 || _data[i, j] == BACKGROUND_MUSHROOM_4_MUD_4 ||
                    _data[i, j] == BACKGROUND_MUSHROOM_5_MUD_1 || _data[i, j] == BACKGROUND_MUSHROOM_5_MUD_2 || _data[i, j] == BACKGROUND_MUSHROOM_5_MUD_3 || _data[i, j] == BACKGROUND_MUSHROOM_5_MUD_4 ||
                    _data[i, j] == BACKGROUND_CHAIN_1_MUD_1 || _data[i, j] == BACKGROUND_CHAIN_1_MUD_2 || _data[i, j] == BACKGROUND_CHAIN_1_MUD_3 || _data[i, j] == BACKGROUND_CHAIN_1_MUD_4 ||
                    _data[i, j] == BACKGROUND_CHAIN_2_MUD_1 || _data[i, j] == BACKGROUND_CHAIN_2_MUD_2 || _data[i, j] == BACKGROUND_CHAIN_2_MUD_3 || _data[i, j] == BACKGROUND_CHAIN_2_MUD_4 ||
                    _data[i, j] == BACKGROUND_CHAIN_3_MUD_1 || _data[i, j] == BACKGROUND_CHAIN_3_MUD_2 || _data[i, j] == BACKGROUND_CHAIN_3_MUD_3 || _data[i, j] == BACKGROUND_CHAIN_3_MUD_4 ||
                    _data[i, j] == BACKGROUND_CHAIN_4_MUD_1 || _data[i, j] == BACKGROUND_CHAIN_4_MUD_2 || _data[i, j] == BACKGROUND_CHAIN_4_MUD_3 || _data[i, j] == BACKGROUND_CHAIN_4_MUD_4 ||
                    _data[i, j] == BACKGROUND_CHAIN_5_MUD_1 || _data[i, j] == BACKGROUND_CHAIN_5_MUD_2 || _data[i, j] == BACKGROUND_CHAIN_5_MUD_3 || _data[i, j] == BACKGROUND_CHAIN_5_MUD_4 ||
                    _data[i, j] == BACKGROUND_MUSK_1_MUD_1 || _data[i, j] == BACKGROUND_MUSK_1_MUD_2 || _data[i, j] == BACKGROUND_MUSK_1_MUD_3 || _data[i, j] == BACKGROUND_MUSK_1_MUD_4 ||
                    _data[i, j] == BACKGROUND_MUSK_2_MUD_1 || _data[i, j] == BACKGROUND_MUSK_2_MUD_2 || _data[i, j] == BACKGROUND_MUSK_2_MUD_3 || _data[i, j] == BACKGROUND_MUSK_2_MUD_4 ||
                    _data[i, j] == BACKGROUND_MUSK_3_MUD_1 || _data[i, j] == BACKGROUND_MUSK_3_MUD_2 || _data[i, j] == BACKGROUND_MUSK_3_MUD_3 || _data[i, j] == BACKGROUND_MUSK_3_MUD_4 ||
                    _data[i, j] == BACKGROUND_D_MUSK_MUD_1 || _data[i, j] == BACKGROUND_D_MUSK_MUD_2 || _data[i, j] == BACKGROUND_D_MUSK_MUD_3 || _data[i, j] == BACKGROUND_D_MUSK_MUD_4 ||
                    _data[i, j] == BACKGROUND_FRUIT_ENEMY_1_MUD_1 || _data[i, j] == BACKGROUND_FRUIT_ENEMY_1_MUD_2 || _data[i, j] == BACKGROUND_FRUIT_ENEMY_1_MUD_3 || _data[i, j] == BACKGROUND_FRUIT_ENEMY_1_MUD_4 ||
                    _data[i, j] == BACKGROUND_FRUIT_ENEMY_2_MUD_1 || _data[i, j] == BACKGROUND_FRUIT_ENEMY_2_MUD_2 || _data[i, j] == BACKGROUND_FRUIT_ENEMY_2_MUD_3 || _data[i, j] == BACKGROUND_FRUIT_ENEMY_2_MUD_4 ||
                    _data[i, j] == BACKGROUND_FRUIT_ENEMY_3_MUD_1 || _data[i, j] == BACKGROUND_FRUIT_ENEMY_3_MUD_2 || _data[i, j] == BACKGROUND_FRUIT_ENEMY_3_MUD_3 || _data[i, j] == BACKGROUND_FRUIT_ENEMY_3_MUD_4 ||
                    _data[i, j] == BACKGROUND_CLOUD_CHAIN_1_MUD_1 || _data[i, j] == BACKGROUND_CLOUD_CHAIN_1_MUD_2 || _data[i, j] == BACKGROUND_CLOUD_CHAIN_1_MUD_3 || _data[i, j] == BACKGROUND_CLOUD_CHAIN_1_MUD_4 ||
                    _data[i, j] == BACKGROUND_CLOUD_CHAIN_2_MUD_1 || _data[i, j] == BACKGROUND_CLOUD_CHAIN_2_MUD_2 || _data[i, j] == BACKGROUND_CLOUD_CHAIN_2_MUD_3 || _data[i, j] == BACKGROUND_CLOUD_CHAIN_2_MUD_4 ||
                    _data[i, j] == BACKGROUND_CLOUD_CHAIN_3_MUD_1 || _data[i, j] == BACKGROUND_CLOUD_CHAIN_3_MUD_2 || _data[i, j] == BACKGROUND_CLOUD_CHAIN_3_MUD_3 || _data[i, j] == BACKGROUND_CLOUD_CHAIN_3_MUD_4 ||
                    _data[i, j] == BACKGROUND_KEY_CLOUD_CHAIN_1_MUD_1 || _data[i, j] == BACKGROUND_KEY_CLOUD_CHAIN_1_MUD_2 || _data[i, j] == BACKGROUND_KEY_CLOUD_CHAIN_1_MUD_3 || _data[i, j] == BACKGROUND_KEY_CLOUD_CHAIN_1_MUD_4 ||
                    _data[i, j] == BACKGROUND_KEY_CLOUD_CHAIN_2_MUD_1 || _data[i, j] == BACKGROUND_KEY_CLOUD_CHAIN_2_MUD_2 || _data[i, j] == BACKGROUND_KEY_CLOUD_CHAIN_2_MUD_3 || _data[i, j] == BACKGROUND_KEY_CLOUD_CHAIN_2_MUD_4 ||
                    _data[i, j] == BACKGROUND_KEY_CLOUD_CHAIN_3_MUD_1 || _data[i, j] == BACKGROUND_KEY_CLOUD_CHAIN_3_MUD_2 || _data[i, j] == BACKGROUND_KEY_CLOUD_CHAIN_3_MUD_3 || _data[i, j] == BACKGROUND_KEY_CLOUD_CHAIN_3_MUD_4 || //Key cloud chain mud
                    _dataMud[i, j] == BACKGROUND_MUD_1 || _dataMud[i, j] == BACKGROUND_MUD_2 || _dataMud[i, j] == BACKGROUND_MUD_3 || _dataMud[i, j] == BACKGROUND_MUD_4)
                {
                    result++;
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Scans row by row and returns true at the first cell equal to BACKGROUND_WASHER. A board of
    /// zero rows returns false without reading _data.
    /// </summary>
    public bool HaveWasher() 
    {
        for (int i = 0; i < GetStageRow(); ++i)
        {
            for (int j = 0; j < GameEngine.GetInstance().colum; ++j)
            {
                if(_data[i,j] == BACKGROUND_WASHER)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Returns true at the first BACKGROUND_SOAP cell and false only after the whole board has been
    /// checked.
    /// </summary>
    public bool HaveSoap()
    {
        for (int i = 0; i < GetStageRow(); ++i)
        {
            for (int j = 0; j < GameEngine.GetInstance().colum; ++j)
            {
                if (_data[i, j] == BACKGROUND_SOAP)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Finds fruit enemies either as one of the three bare enemy codes or as any code in the
    /// inclusive span of their mud variants.
    /// </summary>
    public bool HaveEnemy()
    {
        for (int i = 0; i < GetStageRow(); ++i)
        {
            for (int j = 0; j < GameEngine.GetInstance().colum; ++j)
            {
                if (_data[i, j] == BACKGROUND_FRUIT_ENEMY_1 || _data[i, j] == BACKGROUND_FRUIT_ENEMY_2 || _data[i, j] == BACKGROUND_FRUIT_ENEMY_3)
                {
                    return true;
                }

                // Mud enemies are matched by numeric span, so every code between
                // BACKGROUND_FRUIT_ENEMY_1_MUD_1 and BACKGROUND_FRUIT_ENEMY_3_MUD_4 also counts as
                // an enemy.
                if (_data[i, j] >= BACKGROUND_FRUIT_ENEMY_1_MUD_1 && _data[i, j] <= BACKGROUND_FRUIT_ENEMY_3_MUD_4)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Either of the two windmill codes is enough to return true.
    /// </summary>
    public bool HaveWindmill()
    {
        for (int i = 0; i < GetStageRow(); ++i)
        {
            for (int j = 0; j < GameEngine.GetInstance().colum; ++j)
            {
                if (_data[i, j] == BACKGROUND_WINDMILL || _data[i, j] == BACKGROUND_WINDMILL_5)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Returns true at the first BACKGROUND_DRIFTING_BOTTLE cell.
    /// </summary>
    public bool HaveDriftingBottle()
    {
        for (int i = 0; i < GetStageRow(); ++i)
        {
            for (int j = 0; j < GameEngine.GetInstance().colum; ++j)
            {
                if (_data[i, j] == BACKGROUND_DRIFTING_BOTTLE)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Checks the four candy box codes and stops at the first one it finds.
    /// </summary>
    public bool HaveCandyBox()
    {
        for (int i = 0; i < GetStageRow(); ++i)
        {
            for (int j = 0; j < GameEngine.GetInstance().colum; ++j)
            {
                if (_data[i, j] == BACKGROUND_CANDY_BOX_1 || _data[i, j] == BACKGROUND_CANDY_BOX_2 || _data[i,j] == BACKGROUND_CANDY_BOX_3 || _data[i, j] == BACKGROUND_CANDY_BOX_4)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Returns true at the first BACKGROUND_EGGY_POT cell.
    /// </summary>
    public bool HaveEggyPot()
    {
        for (int i = 0; i < GetStageRow(); ++i)
        {
            for (int j = 0; j < GameEngine.GetInstance().colum; ++j)
            {
                if (_data[i, j] == BACKGROUND_EGGY_POT)
                {
                    return true;
                }
            }
        }
        return false;
    }
    /// <summary>
    /// Counts BACKGROUND_CHAIN_LOCK cells in exactly the same way as GetChainLockTarget.
    /// </summary>
    public int GetStageKeyLockNum()
    {
        int result = 0;
        for (int i = 0; i < GetStageRow(); ++i)
        {
            for (int j = 0; j < GameEngine.GetInstance().colum; ++j)
            {
                if (_data[i, j] == BACKGROUND_CHAIN_LOCK)
                {
                    result++;
                }
            }
        }
        return result;
    }
    /// <summary>
    /// Adds one per cell holding any of the three white mine codes.
    /// </summary>
    public int GetStageMineNum()
    {
        int result = 0;
        for (int i = 0; i < GetStageRow(); ++i)
        {
            for (int j = 0; j < GameEngine.GetInstance().colum; ++j)
            {
                if (_data[i, j] == BACKGROUND_WHITE_MINE_1 || _data[i, j] == BACKGROUND_WHITE_MINE_2 || _data[i, j] == BACKGROUND_WHITE_MINE_3)
                {
                    result++;
                }
            }
        }
        return result;
    }


    //关卡的目标泡沫
    public int GetStageTargetFoam()
    {
        // Counts foam blocks over forty-two codes: six for each of colour groups 1 to 6 plus six
        // Normal ones. The fixed foam codes are left to GetStageTargetFoamFix.
        int result = 0;
        for (int i = 0; i < GetStageRow(); ++i)
        {
            for (int j = 0; j < GameEngine.GetInstance().colum; ++j)
            {
                // The thirty-six coloured codes listed here are the ones GetStageFoamColorNum
                // tests as a single numeric span.
                if (_data[i, j] == BACKGROUND_FOAMBLOCK_1_1 || _data[i, j] == BACKGROUND_FOAMBLOCK_1_2 || _data[i, j] == BACKGROUND_FOAMBLOCK_1_3 || _data[i, j] == BACKGROUND_FOAMBLOCK_1_4 || _data[i, j] == BACKGROUND_FOAMBLOCK_1_5 || _data[i, j] == BACKGROUND_FOAMBLOCK_1_6 ||
                    _data[i, j] == BACKGROUND_FOAMBLOCK_2_1 || _data[i, j] == BACKGROUND_FOAMBLOCK_2_2 || _data[i, j] == BACKGROUND_FOAMBLOCK_2_3 || _data[i, j] == BACKGROUND_FOAMBLOCK_2_4 || _data[i, j] == BACKGROUND_FOAMBLOCK_2_5 || _data[i, j] == BACKGROUND_FOAMBLOCK_2_6 ||
                    _data[i, j] == BACKGROUND_FOAMBLOCK_3_1 || _data[i, j] == BACKGROUND_FOAMBLOCK_3_2 || _data[i, j] == BACKGROUND_FOAMBLOCK_3_3 || _data[i, j] == BACKGROUND_FOAMBLOCK_3_4 || _data[i, j] == BACKGROUND_FOAMBLOCK_3_5 || _data[i, j] == BACKGROUND_FOAMBLOCK_3_6 ||
                    _data[i, j] == BACKGROUND_FOAMBLOCK_4_1 || _data[i, j] == BACKGROUND_FOAMBLOCK_4_2 || _data[i, j] == BACKGROUND_FOAMBLOCK_4_3 || _data[i, j] == BACKGROUND_FOAMBLOCK_4_4 || _data[i, j] == BACKGROUND_FOAMBLOCK_4_5 || _data[i, j] == BACKGROUND_FOAMBLOCK_4_6 ||
                    _data[i, j] == BACKGROUND_FOAMBLOCK_5_1 || _data[i, j] == BACKGROUND_FOAMBLOCK_5_2 || _data[i, j] == BACKGROUND_FOAMBLOCK_5_3 || _data[i, j] == BACKGROUND_FOAMBLOCK_5_4 || _data[i, j] == BACKGROUND_FOAMBLOCK_5_5 || _data[i, j] == BACKGROUND_FOAMBLOCK_5_6 ||
                    _data[i, j] == BACKGROUND_FOAMBLOCK_6_1 || _data[i, j] == BACKGROUND_FOAMBLOCK_6_2 || _data[i, j] == BACKGROUND_FOAMBLOCK_6_3 || _data[i, j] == BACKGROUND_FOAMBLOCK_6_4 || _data[i, j] == BACKGROUND_FOAMBLOCK_6_5 || _data[i, j] == BACKGROUND_FOAMBLOCK_6_6 ||
                    _data[i, j] == BACKGROUND_FOAMBLOCK_Normal_1 ||_data[i, j] == BACKGROUND_FOAMBLOCK_Normal_2 || _data[i, j] == BACKGROUND_FOAMBLOCK_Normal_3 || _data[i, j] == BACKGROUND_FOAMBLOCK_Normal_4 || _data[i, j] == BACKGROUND_FOAMBLOCK_Normal_5 || _data[i, j] == BACKGROUND_FOAMBLOCK_Normal_6
                    )
                {
                    result++;
                }
            }
        }
        return result;
    }


    /// <summary>
    /// Counts only the six fixed foam codes, none of which appear in the GetStageTargetFoam list.
    /// </summary>
    public int GetStageTargetFoamFix()
    {
        int result = 0;
        for (int i = 0; i < GetStageRow() ; ++i)
        {
            for (int j = 0; j < GameEngine.GetInstance().colum; ++j)
            {
                if (_data[i, j] == BACKGROUND_FOAMBLOCK_FIX_1 || _data[i, j] == BACKGROUND_FOAMBLOCK_FIX_2 || _data[i, j] == BACKGROUND_FOAMBLOCK_FIX_3 || _data[i, j] == BACKGROUND_FOAMBLOCK_FIX_4 || _data[i, j] == BACKGROUND_FOAMBLOCK_FIX_5 || _data[i, j] == BACKGROUND_FOAMBLOCK_FIX_6)
                {
                    result++;
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Counts coloured foam by the inclusive span from BACKGROUND_FOAMBLOCK_1_1 to
    /// BACKGROUND_FOAMBLOCK_6_6, so any code numerically between them counts too.
    /// </summary>
    public int GetStageFoamColorNum()
    {
        int result = 0;
        for (int i = 0; i < GetStageRow(); ++i)
        {
            for (int j = 0; j < GameEngine.GetInstance().colum; ++j)
            {
                if (_data[i, j] >= BACKGROUND_FOAMBLOCK_1_1 && _data[i, j] <= BACKGROUND_FOAMBLOCK_6_6)
                {
                    result++;
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Counts cells holding any of forty-five case codes, nine for each of the groups numbered 1,
    /// 2, 4, 5 and 6; each matching cell adds one.
    /// </summary>
    public int GetStageCaseNum()
    {
        int result = 0;
        for (int i = 0; i < GetStageRow(); ++i)
        {
            for (int j = 0; j < GameEngine.GetInstance().colum; ++j)
            {
                if (_data[i, j] == BACKGROUND_CASE_1_1 || _data[i, j] == BACKGROUND_CASE_1_2 || _data[i, j] == BACKGROUND_CASE_1_3 || _data[i, j] == BACKGROUND_CASE_1_4 || _data[i, j] == BACKGROUND_CASE_1_5 || _data[i, j] == BACKGROUND_CASE_1_6 || _data[i, j] == BACKGROUND_CASE_1_7 || _data[i, j] == BACKGROUND_CASE_1_8 || _data[i, j] == BACKGROUND_CASE_1_9 ||
                    _data[i, j] == BACKGROUND_CASE_2_1 || _data[i, j] == BACKGROUND_CASE_2_2 || _data[i, j] == BACKGROUND_CASE_2_3 || _data[i, j] == BACKGROUND_CASE_2_4 || _data[i, j] == BACKGROUND_CASE_2_5 || _data[i, j] == BACKGROUND_CASE_2_6 || _data[i, j] == BACKGROUND_CASE_2_7 || _data[i, j] == BACKGROUND_CASE_2_8 || _data[i, j] == BACKGROUND_CASE_2_9 ||
                    _data[i, j] == BACKGROUND_CASE_4_1 || _data[i, j] == BACKGROUND_CASE_4_2 || _data[i, j] == BACKGROUND_CASE_4_3 || _data[i, j] == BACKGROUND_CASE_4_4 || _data[i, j] == BACKGROUND_CASE_4_5 || _data[i, j] == BACKGROUND_CASE_4_6 || _data[i, j] == BACKGROUND_CASE_4_7 || _data[i, j] == BACKGROUND_CASE_4_8 || _data[i, j] == BACKGROUND_CASE_4_9 ||
                    _data[i, j] == BACKGROUND_CASE_5_1 || _data[i, j] == BACKGROUND_CASE_5_2 || _data[i, j] == BACKGROUND_CASE_5_3 || _data[i, j] == BACKGROUND_CASE_5_4 || _data[i, j] == BACKGROUND_CASE_5_5 || _data[i, j] == BACKGROUND_CASE_5_6 || _data[i, j] == BACKGROUND_CASE_5_7 || _data[i, j] == BACKGROUND_CASE_5_8 || _data[i, j] == BACKGROUND_CASE_5_9 ||
                    _data[i, j] == BACKGROUND_CASE_6_1 || _data[i, j] == BACKGROUND_CASE_6_2 || _data[i, j] == BACKGROUND_CASE_6_3 || _data[i, j] == BACKGROUND_CASE_6_4 || _data[i, j] == BACKGROUND_CASE_6_5 || _data[i, j] == BACKGROUND_CASE_6_6 || _data[i, j] == BACKGROUND_CASE_6_7 || _data[i, j] == BACKGROUND_CASE_6_8 || _data[i, j] == BACKGROUND_CASE_6_9)
                {
                    result++;
                }
            }
        }
        return result;
    }
}
