/*
 * Builds the board's background layer and carries out grid-level operations that the rest of
 * GameEngine calls during play. GenerateGameBackground allocates the sprite, frame and flag
 * arrays, instantiates one background block per cell, picks each block's sprite from
 * StageManager's per-cell layout predicates, then calls the frame and shadow setup. Position
 * helpers turn a (row, column) pair into panel-local or world coordinates, with the row driving
 * the vertical axis and the column the horizontal one. The cell checks reject walls and fixed
 * cells, and most also bound the row to the window starting at _currentWindowStartRow. The
 * remaining methods change cells in place: swapping two fruits, spawning or converting a cube of
 * type 27 or 956 from a source cell into a target cell, and rewriting the 3x3 neighbourhood of a
 * bomb through _cubeData, allCubes and the reflection arrays.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using Random = UnityEngine.Random;

public partial class GameEngine : MonoBehaviour {
    /// <summary>
    /// Bug是否死亡 若死亡 bug不能再启用到消除
    /// </summary>
    public bool BugDestroyed
    {
        get { return _bugDestroyed; }
        set { _bugDestroyed = value; }
    }

    /// <summary>
    /// Plain pass-through to _iceHeartDestroyed with no side effects, the same pattern as
    /// BugDestroyed above; IceHeartDuplicateToCube below does not read it itself.
    /// </summary>
    public bool IceHeartDestroyed
    {
        get { return _iceHeartDestroyed; }
        set { _iceHeartDestroyed = value; }
    }

    /// <summary>
    ///  生成游戏搓衣板格子
    /// </summary>
    private void GenerateGameBackground()
    {
            // Sized to the real board (row by colum), unlike the frame arrays below, and allocated
            // before GenerateGameTileBackground runs so that call starts from a fresh array each
            // time the background is generated.
            _backgroundTileBlockSprite = new UISprite[row, colum];
           GenerateGameTileBackground(); 

                // Both panels are switched on only when _background1Panel exists;
                // _backgroundTilePanel has no null check of its own, so it is assumed present
                // whenever the first panel is.
                if (_background1Panel != null)
                {
                    _background1Panel.gameObject.SetActive(true);
                    _backgroundTilePanel.gameObject.SetActive(true);
                }

            // The frame arrays and flags are sized to at least 10 rows by 9 columns even on
            // smaller boards. For example, a 7x6 board gets 10x9 arrays and a 12x8 board gets
            // 12x9, so any index inside a 10x9 window stays in bounds.
            int rowCount = row;
            int columCount = colum;
            if (rowCount < 10)
            {
                rowCount = 10;
            }
            if (columCount < 9)
            {
                columCount = 9;
            }

         // Only the first row by colum entries are filled by the loop below; the padded entries
         // stay null.
         this._backgroundBlock = new UnityEngine.GameObject[rowCount, columCount];
           
            this._backgroundFrameArrow = new UnityEngine.GameObject[rowCount, columCount];
            this._backgroundFrameBorderRight = new UnityEngine.GameObject[rowCount, columCount];
            this._backgroundFrameBorderBottom = new UnityEngine.GameObject[rowCount, columCount];
            
            this._backgroundFrameColor = new UnityEngine.GameObject[rowCount, columCount];
            this._backgroundFrameVolutionIn = new UnityEngine.GameObject[rowCount, columCount];
            this._backgroundFrameVolutionOut = new UnityEngine.GameObject[rowCount, columCount];
            this._backgroundFrameSand = new UnityEngine.GameObject[rowCount, columCount];

            this.backgroundBlockDestroyFlag = new bool[rowCount, columCount];
            //sprite destory will cause render flaw in client. so we add 1 and use null to hide the sprite without render it.
            this._backgroundFrameBorderBottomDestroyFlag = new bool[rowCount + 1, columCount + 1];
            this._backgroundFrameBorderRightDestroyFlag = new bool[rowCount + 1, columCount + 1];
            // One shadow flag per row and per column, sized to the padded counts so they match the
            // frame arrays.
            shadowRowFlag = new bool[rowCount];
            shadowColumFlag = new bool[columCount];

            this.GenerateGameFrameBackground();
            // The loop walks the real board size, not the padded counts, with x as the row index
            // and y as the column index.
            for (int x = 0; x < row; x++)
            {
                for (int y = 0; y < colum; y++)
                {
                    // Debug overlay only: when testCube is set, an extra labelled cube is drawn at
                    // z -4 in front of the cell, in addition to the normal background block
                    // created below.
                    if (testCube)
                    {
                        GameObject cubeTest = UnityEngine.Object.Instantiate(cubeTestPrefab);
                        cubeTest.transform.parent = this._backgroundPanel.transform;
                        cubeTest.transform.localScale = new Vector3(48f, 48f, 1f);
                        // Column drives the horizontal position and row the vertical one; with
                        // 48-unit tiles, cell (2,3) lands at (144, 96).
                        cubeTest.transform.localPosition = new Vector3(y * tileWidth, x * tileHeight, -4f);
                        CubeTestScript cubeTestScript = cubeTest.GetComponent(typeof(CubeTestScript)) as CubeTestScript; 
                        cubeTestScript.SetCoordinates(x, y);
                    }  
                 
                        // Every cell gets a block stored in _backgroundBlock before the branches
                        // decide its look; branches that call Destroy leave the reference in the
                        // array, and once Unity completes the deferred destroy that entry compares
                        // equal to null.
                        GameObject backgroundBlock = UnityEngine.Object.Instantiate(cubeBackgroundPrefab);
                        this._backgroundBlock[x, y] = backgroundBlock;
                        backgroundBlock.transform.parent = this._backgroundPanel.transform;
                        backgroundBlock.transform.localScale = new Vector3(this.tileWidth, this.tileHeight, 1f);
                        backgroundBlock.transform.localPosition = new Vector3(y * tileWidth, x * tileHeight , 1f);
                        UISprite sprite = backgroundBlock.GetComponent(typeof(UISprite)) as UISprite;
 
                        // The branches are tested in order and the first match wins: sun, wall
                        // without background, mud levels 1 to 4, gold, blank, then the fallback. A
                        // cell that satisfies both the sun and a mud predicate therefore shows the
                        // sun sprite.
                        if (StageManager.GetInstance().BackgroundSun(x, y))
                        {
                            sprite.spriteName = "cubeSun";
                            sprite.alpha = 1;

                        }
						else if (StageManager.GetInstance().BackgroundWallNoBg(x, y))
							Destroy(sprite.gameObject);
						else if (
							                StageManager.GetInstance().BackgroundMud1(x, y) ||
							                StageManager.GetInstance().BackgroundBlankNoCubeMud1(x, y) ||
							                StageManager.GetInstance().BackgroundBugMud1(x, y) ||
							                StageManager.GetInstance().BackgroundBlankMushroom1Mud1(x, y) ||
							                StageManager.GetInstance().BackgroundBlankMushroom2Mud1(x, y) ||
							                StageManager.GetInstance().BackgroundBlankMushroom3Mud1(x, y) ||
							                StageManager.GetInstance().BackgroundBlankMushroom4Mud1(x, y) ||
							                StageManager.GetInstance().BackgroundBlankMushroom5Mud1(x, y) ||
							                StageManager.GetInstance().BackgroundChain1Mud1(x, y) ||
							                StageManager.GetInstance().BackgroundChain2Mud1(x, y) ||
							                StageManager.GetInstance().BackgroundChain3Mud1(x, y) ||
							                StageManager.GetInstance().BackgroundChain4Mud1(x, y) ||
							                StageManager.GetInstance().BackgroundChain5Mud1(x, y) ||
							                StageManager.GetInstance().BackgroundCloudWall1Mud1(x, y) ||
							                StageManager.GetInstance().BackgroundCloudWall2Mud1(x, y) ||
							                StageManager.GetInstance().BackgroundCloudWall3Mud1(x, y) ||
							                StageManager.GetInstance().BackgroundMusk1Mud1(x, y) || 
							                StageManager.GetInstance().BackgroundMusk2Mud1(x, y) ||
							                StageManager.GetInstance().BackgroundMusk3Mud1(x, y) ||
							                StageManager.GetInstance().BackgroundDMuskMud1(x, y) ||
											StageManager.GetInstance().BackgroundEnemy1Mud1(x, y) ||
											StageManager.GetInstance().BackgroundEnemy2Mud1(x, y) ||
											StageManager.GetInstance().BackgroundEnemy3Mud1(x, y) ||
											StageManager.GetInstance().BackgroundCloudChain1Mud1(x, y) ||
											StageManager.GetInstance().BackgroundCloudChain2Mud1(x, y) ||
											StageManager.GetInstance().BackgroundCloudChain3Mud1(x, y) ||
											StageManager.GetInstance().BackgroundKeyCloudChain1Mud1(x, y) ||
											StageManager.GetInstance().BackgroundKeyCloudChain2Mud1(x, y) ||
											StageManager.GetInstance().BackgroundKeyCloudChain3Mud1(x, y) ||
											StageManager.GetInstance().BackgroundFrameMud1(x, y)
							                )
						{
							// Mud level 1 is chosen when any of 30 layout predicates ending in
							// Mud1 holds, covering mud under plain cells, blanks, bug, mushrooms,
							// chains, cloud walls, musks, enemies, cloud chains, key cloud chains
							// and frames; depth 11 sets its draw order.
							sprite.spriteName = "CubeMud1";
							sprite.alpha = 1;
							sprite.transform.localPosition = new Vector3 (sprite.transform.localPosition.x, sprite.transform.localPosition.y, sprite.transform.localPosition.z);
							sprite.depth = 11;
						} else if (StageManager.GetInstance().BackgroundMud2(x, y) ||
								                StageManager.GetInstance().BackgroundBlankNoCubeMud2(x, y) ||
								                StageManager.GetInstance().BackgroundBugMud2(x, y) ||
								                StageManager.GetInstance().BackgroundBlankMushroom1Mud2(x, y) ||
								                StageManager.GetInstance().BackgroundBlankMushroom2Mud2(x, y) ||
								                StageManager.GetInstance().BackgroundBlankMushroom3Mud2(x, y) ||
								                StageManager.GetInstance().BackgroundBlankMushroom4Mud2(x, y) ||
								                StageManager.GetInstance().BackgroundBlankMushroom5Mud2(x, y) ||
								                StageManager.GetInstance().BackgroundChain1Mud2(x, y) ||
								                StageManager.GetInstance().BackgroundChain2Mud2(x, y) ||
								                StageManager.GetInstance().BackgroundChain3Mud2(x, y) ||
								                StageManager.GetInstance().BackgroundChain4Mud2(x, y) ||
								                StageManager.GetInstance().BackgroundChain5Mud2(x, y) ||
								                StageManager.GetInstance().BackgroundCloudWall1Mud2(x, y) ||
								                StageManager.GetInstance().BackgroundCloudWall2Mud2(x, y) ||
								                StageManager.GetInstance().BackgroundCloudWall3Mud2(x, y) ||
								                StageManager.GetInstance().BackgroundMusk1Mud2(x, y) ||
								                StageManager.GetInstance().BackgroundMusk2Mud2(x, y) ||
								                StageManager.GetInstance().BackgroundMusk3Mud2(x, y) ||
								                StageManager.GetInstance().BackgroundDMuskMud2(x, y) ||
												StageManager.GetInstance().BackgroundEnemy1Mud2(x, y) ||
												StageManager.GetInstance().BackgroundEnemy2Mud2(x, y) ||
												StageManager.GetInstance().BackgroundEnemy3Mud2(x, y) ||
												StageManager.GetInstance().BackgroundCloudChain1Mud2(x, y) ||
												StageManager.GetInstance().BackgroundCloudChain2Mud2(x, y) ||
												StageManager.GetInstance().BackgroundCloudChain3Mud2(x, y) ||
												StageManager.GetInstance().BackgroundKeyCloudChain1Mud2(x, y) ||
												StageManager.GetInstance().BackgroundKeyCloudChain2Mud2(x, y) ||
												StageManager.GetInstance().BackgroundKeyCloudChain3Mud2(x, y) ||
												StageManager.GetInstance().BackgroundFrameMud2(x, y)
								                )
						{
							// Same rule as level 1, using the 30 predicates ending in Mud2.
							sprite.spriteName = "CubeMud2";
							sprite.alpha = 1;
							sprite.transform.localPosition = new Vector3 (sprite.transform.localPosition.x, sprite.transform.localPosition.y, sprite.transform.localPosition.z);
							sprite.depth = 11;
						}else if (StageManager.GetInstance().BackgroundMud3(x, y) ||
								                StageManager.GetInstance().BackgroundBlankNoCubeMud3(x, y) ||
								                StageManager.GetInstance().BackgroundBugMud3(x, y) ||
								                StageManager.GetInstance().BackgroundBlankMushroom1Mud3(x, y) ||
								                StageManager.GetInstance().BackgroundBlankMushroom2Mud3(x, y) ||
								                StageManager.GetInstance().BackgroundBlankMushroom3Mud3(x, y) ||
								                StageManager.GetInstance().BackgroundBlankMushroom4Mud3(x, y) ||
								                StageManager.GetInstance().BackgroundBlankMushroom5Mud3(x, y) ||
								                StageManager.GetInstance().BackgroundChain1Mud3(x, y) ||
								                StageManager.GetInstance().BackgroundChain2Mud3(x, y) ||
								                StageManager.GetInstance().BackgroundChain3Mud3(x, y) ||
								                StageManager.GetInstance().BackgroundChain4Mud3(x, y) ||
								                StageManager.GetInstance().BackgroundChain5Mud3(x, y) ||
								                StageManager.GetInstance().BackgroundCloudWall1Mud3(x, y) ||
								                StageManager.GetInstance().BackgroundCloudWall2Mud3(x, y) ||
								                StageManager.GetInstance().BackgroundCloudWall3Mud3(x, y) ||
								                StageManager.GetInstance().BackgroundMusk1Mud3(x, y) ||
								                StageManager.GetInstance().BackgroundMusk2Mud3(x, y) ||
								                StageManager.GetInstance().BackgroundMusk3Mud3(x, y) ||
								                StageManager.GetInstance().BackgroundDMuskMud3(x, y) ||
												StageManager.GetInstance().BackgroundEnemy1Mud3(x, y) ||
												StageManager.GetInstance().BackgroundEnemy2Mud3(x, y) ||
												StageManager.GetInstance().BackgroundEnemy3Mud3(x, y) ||
												StageManager.GetInstance().BackgroundCloudChain1Mud3(x, y) ||
												StageManager.GetInstance().BackgroundCloudChain2Mud3(x, y) ||
												StageManager.GetInstance().BackgroundCloudChain3Mud3(x, y) ||
												StageManager.GetInstance().BackgroundKeyCloudChain1Mud3(x, y) ||
												StageManager.GetInstance().BackgroundKeyCloudChain2Mud3(x, y) ||
												StageManager.GetInstance().BackgroundKeyCloudChain3Mud3(x, y) ||
												StageManager.GetInstance().BackgroundFrameMud3(x, y)
								                )
						{
							// Same rule as level 1, using the 30 predicates ending in Mud3.
							sprite.spriteName = "CubeMud3";
							sprite.alpha = 1;
							sprite.transform.localPosition = new Vector3 (sprite.transform.localPosition.x, sprite.transform.localPosition.y, sprite.transform.localPosition.z);
							sprite.depth = 11;
						}else if (StageManager.GetInstance().BackgroundMud4(x, y) ||
								                StageManager.GetInstance().BackgroundBlankNoCubeMud4(x, y) ||
								                StageManager.GetInstance().BackgroundBugMud4(x, y) ||
								                StageManager.GetInstance().BackgroundBlankMushroom1Mud4(x, y) ||
								                StageManager.GetInstance().BackgroundBlankMushroom2Mud4(x, y) ||
								                StageManager.GetInstance().BackgroundBlankMushroom3Mud4(x, y) ||
								                StageManager.GetInstance().BackgroundBlankMushroom4Mud4(x, y) ||
								                StageManager.GetInstance().BackgroundBlankMushroom5Mud4(x, y) ||
								                StageManager.GetInstance().BackgroundChain1Mud4(x, y) ||
								                StageManager.GetInstance().BackgroundChain2Mud4(x, y) ||
								                StageManager.GetInstance().BackgroundChain3Mud4(x, y) ||
								                StageManager.GetInstance().BackgroundChain4Mud4(x, y) ||
								                StageManager.GetInstance().BackgroundChain5Mud4(x, y) ||
								                StageManager.GetInstance().BackgroundCloudWall1Mud4(x, y) ||
								                StageManager.GetInstance().BackgroundCloudWall2Mud4(x, y) ||
								                StageManager.GetInstance().BackgroundCloudWall3Mud4(x, y) ||
								                StageManager.GetInstance().BackgroundMusk1Mud4(x, y) ||
								                StageManager.GetInstance().BackgroundMusk2Mud4(x, y) ||
								                StageManager.GetInstance().BackgroundMusk3Mud4(x, y) ||
								                StageManager.GetInstance().BackgroundDMuskMud4(x, y) ||
												StageManager.GetInstance().BackgroundEnemy1Mud4(x, y) ||
												StageManager.GetInstance().BackgroundEnemy2Mud4(x, y) ||
												StageManager.GetInstance().BackgroundEnemy3Mud4(x, y) ||
												StageManager.GetInstance().BackgroundCloudChain1Mud4(x, y) ||
												StageManager.GetInstance().BackgroundCloudChain2Mud4(x, y) ||
												StageManager.GetInstance().BackgroundCloudChain3Mud4(x, y) ||
												StageManager.GetInstance().BackgroundKeyCloudChain1Mud4(x, y) ||
												StageManager.GetInstance().BackgroundKeyCloudChain2Mud4(x, y) ||
												StageManager.GetInstance().BackgroundKeyCloudChain3Mud4(x, y) ||
												StageManager.GetInstance().BackgroundFrameMud4(x, y)
								                )
						{
							// Same rule as level 1, using the 30 predicates ending in Mud4; levels
							// are tested from 1 upward, so the lowest matching level is used.
							sprite.spriteName = "CubeMud4";
							sprite.alpha = 1;
							sprite.transform.localPosition = new Vector3 (sprite.transform.localPosition.x, sprite.transform.localPosition.y, sprite.transform.localPosition.z);
							sprite.depth = 11;
				        }else if (StageManager.GetInstance().BackgroundBlockGold(x, y))
						{
							// Destroy is deferred to the end of the frame, so setting alpha to 0
							// first hides the block for the rest of the current frame.
							sprite.alpha = 0;
							Destroy(sprite.gameObject);
						}else if (StageManager.GetInstance().BackgroundBlockBlank(x, y))
						{
							// Blank cells get the same hide-then-destroy treatment as gold cells.
							sprite.alpha = 0;
							Destroy (sprite.gameObject);
						}
						else //shrink the sky
                        { 
                            sprite.alpha = 0;
                            Destroy(sprite.gameObject);
                        }
                }
            }
            // Runs once after the loop, when every cell's block has been created or queued for
            // destruction and the shadow flags are freshly allocated as false.
            SetAllCubePowerUnShadow();
    } 

    /// <summary>
    /// 得到格子在游戏面板的UI坐标
    /// </summary>
    public Vector3 GetCubePosition(int x, int y)
    {
        // Returns the centre of the cell in panel-local coordinates: column times tileWidth plus
        // half a tile for x, row times tileHeight plus half a tile for y, and a fixed z of -0.5.
        // With 80-unit tiles, cell (2,3) gives (280, 200, -0.5).
        return new Vector3(y * tileWidth + tileWidth / 2f, x * tileHeight + tileHeight / 2f, -0.5f);
    }

    /// <summary>
    /// 得到格子在游戏面板的世界坐标
    /// </summary>
    public Vector3 GetCubeWorldPosition(int x, int y)
    {
        // Tile sizes are scaled by this object's localScale, not by its full world scale, then
        // offset from the game panel's world position. With tileWidth 80 and localScale.x 0.01,
        // cubeW is 0.8, so column 2 centres at panel x + 1.6 + 0.4 = panel x + 2.0.
        float cubeW = tileWidth * transform.localScale.x;
        float cubeH = tileHeight * transform.localScale.y;
        return new Vector3(
            _gamePanel.transform.position.x + y * cubeW + cubeW / 2f,
            _gamePanel.transform.position.y + x * cubeH + cubeH / 2f,
            -0.5f
        );
    }

    public float GetCubeMoveSpeed()
    {
        // Distance per frame: speed times Time.deltaTime, so it is meant for per-frame movement
        // inside an update. At a speed of 600 and 60 frames per second this is 10 units.
        return _cubeMoveSpeed * Time.deltaTime;
    }

    public float GetCubeFallSpeed()
    {
        // Unlike GetCubeMoveSpeed, this returns the raw per-second speed with no frame-time
        // scaling; callers must apply elapsed time themselves.
        return _cubeMoveSpeed;
    }

    /// <summary>
    /// 判断最高行的牛轧糖是否已经触顶行
    /// </summary>
    /// <param name="yCo"></param>
    /// <returns></returns>
    public bool CanTouchToppestRow(int yCo)
    {
        // Scans column yCo from row 0 upward and keeps the last row that is neither wall nor
        // fixed, so the result is the highest open row in that column, or 0 when none is open. The
        // scan starts at row 0, not at _currentWindowStartRow, and yCo is not range-checked.
        int heighestTouchableRow = 0;
        for (int x = 0; x < row; x++)
        {
            if (StageManager.GetInstance().BackgroundBlockWall(x, yCo) || IsCubeFixed(x, yCo))
            {
                continue;
            }
            heighestTouchableRow = x;
        }

        // GetToppestRow looks at every column, so the column's highest open row can at most equal
        // it; the test passes when the column reaches the board's top open row. Example: toppest
        // row 8 and column open up to 8 gives true; rows 7 and 8 walled gives 6 and false. A board
        // with no open cell at all gives 0 against 0, which is true.
        if (heighestTouchableRow >= GetToppestRow())  //可碰到的最高行比当前最高行更高或相等, 表示可以碰到最高行.
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public int GetToppestRow()
    {
        // Scans from the top row down and returns the first row holding any open cell. When no
        // cell is open it returns 0, which cannot be told apart from row 0 being the top open row.
        for (int x = row - 1; x >= 0; x--)
        {
            for (int y = 0; y < colum; y++)
            {
                if (StageManager.GetInstance().BackgroundBlockWall(x, y) || IsCubeFixed(x, y))
                {
                    continue;
                }
                return x;
            }
        }
        return 0;
    }

    /// <summary>
    /// 作弊摧毁方块 清除超出row的所有方块
    /// </summary>
    private void DestoryCubesAboveRow()
    {
        // Matching cubes are gathered first and removed afterwards, because removing from the
        // collection inside the foreach that enumerates it would invalidate the enumerator. A cube
        // qualifies when its row coordinate is at or past row; _cubeData is not touched here.
        ArrayList cubesToDestroy = new ArrayList();
        foreach (GameObject item in allCubes)
        {
            GameCube cubeScript = item.GetComponent(typeof(GameCube)) as GameCube;
            if (cubeScript.GetCOX() >= row)
            {
                cubesToDestroy.Add(item);
            }
        }
        foreach (GameObject c in cubesToDestroy)
        {
            allCubes.Remove(c);
           UnityEngine.Object.Destroy(c);
        }
    }
    /// <summary>
    /// 遍历检测是否有空白的方块，如果有则掉落一层
    /// </summary>
    private void CheckEmptyCubeAll()
    { 
        // Walks upward from the first row of the current window, so lower cells are handled before
        // the ones above them. A cell falls one level only if it is not a wall, not fixed, has no
        // cube heading into it and holds no cube in _cubeData.
        for (int x = _currentWindowStartRow; x < row; x++)
        {
            for (int y = 0; y < colum; y++)
            {
                if (!StageManager.GetInstance().BackgroundBlockWall(x, y)
                    && !IsCubeFixed(x, y)
                    && !HaveCubeWithTarget(x, y)
                    && _cubeData[x, y] == null
                    )
                {
                      FallOneLevel(x, y);
                }
            }
        } 
    }

    private bool CheckEmptyCubeSlide()
    {
        return false;
    }

    /// <summary>
    /// True only for cells inside the current row window and the column range that are neither
    /// walls nor fixed. Occupancy is not checked; CheckFruitCanMoveTo adds that and the draggable
    /// test on top of the same rules.
    /// </summary>
    private bool IsValidXY(int xCo, int yCo)
    {
        if (xCo < _currentWindowStartRow || xCo >= row)
        {
            return false;
        }
        if (yCo < 0 || yCo >= colum)
        {
            return false;
        }
        if (StageManager.GetInstance().BackgroundBlockWall(xCo, yCo))
        {
            return false;
        }
        if (IsCubeFixed(xCo, yCo))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// 更新所有cube实例的数据
    /// </summary>
    private void SyncCubeDatas()
    {
        // Calls OutputUpdate on every cube in allCubes; an entry without a GameCube component
        // makes GetComponent return null and the call throws.
        GameCube cubeScript; 
        foreach (GameObject item in allCubes)
        {
            cubeScript = item.GetComponent(typeof(GameCube)) as GameCube;
            cubeScript.OutputUpdate();
        }
    }

	/// <summary>
	/// 摩天轮交换 
	/// </summary>
	/// <param name="xCo">X co.</param>
	/// <param name="yCo">Y co.</param>
	private	bool CheckFruitCanMoveTo(int xCo, int yCo)
	{
		// True only when the target is inside the window and columns, is neither wall nor fixed,
		// holds a cube, and that cube is draggable; an empty cell is never a valid target.
		if (xCo < _currentWindowStartRow || xCo >= row)
		{
			return false;
		}
		if (yCo < 0 || yCo >= colum)
		{
			return false;
		}
		if (StageManager.GetInstance().BackgroundBlockWall(xCo, yCo) || IsCubeFixed(xCo, yCo))
		{
			return false;
		} 
		if (_cubeData[xCo, yCo] == null)
		{
			return false;
		}
		GameCube tmpScript = _cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube;
		if (tmpScript.IsNonDraggableCube())
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Repeats the CheckFruitCanMoveTo rules for the target and returns silently on any failure.
	/// The two cubes then trade game coordinates and both slide slowly: moving a fruit at (3,1)
	/// onto cube B at (3,2) gives B (3,1) and the fruit (3,2).
	/// </summary>
	private void MoveFruitsTo(GameObject fruitObj, int xCo, int yCo)
	{
		if (xCo < _currentWindowStartRow || xCo >= row)
		{
			return;
		}
		if (yCo < 0 || yCo >= colum)
		{
			return;
		}
		if (StageManager.GetInstance().BackgroundBlockWall(xCo, yCo) || IsCubeFixed(xCo, yCo))
		{
			return;
		} 
		if (_cubeData[xCo, yCo] == null)
		{
			return;
		}
		GameCube tmpScript = _cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube;
		if (tmpScript.IsNonDraggableCube())
		{
			return;
		}
		int tmpXCo = tmpScript.GetCOX ();
		int tmpYCo = tmpScript.GetCOY ();
		GameCube tmpMoveFruitScript = fruitObj.GetComponent(typeof(GameCube)) as GameCube;
		int moveFruitX = tmpMoveFruitScript.GetCOX();
		int moveFruitY = tmpMoveFruitScript.GetCOY();
		// The moving fruit's only gate is TrappedType 2; this check runs after the target has
		// passed, and returning here leaves both cubes unchanged.
		if (tmpMoveFruitScript.TrappedType == 2)
			return;
		tmpScript.SetGameCoordinate(moveFruitX, moveFruitY);
		tmpScript.StartMoveSlow ();
		tmpMoveFruitScript.SetGameCoordinate (tmpXCo, tmpYCo);
		tmpMoveFruitScript.StartMoveSlow ();
	}

	#region BUG

	/// <summary>
	/// BUG消除
	/// </summary>
	public bool BugDuplicateToCube(int xCo, int yCo, int tX, int tY)
	{
	    // Local switch for tracing; every reject path logs its reason only when it is set to true.
	    bool print = false;
        if (print)
        {
            Debug.Log("BugDuplicateToCube   enter [" + xCo + "," + yCo + "] to [" + tX + "," + tY + "]");
        }

		// Both the source (xCo, yCo) and the target (tX, tY) must lie inside the current row
		// window and the column range; the source is not checked for walls or fixed cells.
		if (xCo < _currentWindowStartRow || xCo >= row)
		{
            if (print)
            {
                Debug.Log("BugDuplicateToCube   xco invalid");
            }
			return false;
		}
		if (yCo < 0 || yCo >= colum)
		{
            if (print)
            {
                Debug.Log("BugDuplicateToCube   yco invalid");
            }
			return false;
		}
		if (tX < _currentWindowStartRow || tX >= row)
		{
            if (print)
            {
                Debug.Log("BugDuplicateToCube   tx invalid");
            }
			return false;
		}
		if (tY < 0 || tY >= colum)
		{
            if (print)
            {
                Debug.Log("BugDuplicateToCube   ty invalid");
            }
			return false;
		}
        // Empty target: a new type 27 cube is spawned only if _data is 0 there and the cell is not
        // a wall, mushroom, foam, fixed foam or hat. It appears at the source cell's position,
        // takes the target coordinates and slides over, then is added to allCubes and reported
        // through NotifyCubeBirth.
        if (_cubeData[tX, tY] == null)  
        {
            if (_data[tX, tY] == 0 && !StageManager.GetInstance().BackgroundBlockWall(tX, tY)		
		    && !IsCubeMushroom(tX, tY) 
		    && !IsCubeFoam(tX, tY) && !IsCubeFoamFix(tX, tY)                      
		    && !IsCubeHat(tX, tY))
            {
                GameObject cubeItem = GameObject.Instantiate(cubePrefab);
                cubeItem.transform.parent = this._gamePanel.transform;
                cubeItem.transform.localScale = new Vector3(1f, 1f, 1f);
                GameCube cubeScript = cubeItem.GetComponent(typeof(GameCube)) as GameCube;
                cubeScript.transform.localPosition = GetCubePosition(xCo, yCo);
                cubeScript.SetGameCoordinate(tX, tY);
                cubeScript.SetCubeType(27, false);
                cubeScript.StartMoveSlow();
                this.allCubes.Add(cubeItem);
                NotifyCubeBirth(cubeItem, 27, tX, tY);
                return true;
            }
            if (print)
            {
                Debug.Log("BugDuplicateToCube   tx,ty null but can not duplicate to");
            }
           return false;
        }
        // Occupied target: the existing cube is refused if it cannot be duplicated onto, or while
        // it is moving, being destroyed or falling.
        GameCube tmpScript = _cubeData[tX, tY].GetComponent(typeof(GameCube)) as GameCube;
        
		if (tmpScript.IsNonBugCanDuplicateCube())
		{
            if (print)
            {
                Debug.Log("BugDuplicateToCube   tx,ty IsNonBugCanDuplicateCube");
            }
			return false;
		}

        if (tmpScript.IsMoving() || tmpScript.IsDestroying() || tmpScript.IsFalling())
        {
            if (print)
            {
                Debug.Log("BugDuplicateToCube   tx,ty IsMoving IsDestroying IsFalling");
            }
            return false;
        }
        // The existing cube keeps its own coordinates, since SetGameCoordinate is not called; it
        // is only placed at the source's position, so the slow move carries it back from the
        // source into its own cell as type 27. No NotifyCubeBirth is sent because no object is
        // created.
        tmpScript.transform.localPosition = GetCubePosition(xCo, yCo);

        tmpScript.SetCubeType(27, false);
        tmpScript.StartMoveSlow();
        return true;
    }

	#endregion

	#region IceHeart

	/// <summary>
	/// Same rules and flow as BugDuplicateToCube, but the result is type 956, the ice storm effect
	/// plays on both the spawn and the convert path, and there is no trace logging.
	/// </summary>
	public bool IceHeartDuplicateToCube(int xCo, int yCo, int tX, int tY)
	{
		if (xCo < _currentWindowStartRow || xCo >= row)
		{
			return false;
		}
		if (yCo < 0 || yCo >= colum)
		{
			return false;
		}
		if (tX < _currentWindowStartRow || tX >= row)
		{
			return false;
		}
		if (tY < 0 || tY >= colum)
		{
			return false;
		}
	    if (_cubeData[tX, tY] == null)
	    {
	        if (_data[tX, tY] == 0 && !StageManager.GetInstance().BackgroundBlockWall(tX, tY)
	            && !IsCubeMushroom(tX, tY)
	            && !IsCubeFoam(tX, tY) && !IsCubeFoamFix(tX, tY)
	            && !IsCubeHat(tX, tY))
	        {
	            GameObject cubeItem = GameObject.Instantiate(cubePrefab);
	            cubeItem.transform.parent = this._gamePanel.transform;
	            cubeItem.transform.localScale = new Vector3(1f, 1f, 1f);
	            GameCube cubeScript = cubeItem.GetComponent(typeof(GameCube)) as GameCube;
	            cubeScript.transform.localPosition = GetCubePosition(xCo, yCo);
	            cubeScript.SetGameCoordinate(tX, tY);
	            cubeScript.SetCubeType(956, false);
	            cubeScript.StartMoveSlow();
	            cubeScript.PlayIceStormEffect();
	            this.allCubes.Add(cubeItem);
	            NotifyCubeBirth(cubeItem, 956, tX, tY);
	            return true;
	        }
	        return false;
	    }

	    GameCube tmpScript = _cubeData[tX, tY].GetComponent(typeof(GameCube)) as GameCube;
	    

	    if (tmpScript.IsNonBugCanDuplicateCube())
	    {
	        return false;
	    }

	    if (tmpScript.IsMoving() || tmpScript.IsDestroying() || tmpScript.IsFalling())
	    {
	        return false;
	    }
	    tmpScript.transform.localPosition = GetCubePosition(xCo, yCo);

        tmpScript.SetCubeType(956, false);
        tmpScript.StartMoveSlow();
	    tmpScript.PlayIceStormEffect();
	    return true;
	}
    /// <summary>
    /// actived bomb call, will set neighborhood board change cube to 27
    /// </summary>
    public void NotifyBombAt(int xCo, int yCo, int bType, GameCube cubeScript)
    {
        // Visits the 3x3 block around (xCo, yCo), centre included. The row limit here is a 10-row
        // window starting at _currentWindowStartRow rather than row, and only cells whose
        // reflected type is non-negative and which have a reflected script are changed.
        int tmpNum = 0;
        for (int x = xCo - 1; x <= xCo + 1; x++)
        {
            for (int y = yCo - 1; y <= yCo + 1; y++)
            {
                if (x < _currentWindowStartRow || x >= _currentWindowStartRow + 10) { continue; }

                if (y < 0 || y >= colum) { continue; }

                if (cubesTypeReflection[x, y] >= 0 && cubesScriptReflection[x, y] != null)
                {
                    switch (bType)
                    {
                        // Type 111 turns each untrapped neighbour whose type is 1 to 7, except 6,
                        // into type 27 and reports the change.
                        case 111:
                            if (cubesScriptReflection[x, y].GetCubeType() >= 1 && cubesScriptReflection[x, y].GetCubeType() <= 7 &&
                cubesScriptReflection[x, y].GetCubeType() != 6 && !cubesScriptReflection[x, y].Trapped)
                            {
                                cubesScriptReflection[x, y].SetCubeType(27, false);
                                NotifyCubeTypeChangedNoCheck(x, y, 27, cubesScriptReflection[x, y]);
                            }
                            break;
                        // Type 136 applies to any untrapped neighbour regardless of its cube type
                        // and enables a chain on it; no type-change notification is sent because
                        // the cube type is not changed here.
                        case 136:
                            if (!cubesScriptReflection[x, y].Trapped)
                            {
                                tmpNum = Random.Range(1, 2);
                                switch (tmpNum)
                                {
                                    case 1:
                                        cubesScriptReflection[x, y].EnableChain1(); 
                                        break;
                                    case 2:
                                        cubesScriptReflection[x, y].EnableChain2();
                                        break;
                                    case 3:
                                        cubesScriptReflection[x, y].EnableChain3();
                                        break; 
                                    case 4:
                                        cubesScriptReflection[x, y].EnableChain4();
                                        break;
                                    case 5:
                                        cubesScriptReflection[x, y].EnableChain5();
                                        break;
                                }
                            }
                            
                            break;
                        // Type 161 follows the same rule as 136 but enables a cloud chain instead
                        // of a plain chain.
                        case 161:
                            if (!cubesScriptReflection[x, y].Trapped)
                            {
                                tmpNum = Random.Range(1, 2);
                                switch (tmpNum)
                                {
                                    case 1:
                                        cubesScriptReflection[x, y].EnableChainCloud1();
                                        break;
                                    case 2:
                                        cubesScriptReflection[x, y].EnableChainCloud2();
                                        break;
                                    case 3:
                                        cubesScriptReflection[x, y].EnableChainCloud3();
                                        break;
                                }
                            }
                            break;
                        // Type 186 uses the same eligible types as 111 (1 to 7 except 6,
                        // untrapped) and turns them into one of types 8 to 12 with OutputNum 1.
                        case 186:
                            if (cubesScriptReflection[x, y].GetCubeType() >= 1 &&
                                cubesScriptReflection[x, y].GetCubeType() <= 7 &&
                                cubesScriptReflection[x, y].GetCubeType() != 6 && !cubesScriptReflection[x, y].Trapped)
                            {
                                tmpNum = Random.Range(1, 2);
                                switch (tmpNum)
                                {
                                    case 1:
                                        cubesScriptReflection[x, y].SetCubeType(8, false);
                                        cubesScriptReflection[x, y].OutputNum = 1;
                                        break;
                                    case 2:
                                        cubesScriptReflection[x, y].SetCubeType(9, false);
                                        cubesScriptReflection[x, y].OutputNum = 1;
                                        break;
                                    case 3:
                                        cubesScriptReflection[x, y].SetCubeType(10, false);
                                        cubesScriptReflection[x, y].OutputNum = 1;
                                        break;
                                    case 4:
                                        cubesScriptReflection[x, y].SetCubeType(11, false);
                                        cubesScriptReflection[x, y].OutputNum = 1;
                                        break;
                                    case 5:
                                        cubesScriptReflection[x, y].SetCubeType(12, false);
                                        cubesScriptReflection[x, y].OutputNum = 1;
                                        break;
                                }
                                // The type is read back after the switch, so the notification
                                // carries whichever type was actually set.
                                NotifyCubeTypeChangedNoCheck(x, y, cubesScriptReflection[x, y].GetCubeType(), cubesScriptReflection[x, y]);
                            }
                            break;
                    }
                }

            }
        }
        // Called once after all nine cells, following the per-cell NotifyCubeTypeChangedNoCheck
        // calls; it runs even when no neighbour changed.
        NotifyPendingCheckIfCanSwitch();
    }
    #endregion

	/// <summary>
	/// Count of arrow cubes in motion; the setter stores any value without clamping.
	/// </summary>
	public int CubeArrowMovingNum
	{
		get { return _cubeArrowMovingNum; }
		set { _cubeArrowMovingNum = value; }
	}
	public bool IsCubeArrowMoving()
	{
		// Only a positive count means moving, so a count of zero or a negative count both read as
		// not moving.
		return _cubeArrowMovingNum > 0;
	}
}
