/*
 * Manages the falling and refill side of a grid match board. Cubes are tracked in two parallel
 * grids: `_data`/`_cubeData`, read by the validity and static checks, and
 * `cubesTypeReflection`/`cubesScriptReflection`, which the `Notify*` callbacks keep in step as
 * cubes are born, moved, retyped or destroyed. `FallOneLevel` refills one column. It pulls cubes
 * through frame links reported by `StageManager`, tells each cube above the empty cell to drop one
 * level, and may spawn a new cube at the highest open cell. `DoNotHaveCubesAbove` and the two
 * slide checks call each other, each time one row higher, to decide whether anything can still
 * reach a cell. The rest spawns hit effects under the game panel, sends a hit on one cell to every
 * obstacle handler, tracks pause time, tears the board down and persists purchase totals.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public partial class GameEngine : MonoBehaviour
{
    /// <summary>
    /// Maps `lv` 1..5 in reverse order to prefabs 6..2, so `lv` 2 gives `panDropEffectPrefab_5`.
    /// Any other value, including 0, negatives or anything above 5, falls to
    /// `panDropEffectPrefab_1`. The effect is parented to the game panel and plays sound 45.
    /// </summary>
    public void PlayPanDropEffect(Vector3 worldPos, int lv)
    {
        GameObject objPD;
        switch (lv)
        {
            case 1:
                objPD = Instantiate(panDropEffectPrefab_6);
                break;
            case 2:
                objPD = Instantiate(panDropEffectPrefab_5);
                break;
            case 3:
                objPD = Instantiate(panDropEffectPrefab_4);
                break;
            case 4:
                objPD = Instantiate(panDropEffectPrefab_3);
                break;
            case 5:
                objPD = Instantiate(panDropEffectPrefab_2);
                break;
            default:
                objPD = Instantiate(panDropEffectPrefab_1);
                break;
        }
        // Assigning `transform.parent` keeps the world transform, so the local scale is reset to 1
        // afterwards to match the panel. The world position is then set with z reduced by
        // `EFFECT_Z_OFFSET`.
        objPD.transform.parent = _gamePanel.transform;
        objPD.transform.localScale = new Vector3(1f, 1f, 1f);
        objPD.transform.position = new Vector3(worldPos.x, worldPos.y, worldPos.z - EFFECT_Z_OFFSET);
        MusicManager.GetInstance().PlaySE(45, SE_VOLUME, 4);
    }

    public void PlayPanBreakEffect(Vector3 worldPos)
    {
        GameObject objPD;
        objPD = Instantiate(panBreakEffectPrefab);
        objPD.transform.parent = _gamePanel.transform;
        objPD.transform.localScale = new Vector3(1f, 1f, 1f);
        objPD.transform.position = new Vector3(worldPos.x, worldPos.y, worldPos.z - EFFECT_Z_OFFSET);
        MusicManager.GetInstance().PlaySE(45, SE_VOLUME, 4);
    }

    /// <summary>
    /// Same placement as the pan effects, but with its own prefab and sound 52 instead of 45.
    /// </summary>
    public void PlayBearDropEffect(Vector3 worldPos)
    {
        GameObject objBD;
        objBD = Instantiate(bearDropEffectPrefab);
        objBD.transform.parent = _gamePanel.transform;
        objBD.transform.localScale = new Vector3(1f, 1f, 1f);
        objBD.transform.position = new Vector3(worldPos.x, worldPos.y, worldPos.z - EFFECT_Z_OFFSET);
        MusicManager.GetInstance().PlaySE(52, SE_VOLUME, 4);
    }

    public void PlayEggyDowngradeEffect(Vector3 worldPos)
    {
    }

    public void PlayEnemyDowngradeEffect(Vector3 worldPos)
    {
        GameObject objEnemyDG;
        objEnemyDG = Instantiate(enemyDowngradePrefab);
        objEnemyDG.transform.parent = _gamePanel.transform;
        objEnemyDG.transform.localScale = new Vector3(1f, 1f, 1f);
        objEnemyDG.transform.position = new Vector3(worldPos.x, worldPos.y, worldPos.z - EFFECT_Z_OFFSET);
        MusicManager.GetInstance().PlaySE(45, SE_VOLUME, 4);
    }

    /// <summary>
    /// Places the snow prefab like the other effects but plays no sound.
    /// </summary>
    public void PlaySnowEffect(Vector3 worldPos)
    {
        GameObject snowEffect;
        snowEffect = Instantiate(snowDowngradePrefab);
        snowEffect.transform.parent = _gamePanel.transform;
        snowEffect.transform.localScale = new Vector3(1f, 1f, 1f);
        snowEffect.transform.position = new Vector3(worldPos.x, worldPos.y, worldPos.z - EFFECT_Z_OFFSET);
    }

    /// <summary>
    /// Only `magicIndex` 1 or 2 pick a prefab. Any other value returns before anything is
    /// instantiated, so neither an effect nor a sound appears.
    /// </summary>
    public void PlayPiggyDowngradeEffect(Vector3 worldPos, int magicIndex)
    {
        GameObject piggyEffect;
        if (magicIndex == 1)
        {
            piggyEffect = Instantiate(piggyDowngradePrefab1);
        }
        else if (magicIndex == 2)
        {
            piggyEffect = Instantiate(piggyDowngradePrefab2);
        }
        else
        {
            return;
        }
        piggyEffect.transform.parent = _gamePanel.transform;
        piggyEffect.transform.localScale = new Vector3(1f, 1f, 1f);
        piggyEffect.transform.position = new Vector3(worldPos.x, worldPos.y, worldPos.z - EFFECT_Z_OFFSET);
        MusicManager.GetInstance().PlaySE(45, SE_VOLUME, 4);
    }

    /// <summary>
    /// Rows below `_currentWindowStartRow`, and cells outside the row and column ranges, are
    /// ignored. A valid cell is handed to each obstacle handler in the order written. `direction`
    /// goes only to the sail boat, AX and carriage handlers, and `cubeType` only to the handlers
    /// that take it.
    /// </summary>
    private void CheckDestroyTypeWall(int xCo, int yCo, int cubeType, int direction)
    {
        if (xCo < _currentWindowStartRow || xCo >= row)
        {
            return;
        }
        if (yCo < 0 || yCo >= colum)
        {
            return;
        }

        DestroyEnemyWithTarget(xCo, yCo);
        DestroyBallWithTarget(xCo, yCo);
        DestroySailBoatWithTarget(xCo, yCo, direction);
        DestroyDartsWithTarget(xCo, yCo);
        DestroyBugWithTarget(xCo, yCo);
        DestroyPigWithTarget(xCo, yCo);

        GrowMineWithTarget(xCo, yCo);
        GrowFlowerWithTarget(xCo, yCo);

        DestroySpreadIceSourceWithTarget(xCo, yCo);

        GrowIceHeartWithTarget(xCo, yCo);

        GrowAXWithTarget(xCo, yCo, direction);

        GrowUFOWithTarget(xCo, yCo);
        GrowWasherWithTarget(xCo, yCo);
        GrowEggyWithTarget(xCo, yCo);
        GrowBallSpotWithTarget(xCo, yCo);
        GrowEggyPotWithTarget(xCo, yCo);
        GrowCrossBowWithTarget(xCo, yCo);
        GrowCarriageWithTarget(xCo, yCo, direction);
        GrowSnowMonsterWithTarget(xCo, yCo);

        GrowBowlingWithTarget(xCo, yCo);
        GrowBearWithTarget(xCo, yCo);
        GrowPanWithTarget(xCo, yCo, cubeType);
        GrowPumpkinWithTarget(xCo, yCo);
        GrowHoneyPotWithTarget(xCo, yCo);

        DestroyMushroomWithTarget(xCo, yCo);
        DestroyFoamWithTarget(xCo, yCo, cubeType);
        DestroyFireWithTarget(xCo, yCo, cubeType);
        DestroyCandyBoxWithTarget(xCo, yCo, cubeType);
        DestroyCandyPotWithTarget(xCo, yCo, cubeType);
        DestroyDriftingBottleWithTarget(xCo, yCo, cubeType);
        DestroyTwoLightWithTarget(xCo, yCo, cubeType);
        GrowHatWithTarget(xCo, yCo, cubeType);
        GrowWindmillWithTarget(xCo, yCo, cubeType);
        DestroyCloudKeyWithTarget(xCo, yCo);
        DestroyCloudCube6WithTarget(xCo, yCo);
        DestroyCloudWallWithTarget(xCo, yCo);
        DestroyMuskWithTarget(xCo, yCo);


    }

    private void UpdateCubeObject(int xCo, int yCo)
    {

    }

    /// <summary>
    /// Clears the `_cubeData` cell only while it still holds this very object. If another cube has
    /// already been stored there, that entry is kept. Out-of-range coordinates are ignored.
    /// </summary>
    public void NotifyFalling(int xCo, int yCo, GameObject cube)
    {
        if (xCo < 0 || xCo >= row)
        {
            return;
        }
        if (yCo < 0 || yCo >= colum)
        {
            return;
        }
        if (cube.Equals(_cubeData[xCo, yCo]))
        {
            _cubeData[xCo, yCo] = null;
        }
    }

    /// <summary>
    /// Marks the cell with -1 in `_data`, which `ISDestroying` treats as a second sign of
    /// destruction. There is no bounds check, so the coordinates must be on the board.
    /// </summary>
    public void NotifyDestroying(int xCo, int yCo, GameObject cube)
    {
        _data[xCo, yCo] = -1;
    }

    private void birthOneCube(int colum)
    {
        
    }
    private void birthOneCubeDo(int colum)    
    {
        
    }

    /// <summary>
    /// No duplicate check is made, so the same object can be listed twice.
    /// </summary>
    private void AddFalling(GameObject obj)
    {
        fallingCubes.Add(obj);
    }

    /// <summary>
    /// `List.Remove` drops only the first matching entry.
    /// </summary>
    private void RemoveFalling(GameObject obj)
    {
        if (fallingCubes.Contains(obj))
        {
            fallingCubes.Remove(obj);
        }

    }


    /// <summary>
    /// Checks the diagonal neighbour one row up and one column right, (xCo+1, yCo+1). This is why
    /// `xCo` must be below `row-1` and `yCo` below `colum-1`. It is true only when neither cell is
    /// a wall or fixed cube and `DoNotHaveCubesAbove` reports that something can still reach the
    /// neighbour.
    /// </summary>
    private bool CanSlideFromRight(int xCo, int yCo)
    {
        if (xCo < 0 || xCo >= row - 1) return false;
        if (yCo < 0 || yCo >= colum - 1) return false;

        if (StageManager.GetInstance().BackgroundBlockWall(xCo, yCo) || IsCubeFixed(xCo, yCo))
        {
            return false;
        }

        if (StageManager.GetInstance().BackgroundBlockWall(xCo + 1, yCo + 1) || IsCubeFixed(xCo + 1, yCo + 1))
        {
            return false;
        }

        if (DoNotHaveCubesAbove(xCo + 1, yCo + 1))
        {
            return false;
        }

        return true;
    }


    /// <summary>
    /// Mirror of `CanSlideFromRight` for the neighbour at (xCo+1, yCo-1), so `yCo` must be at least
    /// 1 instead of below `colum-1`.
    /// </summary>
    private bool CanSlideFromLeft(int xCo, int yCo)
    {
        if (xCo < 0 || xCo >= row - 1) return false;
        if (yCo < 1 || yCo >= colum) return false;

        if (StageManager.GetInstance().BackgroundBlockWall(xCo, yCo) || IsCubeFixed(xCo, yCo))
        {
            return false;
        }

        if (StageManager.GetInstance().BackgroundBlockWall(xCo + 1, yCo - 1) || IsCubeFixed(xCo + 1, yCo - 1))
        {
            return false;
        }

        if (DoNotHaveCubesAbove(xCo + 1, yCo - 1))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Returns true only when the column above (xCo, yCo) ends in a wall or fixed cube before any
    /// source of cubes is found. It calls the slide checks, which call back into this method one
    /// row higher, so the recursion depth is bounded by `row`.
    /// </summary>
    private bool DoNotHaveCubesAbove(int xCo, int yCo)
    {
        // Local switch for the trace logs. While it is false, none of the `Debug.Log` calls in
        // this method run.
        bool TEST_MODE_ = false;
        if (TEST_MODE_)
        {
            Debug.Log("DoNotHaveCubesAbove   enter [" + xCo + "," + yCo + "]");
        }

        bool retV = true;

        // Out-of-range cells return false even though `retV` starts as true.
        if (xCo < 0 || xCo >= row) return false;
        if (yCo < 0 || yCo >= colum) return false;

        int sourceX;
        int sourceY;

        // When the stage reports a frame link at the cell above and gives a source cell holding a
        // fallable cube, that cube can feed this cell.
        if (StageManager.GetInstance().BackgroundFrameVolumOut(xCo + 1, yCo, out sourceX, out sourceY))
        {
            if (IsFallableCube(sourceX, sourceY))
            {
                return false;
            }
        }

        // A wall, a fixed cube or an occupied cell at the target itself means it is not an empty
        // cell waiting for cubes.
        if (StageManager.GetInstance().BackgroundBlockWall(xCo, yCo) || IsCubeFixed(xCo,yCo))
        {
            if (TEST_MODE_)
            {
                Debug.Log("DoNotHaveCubesAbove  FALSE  wall block");
            }
            return false;
        }

        if (HaveCubeWithTargetExChained(xCo, yCo))
        {
            if (TEST_MODE_)
            {
                Debug.Log("DoNotHaveCubesAbove  FALSE  HaveCubeWithTarget");
            }

            return false;
        }

        bool tempFlag = false;

        // Walks upward one row at a time. A cube in the column or a fallable frame source above
        // returns false, as does a diagonal slide into the scanned cell. The first wall or fixed
        // cube reached returns true. Reaching the top row without any of these also returns true.
        for (int i = xCo + 1; i < row; i++)
        {
            if (HaveCubeWithTargetExChained(i, yCo))
            {
                if (TEST_MODE_)
                {
                    Debug.Log("DoNotHaveCubesAbove  HaveCubeWithTarget [" + i + "," + yCo + "]");
                }
                return false;
            }

            if (StageManager.GetInstance().BackgroundFrameVolumOut(i + 1, yCo, out sourceX, out sourceY))
            {
                if (IsFallableCube(sourceX, sourceY))
                {
                    return false;
                }
            }

            if (StageManager.GetInstance().BackgroundBlockWall(i,yCo) || IsCubeFixed(i, yCo))
            {
                return true;
            }

            if (CanSlideFromLeft(i, yCo) || CanSlideFromRight(i, yCo))
            {
                if (TEST_MODE_)
                {
                    Debug.Log("DoNotHaveCubesAbove  FALSE  CanSlideFromLeft or right");
                }
                return false;
            }
        }

        return retV;
    }

    /// <summary>
    /// The coordinate checks also assign false, so logging stays off for every cell.
    /// </summary>
    public void NotifyDestroyCubes(int xCo, int yCo, GameObject cube)
    {
        bool TEST_MODE_ = false;

        if(xCo==0&&yCo==1)
        {
            TEST_MODE_ = false;
        }
        if (xCo == 0 && yCo == 6)
        {
            TEST_MODE_ = false;
        }

        if(TEST_MODE_)
        {
            Debug.Log("NotifyDestroyCubes  [" + xCo + "," + yCo + "]   enter  cubesTypeReflection[xCo,yCo]="
                + cubesTypeReflection[xCo, yCo]);
        }

        // Clears the cell only if it is still registered to this cube, so a cube that has already
        // moved on cannot erase the entry of one that arrived later. The type test runs first, so
        // the script entry is read only for cells with a type above 0.
        if (cubesTypeReflection[xCo, yCo] > 0 && cube.Equals(cubesScriptReflection[xCo, yCo].gameObject))
        {
            if(TEST_MODE_)
            {
                Debug.Log("NotifyDestroyCubes  [" + xCo + "," + yCo + "] set to null");
            }

            cubesTypeReflection[xCo, yCo] = 0;
            cubesScriptReflection[xCo, yCo] = null;
        }

        if (TEST_MODE_)
        {
            Debug.Log("NotifyDestroyCubes  [" + xCo + "," + yCo + "]   leave  cubesTypeReflection[xCo,yCo]="
                + cubesTypeReflection[xCo, yCo]);
        }
    }

    /// <summary>
    /// Overwrites both grid entries for the cell without looking at what was there before.
    /// </summary>
    public void NotifyCubeBirth(GameObject cube, int cubeType, int xCo, int yCo)
    {
        bool TEST_MODE_ = false;

        if (xCo == 0 && yCo == 1)
        {
            TEST_MODE_ = false;
        }
        if (xCo == 0 && yCo == 6)
        {
            TEST_MODE_ = false;
        }

        if (TEST_MODE_)
        {
            Debug.Log("NotifyCubeBirth  [" + xCo + "," + yCo + "] set to cube" + "  row="+row);
        }

        cubesTypeReflection[xCo, yCo] = cubeType;
        cubesScriptReflection[xCo, yCo] = cube.GetComponent(typeof(GameCube)) as GameCube;
    }

    /// <summary>
    /// Negative `lastX` or `lastY` means there is no previous cell to clear. The old cell is
    /// cleared only while it still belongs to this cube. The new cell is then overwritten
    /// unconditionally.
    /// </summary>
    public void NotifyMoveCubes(int lastX,int lastY, GameObject cube, int cubeType, int xCo, int yCo)
    {
        bool TEST_MODE_ = false;
        if (xCo == 0 && yCo == 1)
        {
            TEST_MODE_ = false;
        }
        if (xCo == 0 && yCo == 6)
        {
            TEST_MODE_ = false;
        }

        if (lastX >= 0 && lastY >= 0)
        {
            if (cubesTypeReflection[lastX, lastY] > 0 && cube.Equals(cubesScriptReflection[lastX, lastY].gameObject))
            {
                if (TEST_MODE_)
                {
                    Debug.Log("NotifyMoveCubes  [" + lastX + "," + lastY + "] set to null");
                }

                cubesTypeReflection[lastX, lastY] = 0;
                cubesScriptReflection[lastX, lastY] = null;
            }
        }

        if (TEST_MODE_)
        {
            Debug.Log("NotifyMoveCubes  [" + xCo + "," + yCo + "] set to cube");
        }
        cubesTypeReflection[xCo, yCo] = cubeType;
        cubesScriptReflection[xCo, yCo] = cube.GetComponent(typeof(GameCube)) as GameCube;

        if (TEST_MODE_)
        {
            Debug.Log("NotifyMoveCubes  leave  [" + xCo + "," + yCo + "]  cubesTypeReflection[xCo,yCo]="
                + cubesTypeReflection[xCo, yCo]);
        }
    }
    
    /// <summary>
    /// Updates only the type entry. The script reference stored for the cell stays as it was.
    /// </summary>
    public void NotifyCubeTypeChange(int xCo,int yCo,GameObject cube,int cubeType)
    {
        bool TEST_MODE_ = false;

        if (xCo == 0 && yCo == 1)
        {
            TEST_MODE_ = false;
        }
        if (xCo == 0 && yCo == 6)
        {
            TEST_MODE_ = false;
        }

        if (TEST_MODE_)
        {
            Debug.Log("NotifyCubeTypeChange  [" + xCo + "," + yCo + "] set to cube");
        }
        cubesTypeReflection[xCo, yCo] = cubeType;

    }

    /// <summary>
    /// Reads `_cubeData`, not the reflection grid. It returns null for out-of-range coordinates or
    /// an empty cell.
    /// </summary>
    public GameCube GetCubeScriptWithTarget(int xCo, int yCo)
    {
        if (xCo < 0 || xCo >= row)
        {
            return null;
        }
        if (yCo < 0 || yCo >= colum)
        {
            return null;
        }
        if (_cubeData[xCo, yCo] == null)
        {
            return null;
        }

        return _cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube;
    }

    /// <summary>
    /// Performs the same lookup as `GetCubeScriptWithTarget`, and no rotation state is changed
    /// here.
    /// </summary>
    public GameCube ResetRotateCubeScriptWithTarget(int xCo, int yCo)
    {
        if (xCo < 0 || xCo >= row)
        {
            return null;
        }
        if (yCo < 0 || yCo >= colum)
        {
            return null;
        }
        if (_cubeData[xCo, yCo] == null)
        {
            return null;
        }

        return _cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube;
    }

    /// <summary>
    /// True only for an in-range, occupied `_cubeData` cell whose cube is not moving, not
    /// destroying and not fixed.
    /// </summary>
    private bool CubeValid(int xCo, int yCo)
    {
        if (xCo < 0 || xCo >= row)
        {
            return false;
        }
        if (yCo < 0 || yCo >= colum)
        {
            return false;
        }
        if (_cubeData[xCo, yCo] == null)
        {
            return false;
        }
        GameCube gameCube = _cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube;
        if (gameCube.IsMoving() || gameCube.IsDestroying())
        {
            return false;
        }
        if (gameCube.IsFixedCube())
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Uses the reflection grid and the window start row. An entry whose cube reports different
    /// coordinates is rejected, so a cube registered here but now assigned elsewhere does not
    /// count. Moving cubes are rejected too, and only type code 64 returns true.
    /// </summary>
    private bool IsDiamondCube(int xCo, int yCo)
    {
        if (xCo < _currentWindowStartRow || xCo >= row)
        {
            return false;
        }
        if (yCo < 0 || yCo >= colum)
        {
            return false;
        }
        if (cubesTypeReflection[xCo, yCo] <= 0)
        {
            return false;
        }

        GameCube gameCube = cubesScriptReflection[xCo, yCo];

        if(gameCube.GetCOX()!=xCo || gameCube.GetCOY()!=yCo)
        {
            return false;
        }

        if (gameCube.IsMoving())
        {
            return false;
        }

        if (gameCube.GetCubeType() == 64)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Refills column `yCo` from cell `xCo` upward. Nothing happens if
    /// `HaveCubeWithTargetExDestroying` reports the cell or if the row is below the window start.
    /// Otherwise the method finds the first wall, pulls a cube through a frame link when one
    /// applies, drops cubes above by one level and may spawn a new cube.
    /// </summary>
    public void FallOneLevel(int xCo, int yCo)
    {
        bool TEST_MODE_ = false;

        if (TEST_MODE_)
        {
            Debug.Log("FallOneLevel  enter  [" + xCo + "," + yCo + "]");
        }

        bool haveWall = false;
        bool noBirth = false;

        int firstWall = 0;

        //find fall range
        if (HaveCubeWithTargetExDestroying(xCo, yCo))
        {
            return;
        }

        if (xCo < _currentWindowStartRow)
        {
            return;
        }

        int effectiveRow = GetToppestRow();

        // The first wall or fixed cube sets `firstWall`. If that cell is also a frame link, birth
        // is blocked. Any open cell above the first wall also blocks birth. Example with `row` 9
        // and walls at 5 and 6: cell 7 is open, so `noBirth` becomes true. With walls filling 5
        // through 8, birth stays allowed.
        for (int i = xCo; i < row; i++)
        {
            if (haveWall)
            {                
                if (StageManager.GetInstance().BackgroundBlockWall(i, yCo) || IsCubeFixed(i,yCo))
                {
                    continue;
                }
                else
                {
                    noBirth = true;
                }
            }
            else
            {
                if (StageManager.GetInstance().BackgroundBlockWall(i, yCo) || IsCubeFixed(i, yCo))
                {
                    haveWall = true;
                    firstWall = i;

                    int wallSourceX;
                    int wallSourceY;
                    if (StageManager.GetInstance().BackgroundFrameVolumOut(i, yCo, out wallSourceX, out wallSourceY))
                    {
                        noBirth = true;
                    }

                    if (TEST_MODE_)
                    {
                        Debug.Log("FallOneLevel   find wall  [i=" + i + ",y=" + yCo + "]");
                    }
                }

            }

        }

        bool fillCubeBack = false;

        int vacatedX = 0;
        int vacatedY = 0;
        int destX = 0;
        int destY = 0;


        GameObject ob;

        GameCube gc_;
        GameCube fallingCubeSc = null;

        //check volution
        int sourceX;
        int sourceY;
        // A fallable cube at the frame source for the cell above moves straight into (xCo, yCo).
        // Its source cell is emptied in `_data` and `_cubeData` and its coordinates are
        // retargeted. The move runs from half a tile below the source to half a tile above the
        // destination. The recursive call then refills the vacated source, and the return skips
        // the rest of this pass.
        if (StageManager.GetInstance().BackgroundFrameVolumOut(xCo + 1, yCo, out sourceX, out sourceY))
        {
            if (IsFallableCube(sourceX, sourceY))
            {
                if (TEST_MODE_)
                {
                    Debug.Log("Volum Out [" + xCo + "," + yCo + "].pos = [" + sourceX + "," + sourceY + "]");
                }

                fallingCubeSc = cubesScriptReflection[sourceX, sourceY];

                //reflection do not update
                fillCubeBack = true;
                vacatedX = sourceX;
                vacatedY = sourceY;

                destX = xCo;
                destY = yCo;

                _data[sourceX, sourceY] = 0;
                _cubeData[sourceX, sourceY] = null;

                fallingCubeSc.SetGameCoordinate(destX, destY);

                Vector3 cubepos1 = GetCubePosition(sourceX, sourceY);
                Vector3 cubepos2 = GetCubePosition(destX, destY);

                fallingCubeSc.StartMoveVolution(4,
                    new Vector3(cubepos1.x, cubepos1.y - tileHeight / 2, cubepos1.z),
                    new Vector3(cubepos2.x, cubepos2.y + tileHeight / 2, cubepos2.z));

                FallOneLevel(vacatedX, vacatedY);
                return;
            }
        }


        int i_;

        //calculate rows
        for (i_ = xCo+1; i_ < row; i_++)
        {
            if (cubesTypeReflection[i_, yCo] <= 0 || cubesScriptReflection[i_, yCo] == null)
            {
                if (TEST_MODE_)
                {
                    Debug.Log("Check  reflection NULL = [" + i_ + "," + yCo + "]  volution="
                        + StageManager.GetInstance().BackgroundFrameVolumOut(i_, yCo, out sourceX, out sourceY) + ", Fallable=" + IsFallableCube(sourceX, sourceY));
                }
                // `firstWall` stays 0 when there is no wall, and `i_` starts at 1 or more, so this
                // frame-link transfer only runs below or at a wall. The pulled cube lands in the
                // row just under `i_`, and its vacated source is refilled recursively.
                if (i_ <= firstWall && StageManager.GetInstance().BackgroundFrameVolumOut(i_, yCo, out sourceX, out sourceY))
                {
                    if (IsFallableCube(sourceX, sourceY))
                    {
                        if (TEST_MODE_)
                        {
                            Debug.Log("Volum Out EXX [" + i_ + "," + yCo + "].pos = [" + sourceX + "," + sourceY + "]");
                        }

                        fallingCubeSc = cubesScriptReflection[sourceX, sourceY];
                        //reflection do not update
                        vacatedX = sourceX;
                        vacatedY = sourceY;

                        destX = i_ - 1;
                        destY = yCo;

                        _data[sourceX, sourceY] = 0;
                        _cubeData[sourceX, sourceY] = null;

                        fallingCubeSc.SetGameCoordinate(destX, destY);

                        Vector3 cubepos1 = GetCubePosition(sourceX, sourceY);
                        Vector3 cubepos2 = GetCubePosition(destX, destY);

                        fallingCubeSc.StartMoveVolution(4,
                            new Vector3(cubepos1.x, cubepos1.y - tileHeight / 2, cubepos1.z),
                            new Vector3(cubepos2.x, cubepos2.y + tileHeight / 2, cubepos2.z));

                        FallOneLevel(vacatedX, vacatedY);
                        return;
                    }

                }
                continue;
            }

            ob = cubesScriptReflection[i_, yCo].gameObject;

            if (ob != null)
            {
                gc_ = cubesScriptReflection[i_, yCo];

                // Entries whose cube now reports another column, or a row at or below `xCo`, are
                // skipped, as are fixed cubes.
                if (gc_.GetCOY() == yCo && gc_.GetCOX() > xCo && gc_.GetCOX() < row)
                {
                    if (gc_.IsFixedCube())
                    {
                        continue;
                    }
                    {
                        // When the column has a wall, only non-mushroom cubes at or below the wall
                        // drop. Their `_data` cell is zeroed but `_cubeData` is left for the cube
                        // to clear. With no wall, every cube above drops and both grids are
                        // cleared first.
                        if (haveWall)
                        {
                            if (gc_.GetCOX() <= firstWall && !gc_.IsMushroomCube())
                            {
                                vacatedX = gc_.GetCOX();
                                vacatedY = gc_.GetCOY();

                                _data[gc_.GetCOX(), gc_.GetCOY()] = 0;

                                {
                                    gc_.FallOneLevel();
                                }

                            }
                        }
                        else
                        {
                            _data[gc_.GetCOX(), gc_.GetCOY()] = 0;
                            _cubeData[gc_.GetCOX(), gc_.GetCOY()] = null;

                            {
                                gc_.FallOneLevel();
                            }

                        }
                    }

                }
            }
        }


        if (TEST_MODE_)
        {
            Debug.Log("FallOneLevel   noBirth=" + noBirth);
        }

        if (!noBirth)
        {
            //birth a new cube

            GameObject newCubeObj;

            GameCube cubeSc;
            int cubeType;

            {
                // Counts the unbroken run of walls or fixed cubes down from the top row, so the
                // birth cell is the highest open one. With `row` 9 and cells 8 and 7 walled,
                // `counter` is 2 and birth happens at row 6.
                int counter = 0;
                for (int j = row - 1; j >= 0; j--)
                {
                    if (StageManager.GetInstance().BackgroundBlockWall(j, yCo) || IsCubeFixed(j, yCo))
                    {
                        counter++;
                    }
                    else
                    {
                        break;
                    }
                }

                if (TEST_MODE_)
                {
                    Debug.Log("FallOneLevel   count=" + counter);
                    Debug.Log("FallOneLevel   HaveCubeWithTarget=" + HaveCubeWithTarget(row-1-counter, yCo));
                }

                // A cube is born only when that top cell is empty.
                if (!HaveCubeWithTarget(row-1-counter, yCo))
                {
                    cubeType = GenerateRandomType(row - 1 - counter, yCo);

                    newCubeObj = Instantiate(cubePrefab);
                    newCubeObj.transform.parent = _gamePanel.transform;
                    newCubeObj.transform.localScale = new Vector3(1f, 1f, 1f);

                    // Column centre x is `(yCo+1)*tileWidth - tileWidth/2`; with `yCo` 0 and
                    // `tileWidth` 80 that is 40. The start y is one tile plus 100 above the cell
                    // below when that cell's y is positive. Otherwise it is half a tile plus 100
                    // above the top of the board.
                    float cubeposy = GetCubePosYWithTarget(row - 1 - counter - 1, yCo);
                    if (cubeposy > 0)
                    {
                        newCubeObj.transform.localPosition = new Vector3((yCo + 1) * tileWidth - tileWidth / 2, cubeposy + tileHeight + 100, 0);
                    }
                    else
                    {
                        newCubeObj.transform.localPosition = new Vector3((yCo + 1) * tileWidth - tileWidth / 2, row * tileHeight + tileHeight / 2 + 100, 0);
                    }



                    cubeSc = newCubeObj.GetComponent(typeof(GameCube)) as GameCube;
                    cubeSc.SetGameCoordinate(row - 1-counter, yCo);
                    cubeSc.StartMove(1f);
                    cubeSc.SetCubeType(cubeType,false);

                    // Each of the type codes 111, 136, 161 and 186 takes a countdown from its own
                    // stage base. The integer `Random.Range` excludes its maximum, so a base below
                    // 5 gives 2..base+2; base 3 gives 2..5. A base of 5 or more gives
                    // base-3..base+2; base 6 gives 3..8.
                    if(cubeType == 111)
                    {
                        if(_stageBomb1CounterBase < 5)
                        {
                            cubeSc.SetBombCounter(UnityEngine.Random.Range(2,_stageBomb1CounterBase + 3));
                        }
                        else
                        {
                            cubeSc.SetBombCounter(UnityEngine.Random.Range(_stageBomb1CounterBase - 3,_stageBomb1CounterBase + 3));
                        }
                    }
                    else if (cubeType == 136)
                    {
                        if (_stageBomb2CounterBase < 5)
                        {
                            cubeSc.SetBombCounter(UnityEngine.Random.Range(2, _stageBomb2CounterBase + 3));
                        }
                        else
                        {
                            cubeSc.SetBombCounter(UnityEngine.Random.Range(_stageBomb2CounterBase - 3, _stageBomb2CounterBase + 3));
                        }
                    }
                    else if (cubeType == 161)
                    {
                        if (_stageBomb3CounterBase < 5)
                        {
                            cubeSc.SetBombCounter(UnityEngine.Random.Range(2, _stageBomb3CounterBase + 3));
                        }
                        else
                        {
                            cubeSc.SetBombCounter(UnityEngine.Random.Range(_stageBomb3CounterBase - 3, _stageBomb3CounterBase + 3));
                        }
                    }
                    else if (cubeType == 186)
                    {
                        if (_stageBomb5CounterBase < 5)
                        {
                            cubeSc.SetBombCounter(UnityEngine.Random.Range(2, _stageBomb5CounterBase + 3));
                        }
                        else
                        {
                            cubeSc.SetBombCounter(UnityEngine.Random.Range(_stageBomb5CounterBase - 3, _stageBomb5CounterBase + 3));
                        }
                    }

                    // The new cube is listed as falling and in `allCubes`, then registered in the
                    // reflection grid at its birth cell.
                    AddFalling(newCubeObj);
                    allCubes.Add(newCubeObj);

                    NotifyCubeBirth(newCubeObj, cubeType, row - 1 - counter, yCo);

                    if (TEST_MODE_)
                    {
                        Debug.Log("FallOneLevel  birth a cubebbbbbbb  [x=" + (row - 1 - counter) + ",y=" + yCo + "]    ");
                    }
                }
            }

        }

    }


    /// <summary>
    /// True only for an in-range, occupied `_cubeData` cell whose cube is not moving. Empty cells
    /// return false.
    /// </summary>
    public bool ISStatic(int xCo, int yCo)
    {
        if (xCo < 0 || xCo >= row)
        {
            return false;
        }
        if (yCo < 0 || yCo >= colum)
        {
            return false;
        }

        if (_cubeData[xCo, yCo] != null)
        {
            GameCube cube_ = _cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube;

            if (!cube_.IsMoving())
            {
                return true;
            }
        }
        return false;
    }


    /// <summary>
    /// Requires a registered reflection entry. A cube reporting that it is destroying returns true,
    /// and so does a cell marked -1 by `NotifyDestroying`.
    /// </summary>
    public bool ISDestroying(int xCo, int yCo)
    {
        if (xCo < 0 || xCo >= row)
        {
            return false;
        }
        if (yCo < 0 || yCo >= colum)
        {
            return false;
        }

        if(cubesTypeReflection[xCo,yCo]<=0)
        {
            return false;
        }

        if(cubesScriptReflection[xCo,yCo]==null)
        {
            return false;
        }

        if(cubesScriptReflection[xCo,yCo].IsDestroying())
        {
            return true;
        }

        //second rule double check
        if(_data[xCo,yCo]==-1)
        {
            return true;
        }

        return false;
    }


    /// <summary>
    /// The pause moment is stored only in time mode, for `GameResume` to subtract. `lastMatchTime`
    /// is reset on every pause.
    /// </summary>
    public void GamePause()
    {
        _gamePause = true;

        if (timeMode)
        {
            backupPauseTime =  System.DateTime.Now;
        }

        lastMatchTime = System.DateTime.Now;


        GameHint.GetInstance().Hide();
    }

    /// <summary>
    /// Moves `_gameStartTime` later by the paused span, so elapsed play time ignores the pause. A
    /// 3.5 s pause shifts it by 3500 ms. This depends on `backupPauseTime` from the matching
    /// `GamePause`.
    /// </summary>
    public void GameResume()
    {

        if (timeMode)
        {
            var now =  System.DateTime.Now;
            _gameStartTime = _gameStartTime.AddMilliseconds(now.Subtract(backupPauseTime).TotalMilliseconds);
        }

        _gamePause = false;
    }


    public bool IsGamePause()
    {
        return _gamePause;
    }

    /// <summary>
    /// Clears play flags, switches to the main menu music and hides the banner, hint and training
    /// windows. It then removes board objects and the backgrounds.
    /// </summary>
    public void GameDestroy()
    {
        _gamePause = false;
        _gamePlaying = false;
        _pendingCheckFruitsMoveFlag = false;

        MusicManager.GetInstance().PlayBGM(MusicManager.BGM_CLIP_MAINMENU, BGM_VOLUME);

        GameTopBannerView.GetInstance().HideWindowIM();

        GameHint.GetInstance().Hide();

        MessageWindow.GetInstance().CloseTrainingBannerIM();

        {
            GameCube cubeSc;

            // The child count is read once before the loop. Only panel children that carry a
            // `GameCube` are destroyed here, so effect objects without one are left alone.
            int cubeChildrenCount = _gamePanel.transform.childCount;

            GameObject cubeChild;

            for (int i = 0; i < cubeChildrenCount; i++)
            {
                cubeChild = _gamePanel.transform.GetChild(i).gameObject;
                if (cubeChild == null)
                {
                    continue;
                }

                cubeSc = cubeChild.GetComponent(typeof(GameCube)) as GameCube;

                if (cubeSc != null)
                {
                    cubeSc.DestroyMeIm();
                }

            }
        }

        if (_cubeBackground!=null)
        {
            Destroy(_cubeBackground);
        }

        DestroyGameBackground();

        lastMatchTime = System.DateTime.Now;

        GameHint.GetInstance().Hide(); 
        
    }

    public void GameDestroyDelay(int frames)
    {
    }

    /// <summary>
    /// The integer `Random.Range` excludes its maximum, so damage is 12 to 17.
    /// </summary>
    public int GetCubeDamage()
    {
        return UnityEngine.Random.Range(12, 18);
    }

    /// <summary>
    /// `_purchaseTestFlag` is raised only around this one `PurchaseCorns` call, which receives true
    /// as its second argument.
    /// </summary>
    public void PurchaseCornsTest(string result)
    {
        _purchaseTestFlag = true;
        PurchaseCorns(result, true);
        _purchaseTestFlag = false;
    }

    /// <summary>
    /// Read-only count, loaded by `ReadPurchaseRecords` and zeroed by `ResetPurchaseRecords`.
    /// </summary>
    public int PurchaseTotalTimes
    {
        get{
            return _purchaseTotalTimes;
        }
    }

    /// <summary>
    /// `PlayerPrefs.GetInt` returns the default 0 when a key has never been stored.
    /// </summary>
    private void ReadPurchaseRecords()
    {
        _purchaseTotalAmount = UnityEngine.PlayerPrefs.GetInt(PURCHASE_TOTAL_AMT_RECORD,0);
        _purchaseTotalTimes = UnityEngine.PlayerPrefs.GetInt(PURCHASE_TOTAL_TIMES_RECORD,0);
    }

    /// <summary>
    /// Zeroes both totals in memory and in `PlayerPrefs`. `Save` then writes the preferences to
    /// disk immediately.
    /// </summary>
    public void ResetPurchaseRecords()
    {
        _purchaseTotalAmount = 0;
        _purchaseTotalTimes = 0;

        UnityEngine.PlayerPrefs.SetInt(PURCHASE_TOTAL_AMT_RECORD,_purchaseTotalAmount);
        UnityEngine.PlayerPrefs.SetInt(PURCHASE_TOTAL_TIMES_RECORD,_purchaseTotalTimes);
        UnityEngine.PlayerPrefs.Save();
    }
}
