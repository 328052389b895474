public partial class GameEngine : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// Each call gives every sand frame in the 10-row window at most one step. Frames are gathered
	/// first and then moved one by one. Each move starts in a random direction and turns through
	/// the other three until SandMoveToCube accepts one.
	/// </summary>
	public void CheckSandMove()
	{
		GameCubeBackgroundFrame cubeScript;
		int cox, coy;
		System.Collections.ArrayList arry = new System.Collections.ArrayList();

		// The scan runs from the window's last row (_currentWindowStartRow + 9) up to its first.
		// So with a start row of 4, rows 13 down to 4 are visited, and frames in lower rows are
		// queued and moved first.
		for (int i = _currentWindowStartRow + 10 - 1; i >= _currentWindowStartRow; i--)
		{
			for (int j = 0; j < colum; j++)
			{
				// A cell qualifies if either StageManager sand test holds for it. The queued
				// object is the frame stored in _backgroundFrameSand at that cell.
				if (StageManager.GetInstance().BackgroundFrameSand2(i, j) || StageManager.GetInstance().BackgroundFrameSand1(i, j))
				{
					arry.Add(_backgroundFrameSand[i, j]);
				}
			}
		}

		if (arry.Count <= 0)
		{
			return;
		}
		for (int i = 0; i < arry.Count; i++)
		{
			// Coordinates come from each frame's own script, not from the scan position.
			cubeScript = (arry[i] as UnityEngine.GameObject).GetComponent(typeof(GameCubeBackgroundFrame)) as GameCubeBackgroundFrame;
			cox = cubeScript.GetCOX();
			coy = cubeScript.GetCOY();
			// Range with integer bounds excludes the upper one, so dir is 0 to 3. For example, dir
			// 2 tries (cox+1, coy), then 3 tries (cox-1, coy), then wraps to 0 for (cox, coy-1)
			// and 1 for (cox, coy+1). Setting jj to 99 ends the loop after the first accepted
			// move.
			int dir = UnityEngine.Random.Range(0, 4);
			for (int jj = 0; jj < 4; jj++)
			{
				switch (dir)
				{
				case 0:
					if (SandMoveToCube(cubeScript, cox, coy, cox, coy - 1))
					{
						jj = 99;
					}
					break;

				case 1:
					if (SandMoveToCube(cubeScript, cox, coy, cox, coy + 1))
					{
						jj = 99;
					}
					break;

				case 2:
					if (SandMoveToCube(cubeScript, cox, coy, cox + 1, coy))
					{
						jj = 99;
					}
					break;

				case 3:
					if (SandMoveToCube(cubeScript, cox, coy, cox - 1, coy))
					{
						jj = 99;
					}
					break;
				}
				dir++;
				if (dir >= 4)
				{
					dir = 0;
				}
			}
		}

	}

	/// <summary>
	/// Picks a cube for a musk jump. It makes up to 1000 random picks inside the 10-row window,
	/// skipping empty cells and cubes that IsNonMuskCanMoveCube rejects. If no pick hits, it
	/// returns the first acceptable cube in allCubes order. It returns null when none qualifies,
	/// and in that case xCo and yCo still hold the last random pick.
	/// </summary>
	public UnityEngine.GameObject GetARandomFruitForMusk(out int xCo, out int yCo)
	{
		GameCube cubeScript;
		bool found = false;
		int tries = 0;
		xCo = yCo = 0;

		while (tries < 1000)
		{
			tries++;
			xCo = UnityEngine.Random.Range(_currentWindowStartRow, _currentWindowStartRow + 10);
			yCo = UnityEngine.Random.Range(0, colum);
			if (_cubeData[xCo, yCo] == null)
			{
				continue;
			}
			cubeScript = _cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube;
			if (cubeScript.IsNonMuskCanMoveCube())
			{
				continue;
			}
			found = true;
			break;
		}

		if (found)
		{
			// On stage 3 with stage3PowerFlag set, a successful search is redirected to cell
			// (1,3). The object returned is whatever _cubeData holds there, and the search never
			// tested that cell.
			if (UserManager.GetInstance().Stage == 3 && stage3PowerFlag)
			{
				xCo = 1;
				yCo = 3;
			}
			return _cubeData[xCo, yCo];
		}

		foreach (UnityEngine.GameObject currentCube in allCubes)
		{
			cubeScript = currentCube.GetComponent(typeof(GameCube)) as GameCube;
			if (cubeScript.IsNonMuskCanMoveCube())
			{
				continue;
			}
			xCo = cubeScript.GetCOX();
			yCo = cubeScript.GetCOY();
			return currentCube;
		}
		return null;
	}

	/// <summary>
	/// Works the same way as GetARandomFruitForMusk but uses IsNonPiggyCanMoveCube as the filter,
	/// and it has no stage override.
	/// </summary>
	public UnityEngine.GameObject GetARandomFruitForPiggy(out int xCo, out int yCo)
	{
		GameCube cubeScript;
		bool found = false;
		int tries = 0;
		xCo = yCo = 0;

		while (tries < 1000)
		{
			tries++;
			xCo = UnityEngine.Random.Range(_currentWindowStartRow, _currentWindowStartRow + 10);
			yCo = UnityEngine.Random.Range(0, colum);
			if (_cubeData[xCo, yCo] == null)
			{
				continue;
			}
			cubeScript = _cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube;
			if (cubeScript.IsNonPiggyCanMoveCube())
			{
				continue;
			}
			found = true;
			break;
		}

		if (found)
		{
			return _cubeData[xCo, yCo];
		}

		foreach (UnityEngine.GameObject currentCube in allCubes)
		{
			cubeScript = currentCube.GetComponent(typeof(GameCube)) as GameCube;
			if (cubeScript.IsNonPiggyCanMoveCube())
			{
				continue;
			}
			xCo = cubeScript.GetCOX();
			yCo = cubeScript.GetCOY();
			return currentCube;
		}
		return null;
	}


	/// <summary>
	/// Both cells must lie between _currentWindowStartRow and the last board row, and inside the
	/// columns. The target must hold a cube that the piggy filter accepts and that is not moving,
	/// destroying or falling. The source cell's contents are not checked. It returns true only
	/// after handing the target to srcScript.JumpPiggyToCube.
	/// </summary>
	public bool PiggyJumpToCube(GameCube srcScript, int xCo, int yCo, int tX, int tY)
	{
		if (xCo < _currentWindowStartRow || xCo >= row)
		{
			return (false);
		}
		if (yCo < 0 || yCo >= colum)
		{
			return (false);
		}
		if (tX < _currentWindowStartRow || tX >= row)
		{
			return (false);
		}
		if (tY < 0 || tY >= colum)
		{
			return (false);
		}
		if (_cubeData[tX, tY] == (null))
		{
			return (false);
		}
		GameCube gameCubeScript = _cubeData[tX, tY].GetComponent(typeof(GameCube)) as GameCube;

		if (gameCubeScript.IsNonPiggyCanMoveCube())
		{
			return (false);
		}
		if (gameCubeScript.IsMoving())
		{
			return (false);
		}
		if (gameCubeScript.IsDestroying())
		{
			return (false);
		}
		if (gameCubeScript.IsFalling())
		{
			return (false);
		}

		srcScript.JumpPiggyToCube(gameCubeScript);
		return (true);
	}

	// true: move success
	// false move failed
	public bool MuskJumpToCube(GameCube srcScript, int xCo, int yCo, int tX, int tY)
	{
		// Applies the same bounds and state checks as PiggyJumpToCube, but filters with
		// IsNonMuskCanMoveCube and starts the move through MoveDMuskToCube.
		if (xCo < _currentWindowStartRow || xCo >= row)
		{
			return (false);
		}
		if (yCo < 0 || yCo >= colum)
		{
			return (false);
		}
		if (tX < _currentWindowStartRow || tX >= row)
		{
			return (false);
		}
		if (tY < 0 || tY >= colum)
		{
			return (false);
		}

		if (_cubeData[tX, tY] == (null))
		{
			return (false);
		}

		GameCube gameCubeScript = _cubeData[tX, tY].GetComponent(typeof(GameCube)) as GameCube;

		if (gameCubeScript.IsNonMuskCanMoveCube())
		{
			return (false);
		}
		if (gameCubeScript.IsMoving())
		{
			return (false);
		}
		if (gameCubeScript.IsDestroying())
		{
			return (false);
		}
		if (gameCubeScript.IsFalling())
		{
			return (false);
		}

		srcScript.MoveDMuskToCube(gameCubeScript);
		return (true);
	}

	/// <summary>
	/// The DMusk cubes are listed before any jump starts, so the set of jumpers is fixed for this
	/// call. Each jumper draws its own random target, so two jumpers can pick the same cell. The
	/// result of MuskJumpToCube is ignored.
	/// </summary>
	public void CheckDMuskJump()
	{
		GameCube cubeScript;
		UnityEngine.GameObject target;
		int cox, coy, X, Y;
		System.Collections.ArrayList arry = new System.Collections.ArrayList();

		foreach (UnityEngine.GameObject currentCube in allCubes)
		{
			cubeScript = currentCube.GetComponent(typeof(GameCube)) as GameCube;

			if (cubeScript.IsDMusk())
			{
				arry.Add(currentCube);
			}
		}

		if (arry.Count <= 0)
		{
			return;
		}

		for (int i = 0; i < arry.Count; i++)
		{
			cubeScript = (arry[i] as UnityEngine.GameObject).GetComponent(typeof(GameCube)) as GameCube;

			cox = cubeScript.GetCOX();
			coy = cubeScript.GetCOY();
			target = GetARandomFruitForMusk(out X, out Y);
			if (target == null)
			{
				continue;
			}
			MuskJumpToCube(cubeScript, cox, coy, X, Y);
		}
	}

	/// <summary>
	/// Does the same as CheckDMuskJump for cubes that IsPiggyCube3 accepts, using the piggy picker
	/// and PiggyJumpToCube.
	/// </summary>
	public void CheckPiggyJump()
	{
		GameCube cubeScript;
		UnityEngine.GameObject target;
		int cox, coy, X, Y;
		System.Collections.ArrayList arry = new System.Collections.ArrayList();

		foreach (UnityEngine.GameObject currentCube in allCubes)
		{
			cubeScript = currentCube.GetComponent(typeof(GameCube)) as GameCube;
			if (cubeScript.IsPiggyCube3())
			{
				arry.Add(currentCube);
			}
		}

		if (arry.Count <= 0)
		{
			return;
		}

		for (int i = 0; i < arry.Count; i++)
		{
			cubeScript = (arry[i] as UnityEngine.GameObject).GetComponent(typeof(GameCube)) as GameCube;

			cox = cubeScript.GetCOX();
			coy = cubeScript.GetCOY();
			target = GetARandomFruitForPiggy(out X, out Y);
			if (target == null)
			{
				continue;
			}
			PiggyJumpToCube(cubeScript, cox, coy, X, Y);
		}
	}

	/// <summary>
	/// The bounds here cover the whole board from row 0, not just the view window. A cell passes
	/// when cubesScriptReflection holds a script whose cube type is 7 or less. CheckSunOutput uses
	/// this to choose which neighbours receive power pieces.
	/// </summary>
	public bool IsValidFruit(int xCo, int yCo)
	{
		if (xCo < 0 || xCo >= row)
		{
			return false;
		}
		if (yCo < 0 || yCo >= colum)
		{
			return false;
		}

		if (cubesScriptReflection[xCo, yCo] == null)
		{
			return false;
		}
		if (cubesScriptReflection[xCo, yCo].GetCubeType() <= 7)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Returns false without scanning while cubes are destroying, while the game is reiniting, or
	/// when the stage mode is not 12 and pigs are not gathered. Otherwise it scans from the
	/// window's first row to the last board row for a pig cube.
	/// </summary>
	public bool HavePigs()
	{
		if (DestroyingCubes)			// return if there is any cubes destroying
		{
			return false;
		}
		if (IsGameReiniting())
		{
			return false;
		}
		if (StageManager.GetInstance().StageMode != 12 && StageManager.GetInstance().IsGatherPig() == false)
		{
			return false;
		}

		for (int i = _currentWindowStartRow; i < row; i++)
		{
			for (int j = 0; j < colum; j++)
			{
				// A positive type alone is not enough, because the script must also be present
				// before it is asked about pigs.
				if (cubesTypeReflection[i, j] > 0 && cubesScriptReflection[i, j] != null)
				{
					if (cubesScriptReflection[i, j].IsPigCube())
					{
						return true;
					}
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Uses the same row range and double check as HavePigs, but without its mode or state guards.
	/// </summary>
	public bool HaveBallSpot()
	{
		for (int i = _currentWindowStartRow; i < row; i++)
		{
			for (int j = 0; j < colum; j++)
			{
				if (cubesTypeReflection[i, j] > 0 && cubesScriptReflection[i, j] != null)
				{
					if (cubesScriptReflection[i, j].IsBallSpotCube())
					{
						return true;
					}
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Has the same stage gate as HavePigs. Every pig cube from the window start to the last row
	/// receives DestoryMePig(false).
	/// </summary>
	public void DestoryAllPigs()
	{
		if (StageManager.GetInstance().StageMode != 12 && StageManager.GetInstance().IsGatherPig() == false)
		{
			return;
		}
		for (int i = _currentWindowStartRow; i < row; i++)
		{
			for (int j = 0; j < colum; j++)
			{
				if (cubesTypeReflection[i, j] > 0 && cubesScriptReflection[i, j] != null)
				{
					if (cubesScriptReflection[i, j].IsPigCube())
					{
						cubesScriptReflection[i, j].DestoryMePig(false);
					}
				}
			}
		}
	}

	/// <summary>
	/// Moves rows endX down to startX of srcCol to destCol, starting with the bottom row. Each cube
	/// gets its new coordinate and StartMove(1.0f). Its source cell in _cubeData and _data is
	/// cleared, and FallOneLevel is called on it. Destination cells in _cubeData and _data are not
	/// written here.
	/// </summary>
	public void MoveColumSecToLeft(int srcCol, int startX, int endX, int destCol)
	{
		UnityEngine.Debug.Log("MoveColumSecToLeft  col[" + srcCol + "]-[" + startX + "," + endX + "] to destCol=" + destCol);
		GameCube gameCubeScript;

		for (int i = endX; i >= startX; i--)
		{
			if (_cubeData[i, srcCol] == null)
			{
				continue;
			}

			gameCubeScript = _cubeData[i, srcCol].GetComponent(typeof(GameCube)) as GameCube;

			gameCubeScript.SetGameCoordinate(i, destCol);
			gameCubeScript.StartMove(1.0f);

			_cubeData[i, srcCol] = null;
			_data[i, srcCol] = 0;

			FallOneLevel(i, srcCol);
		}
	}

	/// <summary>
	/// A block counts as empty only if it is on the board, its _data value is 0, it has no block
	/// wall, and HaveCubeWithTarget reports no cube headed for it.
	/// </summary>
	public bool IsEmptyBlock(int xCo, int yCo)
	{
		if (xCo < 0 || xCo >= row)
		{
			return false;
		}
		if (yCo < 0 || yCo >= colum)
		{
			return false;
		}

		if (_data[xCo, yCo] == 0 && (!StageManager.GetInstance().BackgroundBlockWall(xCo, yCo)) && (!HaveCubeWithTarget(xCo, yCo)))
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Both startX and endX must fall inside the 10-row window. For example, with a start row of
	/// 20, only rows 20 to 29 are accepted. If startX is greater than endX the loop never runs and
	/// the result is true.
	/// </summary>
	public bool IsEmyptColum(int col, int startX, int endX)
	{
		if (col < 0 || col >= colum)
		{
			return false;
		}
		if (startX < _currentWindowStartRow || startX >= _currentWindowStartRow + 10)
		{
			return false;
		}
		if (endX < _currentWindowStartRow || endX >= _currentWindowStartRow + 10)
		{
			return false;
		}

		for (int i = startX; i <= endX; i++)
		{
			if (IsEmptyBlock(i, col) == false)
			{
				return false;
			}
		}

		return true;
	}

	/// <summary>
	/// Works like IsValidFruit, but chained, bug and egg cubes are also refused before the cube
	/// type test.
	/// </summary>
	public bool IsValidStar(int xCo, int yCo)
	{
		if (xCo < 0 || xCo >= row)
		{
			return false;
		}
		if (yCo < 0 || yCo >= colum)
		{
			return false;
		}

		if (cubesScriptReflection[xCo, yCo] == null)
		{
			return false;
		}
		if (cubesScriptReflection[xCo, yCo].IsChained())
		{
			return false;
		}
		if (cubesScriptReflection[xCo, yCo].IsBugCube())
		{
			return false;
		}
		if (cubesScriptReflection[xCo, yCo].IsEggCube())
		{
			return false;
		}
		if (cubesScriptReflection[xCo, yCo].GetCubeType() <= 7)
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// When the stage gathers pigs and none remain on the board, this creates a batch of pigs. A
	/// batch is three pigs, or fewer when fewer are left to reach PigTarget. For example, with
	/// PigNum 8 and PigTarget 10, 8 + 3 exceeds 10, so 2 are made. When PigNum has reached the
	/// target, the count is zero or below and the loop does nothing.
	/// </summary>
	public void CheckPigDuplicate()
	{
		// Setting this local to true turns on the trace logs in this method.
		bool debug = false;
		if (debug)
		{
			UnityEngine.Debug.Log("CheckPigDuplicate   enter");
		}
		if (StageManager.GetInstance().StageMode != 12 && StageManager.GetInstance().IsGatherPig() == false)
		{
			if (debug)
			{
				UnityEngine.Debug.Log("CheckPigDuplicate   return 1");
			}
			return;
		}

		if (HavePigs())
		{
			if (debug)
			{
				UnityEngine.Debug.Log("CheckPigDuplicate   return  have pigs");
			}
			return;
		}

		int numPigs;

		if (StageManager.GetInstance().PigNum + 3 > StageManager.GetInstance().PigTarget)
		{
			numPigs = StageManager.GetInstance().PigTarget - StageManager.GetInstance().PigNum;
		}
		else
		{
			numPigs = 3;								// generate three pigs each time
		}
		if (debug)
		{
			UnityEngine.Debug.Log("CheckPigDuplicate   generate pigs=" + numPigs);
		}


		int xCo, yCo;
		UnityEngine.GameObject target;
		GameCube cubeScript;

		for (int i = 0; i < numPigs; i++)
		{
			target = GetARandomFruitForPig(out xCo, out yCo);
			// On stage 251 before pigTrainied is set, the first three pigs go to fixed cells
			// instead of random ones. pigTrainied is set after the loop, so these fixed cells are
			// used only once.
			if (UserManager.GetInstance().Stage == 251 && pigTrainied == false)
			{
				if (i == 0)
				{
					xCo = 1;
					yCo = 4;
					target = _cubeData[xCo, yCo];
				}
				else if (i == 1)
				{
					xCo = 3;
					yCo = 1;
					target = _cubeData[xCo, yCo];
				}
				else if (i == 2)
				{
					xCo = 4;
					yCo = 6;
					target = _cubeData[xCo, yCo];
				}
			}

			// Each chosen cube is lowered 20 local units, becomes cube type 65, and starts
			// StartMoveSlow.
			cubeScript = target.GetComponent(typeof(GameCube)) as GameCube;
			cubeScript.transform.localPosition = new UnityEngine.Vector3(cubeScript.transform.localPosition.x, cubeScript.transform.localPosition.y - 20.0f, cubeScript.transform.localPosition.z);
			cubeScript.SetCubeType(65, false);
			cubeScript.StartMoveSlow();
		}

		pigTrainied = true;
	}

	/// <summary>
	/// Scans the whole board, not just the window, for sun cells. For each of the up to eight
	/// neighbours that IsValidFruit accepts, it spawns a "MagicPower" piece at the sun cell, turned
	/// to face that neighbour. The piece carries the neighbour's position, PowerFlag 6 and the
	/// neighbour's cube. The sun cell itself is skipped.
	/// </summary>
	public void CheckSunOutput()
	{
		UnityEngine.GameObject temp;
		UnityEngine.Vector3 dis;
		KingBoosterPowerPieceScript powerPiece;

		for (int i = 0; i < row; i++)
		{
			for (int j = 0; j < colum; j++)
			{
				if (StageManager.GetInstance().BackgroundSun(i, j))
				{
					for (int ii = i - 1; ii <= i + 1; ii++)
					{
						for (int jj = j - 1; jj <= j + 1; jj++)
						{
							if (IsValidFruit(ii, jj))
							{
								if (ii != i || jj != j)
								{
									temp = UnityEngine.Object.Instantiate<UnityEngine.GameObject>(magicPowerPiecePrefab);
									temp.transform.parent = _gamePanel.transform;
									temp.name = "MagicPower";
									temp.transform.localPosition = GetCubePosition(i, j);
									temp.transform.localScale = new UnityEngine.Vector3(1.0f, 1.0f, 1.0f);

									// dis is the vector from the neighbour to the sun cell. Atan
									// gives only -90 to 90 degrees, so when dis.x is negative 180
									// is subtracted to reach the other half-plane. For example,
									// dis (10,10) gives 45 and dis (-10,0) gives -180.
									dis = temp.transform.localPosition - GetCubePosition(ii, jj);

									if (dis.x >= 0.0f)
									{
										temp.transform.Rotate(new UnityEngine.Vector3(0.0f, 0.0f, 1.0f),
											UnityEngine.Mathf.Atan(dis.y / dis.x) * 180 / 3.1415927f);
									}
									else
									{
										temp.transform.Rotate(new UnityEngine.Vector3(0.0f, 0.0f, 1.0f),
											UnityEngine.Mathf.Atan(dis.y / dis.x) * 180 / 3.1415927f - 180);
									}

									powerPiece = temp.GetComponent(typeof(KingBoosterPowerPieceScript)) as KingBoosterPowerPieceScript;
									powerPiece.TargetPos = GetCubePosition(ii, jj);
									powerPiece.PowerFlag = 6;
									powerPiece.CubeObj = _cubeData[ii, jj];
								}
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// The bomb cubes are listed before any update, and then UpdateBombCounter is called once on
	/// each.
	/// </summary>
	public void CheckBombCounter()
	{
		GameCube cubeScript;
		int cox, coy;
		System.Collections.ArrayList arry = new System.Collections.ArrayList();

		foreach (UnityEngine.GameObject currentCube in allCubes)
		{
			cubeScript = currentCube.GetComponent(typeof(GameCube)) as GameCube;
			if (cubeScript.IsBombCube())
			{
				arry.Add(currentCube);
			}
		}

		if (arry.Count <= 0)
		{
			return;
		}

		for (int i = 0; i < arry.Count; i++)
		{
			cubeScript = (arry[i] as UnityEngine.GameObject).GetComponent(typeof(GameCube)) as GameCube;

			cox = cubeScript.GetCOX();
			coy = cubeScript.GetCOY();
			cubeScript.UpdateBombCounter();
		}
	}

	/// <summary>
	/// Runs at most once per setting of _checkFruitsMovingFlag, because the flag is cleared at
	/// once. CubeAtPosition sets it after a valid user drag. The obstacle steps run in this fixed
	/// order, so pigs are created before sand, musk and piggy moves pick their targets. In boss
	/// mode the method stops before the trapped fruits move.
	/// </summary>
	public void CheckFruitsMoving()
	{
		if (_checkFruitsMovingFlag == false)
		{
			return;
		}
		_checkFruitsMovingFlag = false;

		CheckBugDuplicate();
		CheckIceHeartDuplicate();

		CheckSpreadIceSpread();
		CheckSpiderMove();
		CheckPigDuplicate();
		CheckTwoLight();
		CheckArrowMove();
		CheckColorTypeChange();

		CheckMuskMove();
		CheckSandMove();
		CheckDMuskJump();
		CheckPiggyJump();
		CheckSunOutput();
		CheckBombCounter();

		if (StageManager.GetInstance().StageMode == STAGE_MODE_BOSS)
		{
			return;
		}

		GameCube cubeScript;
		int result;

		if (_trappedFruit1 != (null))
		{
			cubeScript = _trappedFruit1.GetComponent(typeof(GameCube)) as GameCube;

			// Range(1, 5) yields 1 to 4. For example, a start of 3 tries (x, y+1), then (x-1, y),
			// then wraps to 1 for (x, y-1) and 2 for (x+1, y). Setting i to 10 ends the loop after
			// the first move.
			result = UnityEngine.Random.Range(1, 5);
			for (int i = 0; i < 4; i++)
			{
				switch (result)
				{
				case 1:
					if (CheckFruitCanMoveTo(cubeScript.GetCOX(), cubeScript.GetCOY() - 1))
					{
						MoveFruitsTo(_trappedFruit1, cubeScript.GetCOX(), cubeScript.GetCOY() - 1);
						i = 10;
					}
					break;
				case 2:
					if (CheckFruitCanMoveTo(cubeScript.GetCOX() + 1, cubeScript.GetCOY()))
					{
						MoveFruitsTo(_trappedFruit1, cubeScript.GetCOX() + 1, cubeScript.GetCOY());
						i = 10;
					}
					break;
				case 3:
					if (CheckFruitCanMoveTo(cubeScript.GetCOX(), cubeScript.GetCOY() + 1))
					{
						MoveFruitsTo(_trappedFruit1, cubeScript.GetCOX(), cubeScript.GetCOY() + 1);
						i = 10;
					}
					break;
				case 4:
					if (CheckFruitCanMoveTo(cubeScript.GetCOX() - 1, cubeScript.GetCOY()))
					{
						MoveFruitsTo(_trappedFruit1, cubeScript.GetCOX() - 1, cubeScript.GetCOY());
						i = 10;
					}
					break;
				}
				result++;
				if (result > 4)
				{
					result = 1;
				}
			}
		}

		// The second trapped fruit tries its own random direction cycle after the first has
		// already been moved.
		if (_trappedFruit2 != (null))
		{
			cubeScript = _trappedFruit2.GetComponent(typeof(GameCube)) as GameCube;

			result = UnityEngine.Random.Range(1, 5);
			for (int i = 0; i < 4; i++)
			{
				switch (result)
				{
				case 1:
					if (CheckFruitCanMoveTo(cubeScript.GetCOX(), cubeScript.GetCOY() - 1))
					{
						MoveFruitsTo(_trappedFruit2, cubeScript.GetCOX(), cubeScript.GetCOY() - 1);
						i = 10;
					}
					break;
				case 2:
					if (CheckFruitCanMoveTo(cubeScript.GetCOX() + 1, cubeScript.GetCOY()))
					{
						MoveFruitsTo(_trappedFruit2, cubeScript.GetCOX() + 1, cubeScript.GetCOY());
						i = 10;
					}
					break;
				case 3:
					if (CheckFruitCanMoveTo(cubeScript.GetCOX(), cubeScript.GetCOY() + 1))
					{
						MoveFruitsTo(_trappedFruit2, cubeScript.GetCOX(), cubeScript.GetCOY() + 1);
						i = 10;
					}
					break;
				case 4:
					if (CheckFruitCanMoveTo(cubeScript.GetCOX() - 1, cubeScript.GetCOY()))
					{
						MoveFruitsTo(_trappedFruit2, cubeScript.GetCOX() - 1, cubeScript.GetCOY());
						i = 10;
					}
					break;
				}
				result++;
				if (result > 4)
				{
					result = 1;
				}
			}
		}
	}

	/// <summary>
	/// Acts only on an occupied cell inside the window whose cube type is 7 or less. That cube
	/// becomes power cube kind 1, gets PowerFruitsLiveOneStepFlag, and is destroyed with
	/// DestroyMe(0, true).
	/// </summary>
	private void ChangeToPowerCubeAndInvoke(int xCo, int yCo)
	{
		if (xCo < _currentWindowStartRow || xCo >= _currentWindowStartRow + 10)
		{
			return;
		}
		if (yCo < 0 || yCo >= colum)
		{
			return;
		}

		if (_cubeData[xCo, yCo] == (null))
		{
			return;
		}

		GameCube cubeScript = _cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube;
		if (cubeScript.GetCubeType() > 7)
		{
			return;
		}

		cubeScript.ChangeToPowerCube(1);
		cubeScript.PowerFruitsLiveOneStepFlag = true;
		cubeScript.DestroyMe(0, true);
	}

	/// <summary>
	/// Records a cube landing at a cell and then drives what follows. A landing may instead trigger
	/// a chain fall above the cell or a hop through a portal. When both swapped cubes have landed,
	/// it settles the swap. When nothing is moving, it runs the board settle sequence, which can
	/// end in a new cascade, a slide, victory or loss. On every path that reaches the end, a
	/// switch-availability check is scheduled.
	/// </summary>
	public void CubeAtPosition(int xCo, int yCo, int type, UnityEngine.GameObject cube)
	{
		bool debug = false;
		if (debug)
		{
			UnityEngine.Debug.Log("CubeAtPosition  enter  [" + xCo + "," + yCo + "]");
		}
		if (type == 27 || IsCubeFixed(xCo, yCo))				// BUG BLOCK can be place on Background Blocks conform cube
		{
			_data[xCo, yCo] = type;
			_cubeData[xCo, yCo] = cube;
			_pendingCheckIfCanSwitch = true;
			_pendingCheckFrameIndex = 0;
			if (debug)
			{
				UnityEngine.Debug.Log("CubeAtPosition  BUG");
			}
			return;
		}

		// Each ordinary landing raises speedFactor by SPEED_FACTOR_ACC, capped at SPEED_MAX.
		speedFactor += SPEED_FACTOR_ACC;
		if (speedFactor > SPEED_MAX)
		{
			speedFactor = SPEED_MAX;
		}

		GameCube cubeScript;
		bool switchable;
		int targetX, targetY, portalX, portalY;

		if (gameInitFinished)
		{
			switchable = CheckIfCanWitchSingleEx(xCo, yCo, type, cube);
			// check if there are cubes exist on top.
			if (xCo > _currentWindowStartRow)
			{
				// This branch starts only if the landed cube cannot take part in a switch and the
				// cell directly above is open: no wall, not fixed, no incoming cube, and _data 0.
				if (switchable == false && (!StageManager.GetInstance().BackgroundBlockWall(xCo - 1, yCo)) && (IsCubeFixed(xCo - 1, yCo) == false) && (!HaveCubeWithTarget(xCo - 1, yCo)) && _data[xCo - 1, yCo] == 0)
				{
					int step = 0;

					// Climbs from the cell above toward the window start, calling FallOneLevel on
					// each open cell until the first blocked one. For example, if two cells are
					// open and the third is filled, step becomes 2. The early return leaves this
					// cell's _data and _cubeData entries untouched.
					for (int j = xCo - 1; j >= _currentWindowStartRow; j--)
					{
						if (_data[j, yCo] == 0 && (!StageManager.GetInstance().BackgroundBlockWall(j, yCo)) && (IsCubeFixed(j, yCo) == false) && (!HaveCubeWithTarget(j, yCo)))
						{
							FallOneLevel(j, yCo);
							step++;
						}
						else
						{
							break;
						}
					}
					if (step > 0)
					{
						return;
					}
				}
			}

			cubeScript = cube.GetComponent(typeof(GameCube)) as GameCube;

			if (debug && StageManager.GetInstance().BackgroundFrameVolumIn(xCo - 1, yCo, out targetX, out targetY))
			{
				UnityEngine.Debug.Log("There is a Volum Out [" + xCo + "," + yCo + "].pos = [" + targetX + "," + targetY + "]");
			}
			// check if there is a cube out of background frame, send it to the volum front of this cube
			if (StageManager.GetInstance().BackgroundFrameVolumIn(xCo - 1, yCo, out targetX, out targetY) && IsEmptyCube(targetX, targetY))
			{
				if (debug)
				{
					UnityEngine.Debug.Log("Volum Out [" + xCo + "," + yCo + "].pos = [" + targetX + "," + targetY + "]");
				}
				_data[xCo, yCo] = 0;
				_cubeData[xCo, yCo] = null;

				cubeScript.SetGameCoordinate(targetX, targetY);
				UnityEngine.Vector3 Source = GetCubePosition(xCo, yCo);
				UnityEngine.Vector3 Dest = GetCubePosition(targetX, targetY);
				cubeScript.StartMoveVolution(4, new UnityEngine.Vector3(Source.x, Source.y - (tileHeight / 2), Source.z), new UnityEngine.Vector3(Dest.x, Dest.y + (tileHeight / 2), Dest.z));
				FallOneLevel(xCo, yCo);
				return;
			}
		}

		_data[xCo, yCo] = type;

		// Blank but no cube -> Star protect Area
		if (StageManager.GetInstance().BackgroundBlockBlankNoCube(xCo, yCo))
		{
			StageManager.GetInstance().SetBackgroundBlank(xCo, yCo);
		}

		_cubeData[xCo, yCo] = cube;
		if (debug)
		{
			UnityEngine.Debug.Log("CubeAtPosotion  cubedata[" + xCo + "," + yCo + "]=" + _cubeData[xCo, yCo]);
		}

		GameCube gameCubeScript = _cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube;

		// A type 64 cube that lands on its column's bottom row, with no portal in the cell above,
		// is flagged with PendingDiamondGather.
		if (type == 64 && xCo == StageManager.GetInstance().GetBottomRow(yCo) && StageManager.GetInstance().BackgroundFrameVolumIn(xCo - 1, yCo, out portalX, out portalY) == false)
		{
			gameCubeScript = _cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube;
			gameCubeScript.PendingDiamondGather();
		}

		// _switchingCount counts landings on either swapped cell, so 2 means both cubes have
		// arrived. Both CheckDisappear calls run before the test, so each cell is checked even
		// when the first one matches. A valid user drag also arms the obstacle moves and updates
		// UFO lives. A swap that does not pass is undone with ReSwitch.
		if (_switching && ((xCo == _switchingCube1X && yCo == _switchingCube1Y) || (xCo == _switchingCube2X && yCo == _switchingCube2Y)))
		{
			_switchingCount++;
			if (_switchingCount >= 2)
			{
				// check if this switch is valid
				var firstMatches = CheckDisappear(_switchingCube1X, _switchingCube1Y);
				var secondMatches = CheckDisappear(_switchingCube2X, _switchingCube2Y);
				if (firstMatches || secondMatches)
				{
					_switchingPass = true;
					if (_userDragFlag == true)
					{
						_userDragFlag = false;
						_checkFruitsMovingFlag = true;
						UpdateUFOLives();
					}
				}

				if (_switchingPass)
				{
					_switching = false;
				}
				else
				{
					ReSwitch();
				}
			}
		}
		else
		{
			// A landing on the tracked blank-move cell resets it to -1, -1.
			if ((xCo == moveBlankCubeX && yCo == moveBlankCubeY))
			{
				moveBlankCubeX = -1;
				moveBlankCubeY = -1;
			}
		}

		RemoveFalling(cube);

		if (debug)
		{
			UnityEngine.Debug.Log("CubeAtPosotion 1 cubedata[" + xCo + "," + yCo + "]=" + _cubeData[xCo, yCo]);
		}

		// Runs only once no cube is moving. The data is synced and the block flags are reset
		// first, so the match and slide checks see the settled board. A new match or slide returns
		// early, because its own landings will reach this point again. Victory is tested before
		// loss, so a move that meets both conditions counts as a win. lastMatchTime is updated
		// only when neither ends the game.
		if (HaveMovingCubes() == false)
		{
			_switching = false;

			MessageWindow.GetInstance().CheckNextTrainingStepForStage4();
			SyncCubeDatas();
			ResetBackgroundBlockFlags();
			CheckViewWindowMoving();

			if (CheckDisappearAll())
			{
				return;
			}
			CheckViewWindowMoving();

			// check if the bottom cube need to move down
			if (CheckEmptyCubeSlide())
			{
				return;
			}

			if (_checkFruitsMovingFlag)
			{
				_pendingCheckFruitsMoveFlag = true;
				_pendingCheckFruitsFrameIndex = 0;

				CheckUFORevert();
				CheckIceHeartRevert();
			}

			if (StageManager.GetInstance().CheckVictory())
			{
				GameVictoryPending();

				if (debug)
				{
					UnityEngine.Debug.Log("CubeAtPosotion 1 GameVictoryPending");
				}
				return;
			}

			if (StageManager.GetInstance().CheckLose())
			{
				GameLosePending();
				if (debug)
				{
					UnityEngine.Debug.Log("CubeAtPosotion 1 GameLosePending");
				}
				UnityEngine.Debug.Log("CubeAtPosotion   CheckLose  TRUE");
				return;
			}

			lastMatchTime = System.DateTime.Now;
		}

		// The switch-availability check is rescheduled from frame index 0 after every landing that
		// gets this far.
		_pendingCheckIfCanSwitch = true;
		_pendingCheckFrameIndex = 0;

		if (debug)
		{
			UnityEngine.Debug.Log("CubeAtPosotion  leave");
		}
	}

	/// <summary>
	/// Both coordinates are stored, but only the Y coordinate is exposed, through
	/// SuperPowerBlockPosY.
	/// </summary>
	public void NotifySuperPowerBlockPos(int xCo, int yCo)
	{
		_superPowerBlockPosX = xCo;
		_superPowerBlockPosy = yCo;
	}

	public int SuperPowerBlockPosY
	{
		get
		{
			return _superPowerBlockPosy;
		}
	}


	/// <summary>
	/// Does nothing once play has stopped or when the text is empty. Otherwise it adds a label
	/// under _powerPanel at the given local position with z -10, starting at scale 0. The label has
	/// depth 100, a rise offset of 80, and 0.4 s in and 0.4 s hold.
	/// </summary>
	public void ShowGameTextAt(float xCo, float yCo, string str)
	{
		if (_gamePlaying == false)
		{
			return;
		}

		if (str.Equals(string.Empty) == false)
		{
			UnityEngine.GameObject tempText = UnityEngine.Object.Instantiate<UnityEngine.GameObject>(gameTextPrefab);
			tempText.transform.parent = _powerPanel.transform;
			tempText.transform.localScale = new UnityEngine.Vector3(0, 0, 0);
			tempText.transform.localPosition = new UnityEngine.Vector3(xCo, yCo, -10.0f);

			LabelUpInDownOut label = tempText.GetComponent(typeof(LabelUpInDownOut)) as LabelUpInDownOut;
			label.LabelText = str;
			label.Depth = 100;
			label.InYOffsetPos = 80;
			label.InTime = 0.30f + 0.1f;
			label.LastTime = 0.30f + 0.1f;
		}
	}

	/// <summary>
	/// Shows a background sprite and a label at the same point: (320, 420) minus the panel's local
	/// position, which is (320, 420) in the panel parent's space when the panel is unscaled. For
	/// example, with the panel at (20, 60) both children sit at (300, 360). The label's depth of 35
	/// is above the sprite's 34, and the label stays 0.55 s against the sprite's 0.4 s.
	/// </summary>
	public void ShowGameText(string str)
	{
		if (_gamePlaying == false)
		{
			return;
		}

		UnityEngine.Debug.Log("ShowGameText  enter str=" + str);
		if (str.Equals(string.Empty) == false)
		{
			UnityEngine.GameObject tempText = UnityEngine.Object.Instantiate<UnityEngine.GameObject>(victorySpritePrefab);
			tempText.transform.parent = _powerPanel.transform;
			tempText.transform.localScale = new UnityEngine.Vector3(0, 0, 0);
			tempText.transform.localPosition = new UnityEngine.Vector3(320 - _powerPanel.transform.localPosition.x, 
			                                                           420 - _powerPanel.transform.localPosition.y, -10.0f);
			SpriteUpInDownOut1 sprite = tempText.GetComponent(typeof(SpriteUpInDownOut1)) as SpriteUpInDownOut1;
			sprite.SpriteName = "ComboTextBg";
			sprite.Depth = 34;
			sprite.InYOffsetPos = 1;
			sprite.InTime = 0.30f + 0.1f;
			sprite.LastTime = 0.30f + 0.1f;

			tempText = UnityEngine.Object.Instantiate<UnityEngine.GameObject>(gameTextPrefab);
			tempText.transform.parent = _powerPanel.transform;
			tempText.transform.localScale = new UnityEngine.Vector3(0, 0, 0);
			tempText.transform.localPosition = new UnityEngine.Vector3(320 - _powerPanel.transform.localPosition.x, 
			                                                           420 - _powerPanel.transform.localPosition.y, -10.0f);
			LabelUpInDownOut label = tempText.GetComponent(typeof(LabelUpInDownOut)) as LabelUpInDownOut;
			label.LabelText = str;
			label.Depth = 35;
			label.InYOffsetPos = 80;
			label.InTime = 0.30f + 0.1f;
			label.LastTime = 0.30f + 0.25f;
		}
	}
}
