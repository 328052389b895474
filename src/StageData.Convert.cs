/*
 * Reads the stage grids of StageData and either hands them to the game or writes them back out as
 * C# array text. GetStageData loads a stage into _data, copies its board and frame grids into the
 * caller's arrays, and reads mode, moves and cube-type count from the meta rows. Most other
 * getters read that same _data and throw while it is null, so a stage must be loaded first. The
 * Convert methods also load _data, then write "private int[,] stageNData = {...};" text to the
 * StreamWriter, with the codes renumbered, copied as they are, or widened to nine columns. With R
 * = GetStageRow(), row R holds mode, moves and the target count at entry 4; row R+1 holds colour
 * order, rescue credits or boss settings; and row R+2 holds the cube-type count followed by the
 * target types.
 */
using UnityEngine;
using System.IO;

public partial class StageData
{
    /// <summary>
    /// Renumbers one board code for ConvertStage. The tests use each constant only for its number,
    /// so the constant's name says nothing about the input cell: the BACKGROUND_MUD_1 test matches
    /// 18 and yields 24. The first test that matches decides the result.
    /// </summary>
    private int ConvertSingle(int t)
    {
        if (t == BACKGROUND_BLANK_NO_CUBE)
        {
            // 13 becomes 18, and 14..16 become 19..21 below, so each of these inputs moves up by
            // five.
            return BACKGROUND_MUD_1;
        }
        else if (t == 14)
        {
            return BACKGROUND_MUD_2;
        }
        else if (t == 15)
        {
            return BACKGROUND_MUD_3;
        }
        else if (t == 16)
        {
            return BACKGROUND_MUD_4;
        }
        else if (t == BACKGROUND_BLANK_NO_CUBE_MUD_4)
        {
            // 17 becomes the target chain 281.
            return BACKGROUND_TARGET_CHAIN;
        }
        else if (t == BACKGROUND_MUD_1)
        {
            // 18..20 become the fruit enemies 24..26, and 21 becomes the no-cube cell 13.
            return BACKGROUND_FRUIT_ENEMY_1;
        }
        else if (t == BACKGROUND_MUD_2)
        {
            return BACKGROUND_FRUIT_ENEMY_2;
        }
        else if (t == BACKGROUND_MUD_3)
        {
            return BACKGROUND_FRUIT_ENEMY_3;
        }
        else if (t == BACKGROUND_MUD_4)
        {
            return BACKGROUND_BLANK_NO_CUBE;
        }
        else if (t == BACKGROUND_BLANK_TRAPPED_FRUIT)
        {
            // 22..25 take the numbers 14..17.
            return 14;
        }
        else if (t == BACKGROUND_BLANK_TRAPPED_INMUD_FRUIT)
        {
            return 15;
        }
        else if (t == BACKGROUND_FRUIT_ENEMY_1)
        {
            return 16;
        }
        else if (t == BACKGROUND_FRUIT_ENEMY_2)
        {
            return BACKGROUND_BLANK_NO_CUBE_MUD_4;
        }
        else if (t == BACKGROUND_FRUIT_ENEMY_3)
        {
            // 26 becomes the bug 27, and 27..30 become 28..31, each moving up by one.
            return BACKGROUND_BUG;
        }
        else if (t == BACKGROUND_BUG)
        {
            return BACKGROUND_BUG_MUD_1;
        }
        else if (t == BACKGROUND_BUG_MUD_1)
        {
            return BACKGROUND_BUG_MUD_2;
        }
        else if (t == BACKGROUND_BUG_MUD_2)
        {
            return BACKGROUND_BUG_MUD_3;
        }
        else if (t == BACKGROUND_BUG_MUD_3)
        {
            return BACKGROUND_BUG_MUD_4;
        }
        else if (t == BACKGROUND_BUG_MUD_4)
        {
            // 31..36 become 33..38, each moving up by two; 37 becomes the pig 65 and 38 becomes
            // the spread ice 267.
            return BACKGROUND_EGG_2;
        }
        else if (t == BACKGROUND_EGG_1)
        {
            return BACKGROUND_EGG_3;
        }
        else if (t == BACKGROUND_EGG_2)
        {
            return BACKGROUND_EGG_4;
        }
        else if (t == BACKGROUND_EGG_3)
        {
            return BACKGROUND_FLOWER_1;
        }
        else if (t == BACKGROUND_EGG_4)
        {
            return BACKGROUND_FLOWER_2;
        }
        else if (t == BACKGROUND_FLOWER_1)
        {
            return BACKGROUND_FLOWER_3;
        }
        else if (t == BACKGROUND_FLOWER_2)
        {
            return BACKGROUND_PIG;
        }
        else if (t == BACKGROUND_FLOWER_3)
        {
            return BACKGROUND_SPREAD_ICE;
        }
        else if (t == BACKGROUND_MUSHROOM_1_MUD_1)
        {
            // 39 becomes the key 64.
            return BACKGROUND_KEY;
        }
        else if (t == BACKGROUND_MUSHROOM_4_MUD_4)
        {
            // 54..56 become pumpkin stages 2..4 (61..63), and 57 and 58 become the trapped-fruit
            // codes 22 and 23.
            return BACKGROUND_PUMPKIN_2;
        }
        else if (t == BACKGROUND_MUSHROOM_5_MUD_1)
        {
            return BACKGROUND_PUMPKIN_3;
        }
        else if (t == BACKGROUND_MUSHROOM_5_MUD_2)
        {
            return BACKGROUND_PUMPKIN_4;
        }
        else if (t == BACKGROUND_MUSHROOM_5_MUD_3)
        {
            return BACKGROUND_BLANK_TRAPPED_FRUIT;
        }
        else if (t == BACKGROUND_MUSHROOM_5_MUD_4)
        {
            return BACKGROUND_BLANK_TRAPPED_INMUD_FRUIT;
        }
        else if (t == BACKGROUND_SUN)
        {
            // 59..65 become 39..45, so the input's sun, pumpkin, key and pig numbers land on the
            // start of the mushroom-in-mud block.
            return BACKGROUND_MUSHROOM_1_MUD_1;
        }
        else if (t == BACKGROUND_PUMPKIN_1)
        {
            return BACKGROUND_MUSHROOM_1_MUD_2;
        }
        else if (t == BACKGROUND_PUMPKIN_2)
        {
            return BACKGROUND_MUSHROOM_1_MUD_3;
        }
        else if (t == BACKGROUND_PUMPKIN_3)
        {
            return BACKGROUND_MUSHROOM_1_MUD_4;
        }
        else if (t == BACKGROUND_PUMPKIN_4)
        {
            return BACKGROUND_MUSHROOM_2_MUD_1;
        }
        else if (t == BACKGROUND_KEY)
        {
            return BACKGROUND_MUSHROOM_2_MUD_2;
        }
        else if (t == BACKGROUND_PIG)
        {
            return BACKGROUND_MUSHROOM_2_MUD_3;
        }
        else if (t == BACKGROUND_CHAIN_1_MUD_1)
        {
            // 66..78 become 46..58, each moving down by twenty: 66 becomes 46 and 78 becomes 58.
            return BACKGROUND_MUSHROOM_2_MUD_4;
        }
        else if (t == BACKGROUND_CHAIN_1_MUD_2)
        {
            return BACKGROUND_MUSHROOM_3_MUD_1;
        }
        else if (t == BACKGROUND_CHAIN_1_MUD_3)
        {
            return BACKGROUND_MUSHROOM_3_MUD_2;
        }
        else if (t == BACKGROUND_CHAIN_1_MUD_4)
        {
            return BACKGROUND_MUSHROOM_3_MUD_3;
        }
        else if (t == BACKGROUND_CHAIN_2_MUD_1)
        {
            return BACKGROUND_MUSHROOM_3_MUD_4;
        }
        else if (t == BACKGROUND_CHAIN_2_MUD_2)
        {
            return BACKGROUND_MUSHROOM_4_MUD_1;
        }
        else if (t == BACKGROUND_CHAIN_2_MUD_3)
        {
            return BACKGROUND_MUSHROOM_4_MUD_2;
        }
        else if (t == BACKGROUND_CHAIN_2_MUD_4)
        {
            return BACKGROUND_MUSHROOM_4_MUD_3;
        }
        else if (t == BACKGROUND_CHAIN_3_MUD_1)
        {
            return BACKGROUND_MUSHROOM_4_MUD_4;
        }
        else if (t == BACKGROUND_CHAIN_3_MUD_2)
        {
            return BACKGROUND_MUSHROOM_5_MUD_1;
        }
        else if (t == BACKGROUND_CHAIN_3_MUD_3)
        {
            return BACKGROUND_MUSHROOM_5_MUD_2;
        }
        else if (t == BACKGROUND_CHAIN_3_MUD_4)
        {
            return BACKGROUND_MUSHROOM_5_MUD_3;
        }
        else if (t == BACKGROUND_CHAIN_4_MUD_1)
        {
            return BACKGROUND_MUSHROOM_5_MUD_4;
        }
        else if (t == BACKGROUND_CHAIN_4_MUD_2)
        {
            // 79..98 become 66..85, each moving down by thirteen, ending with 98 written as chain
            // 5 in mud 4 (85).
            return BACKGROUND_CHAIN_1_MUD_1;
        }
        else if (t == BACKGROUND_CHAIN_4_MUD_3)
        {
            return BACKGROUND_CHAIN_1_MUD_2;
        }
        else if (t == BACKGROUND_CHAIN_4_MUD_4)
        {
            return BACKGROUND_CHAIN_1_MUD_3;
        }
        else if (t == BACKGROUND_CHAIN_5_MUD_1)
        {
            return BACKGROUND_CHAIN_1_MUD_4;
        }
        else if (t == BACKGROUND_CHAIN_5_MUD_2)
        {
            return BACKGROUND_CHAIN_2_MUD_1;
        }
        else if (t == BACKGROUND_CHAIN_5_MUD_3)
        {
            return BACKGROUND_CHAIN_2_MUD_2;
        }
        else if (t == BACKGROUND_CHAIN_5_MUD_4)
        {
            return BACKGROUND_CHAIN_2_MUD_3;
        }
        else if (t == BACKGROUND_HONEY)
        {
            return BACKGROUND_CHAIN_2_MUD_4;
        }
        else if (t == BACKGROUND_HONEY_POT_1)
        {
            return BACKGROUND_CHAIN_3_MUD_1;
        }
        else if (t == BACKGROUND_HONEY_POT_2)
        {
            return BACKGROUND_CHAIN_3_MUD_2;
        }
        else if (t == BACKGROUND_HONEY_POT_3)
        {
            return BACKGROUND_CHAIN_3_MUD_3;
        }
        else if (t == BACKGROUND_CLOUD_CHAIN_1)
        {
            return BACKGROUND_CHAIN_3_MUD_4;
        }
        else if (t == BACKGROUND_CLOUD_CHAIN_2)
        {
            return BACKGROUND_CHAIN_4_MUD_1;
        }
        else if (t == BACKGROUND_CLOUD_CHAIN_3)
        {
            return BACKGROUND_CHAIN_4_MUD_2;
        }
        else if (t == BACKGROUND_KEY_CLOUD_CHAIN_1)
        {
            return BACKGROUND_CHAIN_4_MUD_3;
        }
        else if (t == BACKGROUND_KEY_CLOUD_CHAIN_2)
        {
            return BACKGROUND_CHAIN_4_MUD_4;
        }
        else if (t == BACKGROUND_KEY_CLOUD_CHAIN_3)
        {
            return BACKGROUND_CHAIN_5_MUD_1;
        }
        else if (t == BACKGROUND_CLOUD_WALL_1)
        {
            return BACKGROUND_CHAIN_5_MUD_2;
        }
        else if (t == BACKGROUND_CLOUD_WALL_2)
        {
            return BACKGROUND_CHAIN_5_MUD_3;
        }
        else if (t == BACKGROUND_CLOUD_WALL_3)
        {
            return BACKGROUND_CHAIN_5_MUD_4;
        }
        //起点+200
        else if (t >= 200 && t <= 265)
        {
            t += BACKGROUND_BOMB_5_CHAIN_5;
            return t;
        }
        else if (t == BACKGROUND_MUSHROOM_1_MUD_2)
        {
            // 40 becomes the chain lock 268, 41 becomes the chain-key cube code, and 42..52 become
            // the black-hole run 269..279.
            return BACKGROUND_CHAIN_LOCK;
        }
        else if (t == BACKGROUND_MUSHROOM_1_MUD_3)
        {
            return BACKGROUND_CHAIN_KEY;
        }
        else if (t == BACKGROUND_MUSHROOM_1_MUD_4)
        {
            return BACKGROUND_BLACK_HOLE;
        }
        else if (t == BACKGROUND_MUSHROOM_2_MUD_1)
        {
            return BACKGROUND_BLACK_HOLE_CLOSE;
        }
        else if (t == BACKGROUND_MUSHROOM_2_MUD_2)
        {
            return BACKGROUND_BLACK_HOLE_1;
        }
        else if (t == BACKGROUND_MUSHROOM_2_MUD_3)
        {
            return BACKGROUND_BLACK_HOLE_2;
        }
        else if (t == BACKGROUND_MUSHROOM_2_MUD_4)
        {
            return BACKGROUND_BLACK_HOLE_3;
        }
        else if (t == BACKGROUND_MUSHROOM_3_MUD_1)
        {
            return BACKGROUND_BLACK_HOLE_4;
        }
        else if (t == BACKGROUND_MUSHROOM_3_MUD_2)
        {
            return BACKGROUND_BLACK_HOLE_5;
        }
        else if (t == BACKGROUND_MUSHROOM_3_MUD_3)
        {
            return BACKGROUND_BLACK_HOLE_6;
        }
        else if (t == BACKGROUND_MUSHROOM_3_MUD_4)
        {
            return BACKGROUND_BLACK_HOLE_7;
        }
        else if (t == BACKGROUND_MUSHROOM_4_MUD_1)
        {
            return BACKGROUND_BLACK_HOLE_8;
        }
        else if (t == BACKGROUND_MUSHROOM_4_MUD_2)
        {
            return BACKGROUND_BLACK_HOLE_9;
        }
        else if (t == BACKGROUND_MUSHROOM_4_MUD_3)
        {
            // 53 becomes the golden overlay 280.
            return BACKGROUND_GOLDEN;
        }
        else if (t >= BACKGROUND_BOMB_5_CHAIN_5 && t <= BACKGROUND_KEY_CLOUD_CHAIN_1_MUD_4) //包含差异最大的点(280)
        {
            t += 280;
            return t;
        }
        else if (t == BACKGROUND_MUSHROOM_4_MUD_4)
        {
            return BACKGROUND_WHITE_MINE_1;
        }
        else if (t == BACKGROUND_MUSHROOM_5_MUD_1)
        {
            return BACKGROUND_WHITE_MINE_2;
        }
        else if (t == BACKGROUND_MUSHROOM_5_MUD_2)
        {
            return BACKGROUND_WHITE_MINE_3;
        }

        else
        {
            // Codes that no test matches, such as 0..12 and 99..199, are written exactly as read.
            return t;
        }
    }

    // 转换目标方块不需要掉落
    private int ConvertSingleTarget(int t)
    {
        // In the target-type row, 100 is written as the key 64 instead of the unchanged 100 that
        // ConvertSingle would give.
        if (t == BACKGROUND_CLOUD_WALL_1_MUD_2)
        {
            return BACKGROUND_KEY;
        }
        else if (t == BACKGROUND_EGG_2)
        {
            // 33 stays 33 here, where ConvertSingle would turn it into 35.
            return t;
        }
        else
        {
            return ConvertSingle(t);
        }
    }
    // 转换收集数量
    private int ConvertGatherNum(int t, int targetType)
    {
        // targetType is the raw target type paired with this count. For type 10 the count written
        // is always 1, so a stored 5 becomes 1.
        if (targetType == BACKGROUND_MUSHROOM_3)
        {
            return 1;
        }
        else
        {
            return t;
        }
    }

    public void ConvertStage(int stage, StreamWriter sw)
    {
        // Loading here replaces the current stage, so later getters read the grid that was just
        // converted.
        _data = GetStageDataArray(stage);

        sw.WriteLine("    private int[,] stage" + stage + "Data = {");

        int t;
        // Board rows are written in stored order, row 0 first, each code renumbered and
        // left-padded to width three.
        for (int i = 0; i < GetStageRow(); i++)
        {
            sw.Write("        {");

            for (int j = 0; j < GetStageColum(); j++)
            {
                t = ConvertSingle(_data[i, j]);
                if (t < TWO_DIGIT_MIN)
                {
                    sw.Write("  ");
                }
                else if (t < THREE_DIGIT_MIN)
                {
                    sw.Write(" ");
                }

                sw.Write(t);

                // The last value of a row gets no comma, so each row reads as a valid initializer.
                if (j < GetStageColum() - 1)
                {
                    sw.Write(",");
                }
            }

            sw.WriteLine("},");
        }

        // offset starts at the first meta row and moves down one row after each of the three meta
        // rows is written.
        int offset = GetStageRow();
        sw.Write("        {");
        for (int i = 0; i < GetStageColum(); i++)
        {
            // The first four entries, mode and moves among them, are copied as they are. From
            // column 4 on, each count is paired with the target type three columns to the left in
            // the last meta row, so column 4 goes with type column 1 and column 8 with type column
            // 5.
            if (i >= 4)
            {
                t = ConvertGatherNum(_data[offset, i], _data[offset + 2, i-3]);
                if (t < TWO_DIGIT_MIN)
                {
                    sw.Write("  ");
                }
                else if (t < THREE_DIGIT_MIN)
                {
                    sw.Write(" ");
                }

                sw.Write(t);
            }
            else
            {
                t = _data[offset, i];
                if (t < TWO_DIGIT_MIN)
                {
                    sw.Write("  ");
                }
                else if (t < THREE_DIGIT_MIN)
                {
                    sw.Write(" ");
                }

                sw.Write(_data[offset, i]);
            }

            if (i < GetStageColum() - 1)
            {
                sw.Write(",");
            }

        }
        sw.WriteLine("},");
        offset++;

        // The middle meta row is copied untouched.
        sw.Write("        {");
        for (int i = 0; i < GetStageColum(); i++)
        {
            t = _data[offset, i];
            if (t < TWO_DIGIT_MIN)
            {
                sw.Write("  ");
            }
            else if (t < THREE_DIGIT_MIN)
            {
                sw.Write(" ");
            }

            sw.Write(_data[offset, i]);

            if (i < GetStageColum() - 1)
            {
                sw.Write(",");
            }
        }
        sw.WriteLine("},");
        offset++;

        sw.Write("        {");
        for (int i = 0; i < GetStageColum(); i++)
        {
            // 第一列coefficient保持原样
            if (i == 0)
            {
                t = _data[offset, i];
                if (t < TWO_DIGIT_MIN)
                {
                    sw.Write("  ");
                }
                else if (t < THREE_DIGIT_MIN)
                {
                    sw.Write(" ");
                }

                sw.Write(_data[offset, i]);
            }
            // target需要特殊转换
            else
            {
                // Target types from column 1 on go through ConvertSingleTarget, not ConvertSingle.
                t = ConvertSingleTarget(_data[offset, i]);
                if (t < TWO_DIGIT_MIN)
                {
                    sw.Write("  ");
                }
                else if (t < THREE_DIGIT_MIN)
                {
                    sw.Write(" ");
                }

                sw.Write(t);
            }

            if (i < GetStageColum() - 1)
            {
                sw.Write(",");
            }
        }
        // The last row has no trailing comma, and the closing brace ends the initializer.
        sw.WriteLine("}");

        sw.WriteLine("    };");
    }

    /// <summary>
    /// 只将xml的2位转成3位
    /// </summary>
    public void ConvertStage2BitTo3Bit(int stage, StreamWriter sw)
    {
        // Like ConvertStage, this replaces _data with the requested stage, but it writes every
        // code without renumbering.
        _data = GetStageDataArray(stage);

        sw.WriteLine("    private int[,] stage" + stage + "Data = {");

        int t;
        // Board rows get the full three-wide padding: 7 is written as "  7" and 42 as " 42".
        for (int i = 0; i < GetStageRow(); i++)
        {
            sw.Write("        {");

            for (int j = 0; j < GetStageColum(); j++)
            {
                t = _data[i, j];
                if (t < TWO_DIGIT_MIN)
                {
                    sw.Write("  ");
                }
                else if (t < THREE_DIGIT_MIN)
                {
                    sw.Write(" ");
                }

                sw.Write(t);

                if (j < GetStageColum() - 1)
                {
                    sw.Write(",");
                }
            }

            sw.WriteLine("},");
        }

        int offset = GetStageRow();
        sw.Write("        {");
        for (int i = 0; i < GetStageColum(); i++)
        {
            // Meta values get at most one space, so they stay two wide: 5 is written as " 5",
            // while 25 or a larger number is written bare.
            if (i >= 4)
            {
                t = _data[offset, i];
                if (t < TWO_DIGIT_MIN)
                {
                    sw.Write(" ");
                }
                sw.Write(t);
            }
            else
            {
                if (_data[offset, i] < TWO_DIGIT_MIN)
                {
                    sw.Write(" ");
                }
                sw.Write(_data[offset, i]);
            }

            if (i < GetStageColum() - 1)
            {
                sw.Write(",");
            }

        }
        sw.WriteLine("},");
        offset++;

        sw.Write("        {");
        for (int i = 0; i < GetStageColum(); i++)
        {
            if (_data[offset, i] < TWO_DIGIT_MIN)
            {
                sw.Write(" ");
            }
            sw.Write(_data[offset, i]);

            if (i < GetStageColum() - 1)
            {
                sw.Write(",");
            }
        }
        sw.WriteLine("},");
        offset++;

        sw.Write("        {");
        for (int i = 0; i < GetStageColum(); i++)
        {
            if (i == 0)
            {
                if (_data[offset, i] < TWO_DIGIT_MIN)
                {
                    sw.Write(" ");
                }
                sw.Write(_data[offset, i]);
            }
            else
            {
                t = _data[offset, i];
                if (t < TWO_DIGIT_MIN)
                {
                    sw.Write(" ");
                }
                sw.Write(t);
            }

            if (i < GetStageColum() - 1)
            {
                sw.Write(",");
            }
        }
        sw.WriteLine("}");

        sw.WriteLine("    };");
    }

    public void ConvertStage8ColumTo9ColumForSuperJewels(int stage, StreamWriter sw)
    {
        // Replaces _data with the requested stage before writing it.
        _data = GetStageDataArray(stage);

        sw.WriteLine("    private int[,] stage" + stage + "Data = {");

        int t;
        // Always writes nine board rows whatever GetStageRow() is, so the source needs at least
        // nine board rows; otherwise meta rows are read as board.
        for (int i = 0; i < 9; i++)
        {
            sw.Write("        {");

            for (int j = 0; j < GetStageColum(); j++)
            {
                t = _data[i, j];
                if (t < TWO_DIGIT_MIN)
                {
                    sw.Write("  ");
                }
                else if (t < THREE_DIGIT_MIN)
                {
                    sw.Write(" ");
                }

                sw.Write(t);

                if (j < GetStageColum() - 1)
                {
                    sw.Write(",");
                }
            }

            // Each row gets a closing ",  1", a no-cell value in the added ninth column.
            sw.Write(",  1");
            sw.WriteLine("},");
        }

        // A full row of nine no-cell codes becomes board row 9, giving ten rows of nine columns
        // for an 8-column source.
        sw.WriteLine("        {  1,  1,  1,  1,  1,  1,  1,  1,  1},");

        // The meta rows are fixed text, the same for every stage converted here; the source's own
        // meta rows are never read.
        sw.WriteLine("        {  3, 15,25000,25000,  1,  0,  0,  0,  0},");
        sw.WriteLine("        {  0,  0,  0,  0,  0,  0,  0,  0,  0},");
        sw.WriteLine("        {  6,879,  0,  0,  0,  0,  0,  0,  0}");
        sw.WriteLine("    };");
    }

    public void ConvertStage8ColumTo9Colum(int stage, StreamWriter sw)
    {
        _data = GetStageDataArray(stage);

        // Stages that already have nine or more columns write nothing at all to the StreamWriter.
        if(GetStageColum() >= 9)
        {
            return;
        }

        sw.WriteLine("    private int[,] stage" + stage + "Data = {");

        int t;
        for (int i = 0; i < GetStageRow(); i++)
        {
            sw.Write("        {");

            for (int j = 0; j < GetStageColum(); j++)
            {
                t = _data[i, j];
                if (t < TWO_DIGIT_MIN)
                {
                    sw.Write("  ");
                }
                else if (t < THREE_DIGIT_MIN)
                {
                    sw.Write(" ");
                }

                sw.Write(t);

                if (j < GetStageColum() - 1)
                {
                    sw.Write(",");
                }
            }

            // Every board row gains a ninth cell coded 1 (no cell).
            sw.Write(",  1");
            sw.WriteLine("},");
        }

        // Boards of up to nine rows gain one all-no-cell row, so 9 rows become 10 and 8 become 9.
        // That row has nine entries, matching an 8-column source plus the added column.
        if(GetStageRow() <= 9)
        {
            sw.WriteLine("        {  1,  1,  1,  1,  1,  1,  1,  1,  1},");
        }

        int offset = GetStageRow();
        sw.Write("        {");
        for (int i = 0; i < GetStageColum(); i++)
        {
            if (i >= 4)
            {
                t = _data[offset, i];
                // Meta values are padded to two wide here, as in ConvertStage2BitTo3Bit.
                if (t < TWO_DIGIT_MIN)
                {
                    sw.Write(" ");
                }
                sw.Write(t);
            }
            else
            {
                if (_data[offset, i] < TWO_DIGIT_MIN)
                {
                    sw.Write(" ");
                }
                sw.Write(_data[offset, i]);
            }

            if (i < GetStageColum() - 1)
            {
                sw.Write(",");
            }

        }
        // Each meta row gains a trailing 0 in the new column.
        sw.Write(",  0");
        sw.WriteLine("},");
        offset++;

        sw.Write("        {");
        for (int i = 0; i < GetStageColum(); i++)
        {
            if (_data[offset, i] < TWO_DIGIT_MIN)
            {
                sw.Write(" ");
            }
            sw.Write(_data[offset, i]);

            if (i < GetStageColum() - 1)
            {
                sw.Write(",");
            }
        }
        sw.Write(",  0");
        sw.WriteLine("},");
        offset++;

        sw.Write("        {");
        for (int i = 0; i < GetStageColum(); i++)
        {
            if (i == 0)
            {
                if (_data[offset, i] < TWO_DIGIT_MIN)
                {
                    sw.Write(" ");
                }
                sw.Write(_data[offset, i]);
            }
            else
            {
                t = _data[offset, i];
                // The last source column of the target row is written as 0 before the added 0. For
                // example, with 8 columns, type column 7 becomes 0 and the new column 8 is also 0.
                if(i == GetStageColum() - 1)
                {
                    t = 0;
                }

                if (t < TWO_DIGIT_MIN)
                {
                    sw.Write(" ");
                }
                sw.Write(t);
            }

            if (i < GetStageColum() - 1)
            {
                sw.Write(",");
            }
        }
        sw.Write(",  0");
        sw.WriteLine("}");

        sw.WriteLine("    };");
    }

    /// <summary>
    /// Fills the caller's arrays for one stage and returns how many board cells hold no-cell,
    /// mushroom or sun codes. Every target array must cover at least GetStageRow() ×
    /// GetStageColum() of the loaded stage.
    /// </summary>
    public int GetStageData(int stage, ref int[,] targetData, ref int[,] targetDataArrow,
        ref int[,] targetDataBorder, ref int[,] targetDataColor, ref int[,] targetDataVolution, ref int[,] targetDataSand, ref int[,] targetDataMud,
        out int stageMode, out int moves, out int cubeTypeCount)
    {
        int cubeNum = 0;
        _data = GetStageDataArray(stage);

        // The frame grids are copied before the null check, so with no grid loaded the 10 × 9
        // fallback sizes drive this copy.
        for (int i = 0; i < GetStageRow(); i++)
        {
            for (int j = 0; j < GetStageColum(); j++)
            {
                targetDataArrow[i, j] = _dataArrow[i, j];
                targetDataBorder[i, j] = _dataBorder[i, j];
                targetDataColor[i, j] = _dataColor[i, j];
                targetDataVolution[i, j] = _dataVolution[i, j];
                targetDataSand[i, j] = _dataSand[i, j];
                targetDataMud[i, j] = _dataMud[i, j];
            }
        }

        // With no grid the result is mode 0, no moves, five cube types and a count of 0, and
        // targetData is left as it was.
        if (_data == null)
        {
            stageMode = 0;
            moves = 0;
            cubeTypeCount = 5;
            return cubeNum;
        }

        for (int i = 0; i < GetStageRow(); i++)
        {
            for (int j = 0; j < GetStageColum(); j++)
            {
                targetData[i, j] = _data[i, j];
                // Counts the cells that IsBlockNeedToGolden leaves out. For example, a board with
                // three code-1 cells and one sun returns 4.
                if (targetData[i, j] == 1
                    || targetData[i, j] == 8
                    || targetData[i, j] == 9
                    || targetData[i, j] == BACKGROUND_MUSHROOM_3
                    || targetData[i, j] == BACKGROUND_MUSHROOM_4
                    || targetData[i, j] == BACKGROUND_MUSHROOM_5
                    || targetData[i, j] == BACKGROUND_SUN)
                {
                    cubeNum++;
                }
            }
        }

        // Mode and moves are entries 0 and 1 of the first meta row, and the cube-type count is
        // entry 0 of the last meta row.
        stageMode = _data[GetStageRow(), 0];
        moves = _data[GetStageRow(), 1];
        cubeTypeCount = _data[GetStageRow() + 2, 0];

        return cubeNum;
    }

    public bool IsBosstage(int stage)
    {
        // Stage numbers outside 1..MapPanel.STAGE_NUM answer false without reading any grid.
        if (stage < 1 || stage > MapPanel.STAGE_NUM)
        {
            return false;
        }

        // Uses a local grid, so the loaded _data stays as it was.
        int[,] data = GetStageDataArray(stage);
        // data.GetLength(0) - 3 is the first meta row, whose entry 0 is the stage mode.
        if (data[data.GetLength(0) - 3, 0] == BOSS_STAGE_MODE)
        {
            return true;
        }
        return false;
    }

    public int GetGatherType(int iindex)
    {
        // Reads entry iindex of the last meta row; entry 0 there is the cube-type count, so target
        // types start at index 1.
        int nCubeTypeSeted = _data[GetStageRow() + 2, iindex];
        if (nCubeTypeSeted == BACKGROUND_EGG_1
            || nCubeTypeSeted == BACKGROUND_EGG_2
            || nCubeTypeSeted == BACKGROUND_EGG_3
            || nCubeTypeSeted == BACKGROUND_EGG_4)
        {
            // Any egg stage 32..35 is reported as 35, while GetGatherTypeEx returns the stored
            // stage.
            nCubeTypeSeted = BACKGROUND_EGG_4;
        }
        return nCubeTypeSeted;
    }

    //不转换鸡
    public int GetGatherTypeEx(int iindex)
    {
        return _data[GetStageRow() + 2, iindex];
    }

    /// <summary>
    /// Scans from column 8 leftward, so the grid needs at least nine columns. The first column from
    /// the right with any cell other than 1 gives j + 1; for example, a stage whose columns 7 and 8
    /// are all 1 gives 7.
    /// </summary>
    public int GetActuralColumNum()
    {
        int rtn = 0;
        for(int j = 8; j>=0; j--)
        {
            for (int i = 0; i < GetStageRow(); i++)
            {
                if (_data[i, j] != 1)
                {
                    rtn =  j + 1;
                    return rtn;
                }
            }
        }
        // A board made only of code 1 reports 9.
        return 9;
    }

    public int GetActuralRowNum()
    {
        // Boards over ten rows report 10 without scanning.
        if(GetStageRow() > MAX_VISIBLE_ROWS)
        {
            return MAX_VISIBLE_ROWS;
        }

        // Otherwise reports the highest row holding any cell other than 1, plus one; for example,
        // a 10-row board whose rows 8 and 9 are all 1 gives 8.
        for (int i = GetStageRow()-1; i >= 0; i--)
        {
            for (int j = 0; j < GetStageColum(); j++)
            {
                if (_data[i, j] != 1)
                {
                    return i + 1;
                }
            }
        }
        // If every cell is 1, the full row count is returned.
        return GetStageRow();
    }

    public int GetColorSeq()
    {
        // Copies the first seven entries of the middle meta row into StageManager's _colorSeq as a
        // side effect, so the grid needs at least seven columns.
        for (int i = 0; i < 7; i++)
        {
            StageManager.GetInstance()._colorSeq[i] = _data[GetStageRow() + 1, i];
        }

        // The returned target count is entry 4 of the first meta row, the same cell the other
        // target getters return.
        return _data[GetStageRow(), 4];
    }

    public int GetRescueTarget(out int rescueCredit1, out int rescueCredit2, out int rescueCredit3, out int rescueCredit4)
    {
        // Credits 1..4 are entries 0..3 of the middle meta row.
        rescueCredit1 = _data[GetStageRow() + 1, 0];
        rescueCredit2 = _data[GetStageRow() + 1, 1];
        rescueCredit3 = _data[GetStageRow() + 1, 2];
        rescueCredit4 = _data[GetStageRow() + 1, 3];
        return _data[GetStageRow(), 4];
    }

    /// <summary>
    /// Pig, egg and boss targets all read entry 4 of the first meta row; which one it means depends
    /// on the stage mode.
    /// </summary>
    public int GetPigTarget()
    {
        return _data[GetStageRow(), 4];
    }

    public int GetEggTarget()
    {
        return _data[GetStageRow(), 4];
    }

    public int GetBossTarget()
    {
        return _data[GetStageRow(), 4];
    }

    public int GetBossCubeType(int index)
    {
        // Boss cube types share the last meta row with the gather types and are read without
        // folding the egg stages.
        return _data[GetStageRow() + 2, index];
    }

    public int GetBossAttackGap()//每隔多少步boss攻击,0表示无规律会尽快攻击
    {
        // The three boss settings are entries 0..2 of the middle meta row, the same cells that
        // rescue credits and colour order use.
        return _data[GetStageRow() + 1, 0];
    }

    public int GetBossAttackTargetNum()//boss吃点target会减几个数,0表示吃掉1堆
    {
        return _data[GetStageRow() + 1, 1];
    }

    public int GetBossAttackTypeNum()//boss攻击方式1:吃标志target 2:吃随机可消除方块
    {
        return _data[GetStageRow() + 1, 2];
    }

    public int GetEnemyTarget()
    {
        // Counts fruit enemies 24..26 and their mud variants 211..222 as stored, before any
        // renumbering.
        int count = 0;

        for (int i = 0; i < GetStageRow(); i++)
        {
            // The column bound comes from GameEngine's colum, not from GetStageColum, so it must
            // not exceed the grid's width.
            for (int j = 0; j < GameEngine.GetInstance().colum; j++)
            {
                if (_data[i, j] == BACKGROUND_FRUIT_ENEMY_1
                    || _data[i, j] == BACKGROUND_FRUIT_ENEMY_2
                    || _data[i, j] == BACKGROUND_FRUIT_ENEMY_3
                    || _data[i, j] == BACKGROUND_FRUIT_ENEMY_1_MUD_1
                    || _data[i, j] == BACKGROUND_FRUIT_ENEMY_1_MUD_2
                    || _data[i, j] == BACKGROUND_FRUIT_ENEMY_1_MUD_3
                    || _data[i, j] == BACKGROUND_FRUIT_ENEMY_1_MUD_4
                    || _data[i, j] == BACKGROUND_FRUIT_ENEMY_2_MUD_1
                    || _data[i, j] == BACKGROUND_FRUIT_ENEMY_2_MUD_2
                    || _data[i, j] == BACKGROUND_FRUIT_ENEMY_2_MUD_3
                    || _data[i, j] == BACKGROUND_FRUIT_ENEMY_2_MUD_4
                    || _data[i, j] == BACKGROUND_FRUIT_ENEMY_3_MUD_1
                    || _data[i, j] == BACKGROUND_FRUIT_ENEMY_3_MUD_2
                    || _data[i, j] == BACKGROUND_FRUIT_ENEMY_3_MUD_3
                    || _data[i, j] == BACKGROUND_FRUIT_ENEMY_3_MUD_4)
                {
                    count++;
                }
            }
        }
        return count;
    }

    public int GetFlowerTarget()
    {
        // Counts flower stages 36..38 with the same GameEngine column bound as GetEnemyTarget.
        int count = 0;

        for (int i = 0; i < GetStageRow(); i++)
        {
            for (int j = 0; j < GameEngine.GetInstance().colum; j++)
            {
                if (_data[i, j] == BACKGROUND_FLOWER_1
                    || _data[i, j] == BACKGROUND_FLOWER_2
                    || _data[i, j] == BACKGROUND_FLOWER_3)
                {
                    count++;
                }
            }
        }
        return count;
    }
}
