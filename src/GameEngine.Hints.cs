/*
 * Combines combo feedback, board-state queries and the move finder that feeds the hint display.
 * CheckIfCanSwitch scans the ten visible rows starting at _currentWindowStartRow and tries each
 * cube against its four neighbours. For each neighbour it writes the neighbour's type into _data
 * for a moment and asks CheckIfCanSwitchSingle whether a line of three would form. On the first
 * success it records the cell and direction through StoreHint and sets _hintValid, which ShowHint
 * and ShowHintEx then turn into a visible hint. The HaveMovingCubes family and the notify methods
 * use the shared destroy flag, the reinit state and the pending-check flags to decide when the
 * board is settled enough to check.
 */
using UnityEngine;

public partial class GameEngine : MonoBehaviour
{
    public void ShowComboText()
    {
        // When the game is not playing, nothing is shown and matchCombo is left as it is.
        if (!_gamePlaying)
        {
            return;
        }

        // Counts above six reuse the top tier: sound 36 and the ComboTextUnblievable word, after
        // which the counter resets.
        if (matchCombo > 6)
        {
            MusicManager.GetInstance().PlaySE(36, 100, 2);

            // Each tier builds two sprites from victorySpritePrefab, a background at depth 34 and
            // the word at depth 35 so the word draws on top. Both start at zero scale.
            GameObject go = Instantiate(victorySpritePrefab);
            go.transform.parent = _powerPanel.transform;
            go.transform.localScale = new Vector3(0f, 0f, 0f);
            // Subtracting the panel's own local position places the sprite at (320, 420) in the
            // panel parent's space, as long as the panel has unit scale and no rotation.
            go.transform.localPosition = new Vector3(320 - _powerPanel.transform.localPosition.x, 420 - _powerPanel.transform.localPosition.y, -10);
            SpriteUpInDownOut1 timeEx = go.GetComponent(typeof(SpriteUpInDownOut1)) as SpriteUpInDownOut1;
            timeEx.SpriteName = "ComboTextBg";
            timeEx.Depth = 34;
            timeEx.InYOffsetPos = 1;
            timeEx.InTime = 0.4f;
            timeEx.LastTime = 0.4f;
            go = Instantiate(victorySpritePrefab);
            go.transform.parent = _powerPanel.transform;
            go.transform.localScale = new Vector3(0f, 0f, 0f);
            go.transform.localPosition = new Vector3(320 - _powerPanel.transform.localPosition.x, 420 - _powerPanel.transform.localPosition.y, -10);
            timeEx = go.GetComponent(typeof(SpriteUpInDownOut1)) as SpriteUpInDownOut1;
            timeEx.SpriteName = "ComboTextUnblievable";
            timeEx.Depth = 35;
            // The word gets a larger vertical entry offset (80 against 1) and a longer LastTime
            // (0.55 against 0.4) than its background.
            timeEx.InYOffsetPos = 80;
            timeEx.InTime = 0.4f;
            timeEx.LastTime = 0.55f;
            // matchCombo is reset only when a text is actually shown.
            matchCombo = 0;
            return;
        }
        // A count of 1, or of zero and below, shows nothing and keeps matchCombo. Counts 2 to 6
        // pick sounds 32 to 36 and the words Good, Great, Excellent, Amazing and Unblievable, and
        // each resets matchCombo.
        switch (matchCombo)
        {
            case 1:
                break;
            case 2:
                {
                    MusicManager.GetInstance().PlaySE(32, 100, 2);
                    GameObject go = Instantiate(victorySpritePrefab);
                    go.transform.parent = _powerPanel.transform;
                    go.transform.localScale = new Vector3(0f, 0f, 0f);
                    go.transform.localPosition = new Vector3(320 - _powerPanel.transform.localPosition.x, 420 - _powerPanel.transform.localPosition.y, -10);
                    SpriteUpInDownOut1 timeEx = go.GetComponent(typeof(SpriteUpInDownOut1)) as SpriteUpInDownOut1;
                    timeEx.SpriteName = "ComboTextBg";
                    timeEx.Depth = 34;
                    timeEx.InYOffsetPos = 1;
                    timeEx.InTime = 0.4f;
                    timeEx.LastTime = 0.4f;
                    go = Instantiate(victorySpritePrefab);
                    go.transform.parent = _powerPanel.transform;
                    go.transform.localScale = new Vector3(0f, 0f, 0f);
                    go.transform.localPosition = new Vector3(320 - _powerPanel.transform.localPosition.x, 420 - _powerPanel.transform.localPosition.y, -10);
                    timeEx = go.GetComponent(typeof(SpriteUpInDownOut1)) as SpriteUpInDownOut1;
                    timeEx.SpriteName = "ComboTextGood";
                    timeEx.Depth = 35;
                    timeEx.InYOffsetPos = 80;
                    timeEx.InTime = 0.4f;
                    timeEx.LastTime = 0.55f;
                    matchCombo = 0;
                    break;
                }
            case 3:
                {
                    MusicManager.GetInstance().PlaySE(33, 100, 2);
                    GameObject go = Instantiate(victorySpritePrefab);
                    go.transform.parent = _powerPanel.transform;
                    go.transform.localScale = new Vector3(0f, 0f, 0f);
                    go.transform.localPosition = new Vector3(320 - _powerPanel.transform.localPosition.x, 420 - _powerPanel.transform.localPosition.y, -10);
                    SpriteUpInDownOut1 timeEx = go.GetComponent(typeof(SpriteUpInDownOut1)) as SpriteUpInDownOut1;
                    timeEx.SpriteName = "ComboTextBg";
                    timeEx.Depth = 34;
                    timeEx.InYOffsetPos = 1;
                    timeEx.InTime = 0.4f;
                    timeEx.LastTime = 0.4f;
                    go = Instantiate(victorySpritePrefab);
                    go.transform.parent = _powerPanel.transform;
                    go.transform.localScale = new Vector3(0f, 0f, 0f);
                    go.transform.localPosition = new Vector3(320 - _powerPanel.transform.localPosition.x, 420 - _powerPanel.transform.localPosition.y, -10);
                    timeEx = go.GetComponent(typeof(SpriteUpInDownOut1)) as SpriteUpInDownOut1;
                    timeEx.SpriteName = "ComboTextGreat";
                    timeEx.Depth = 35;
                    timeEx.InYOffsetPos = 80;
                    timeEx.InTime = 0.4f;
                    timeEx.LastTime = 0.55f;
                    matchCombo = 0;
                    break;
                }
            case 4:
                {
                    MusicManager.GetInstance().PlaySE(34, 100, 2);
                    GameObject go = Instantiate(victorySpritePrefab);
                    go.transform.parent = _powerPanel.transform;
                    go.transform.localScale = new Vector3(0f, 0f, 0f);
                    go.transform.localPosition = new Vector3(320 - _powerPanel.transform.localPosition.x, 420 - _powerPanel.transform.localPosition.y, -10);
                    SpriteUpInDownOut1 timeEx = go.GetComponent(typeof(SpriteUpInDownOut1)) as SpriteUpInDownOut1;
                    timeEx.SpriteName = "ComboTextBg";
                    timeEx.Depth = 34;
                    timeEx.InYOffsetPos = 1;
                    timeEx.InTime = 0.4f;
                    timeEx.LastTime = 0.4f;
                    go = Instantiate(victorySpritePrefab);
                    go.transform.parent = _powerPanel.transform;
                    go.transform.localScale = new Vector3(0f, 0f, 0f);
                    go.transform.localPosition = new Vector3(320 - _powerPanel.transform.localPosition.x, 420 - _powerPanel.transform.localPosition.y, -10);
                    timeEx = go.GetComponent(typeof(SpriteUpInDownOut1)) as SpriteUpInDownOut1;
                    timeEx.SpriteName = "ComboTextExcellent";
                    timeEx.Depth = 35;
                    timeEx.InYOffsetPos = 80;
                    timeEx.InTime = 0.4f;
                    timeEx.LastTime = 0.55f;
                    matchCombo = 0;
                    break;
                }
            case 5:
                {
                    MusicManager.GetInstance().PlaySE(35, 100, 2);
                    GameObject go = Instantiate(victorySpritePrefab);
                    go.transform.parent = _powerPanel.transform;
                    go.transform.localScale = new Vector3(0f, 0f, 0f);
                    go.transform.localPosition = new Vector3(320 - _powerPanel.transform.localPosition.x, 420 - _powerPanel.transform.localPosition.y, -10);
                    SpriteUpInDownOut1 timeEx = go.GetComponent(typeof(SpriteUpInDownOut1)) as SpriteUpInDownOut1;
                    timeEx.SpriteName = "ComboTextBg";
                    timeEx.Depth = 34;
                    timeEx.InYOffsetPos = 1;
                    timeEx.InTime = 0.4f;
                    timeEx.LastTime = 0.4f;
                    go = Instantiate(victorySpritePrefab);
                    go.transform.parent = _powerPanel.transform;
                    go.transform.localScale = new Vector3(0f, 0f, 0f);
                    go.transform.localPosition = new Vector3(320 - _powerPanel.transform.localPosition.x, 420 - _powerPanel.transform.localPosition.y, -10);
                    timeEx = go.GetComponent(typeof(SpriteUpInDownOut1)) as SpriteUpInDownOut1;
                    timeEx.SpriteName = "ComboTextAmazing";
                    timeEx.Depth = 35;
                    timeEx.InYOffsetPos = 80;
                    timeEx.InTime = 0.4f;
                    timeEx.LastTime = 0.55f;
                    matchCombo = 0;
                    break;
                }
            case 6:
                {
                    MusicManager.GetInstance().PlaySE(36, 100, 2);
                    GameObject go = Instantiate(victorySpritePrefab);
                    go.transform.parent = _powerPanel.transform;
                    go.transform.localScale = new Vector3(0f, 0f, 0f);
                    go.transform.localPosition = new Vector3(320 - _powerPanel.transform.localPosition.x, 420 - _powerPanel.transform.localPosition.y, -10);
                    SpriteUpInDownOut1 timeEx = go.GetComponent(typeof(SpriteUpInDownOut1)) as SpriteUpInDownOut1;
                    timeEx.SpriteName = "ComboTextBg";
                    timeEx.Depth = 34;
                    timeEx.InYOffsetPos = 1;
                    timeEx.InTime = 0.4f;
                    timeEx.LastTime = 0.4f;
                    go = Instantiate(victorySpritePrefab);
                    go.transform.parent = _powerPanel.transform;
                    go.transform.localScale = new Vector3(0f, 0f, 0f);
                    go.transform.localPosition = new Vector3(320 - _powerPanel.transform.localPosition.x, 420 - _powerPanel.transform.localPosition.y, -10);
                    timeEx = go.GetComponent(typeof(SpriteUpInDownOut1)) as SpriteUpInDownOut1;
                    timeEx.SpriteName = "ComboTextUnblievable";
                    timeEx.Depth = 35;
                    timeEx.InYOffsetPos = 80;
                    timeEx.InTime = 0.4f;
                    timeEx.LastTime = 0.55f;
                    matchCombo = 0;
                    break;
                }
            default:
                break;
        }
    }

    public void ResetCubesOutputNums()
    {
        // Calls TrappedRefill on every trapped cube in allCubes and leaves untrapped cubes alone.
        // Each element is expected to carry a GameCube component.
        foreach (GameObject cube in allCubes)
        {
            GameCube cubeScript = cube.GetComponent(typeof(GameCube)) as GameCube;
            if (cubeScript.Trapped)
            {
                cubeScript.TrappedRefill();
            }
        }
    }

    public int FlyingBossBullet
    {
        get
        {
            return flyingBossBullet;
        }
        set
        {
            flyingBossBullet = value;
        }
    }

    public bool BossAtttacking
    {
        get
        {
            // True while the FlyingBossBullet counter is positive; the property has no state of
            // its own.
            return flyingBossBullet > 0;
        }
    }

    /// <summary>
    /// Returns true if at least one segment of valid stars was shifted toward a lower column.
    /// </summary>
    public bool CheckMoveLeft()
    {
        bool flag = false;
        int start = 0;
        int end = 0;
        int l = 0;
        bool debugLog = false;

        if (debugLog)
        {
            Debug.Log("CheckMoveLeft  enter=====================");
        }
        // Column 0 is skipped because nothing lies left of it. Rows are limited to the ten-row
        // window.
        for (int m = 1; m < colum; m++)
        {
            for (int j = _currentWindowStartRow; j < _currentWindowStartRow + 10; j++)
            {
                // A run of valid stars in column m covers rows start..end. After the inner while,
                // j sits on the first row past the run.
                if (IsValidStar(j, m))
                {
                    start = j;
                    while (IsValidStar(j, m))
                    {
                        j++;
                    }
                    end = j - 1;
                    l = m - 1;
                    // A run that starts at the window's top row can slide across several empty
                    // columns: l walks left while column l is empty over those rows, and the run
                    // lands at l + 1. For m = 4 with columns 3 and 2 empty and column 1 not, l
                    // stops at 1 and the run moves to column 2.
                    if (start == _currentWindowStartRow)
                    {
                        while (IsEmyptColum(l, start, end))
                        {
                            l--;
                        }
                        if (l + 1 < m)
                        {
                            MoveColumSecToLeft(m, start, end, l + 1);
                            flag = true;
                        }
                    }
                    else if (IsEmyptColum(l, start, end))
                    {
                        // Any other run moves one column at most, and only when the column
                        // directly to its left is empty over the same rows.
                        MoveColumSecToLeft(m, start, end, l);
                        flag = true;
                    }
                }
            }
        }

        return flag;
    }

    //判斷當前可交換cube是否可以消除
    private bool CheckIfCanWitchSingleEx(int xCo, int yCo, int type, GameObject cube)
    {
        // Counts same-type cells through (xCo, yCo) with IsCubeOfType, once along the row axis and
        // once along the column axis. Each count starts at 1 for the cell itself, and three or
        // more in either line makes the result true.
        bool flag = false;
        int sameCount = 1;
        int pos;

        // A cell outside the ten-row window or the column range never counts as a match.
        if (xCo < _currentWindowStartRow || xCo >= _currentWindowStartRow + 10)
        {
            return flag;
        }
        if (yCo < 0 || yCo >= colum)
        {
            return flag;
        }
        sameCount = 1;
        for (pos = xCo - 1; pos >= _currentWindowStartRow; pos--)
        {
            if (IsCubeOfType(pos, yCo, type))
            {
                sameCount++;
            }
            else
            {
                // Setting pos to -1 drops it below the lower bound, so the scan ends at the first
                // cell that does not match.
                pos = -1;
            }
        }
        for (pos = xCo + 1; pos < _currentWindowStartRow + 10; pos++)
        {
            if (IsCubeOfType(pos, yCo, type))
            {
                sameCount++;
            }
            else
            {
                // Setting pos to 100 ends the scan in the same way whenever the upper bound is at
                // most 101.
                pos = 100;
            }
        }
        if (sameCount >= 3)
        {
            flag = true;
        }
        sameCount = 1;
        for (pos = yCo - 1; pos >= 0; pos--)
        {
            if (IsCubeOfType(xCo, pos, type))
            {
                sameCount++;
            }
            else
            {
                pos = -1;
            }
        }
        for (pos = yCo + 1; pos < colum; pos++)
        {
            if (IsCubeOfType(xCo, pos, type))
            {
                sameCount++;
            }
            else
            {
                pos = 100;
            }
        }
        if (sameCount >= 3)
        {
            flag = true;
        }

        return flag;
    }
    //判斷當前可交換cube是否可以消除
    private bool CheckIfCanSwitchSingle(int xCo, int yCo, int type)
    {
        // Asks whether a cube of the given type placed at (xCo, yCo) would sit in a straight line
        // of three or more. With type 2 at row 5, rows 4 and 3 of the same column also type 2 and
        // row 2 not, the first count reaches 3 and the result is true. The cell itself is counted
        // without a check; only its neighbours go through IsCubeOfType2.
        bool flag = false;
        int sameCount = 1;
        int pos;
        GameCube cubeScript;
        bool debugLog = false;

        if (debugLog)
        {
            Debug.Log("CheckIfCanSwitchSingle  [" + xCo + "," + yCo + "] type=" + type);
        }

        //處理某些水果型cube
        if (type == 111)
        {
            type = 1;
        }
        if (type == 136)
        {
            type = 2;
        }
        if (type == 161)
        {
            type = 3;
        }
        if (type == 186)
        {
            type = 5;
        }

        if (debugLog)
        {
            Debug.Log("CheckIfCanSwitchSingle  [" + xCo + "," + yCo + "] after type=" + type);
        }

        if (xCo < _currentWindowStartRow || xCo >= _currentWindowStartRow + 10)
        {
            if (debugLog)
            {
                Debug.Log("CheckIfCanSwitchSingle  [" + xCo + "," + yCo + "]  x out window");
            }
            return flag;
        }
        if (yCo < 0 || yCo >= colum)
        {
            if (debugLog)
            {
                Debug.Log("CheckIfCanSwitchSingle  [" + xCo + "," + yCo + "]  y out window");
            }
            return flag;
        }

        // An empty cell, or a cube that is non-draggable, a diamond or a key, can never complete a
        // line here.
        if (_cubeData[xCo, yCo] == null)
        {
            return flag;
        }

        cubeScript = _cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube;
        if (cubeScript.IsNonDraggableCube())
        {
            return flag;
        }
        if (cubeScript.IsDiamondCube() || cubeScript.IsKeyCube())
        {
            return flag;
        }

        sameCount = 1;
        //判斷cube左邊的是否可以消除
        for (pos = xCo - 1; pos >= _currentWindowStartRow; pos--)
        {
            if (IsCubeOfType2(pos, yCo, type))
            {
                if (debugLog)
                {
                    Debug.Log("CheckIfCanSwitchSingle  1  [" + pos + "," + yCo + "].type=" + _data[pos, yCo]);
                }

                sameCount++;
            }
            else
            {
                pos = -1;
            }
        }

        for (pos = xCo + 1; pos < _currentWindowStartRow + 10; pos++)
        {
            if (IsCubeOfType2(pos, yCo, type))
            {
                if (debugLog)
                {
                    Debug.Log("CheckIfCanSwitchSingle  2  [" + pos + "," + yCo + "].type=" + _data[pos, yCo]);
                }
                sameCount++;
            }
            else
            {
                pos = 100;
            }
        }

        if (sameCount >= 3)
        {
            flag = true;
        }

        // The column-axis count starts again at 1, so true needs three in one straight line and
        // not an L shape spread over both axes.
        sameCount = 1;
        //判斷cube上面的是否可以消除
        for (pos = yCo - 1; pos >= 0; pos--)
        {
            if (IsCubeOfType2(xCo, pos, type))
            {
                if (debugLog)
                {
                    Debug.Log("CheckIfCanSwitchSingle  3  [" + xCo + "," + pos + "].type=" + _data[xCo, pos]);
                }
                sameCount++;
            }
            else
            {
                pos = -1;
            }
        }
        for (pos = yCo + 1; pos < colum; pos++)
        {
            if (IsCubeOfType2(xCo, pos, type))
            {
                if (debugLog)
                {
                    Debug.Log("CheckIfCanSwitchSingle   4 [" + xCo + "," + pos + "].type=" + _data[xCo, pos]);
                }
                sameCount++;
            }
            else
            {
                pos = 100;
            }
        }
        if (sameCount >= 3)
        {
            flag = true;
        }
        return flag;
    }

    private bool HavePowerSplashing()
    {
        // Any positive _powerFlyNum counts as power effects still in flight.
        return _powerFlyNum > 0;
    }

    /// <summary>
    /// Same checks as HaveMovingCubesEx, except that a moving, destroying or falling cube that
    /// reports IsBugCube does not make the board busy.
    /// </summary>
    public bool HaveMovingCubesExBug()
    {
        int i, j;

        if (DestroyingCubes)
        {
            return true;
        }

        if (IsGameReiniting())
        {
            return true;
        }

        // Rows run from the window start to the last board row, not only the ten visible rows.
        // Cells with type 0 or below, or without a script, are skipped.
        for (i = _currentWindowStartRow; i < row; i++)
        {
            for (j = 0; j < colum; j++)
            {
                if (cubesTypeReflection[i, j] > 0 && cubesScriptReflection[i, j] != null)
                {
                    if (cubesScriptReflection[i, j].IsMoving() || cubesScriptReflection[i, j].IsDestroying() || cubesScriptReflection[i, j].IsFalling())
                    {
                        if (!cubesScriptReflection[i, j].IsBugCube())
                        {
                            return true;
                        }
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Busy when cubes are being destroyed, when the board is reinitialising, or when any cube from
    /// the window start down is moving, destroying or falling.
    /// </summary>
    public bool HaveMovingCubesEx()
    {
        int i, j;

        if (DestroyingCubes)
        {
            return true;
        }

        if (IsGameReiniting())
        {
            return true;
        }

        for (i = _currentWindowStartRow; i < row; i++)
        {
            for (j = 0; j < colum; j++)
            {
                if (cubesTypeReflection[i, j] > 0 && cubesScriptReflection[i, j] != null)
                {
                    if (cubesScriptReflection[i, j].IsMoving() || cubesScriptReflection[i, j].IsDestroying() || cubesScriptReflection[i, j].IsFalling())
                    {
                        return true;
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Same result as HaveMovingCubesEx, with optional logs that show which condition made the
    /// board busy.
    /// </summary>
    public bool HaveMovingCubes()
    {
        int i, j;
        bool debugLog = false;

        if (DestroyingCubes)
        {
            if (debugLog)
            {
                Debug.Log("HaveMovingCubes  DestroyingCubes  ");
            }

            return true;
        }

        if (IsGameReiniting())
        {
            if (debugLog)
            {
                Debug.Log("HaveMovingCubes  IsGameReiniting  ");
            }
            return true;
        }

        for (i = _currentWindowStartRow; i < row; i++)
        {
            for (j = 0; j < colum; j++)
            {
                if (cubesTypeReflection[i, j] > 0 && cubesScriptReflection[i, j] != null)
                {
                    if (cubesScriptReflection[i, j].IsMoving() || cubesScriptReflection[i, j].IsDestroying() || cubesScriptReflection[i, j].IsFalling())
                    {
                        if (debugLog && cubesScriptReflection[i, j].IsMoving())
                        {
                            Debug.Log("HaveMovingCubes   [" + i + "," + j + "] is moving");
                        }
                        if (debugLog && cubesScriptReflection[i, j].IsDestroying())
                        {
                            Debug.Log("HaveMovingCubes   [" + i + "," + j + "]  IsDestroying");
                        }
                        if (debugLog && cubesScriptReflection[i, j].IsFalling())
                        {
                            Debug.Log("HaveMovingCubes   [" + i + "," + j + "] is IsFalling");
                        }
                        return true;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Unlike ShowHint, rejects a stored hint whose cell is off the board or has type 0 or below,
    /// or whose target cell falls off the board. It then asks the cube itself to animate through
    /// HintWithDirection and returns whether it did.
    /// </summary>
    public bool ShowHintEx()
    {
        int x, y;
        if (hintX < 0 || hintX >= row)
        {
            return false;
        }
        if (hintY < 0 || hintY >= colum)
        {
            return false;
        }
        if (cubesTypeReflection[hintX, hintY] <= 0)
        {
            return false;
        }

        // Direction codes map to target cells: 4 is x - 1, 3 is x + 1, 1 is y - 1 and 2 is y + 1.
        // Any other code keeps the default of y + 1.
        x = hintX;
        y = hintY + 1;
        switch (hintDirection)
        {
            case 4:
                x = hintX - 1; y = hintY;
                break;
            case 3:
                x = hintX + 1; y = hintY;
                break;
            case 1:
                x = hintX; y = hintY - 1;
                break;
            case 2:
                x = hintX; y = hintY + 1;
                break;
            default:
                break;
        }
        if (x < 0 || x >= row)
        {
            return false;
        }
        if (y < 0 || y >= colum)
        {
            return false;
        }
        cubesScriptReflection[hintX, hintY].HintWithDirection(hintDirection);
        return true;
    }

    public void ShowHint()
    {
        // Does no bounds or type checks. It passes {hintX, hintY, targetX, targetY} to GameHint,
        // using the same direction mapping as ShowHintEx.
        int x, y;
        x = hintX;
        y = hintY + 1;
        switch (hintDirection)
        {
            case 4:
                x = hintX - 1; y = hintY;
                break;
            case 3:
                x = hintX + 1; y = hintY;
                break;
            case 1:
                x = hintX; y = hintY - 1;
                break;
            case 2:
                x = hintX; y = hintY + 1;
                break;
            default:
                break;
        }
        GameHint.GetInstance().Show(new int[]{ 
            hintX,
            hintY,
            x,y 
        });
    }

    //存储交换cube的坐标、方向
    private void StoreHint(int x, int y, int direction)
    {
        // Direction codes follow CheckIfCanSwitch: 1 for column j - 1, 2 for j + 1, 3 for row i +
        // 1 and 4 for row i - 1.
        hintX = x;
        hintY = y;
        hintDirection = direction;
    }

    private bool CanMovingCube(int xCo, int yCo)
    {
        // A cell can move only if it is on the board, has a positive type, holds a cube object,
        // and that cube is neither trapped nor chained.
        if (xCo < 0 || xCo >= row)
        {
            return false;
        }
        if (yCo < 0 || yCo >= colum)
        {
            return false;
        }
        if (_data[xCo, yCo] <= 0)
        {
            return false;
        }
        if (_cubeData[xCo, yCo] == null)
        {
            return false;
        }
        GameCube cubeScript = _cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube;
        if (cubeScript.Trapped)
        {
            return false;
        }
        if (IsCubeChained(xCo, yCo))
        {
            return false;
        }
        return true;
    }

    private bool CheckIfCanSwitch()
    {
        int i, j;
        GameCube cubeScript;
        int temp;
        bool debugLog = false;

        if (debugLog)
        {
            Debug.Log("CheckIfCanSwitch  enter");
        }

        // While the board is busy for any of the reasons below, the method returns true without
        // storing a hint. A true result alone therefore does not mean a move was found.
        if (Splashing)
        {
            if (debugLog)
            {
                Debug.Log("CheckIfCanSwitch  splashing");
            }
            return true;
        }
        if (!gameInitFinished)
        {
            if (debugLog)
            {
                Debug.Log("CheckIfCanSwitch  !gameInitFinished");
            }
            return true;
        }
        if (InState(GAME_STATE_INIT))
        {
            if (debugLog)
            {
                Debug.Log("CheckIfCanSwitch  GAME_STATE_INIT");
            }
            return true;
        }
        if (IsViewWindowMoving())
        {
            if (debugLog)
            {
                Debug.Log("CheckIfCanSwitch  IsViewWindowMoving");
            }
            return true;
        }
        if (!GameTimePlaying())
        {
            if (debugLog)
            {
                Debug.Log("CheckIfCanSwitch  !GameTimePlaying");
            }
            return true;
        }
        if (destroyingCubesFlag)
        {
            if (debugLog)
            {
                Debug.Log("CheckIfCanSwitch  DestroyingCubes");
            }
            return true;
        }
        if (IsViewWindowMoving())
        {
            if (debugLog)
            {
                Debug.Log("CheckIfCanSwitch  IsViewWindowMoving");
            }
            return true;
        }

        if (HaveMovingCubes())
        {
            if (debugLog)
            {
                Debug.Log("CheckIfCanSwitch  have moving cubes");
            }
            return true;
        }

        //遍历所有cube
        for (i = _currentWindowStartRow; i < _currentWindowStartRow + 10; i++)
        {
            // Only the ten rows from _currentWindowStartRow are searched. Walls, blank cells,
            // mushroom, foam and hat cells, empty cells, and non-clickable or chained cubes are
            // skipped.
            for (j = 0; j < colum; j++)
            {
                if (debugLog)
                {
                    Debug.Log("[" + i + "," + j + "] loop once");
                }

                if (StageManager.GetInstance().BackgroundBlockWall(i, j) || StageManager.GetInstance().BackgroundBlockBlankNoCube(i,j) || IsCubeMushroom(i, j) || IsCubeFoam(i, j) || IsCubeFoamFix(i, j) || IsCubeHat(i,j))
                {
                    continue;
                }

                //cube为空不判断是否可以交换
                if (_cubeData[i, j] == null)
                {
                    continue;
                }
                cubeScript = _cubeData[i, j].GetComponent(typeof(GameCube)) as GameCube;
                if (cubeScript.IsNonClickableCube())
                {
                    continue;
                }

                if (cubeScript.IsChained())
                {
                    continue;
                }

                int typeExCube;
                typeExCube = cubeScript.GetCubeType();

                if (debugLog)
                {
                    Debug.Log("CheckIfCanSwitch  temp=" + _data[i, j]);
                }

                // temp keeps this cell's type. Each direction writes the neighbour's type here,
                // tests, then restores temp before it tries the next direction or returns, so
                // _data is unchanged when the method exits.
                temp = _data[i, j];

                ////如果不影响其他cube消除，把上面的cube移动到当前位置判断是否可以消除
                if (i >= 1 + _currentWindowStartRow)
                {
                    // The swap with the previous row is modelled here: this cell holds the
                    // neighbour's type while CheckIfCanSwitchSingle asks whether temp would line
                    // up at (i - 1, j).
                    _data[i, j] = _data[i - 1, j];

                    if (debugLog)
                    {
                        Debug.Log("CheckIfCanSwitch 1  _data[i,j]=" + _data[i, j]);
                    }

                    // The neighbour takes part only if it is unchained, is not a wall or a
                    // mushroom, and holds a cube object.
                    if (!IsCubeChained(i - 1, j) && !StageManager.GetInstance().BackgroundBlockWall(i - 1, j) && !IsCubeMushroom(i - 1, j) && _cubeData[i - 1, j] != null)
                    {
                        if (CheckIfCanSwitchSingle(i - 1, j, temp))
                        {
                            if (debugLog)
                            {
                                Debug.Log("CheckIfCanSwitch 1  i=" + i + ",j=" + j + " - DOWN");
                            }

                            _data[i, j] = temp;
                            //保存移动的cub坐标、方向
                            StoreHint(i, j, 4);
                            // _hintValid marks hintX, hintY and hintDirection as set by a
                            // successful search.
                            _hintValid = true;
                            return true;
                        }
                    }
                }
                _data[i, j] = temp;
                // The next-row swap is bounded by the whole board (row - 1), but
                // CheckIfCanSwitchSingle still rejects a target outside the ten-row window.
                if (i < row - 1)
                {
                    _data[i, j] = _data[i + 1, j];

                    if (debugLog)
                    {
                        Debug.Log("CheckIfCanSwitch  3  _data[i,j]=" + _data[i, j]);
                    }

                    if (!IsCubeChained(i + 1, j) && !StageManager.GetInstance().BackgroundBlockWall(i + 1, j) && !IsCubeMushroom(i + 1, j) && _cubeData[i + 1, j] != null)
                    {
                        if (CheckIfCanSwitchSingle(i + 1, j, temp))
                        {
                            if (debugLog)
                            {
                                Debug.Log("CheckIfCanSwitch 3  i=" + i + ",j=" + j + " - UP");
                            }

                            _data[i, j] = temp;
                            StoreHint(i, j, 3);
                            _hintValid = true;
                            return true;
                        }
                    }
                }
                _data[i, j] = temp;
                if (j >= 1)
                {
                    _data[i, j] = _data[i, j - 1];

                    if (debugLog)
                    {
                        Debug.Log("CheckIfCanSwitch  5  _data[i,j]=" + _data[i, j]);
                    }

                    if (!IsCubeChained(i, j - 1) && !StageManager.GetInstance().BackgroundBlockWall(i, j - 1) && !IsCubeMushroom(i, j - 1) && _cubeData[i, j - 1] != null)
                    {
                        if (CheckIfCanSwitchSingle(i, j - 1, temp))
                        {
                            if (debugLog)
                            {
                                Debug.Log("CheckIfCanSwitch 5  i=" + i + ",j=" + j + " - LEFT");
                            }

                            _data[i, j] = temp;
                            StoreHint(i, j, 1);
                            _hintValid = true;
                            return true;
                        }
                    }
                    //可移动方块位置与背景空地
                    if (j >= 1)
                    {
                        // Apart from forming a line, a left neighbour with type 0 that is not a
                        // wall also counts as a move, stored as direction 1.
                        if (_data[i, j - 1] == 0 && !StageManager.GetInstance().BackgroundBlockWall(i, j - 1))
                        {
                            _data[i, j] = temp;
                            StoreHint(i, j, 1);
                            _hintValid = true;
                            return true;
                        }
                    }
                }
                _data[i, j] = temp;
                if (j < colum - 1)
                {
                    _data[i, j] = _data[i, j + 1];

                    if (debugLog)
                    {
                        Debug.Log("CheckIfCanSwitch  7  _data[i,j]=" + _data[i, j]);
                    }

                    if (!IsCubeChained(i, j + 1) && !StageManager.GetInstance().BackgroundBlockWall(i, j + 1) && !IsCubeMushroom(i, j + 1) && _cubeData[i, j + 1] != null)
                    {
                        if (CheckIfCanSwitchSingle(i, j + 1, temp))
                        {
                            if (debugLog)
                            {
                                Debug.Log("CheckIfCanSwitch 7  i=" + i + ",j=" + j + " - RIGHT  ");
                            }

                            _data[i, j] = temp;
                            StoreHint(i, j, 2);
                            _hintValid = true;
                            return true;
                        }
                    }
                    if (j < colum - 1)
                    {
                        // The same empty-neighbour rule applies on the right and is stored as
                        // direction 2.
                        if (_data[i, j + 1] == 0 && !StageManager.GetInstance().BackgroundBlockWall(i, j + 1))
                        {
                            _data[i, j] = temp;
                            StoreHint(i, j, 2);
                            _hintValid = true;
                            return true;
                        }
                    }
                }
                _data[i, j] = temp;
            }
        }
        // Reached only when no cell in the window has a qualifying swap, and no hint is stored.
        return false;
    }

    private void DebugColum(int c)
    {
        // Logs both the type and the cube object of every row in column c.
        for (int t = 0; t < row; t++)
        {
            Debug.Log("_data[" + t + "," + c + "]=" + _data[t, c]);
            Debug.Log("_cubeData[" + t + "," + c + "]=" + _cubeData[t, c]);
        }
    }

    public void NotifyCubeArrowMoveFinish(int xCo, int yCo, GameCube cubeScript)
    {
        // Only raises the pending empty-check flag and restarts its frame counter; no empty check
        // runs inside this call.
        _pendingCheckEmpty = true;
        _pendingCheckEmptyFrameIndex = 0;
    }

    public void NotifyCubeNMusked(int xCo, int yCo, GameCube cubeScript)
    {
        int i;

        // A fixed cube does not fall, so the only follow-up is a pending switch check with its
        // frame counter restarted.
        if (cubeScript.IsFixedCube())
        {
            _pendingCheckIfCanSwitch = true;
            _pendingCheckFrameIndex = 0;
            return;
        }

        // When the cell at xCo - 1 is open (inside the window, not a wall, not fixed, no targeted
        // cube, type 0), this cell is cleared. FallOneLevel is then called for each open cell from
        // xCo - 1 toward the window start, stopping at the first one that is not open. With rows
        // xCo - 1 and xCo - 2 open and xCo - 3 a wall, two calls are made.
        if (xCo > _currentWindowStartRow && !StageManager.GetInstance().BackgroundBlockWall(xCo - 1, yCo) && !IsCubeFixed(xCo - 1, yCo) && !HaveCubeWithTarget(xCo - 1, yCo) && _data[xCo - 1, yCo] == 0)
        {
            _data[xCo, yCo] = 0;
            int n = 0;
            for (i = xCo - 1; i >= _currentWindowStartRow; i--)
            {
                if (_data[i, yCo] == 0 && !StageManager.GetInstance().BackgroundBlockWall(i, yCo) && !IsCubeFixed(i, yCo) && !HaveCubeWithTarget(i, yCo))
                {
                    n++;
                    FallOneLevel(i, yCo);
                }
                else
                {
                    break;
                }
            }
            return;
        }

        // When the cell at xCo - 1 is not open, the empty-cube slide check runs at once.
        CheckEmptyCubeSlide();
    }
}
