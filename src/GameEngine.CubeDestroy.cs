/*
 * Destroys, converts and locates cubes on the board grid for the GameEngine partial class, and
 * keeps the counters that record whether eggs, beans, mud, honey, props or power pieces are still
 * in flight. Most entry points take a cell and return early when its row lies outside the ten-row
 * window starting at _currentWindowStartRow or its column outside 0..colum-1. They then find the
 * GameCube either by scanning allCubes for a matching previous or last position, or by reading the
 * cubesTypeReflection and cubesScriptReflection grids. backgroundBlockDestroyFlag marks cells
 * already hit in the current step so that later hits on them are ignored, and
 * ResetBackgroundBlockFlags clears it along with per-cube flags, so it must run between steps.
 * Spawn methods instantiate prefabs under the game panel and hand direction or target data to the
 * prefab scripts, which perform the motion.
 */
using System;
using System.Collections;
using UnityEngine;

public partial class GameEngine : MonoBehaviour
{
    /// <summary>
    /// Gets a random fruit inside the current game window. If no suitable fruit is found after a number of random
    /// tries, the first suitable cube of all cubes is returned.
    /// </summary>
    /// <returns>
    /// to game object of the cube
    /// </returns>
    /// <param name='xCo'>
    /// The row the the game board the cube is located.
    /// </param>
    /// <param name='yCo'>
    /// The column of the game board the cube is located.
    /// </param>
    public GameObject GetARandomFruit(out int xCo, out int yCo)
    {
        GameCube gameCube;

        bool flag = false;

        int cnt = 0;
        // Out parameters must be assigned before any return, hence the zeros before the search.
        xCo = yCo = 0;

        // Tries up to 1000 random cells. Random.Range with int arguments excludes its upper bound,
        // so with the window at row 20 the rows drawn are 20 to 29 and the columns 0 to colum-1.
        // Empty cells and cubes for which IsNonNormalTargetCube is true are skipped. _cubeData
        // must have at least _currentWindowStartRow + 10 rows, or the index throws.
        while (cnt < 1000)
        {
            cnt++;
            xCo = UnityEngine.Random.Range(_currentWindowStartRow, (_currentWindowStartRow + 10));
            yCo = UnityEngine.Random.Range(0, colum);

            if (_cubeData[xCo, yCo] == null)
            {
                continue;
            }


            gameCube = _cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube;

            if (gameCube.IsNonNormalTargetCube())
                continue;

            flag = true;
            break;
        }

        // Fallback when every try failed: the first eligible cube in allCubes order is returned
        // with its current coordinates, and this search is not limited to the window. Null means
        // no cube qualifies, and xCo and yCo then keep the last random draw.
        if (!flag)
        {
            foreach (GameObject temp in allCubes)
            {
                gameCube = temp.GetComponent(typeof(GameCube)) as GameCube;

                if (gameCube.IsNonNormalTargetCube())
                    continue;

                xCo = gameCube.GetCOX();
                yCo = gameCube.GetCOY();
                return temp;
            }


            return null;
        }
        else
        {
            return _cubeData[xCo, yCo];
        }
    }

	/// <summary>
	/// Uses the same random-then-fallback search as GetARandomFruit, with the same out-coordinate
	/// rules and a null result when no cube passes IsNonNormalTargetCube.
	/// </summary>
	public GameObject GetARandomFruitForPower(out int xCo, out int yCo)
	{
        GameCube gameCube;

        bool flag = false;

        int cnt = 0;
        xCo = yCo = 0;

        while (cnt < 1000)
        {
            cnt++;
            xCo = UnityEngine.Random.Range(_currentWindowStartRow, (_currentWindowStartRow + 10));
            yCo = UnityEngine.Random.Range(0, colum);

            if (_cubeData[xCo, yCo] == null)
            {
                continue;
            }


            gameCube = _cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube;

            if (gameCube.IsNonNormalTargetCube())
                continue;

            flag = true;
            break;
        }

        if (!flag)
        {
            foreach (GameObject temp in allCubes)
            {
                gameCube = temp.GetComponent(typeof(GameCube)) as GameCube;

                if (gameCube.IsNonNormalTargetCube())
                    continue;

                xCo = gameCube.GetCOX();
                yCo = gameCube.GetCOY();
                return temp;
            }


            return null;
        }
        else
        {
            return _cubeData[xCo, yCo];
        }
	}


    #region Splash Time

    /// <summary>
    /// Starts splash time with its index at zero and its step limit copied from StageManager's
    /// StageMoves at this moment, so later changes to StageMoves do not move the limit.
    /// </summary>
    public void NotifySplashTimeStart()
    {
        _splashTime = true;
        _splashTimeIndex = 0;
        _splashMaxStep = StageManager.GetInstance().StageMoves;
    }

    #endregion



    #region Power Handling

    /// <summary>
    /// Resets per-step state before the next round of destruction. It clears the three per-cell
    /// destroy flags over the whole row by colum board, not just the window, then sets
    /// PowerFruitsLiveOneStepFlag on every cube and clears its HaveDestroyedByPower, HaveDestroyed
    /// and FireTargetted flags. Without this call, the last-position methods below keep ignoring
    /// cells they flagged earlier.
    /// </summary>
    public void ResetBackgroundBlockFlags()
    {
        for (var i = 0; i < row; i++)
        {
            for (int j = 0; j < colum; j++)
            {
                backgroundBlockDestroyFlag[i, j] = false;

                _backgroundFrameBorderRightDestroyFlag[i, j] = false;
                _backgroundFrameBorderBottomDestroyFlag[i, j] = false;
            }
        }


        GameCube script;

        foreach (GameObject cube in allCubes)
        {
            script = cube.GetComponent(typeof(GameCube)) as GameCube;
            script.PowerFruitsLiveOneStepFlag = true;
        }


        foreach (GameObject cube in allCubes)
        {
            script = cube.GetComponent(typeof(GameCube)) as GameCube;
            script.HaveDestroyedByPower = false;
            script.HaveDestroyed = false;

            script.FireTargetted = false;
        }
    }

    /// <summary>
    /// Destroys by power the cube whose previous position is the given cell, if the cell is in the
    /// window, is not a background block wall and has not been flagged this step. The scan breaks
    /// after the first hit, so at most one cube is destroyed. A power cube first triggers a splash
    /// at its current coordinates. The cell flag is not set here, but destroyingTime is updated.
    /// </summary>
    public void DestroyCubeByBooster(int xCo, int yCo)
    {
        if (xCo < _currentWindowStartRow || xCo >= (_currentWindowStartRow + 10))
        {
            return;
        }

        if (yCo < 0 || yCo >= colum)
        {
            return;
        }

        bool flag = false;
        if (xCo == 3)
        {
            if (yCo == 1 || yCo == 5)
                flag = false;
        }

        if (flag)
        {
            Debug.Log("DestroyCubeByPower  enter   [" + xCo + "," + yCo + "]");
        }

        GameCube script = null;

        foreach (GameObject cube in allCubes)
        {
            script = cube.GetComponent(typeof(GameCube)) as GameCube;

            // The wall test depends only on the cell, so on a wall cell every cube is skipped and
            // nothing happens.
            if (StageManager.GetInstance().BackgroundBlockWall(xCo, yCo))
            {
                continue;
            }


            if (script.GetPrevX() == xCo && script.GetPrevY() == yCo)
            {
                if (!backgroundBlockDestroyFlag[xCo, yCo])
                {
                    // Assert: The back ground is not destroyed.

                    if (flag)
                    {
                        Debug.Log("Destory cube [" + xCo + "," + yCo + "]");
                    }

                    if (script.IsPowerCube())
                    {
                        this.NotifySplashAt(script.GetCOX(), script.GetCOY());
                    }

                    script.DestroyMeByPower();

                    destroyingTime = DateTime.Now;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Random.Range(1, 5) yields 1 to 4, choosing an ice column at yCo or yCo+1 or an ice row at
    /// xCo or xCo+1, so the attack runs along one line of the 2 by 2 block anchored at the cell.
    /// </summary>
    public void InvokeBearAttack(int xCo, int yCo)
    {
        int direct = UnityEngine.Random.Range(1, 5);
        switch (direct)
        {
            case 1:
                {
                    InvokeIceColumPowerAt(xCo, yCo);
                    break;
                }

            case 2:
                {
                    InvokeIceColumPowerAt(xCo, yCo + 1);
                    break;
                }

            case 3:
                {
                    InvokeIceRowPowerAt(xCo, yCo);
                    break;
                }

            case 4:
                {
                    InvokeIceRowPowerAt(xCo + 1, yCo);
                    break;
                }
        }
    }

    /// <summary>
    /// Finds the first cube whose last position is the cell, calls ChangeToMushroom on it, and
    /// flags the cell so another hit on it in the same step is ignored. If no cube matches, the
    /// cell is not flagged.
    /// </summary>
    public void ChangeCubeToIceWithLastPox(int xCo, int yCo)
    {
        if (xCo < this._currentWindowStartRow || xCo >= (this._currentWindowStartRow + 10))
        {
            return;
        }

        if (yCo < 0 || yCo >= colum)
        {
            return;
        }

        if (this.backgroundBlockDestroyFlag[xCo, yCo])
        {
            return;
        }

        GameCube script = null;

        foreach (GameObject cube in allCubes)
        {
            script = cube.GetComponent(typeof(GameCube)) as GameCube;

            if (script.GetLastX() == xCo && script.GetLastY() == yCo)
            {
                script.ChangeToMushroom();
                this.backgroundBlockDestroyFlag[xCo, yCo] = true;
                return;
            }
        }
    }

    /// <summary>
    /// Uses the same window, flag and last-position lookup, but shows the star particle before
    /// destroying the cube by power. Returning on the first match limits this to one cube per cell.
    /// </summary>
    public void DestroyCubeWithLastPox(int xCo, int yCo)
    {
        if (xCo < this._currentWindowStartRow || xCo >= (this._currentWindowStartRow + 10))
        {
            return;
        }

        if (yCo < 0 || yCo >= colum)
        {
            return;
        }

        if (this.backgroundBlockDestroyFlag[xCo, yCo])
        {
            return;
        }

        GameCube script = null;

        foreach (GameObject cube in allCubes)
        {
            script = cube.GetComponent(typeof(GameCube)) as GameCube;

            if (script.GetLastX() == xCo && script.GetLastY() == yCo)
            {
                script.ShowDestroyStarParticle();
                script.DestroyMeByPower();
                this.backgroundBlockDestroyFlag[xCo, yCo] = true;
                return;
            }
        }
    }

    /// <summary>
    /// Returns true only when a matching cube was destroyed and IsNonRocketPowerObstacle is true
    /// for it. Out-of-window cells, cells flagged this step and cells with no matching cube return
    /// false.
    /// </summary>
    public bool DestroyCubeWithLastPosPowerDisappear(int xCo, int yCo)
    {
        if (xCo < this._currentWindowStartRow || xCo >= (this._currentWindowStartRow + 10))
        {
            return false;
        }

        if (yCo < 0 || yCo >= colum)
        {
            return false;
        }

        if (this.backgroundBlockDestroyFlag[xCo, yCo])
        {
            return false;
        }

        GameCube script = null;

        foreach (GameObject cube in allCubes)
        {
            script = cube.GetComponent(typeof(GameCube)) as GameCube;

            if (script.GetLastX() == xCo && script.GetLastY() == yCo)
            {
                script.DestroyMeByPower();
                this.backgroundBlockDestroyFlag[xCo, yCo] = true;
                return script.IsNonRocketPowerObstacle(); //the return value is not so important.
            }
        }

        return false;
    }


    /// <summary>
    /// This scan does not stop at the first match, so every cube whose last position is the cell
    /// gets a chain spider net. The cell is flagged only when at least one cube matches.
    /// </summary>
    public void ChangeCubeToSpiderNet(int xCo, int yCo)
    {
        if (xCo < this._currentWindowStartRow || xCo >= (this._currentWindowStartRow + 10))
        {
            return;
        }

        if (yCo < 0 || yCo >= colum)
        {
            return;
        }

        if (this.backgroundBlockDestroyFlag[xCo, yCo])
        {
            return;
        }

        GameCube script = null;

        foreach (GameObject cube in allCubes)
        {
            script = cube.GetComponent(typeof(GameCube)) as GameCube;

            if (script.GetLastX() == xCo && script.GetLastY() == yCo)
            {
                script.EnableChainSpiderNet();


                this.backgroundBlockDestroyFlag[xCo, yCo] = true;
            }
        }
    }

    /// <summary>
    /// Applies the same checks, destruction, flagging and return rule as
    /// DestroyCubeWithLastPosPowerDisappear for the given cell.
    /// </summary>
    public bool DestroyCubeWithLastPosPowerDisappearWithDirection(int xCo, int yCo, int direction)
    {
        if (xCo < this._currentWindowStartRow || xCo >= (this._currentWindowStartRow + 10))
        {
            return false;
        }

        if (yCo < 0 || yCo >= colum)
        {
            return false;
        }

        if (this.backgroundBlockDestroyFlag[xCo, yCo])
        {
            return false;
        }

        GameCube script = null;

        foreach (GameObject cube in allCubes)
        {
            script = cube.GetComponent(typeof(GameCube)) as GameCube;

            if (script.GetLastX() == xCo && script.GetLastY() == yCo)
            {
                script.DestroyMeByPower();
                this.backgroundBlockDestroyFlag[xCo, yCo] = true;
                return script.IsNonRocketPowerObstacle(); //the return value is not so important.
            }
        }

        return false;
    }

    /// <summary>
    /// Destroies the cube by power on one point
    /// </summary>
    /// <param name='xCo'>
    /// The row the the game board the cube is located.
    /// </param>
    /// <param name='yCo'>
    /// The column of the game board the cube is located.
    /// </param>
    public void DestroyCubeByPower(int xCo, int yCo)
    {
        if (xCo < this._currentWindowStartRow || xCo >= (this._currentWindowStartRow + 10))
        {
            return;
        }

        if (yCo < 0 || yCo >= colum)
        {
            return;
        }

        // Looks the cube up directly through the reflection grids instead of scanning allCubes.
        // Cells whose type entry is negative or whose script slot is null are skipped, and the
        // IsDestroying test keeps DestroyMeByPower from being called on a cube that is already
        // being destroyed.
        if (cubesTypeReflection[xCo, yCo] >= 0 && (cubesScriptReflection[xCo, yCo] != null) &&
            !cubesScriptReflection[xCo, yCo].IsDestroying())
        {
            cubesScriptReflection[xCo, yCo].DestroyMeByPower();
        }
    }

    public void DestroyCubeIm(int xCo, int yCo)
    {
        if (xCo < this._currentWindowStartRow || xCo >= (this._currentWindowStartRow + 10))
        {
            return;
        }

        if (yCo < 0 || yCo >= colum)
        {
            return;
        } 

        // Same grid lookup, but the cube is destroyed immediately through DestroyMeIm and then
        // reported with NotifyCubeDestroyed, passing its current and last coordinates. The report
        // reads the script after DestroyMeIm returns, so the script's coordinates have to stay
        // readable at that point.
        if (cubesTypeReflection[xCo, yCo] >= 0 && (cubesScriptReflection[xCo, yCo] != null) &&
            !cubesScriptReflection[xCo, yCo].IsDestroying())
        {
            cubesScriptReflection[xCo, yCo].DestroyMeIm();

            //同时，需要告诉摄像头
            this.NotifyCubeDestroyed(cubesScriptReflection[xCo, yCo].GetCOX(), cubesScriptReflection[xCo, yCo].GetCOY(),
                cubesScriptReflection[xCo, yCo].gameObject, cubesScriptReflection[xCo, yCo].GetLastX(),
                cubesScriptReflection[xCo, yCo].GetLastY());
        }
    }

    #endregion

    #region Cube Updating

    /// <summary>
    /// Notifies the cube type change.
    /// </summary>
    /// <param name='xCo'>
    /// row of the game board.
    /// </param>
    /// <param name='yCo'>
    /// colum of the game board.
    /// </param>
    /// <param name='t'>
    /// modified cube type.
    /// </param>
    /// <param name='cube'>
    /// The game object.
    /// </param>
    public void NotifyCubeReinitAtPosition(int xCo, int yCo, int t, GameObject cube)
    {
        // Cube going to fly from the outside of the window, put it outside of the game data area.
        if (xCo < 0 || xCo >= row)
        {
            return;
        }

        if (yCo < 0 || yCo >= colum)
        {
            return;
        }

        // Stores both the type and the GameObject for the cell. Unlike the type-changed notifiers,
        // this sets _cubeData and starts no background or match handling. Bounds are the whole row
        // by colum board, not the ten-row window.
        this._data[xCo, yCo] = t; //column
        this._cubeData[xCo, yCo] = cube; //column
    }

    /// <summary>
    /// Notifies the cube type change, don't do type - check while excuting this function.
    /// </summary>
    /// <param name='xCo'>
    /// Column of the game board.
    /// </param>
    /// <param name='yCo'>
    /// Row of the game board.
    /// </param>
    /// <param name='t'>
    /// Modified cube type.
    /// </param>
    /// <param name='cubeScript'>
    /// Game object script. (GameCube)
    /// </param>
    public void NotifyCubeTypeChangedNoCheck(int xCo, int yCo, int t, GameCube cubeScript)
    {
        //Cube just flying outside the window, there is no need to change data, since it is invisible to game engine.
        if (xCo < 0 || xCo >= row)
        {
            return;
        }

        if (yCo < 0 || yCo >= colum)
        {
            return;
        }

        // Only _data is updated; _cubeData is left as it is. NotifyCubeTypeChange receives the
        // cube's own GetCubeType value rather than t, so the two are expected to agree.
        this._data[xCo, yCo] = t; //row

        // Back ground changed, destroy if needed.
        NotifyCubeTypeChange(xCo, yCo, cubeScript.gameObject, cubeScript.GetCubeType());
    }


    /// <summary>
    /// Notifies the cube type change, must excute the type - check fuction.
    /// </summary>
    /// <param name='xCo'>
    /// Column of the game board.
    /// </param>
    /// <param name='yCo'>
    /// Row of the game board.
    /// </param>
    /// <param name='t'>
    /// Modified cube type.
    /// </param>
    /// <param name='cubeScript'>
    /// Game object script. (GameCube)
    /// </param>
    public void NotifyCubeTypeChanged(int xCo, int yCo, int t, GameCube cubeScript)
    {
        if (xCo < 0 || xCo >= row)
        {
            return;
        }

        if (yCo < 0 || yCo >= colum)
        {
            return;
        }

        // _data is updated before CheckDisappear is called, so the new type is already stored at
        // the cell when the check runs.
        this._data[xCo, yCo] = t; //row

        //Back ground changed, destroy if needed.
        NotifyCubeTypeChange(xCo, yCo, cubeScript.gameObject, cubeScript.GetCubeType());

        //Do the type-check process.
        CheckDisappear(xCo, yCo);
    }

    /// <summary>
    /// Checks whether any cube generated by power. If appeard, then all cube type is checked. Fill the holes generted
    /// by destroing process.
    /// </summary>
    private void NotifyCubePowerInvoked()
    {
        // Runs only while a power cube object is pending. The pending power type selects the
        // pattern; then the object is destroyed and the reference cleared so the same power cannot
        // fire twice. The direction for the next type-1 power is redrawn as 0 or 1.
        if (cubePowerObj != null)
        {
            //Assert: Have power invoked.
            switch (this._cubePower)
            {
                // Type 1 fires a single line: a row when _cubePower1Direction is 0, otherwise a
                // column.
                case 1:
                    {
                        if (_cubePower1Direction == 0)
                        {
                            this.InvokeRowPowerAt(_cubePowerX, _cubePowerY);
                        }
                        else
                        {
                            this.InvokeColumPowerAt(_cubePowerX, _cubePowerY);
                        }
                        break;
                    }

                // Type 2 fires both the row and the column through the power cell.
                case 2:
                    {
                        this.InvokeRowPowerAt(_cubePowerX, _cubePowerY);
                        this.InvokeColumPowerAt(_cubePowerX, _cubePowerY);

                        break;
                    }

                // Type 3 adds a second cross on a diagonal neighbour. Each coordinate steps back
                // by one when it is above 0 and forward by one otherwise, so a power at (0,0) also
                // fires at (1,1), and one at (4,0) also fires at (3,1).
                case 3:
                    {
                        this.InvokeRowPowerAt(_cubePowerX, _cubePowerY);
                        this.InvokeColumPowerAt(_cubePowerX, _cubePowerY);

                        if (_cubePowerX > 0)
                        {
                            if (_cubePowerY > 0)
                            {
                                this.InvokeRowPowerAt(_cubePowerX - 1, _cubePowerY - 1);
                                this.InvokeColumPowerAt(_cubePowerX - 1, _cubePowerY - 1);
                            }
                            else
                            {
                                this.InvokeRowPowerAt(_cubePowerX - 1, _cubePowerY + 1);
                                this.InvokeColumPowerAt(_cubePowerX - 1, _cubePowerY + 1);
                            }
                        }
                        else
                        {
                            if (_cubePowerY > 0)
                            {
                                this.InvokeRowPowerAt(_cubePowerX + 1, _cubePowerY - 1);
                                this.InvokeColumPowerAt(_cubePowerX + 1, _cubePowerY - 1);
                            }
                            else
                            {
                                this.InvokeRowPowerAt(_cubePowerX + 1, _cubePowerY + 1);
                                this.InvokeColumPowerAt(_cubePowerX + 1, _cubePowerY + 1);
                            }
                        }


                        break;
                    }

                // Type 4 fires crosses at (X-1,Y-1), (X,Y) and (X+1,Y+1). There is no edge
                // adjustment as in type 3, so the first pair receives -1 coordinates when the
                // power sits at row or column 0.
                case 4:
                    {
                        this.InvokeRowPowerAt(_cubePowerX - 1, _cubePowerY - 1);
                        this.InvokeColumPowerAt(_cubePowerX - 1, _cubePowerY - 1);

                        this.InvokeRowPowerAt(_cubePowerX, _cubePowerY);
                        this.InvokeColumPowerAt(_cubePowerX, _cubePowerY);

                        this.InvokeRowPowerAt(_cubePowerX + 1, _cubePowerY + 1);
                        this.InvokeColumPowerAt(_cubePowerX + 1, _cubePowerY + 1);

                        break;
                    }
            }

            GameObject.Destroy(cubePowerObj);
            cubePowerObj = null;


            _cubePower1Direction = UnityEngine.Random.Range(0, 2);
        }
    }

    #endregion

    #region  BOMB-STAR RELEASE
    /// <summary>
    /// Callers set this counter directly, so every increment needs a matching decrement; otherwise
    /// HaveEggFlying stays true.
    /// </summary>
    public int EggFlyingNum
    {
        get
        {
            return _eggFlyingNum;
        }

        set
        {
            _eggFlyingNum = value;
        }
    }

    #endregion

    #region 豆子的飞行状态

    /// <summary>
    /// The bean, mud and honey counters are plain read/write properties with no clamping. A missing
    /// decrement keeps the matching Have…Flying check true where one exists, and an extra decrement
    /// drives the counter negative, which reads as nothing flying.
    /// </summary>
    public int FlyingBeansNum
    {
        get { return _flyingBeansNum; }

        set { _flyingBeansNum = value; }
    }

    public int FlyingMudNum
    {
        get { return _flyingMudNum; }

        set { _flyingMudNum = value; }
    }

    public bool HaveBeansFlying()
    {
        return _flyingBeansNum > 0;
    }

    public int FlyingHoneyNum
    {
        get { return _flyingHoneyNum; }

        set { _flyingHoneyNum = value; }
    }

    public bool HaveHoneyFlying()
    {
        return _flyingHoneyNum > 0;
    }

    #endregion

    #region 鸟蛋的飞行状态

    public bool HaveEggFlying()
    {
        return _eggFlyingNum > 0;
    }

    #endregion

    #region 道具的飞行状态

    /// <summary>
    /// Same pattern for props: HavePropsFlying is true while flyingPropsNum is above zero.
    /// </summary>
    public int FlyingPropsNum
    {
        get { return flyingPropsNum; }

        set { flyingPropsNum = value; }
    }


    public bool HavePropsFlying()
    {
        return flyingPropsNum > 0;
    }

    #endregion

    #region 几种大力丸的生存状态

    //以下状态量维护的，是否有大力丸存在的bool量判断。

    public void PowerGenNumIncrease()
    {
        // _powerGenNum and _powerFlyNum are the two counters that HavePowerFlying combines. Each
        // increase must be paired with a decrease, or Start5PowerAnim keeps polling without end.
        _powerGenNum++;
    }
    public void PowerGenNumDecrease()
    {
        _powerGenNum--;
    }

    //产生1個飝后，产生该飝的 程序，会立即告诉游戏引擎，游戏中出现了一个飝. 游戏引擎会协调过程
    public void PowerBirth()
    {
        _powerFlyNum++;
    }

    //消灭1個飝后，消灭该飝的 程序，会也会告诉游戏引擎，游戏中消灭了一个飝. 游戏引擎会协调过程
    public void PowerDestroy()
    {
        _powerFlyNum--;
    }

    /// <summary>
    /// Looks only at flying pieces, while HavePowerFlying also counts generators.
    /// </summary>
    public bool HavePowerPieceFlying()
    {
        return _powerFlyNum > 0;
    }

    public bool HavePowerFlying()
    {
        return (_powerFlyNum > 0 || _powerGenNum > 0);
    }

    /// <summary>
    /// Start5PowerAnim sets this for the length of its run and clears it at the end.
    /// </summary>
    public bool PowerAnimingFlag
    {
        get { return powerAnimingFlag; }

        set { powerAnimingFlag = value; }
    }

    /// <summary>
    /// Coroutine that marks the animation as running, waits 0.1 s, then polls every 0.2 s until no
    /// power piece or generator is in flight. It then plays a sound effect and sends a piece from
    /// (_5PowerX, _5PowerY) to every in-window cube whose type matches _5PowerCubeType, skipping
    /// super bombs and cubes already being destroyed. The window test uses each cube's current row:
    /// with the window at 10, only rows 10 to 19 qualify. Last, it arms _superPowerFlag with frame
    /// index 0 and clears the running flag.
    /// </summary>
    IEnumerator Start5PowerAnim()
    {
        PowerAnimingFlag = true;
        yield return new WaitForSeconds(0.1f);

        while (HavePowerFlying())
        {
            yield return new WaitForSeconds(0.2f);
        }

        MusicManager.GetInstance().PlaySE(44, 100, 4);

        foreach (GameObject cube in allCubes)
        {
            var cubeScript = cube.GetComponent(typeof(GameCube)) as GameCube;
            // Entries without a GameCube component are skipped.
            if (cubeScript == null) continue;

            int xCo = cubeScript.GetCOX();
            int yCo = cubeScript.GetCOY();

            if (IsTheSameType(cubeScript.GetCubeType(), _5PowerCubeType) && !cubeScript.IsPowerSuperBomb() &&
                 xCo >= _currentWindowStartRow && xCo < _currentWindowStartRow + 10 && !cubeScript.IsDestroying())
            {
                SuperPowerPieceFlyFromTo1(_5PowerX, _5PowerY, xCo, yCo, cubeScript);
            }
        }

        //开始飞行之后，可以逐渐的把存在1道标记的玉米，飞送到相应位置爆炸了，直到结束FLAG到下周期
        _superPowerFlag = true;
        _superPowerFrameIndex = 0;


        PowerAnimingFlag = false;
    }
    #endregion

    /// <summary>
    /// Works only in GATHER stages. It adds one to the flying sprite-bullet count, spawns the
    /// bullet at the cube's world position under the game panel's parent, shifts it 10 units back
    /// in local z, and aims it at the banner slot (1 to 4) whose gather type equals gType. With no
    /// matching slot, targetTransform keeps the prefab's value. Type 18 uses the CubePaoPaoGather
    /// sprite, and the sprite is drawn at depth 200.
    /// </summary>
    public void GatherWithTypeSprite(Vector3 cubePos, int gType)
    {
        if (StageManager.GetInstance().StageMode != StageMode.GATHER)
        {
            return;
        }

        GetInstance().FlyingGatherBulletSpriteNum += 1;

        GameObject emitBullet = null;
        emitBullet = Instantiate(gatherGeneralSpriteBulletPrefab);
        emitBullet.transform.parent = _gamePanel.transform.parent;
        emitBullet.name = "SplashBullet";
        // World position is set after parenting, so the z shift on the next line is measured in
        // the new parent's local space.
        emitBullet.transform.position = cubePos;
        emitBullet.transform.localPosition = new Vector3(emitBullet.transform.localPosition.x, emitBullet.transform.localPosition.y, emitBullet.transform.localPosition.z - 10.0f);
        emitBullet.transform.localScale = new Vector3(1, 1, 1);

        GatherGeneralSpriteBulletScript _tempBulletScript = emitBullet.GetComponent(typeof(GatherGeneralSpriteBulletScript)) as GatherGeneralSpriteBulletScript;


        if (gType == StageManager.GetInstance().GetGatherType(1))
        {
            _tempBulletScript.targetTransform =
                    GameTopBannerView.GetInstance()._gatherFruit1.transform;
        }
        else if (gType == StageManager.GetInstance().GetGatherType(2))
        {
            _tempBulletScript.targetTransform =
                    GameTopBannerView.GetInstance()._gatherFruit2.transform;
        }
        else if (gType == StageManager.GetInstance().GetGatherType(3))
        {
            _tempBulletScript.targetTransform =
                    GameTopBannerView.GetInstance()._gatherFruit3.transform;
        }
        else if (gType == StageManager.GetInstance().GetGatherType(4))
        {
            _tempBulletScript.targetTransform =
                    GameTopBannerView.GetInstance()._gatherFruit4.transform;
        }

        _tempBulletScript.cubeType = gType;

        //这个sprite的type与cubespritevalue两个函数联合起来，与cubetype类函数不一样。
        UISprite sprite = emitBullet.transform.Find("s").GetComponent(typeof(UISprite)) as UISprite;
        if (gType == 18)
        {
            //这是敌我理解的语意名为pp（泡泡）的spritename.
            sprite.spriteName = "CubePaoPaoGather";
        }

        sprite.depth = 200;
    }

    /// <summary>
    /// Follows the same flow for the general gather bullet, but parents it under the game panel
    /// itself and gives it a TargetPos copied from the slot's current position; a Vector3 is a
    /// value, so later movement of the slot does not redirect the bullet. Type 663 is dropped
    /// unless IsGather5Power is true. No flying counter is raised, and a sound effect plays.
    /// </summary>
    public void GatherWithType(Vector3 cubePos, int gType)
    {
        if (StageManager.GetInstance().StageMode != StageMode.GATHER)
        {
            return;
        }

        if (gType == 663 && !StageManager.GetInstance().IsGather5Power())
        {
            return;
        }

        GameObject emitBullet = null;

        emitBullet = Instantiate(gatherGeneralBulletPrefab);
        emitBullet.transform.parent = _gamePanel.transform;
        emitBullet.name = "SplashBullet";
        emitBullet.transform.position = cubePos;
        emitBullet.transform.localPosition = new Vector3(emitBullet.transform.localPosition.x, emitBullet.transform.localPosition.y, emitBullet.transform.localPosition.z - 10.0f);
        emitBullet.transform.localScale = new Vector3(1, 1, 1);

        GatherGeneralBulletScript _tempBulletScript = emitBullet.GetComponent(typeof(GatherGeneralBulletScript)) as GatherGeneralBulletScript;

        if (gType == StageManager.GetInstance().GetGatherType(1))
        {
            _tempBulletScript.TargetPos =
                GameTopBannerView.GetInstance()._gatherFruit1.transform.position;
        }
        else if (gType == StageManager.GetInstance().GetGatherType(2))
        {
            _tempBulletScript.TargetPos =
                GameTopBannerView.GetInstance()._gatherFruit2.transform.position;
        }
        else if (gType == StageManager.GetInstance().GetGatherType(3))
        {
            _tempBulletScript.TargetPos =
                GameTopBannerView.GetInstance()._gatherFruit3.transform.position;
        }
        else if (gType == StageManager.GetInstance().GetGatherType(4))
        {
            _tempBulletScript.TargetPos =
                GameTopBannerView.GetInstance()._gatherFruit4.transform.position;
        }

        _tempBulletScript.GatherType = gType;

        MusicManager.GetInstance().PlaySE(12, 100, 3);
    }

    /// <summary>
    /// Spawns at most one king power piece, scaled 0.7, on the neighbouring cell in direction
    /// direct (1: row+1, 2: row-1, 3: column-1, 4: column+1). It spawns only when that neighbour
    /// lies within limits built from StageManager's gaps and StageData's row and column counts;
    /// other direct values spawn nothing. Example: with 9 stage rows and a top gap of 1 on an
    /// 8-column board, the gap drops to 0, so direction 1 works for xCo up to 7 and places the
    /// piece at most at row 8.
    /// </summary>
    public void InvokeKingPowerPieceAt(int xCo, int yCo, int direct)
    {
        GameObject powerTag;

        KingCubePowerPieceScript script;

        int _leftActualGap = StageManager.GetInstance().GetLeftGap();
        int _rightActualGap = StageManager.GetInstance().GetRightGap();
        int _topActualGap = StageManager.GetInstance().GetTopGap();
        int _bottomActualGap = StageManager.GetInstance().GetBottomGap();

        //下面的逻辑只有限定在8*9*M的地图下才会被执行。
        if (this.acturalColum <= 8)
        {
            if (_rightActualGap >= 1)
            {
                _rightActualGap--; //变成了7.
            }
        }

        if (this.acturalColum <= 8)
        {
            if (_topActualGap >= 1)
            {
                _topActualGap--; //变成了7.
            }
        }

        int maxAcutalRow = StageData.GetInstance().GetStageRow();
        int maxAcutalColum = StageData.GetInstance().GetStageColum();

        switch (direct)
        {
            case 1:
                {
                    if (xCo < (maxAcutalRow - 1 - _topActualGap))
                    {
                        powerTag = Instantiate(kingCubePowerPiecePrefab);
                        powerTag.transform.parent = _gamePanel.transform;
                        powerTag.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);

                        powerTag.transform.localPosition = GetCubePosition(xCo + 1, yCo);
                        powerTag.transform.localRotation = _gamePanel.transform.localRotation;
                        script = powerTag.GetComponent(typeof(KingCubePowerPieceScript)) as KingCubePowerPieceScript;
                        script.SetDirection(direct);
                        powerTag.name = "powerTag";
                    }
                    break;
                }

            case 2:
                {
                    if (xCo > _bottomActualGap)
                    {
                        powerTag = Instantiate(kingCubePowerPiecePrefab);
                        powerTag.transform.parent = _gamePanel.transform;
                        powerTag.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);

                        powerTag.transform.localPosition = GetCubePosition(xCo - 1, yCo);
                        powerTag.transform.localRotation = _gamePanel.transform.localRotation;
                        script = powerTag.GetComponent(typeof(KingCubePowerPieceScript)) as KingCubePowerPieceScript;
                        script.SetDirection(direct);
                        powerTag.name = "powerTag";
                    }
                    break;
                }

            case 3:
                {
                    if (yCo > _leftActualGap)
                    {
                        powerTag = Instantiate(kingCubePowerPiecePrefab);
                        powerTag.transform.parent = _gamePanel.transform;
                        powerTag.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);

                        powerTag.transform.localPosition = GetCubePosition(xCo, yCo - 1);
                        powerTag.transform.localRotation = _gamePanel.transform.localRotation;
                        script = powerTag.GetComponent(typeof(KingCubePowerPieceScript)) as KingCubePowerPieceScript;
                        script.SetDirection(direct);
                        powerTag.name = "powerTag";
                    }
                    break;
                }

            case 4:
                {
                    if (yCo < (maxAcutalColum - 1 - _rightActualGap))
                    {
                        powerTag = Instantiate(kingCubePowerPiecePrefab);
                        powerTag.transform.parent = _gamePanel.transform;
                        powerTag.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);

                        powerTag.transform.localPosition = GetCubePosition(xCo, yCo + 1);
                        powerTag.transform.localRotation = _gamePanel.transform.localRotation;
                        script = powerTag.GetComponent(typeof(KingCubePowerPieceScript)) as KingCubePowerPieceScript;
                        script.SetDirection(direct);
                        powerTag.name = "powerTag";
                    }
                    break;
                }
        }
    }
    #region 冰封能力
    /// <summary>
    /// Invokes  the row power at.
    /// </summary>
    /// <param name='xCo'>
    /// Non-power type column of the game board.
    /// </param>
    /// <param name='yCo'>
    /// Non-power type row of the game board.
    /// </param>
    private void InvokeIceRowPowerAt(int xCo, int yCo)
    {
        GameObject powerTag;
        CubeIcePowerPieceScript script;

        // Spawns two ice pieces along the row: one at (xCo, yCo) moving left with the prefab's own
        // rotation, and one at (xCo, yCo+1) turned 180° and moving right, so the two pieces start
        // on different cells.
        powerTag = Instantiate(cubeIcePowerPiecePrefab);
        powerTag.transform.parent = _gamePanel.transform;
        powerTag.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

        powerTag.transform.localPosition = GetCubePosition(xCo, yCo);
        script = powerTag.GetComponent(typeof(CubeIcePowerPieceScript)) as CubeIcePowerPieceScript;
        script.SetDirection(CubeIcePowerPieceScript.DIRECT_LFET);
        powerTag.name = "powerTag";

        powerTag = Instantiate(cubeIcePowerPiecePrefab);
        powerTag.transform.parent = _gamePanel.transform;
        powerTag.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

        powerTag.transform.localPosition = GetCubePosition(xCo, yCo + 1);
        powerTag.transform.Rotate(new Vector3(0.0f, 0.0f, 1.0f), 180.0f);
        script = powerTag.GetComponent(typeof(CubeIcePowerPieceScript)) as CubeIcePowerPieceScript;
        script.SetDirection(CubeIcePowerPieceScript.DIRECT_RIGHT);
        powerTag.name = "powerTag";
    }

    /// <summary>
    /// Invokes the column power at.
    /// </summary>
    /// <param name='xCo'>
    /// Non-power type column of the game board.
    /// </param>
    /// <param name='yCo'>
    /// Non-power type row of the game board.
    /// </param>
    private void InvokeIceColumPowerAt(int xCo, int yCo)
    {
        GameObject powerTag;
        CubeIcePowerPieceScript script;

        // Column counterpart: a piece turned 90° at row xCo+1 moves up, and a piece turned 270° at
        // xCo moves down. InvokeBearAttack's choice of yCo or yCo+1 decides which column is hit.
        powerTag = Instantiate(cubeIcePowerPiecePrefab);
        powerTag.transform.parent = _gamePanel.transform;
        powerTag.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        powerTag.transform.localPosition = GetCubePosition(xCo + 1, yCo);
        powerTag.transform.Rotate(new Vector3(0.0f, 0.0f, 1.0f), 90.0f);
        script = powerTag.GetComponent(typeof(CubeIcePowerPieceScript)) as CubeIcePowerPieceScript;
        script.SetDirection(CubeIcePowerPieceScript.DIRECT_UP);
        powerTag.name = "powerTag";

        powerTag = Instantiate(cubeIcePowerPiecePrefab);
        powerTag.transform.parent = _gamePanel.transform;
        powerTag.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

        powerTag.transform.localPosition = GetCubePosition(xCo, yCo);
        powerTag.transform.Rotate(new Vector3(0.0f, 0.0f, 1.0f), 270.0f);
        script = powerTag.GetComponent(typeof(CubeIcePowerPieceScript)) as CubeIcePowerPieceScript;
        script.SetDirection(CubeIcePowerPieceScript.DIRECT_DOWN);
        powerTag.name = "powerTag";
    }

    #endregion
}
