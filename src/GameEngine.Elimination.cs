/*
 * Runs tap-to-eliminate logic on a grid held twice: _cubeData holds the cube objects and _data
 * their type codes, and most checks keep to a ten-row window starting at _currentWindowStartRow.
 * Connected groups are found by recursive four-way flood fills. Selection and hint fills mark
 * visited cubes with Focus, and power-tip fills use PowerTipsTargetCube, so ClearSelection or
 * ResetAllCubesPowerTipsFlag must clear those marks before a fresh fill. DoElimination turns group
 * size and stage into a power code, then destroys cubes step by step. Other helpers swap two
 * cubes, test cells through the reflection arrays and clear background panels.
 */
using UnityEngine;

public partial class GameEngine : MonoBehaviour{
	
	// Do one elimination logic.
	private void DoElimination(int blocksNum, GameCube clickedCubeScript)
	{
		GameCube script;
		
		int eggPowerNum = 0;
		
		
		// do a pre iteration
		int preIterationCount = 0;
		// Counts cubes already marked Focus, from the window start down to the last row.
		for(int i = _currentWindowStartRow; i < row; i++)
		{
			for(int j = 0; j < colum; j++)
			{
				if(_cubeData[i,j] != null)
				{
					script = (GameCube) _cubeData[i, j].GetComponent(typeof(GameCube));
					if(script.Focus == true)
					{
						++preIterationCount;
					}
				}
			}
		}
		
		// check the elimination num
		int blocksPower = 0;
		// Group size and stage pick the power code, largest threshold first. E.g. 10 cubes at
		// stage 3 fail the first two tests (10 < 11, stage 3 < 4) and get 13, while 4 cubes, or
		// stage 1, leave 0.
		if(blocksNum >= 11 && UserManager.GetInstance().Stage >= 5)
		{
			blocksPower = 14;
		}
		else if(blocksNum >= 9 && UserManager.GetInstance().Stage >= 4)
		{
			blocksPower = 15;
		}
		else if(blocksNum >= 7  && UserManager.GetInstance().Stage >= 3)
		{
			blocksPower = 13;
		}
		else if(blocksNum >= 5 && UserManager.GetInstance().Stage >= 2)
		{
			// In the 5-or-more tier, a power-tips target of type 3 forces 11 and type 2 forces 12;
			// any other type, or a missing clicked cube or target, falls to a coin flip.
			int tipsType = (clickedCubeScript != null && clickedCubeScript.PowerTipsTargetCube != null) ? clickedCubeScript.PowerTipsTargetCube.PowerTipsType : 0;
			// Random.Range with int arguments excludes the upper bound, so it yields 1 or 2, each
			// equally likely.
			if(tipsType == 3 || (tipsType != 2 && Random.Range(1, 3) == 1))
			{
				blocksPower = 11;
			}
			else
			{
				blocksPower = 12;
			}
		}
		
		// iterate until none to destory remains.
		while (true) 
		{
			// DoEliminationOneCube returns true while there is more to destroy, so the loop ends
			// only on its first false result.
			if(DoEliminationOneCube(blocksPower, clickedCubeScript)) 
			{

			}
			else
			{
				break;
			}
		}
		// The timestamp is taken after the loop. The coroutine is started by name, so the method
		// it names must stay on this MonoBehaviour under exactly DestroyingCubesStopCo.
		destroyingTime = System.DateTime.Now;
		StartCoroutine("DestroyingCubesStopCo");
	}
	
	// The cube is focused now. Return the number of cubes can eliminate around this one.
	private int CheckCanEliminate(int xCo, int yCo, int type)
	{
		// Flood fill over the ten-row window: each matching, unfocused, non-power, non-mud cube
		// counts one and its four neighbours are tried, so an L of three same-type cubes returns
		// 3. Focus stays set afterwards, so cubes still focused from an earlier fill count as
		// already visited.
		int retVal = 0;
		if(xCo < _currentWindowStartRow ||
			xCo >= _currentWindowStartRow + 10)
		{
			return retVal;
		}
		if(yCo < 0 ||
			yCo >= colum)
		{
			return retVal;
		}
		if(_cubeData[xCo, yCo] == null)
		{
			return retVal;
		}
		
		GameCube script;
		script = (GameCube) _cubeData[xCo, yCo].GetComponent(typeof(GameCube));
		if(script.IsPowerCube())
		{
			// power.
			return retVal;
		}
		if(script.IsMusked())
		{
			// mud cube can not be eliminate.
			return retVal;
		}
		
		if(_data[xCo,yCo] != type)
		{
			return retVal;
		}
		if(script.Focus == true)
		{
			return retVal;
		}
		++retVal;
		// Focus is set before recursing; otherwise two neighbours would keep revisiting each other
		// without end.
		script.Focus = true;
		retVal += CheckCanEliminate(xCo - 1, yCo, type);
		retVal += CheckCanEliminate(xCo + 1, yCo, type);
		retVal += CheckCanEliminate(xCo, yCo - 1, type);
		retVal += CheckCanEliminate(xCo, yCo + 1, type);
		
		return retVal;
	}
	
	private int CheckHintCanEliminate(int xCo, int yCo, int type)
	{
		// Hint version of the flood fill, over the whole grid rather than the window; it does not
		// exclude mud cubes, and it calls ShowHint on every cube it counts.
		int retVal = 0;
		if(xCo < 0 || xCo >= row)
		{
			return retVal;
		}
		if(yCo < 0 || yCo >= colum)
		{
			return retVal;
		}
		if(_cubeData[xCo, yCo] == null)
		{
			return retVal;
		}
		
		GameCube script;
		script = (GameCube) _cubeData[xCo, yCo].GetComponent(typeof(GameCube));
		if(script.IsPowerCube())
		{
			// power.
			return retVal;
		}
		if(_data[xCo,yCo] != type)
		{
			return retVal;
		}
		if(script.Focus == true)
		{
			return retVal;
		}
		
		++retVal;
		script.Focus = true;
		// Focus stays set after a hint fill, so it must be cleared before a real selection fill
		// runs.
		script.ShowHint();
		retVal += CheckHintCanEliminate(xCo - 1, yCo, type);
		retVal += CheckHintCanEliminate(xCo + 1, yCo, type);
		retVal += CheckHintCanEliminate(xCo, yCo - 1, type);
		retVal += CheckHintCanEliminate(xCo, yCo + 1, type);
		
		return retVal;
	}
	
	/// <summary>
	/// Whole-grid type test that rejects empty cells and mud cubes but, unlike CubeOfType1, accepts
	/// power cubes.
	/// </summary>
	private  bool CubeOfType(int xCo, int yCo, int type)
	{
		if(xCo < 0 || xCo >= row)
		{
			return false;
		}
		if(yCo < 0 || yCo >= colum)
		{
			return false;
		}
		
		if(_cubeData[xCo, yCo] == null)
		{
			return false;
		}
		
		GameCube script;
		script = (GameCube) _cubeData[xCo, yCo].GetComponent(typeof(GameCube));
		if(script.IsMusked())
		{
			// mud cube can not be eliminate.
			return false;
		}
		
		return _data[xCo,yCo] == type;
	}
	
	/// <summary>
	/// Window-limited type test that also rejects power cubes, accepting the same cells
	/// CheckCanEliminate would, minus its Focus check.
	/// </summary>
	private  bool CubeOfType1(int xCo, int yCo, int type)
	{
		if(xCo < _currentWindowStartRow ||
			xCo >= _currentWindowStartRow + 10)
		{
			return false;
		}
		if(yCo < 0 || yCo >= colum)
		{
			return false;
		}
		
		if(_cubeData[xCo, yCo] == null)
		{
			return false;
		}
		
		GameCube script;
		script = (GameCube) _cubeData[xCo, yCo].GetComponent(typeof(GameCube));
		if(script.IsMusked())
		{
			// mud cube can not be eliminate.
			return false;
		}
		if(script.IsPowerCube())
		{
			// power cube can not be eliminate.
			return false;
		}
		
		return _data[xCo,yCo] == type;
	}
	
	// Inputs and callbacks.
	public bool NotifyClickCube(int xCo, int yCo, GameObject cube)
	{
		// Rejects the press in several cases: while a switch is running, before init finishes
		// (unless the training banner shows), with no moves left, when a win or loss is pending,
		// while not playing, or while the cell is destroying. Every path returns false; passing
		// all gates only records the pressed cell for a later Switch.
		if(_switching)
		{
			return false;
		}
		
		if(!gameInitFinished && !MessageWindow.GetInstance().IsShowTrainingBanner())
		{
			return false;
		}
		if(StageManager.GetInstance().StageMoves <= 0)
		{
			// the cube can not be switch.
			return false;
		}
		// pending game vic.
		if(_pendingGameLose || _pendingGameVictory)
		{
			return false;
		}
		
		if(victoryAnimingFlag || _gamePendingV)
		{
			return false;
		}
		if(!_gamePlaying)
		{
			return false;
		}
		if(ISDestroying(xCo, yCo))
		{
			// the cube is destroying.
			return false;
		}
		
		_pressedCubeX = xCo;
		_pressedCubeY = yCo;
		
		return false;
	}
	
	/// <summary>
	/// Clears Focus across the whole grid, not just the window, so the next flood fill or hint
	/// starts fresh.
	/// </summary>
	public void ClearSelection()
	{
		for(int i = 0; i < row; ++i) 
		{
			for(int j = 0; j < colum; ++j)
			{
				if(_cubeData[i, j] != null)
				{
					GameCube script;
					script = (GameCube) _cubeData[i, j].GetComponent(typeof(GameCube));
					script.Focus = false;
				}
			}
		}
	}
	
	// Prepare the switching and the actural switching.
	private  void ReSwitch()
	{
		
		// Swaps back the pair recorded by the last Switch; _switchingPass is true here, where
		// Switch sets it false.
		_switching = true;
		_switchingPass = true;
		_switchingCount = 0;
				
		if(_cubeData[_switchingCube1X, _switchingCube1Y] == null)
		{
			return;
		}
		if(_cubeData[_switchingCube2X, _switchingCube2Y] == null)
		{
			return;
		}
		
		// Cube 1.
		GameCube script = (GameCube) _cubeData[_switchingCube1X, _switchingCube1Y].GetComponent(typeof(GameCube));
		script.SetGameCoordinate(_switchingCube2X, _switchingCube2Y);
		script.StartMoveSwitch();
		// Both cells hold -2 in _data while the cubes move, until the cells are written again.
		_data[_switchingCube1X, _switchingCube1Y] = -2;
		
		// Cube 2.
		script = (GameCube) _cubeData[_switchingCube2X, _switchingCube2Y].GetComponent(typeof(GameCube));
		script.SetGameCoordinate(_switchingCube1X, _switchingCube1Y);
		script.StartMoveSwitch();
		_data[_switchingCube2X, _switchingCube2Y] = -2;
		
		MusicManager.GetInstance().PlaySE(SEList.XJ,100,2);
	}
	
	/// <summary>
	/// Starts a swap between the pressed cell and (xCo, yCo): each cube takes the other's game
	/// coordinate and starts moving, and both coordinate pairs are saved so ReSwitch can reverse
	/// it. If either cell is empty, nothing changes, not even the switching flags.
	/// </summary>
	private void Switch(int xCo, int yCo)
	{		
		if(_cubeData[_pressedCubeX, _pressedCubeY] == null ||
			_cubeData[xCo, yCo] == null)
		{
			Debug.Log("Switch   one null");
			return;
		}
		// The combo count restarts with every player swap.
		matchCombo = 0;
		_switching = true;
		_switchingPass = false;
		_switchingCube1X = _pressedCubeX;
		_switchingCube1Y = _pressedCubeY;
		_switchingCube2X = xCo;
		_switchingCube2Y = yCo;
		_switchingCount = 0;
		
		// Cube 1.
		GameCube script = (GameCube) _cubeData[_pressedCubeX, _pressedCubeY].GetComponent(typeof(GameCube));
		script.SetGameCoordinate(xCo, yCo);
		script.StartMoveSwitch();
		_data[_pressedCubeX, _pressedCubeY] = -2;
		
		// Cube 2.
		script = (GameCube) _cubeData[xCo, yCo].GetComponent(typeof(GameCube));
		script.SetGameCoordinate(_pressedCubeX, _pressedCubeY);
		script.StartMoveSwitch();
		_data[xCo, yCo] = -2;
	}
	
	/// <summary>
	/// Destroys whatever sits at one cell that lies in both the grid and the window. Returns the
	/// cube's OutputNum when its type is 7 or less and counted by the stage's gather goal, else 0.
	/// </summary>
	private int DestroyCube(int xCo, int yCo, int delayFrames = 0, GameCube lastScript = null)
	{
		int retVal = 0;
		if(xCo < 0 || xCo >= row)
		{
			return 0;
		}
		if(yCo < 0 || yCo >= colum)
		{
			return 0;
		}
		if(xCo < _currentWindowStartRow ||
			xCo >= _currentWindowStartRow + 10)
		{
			return 0;
		}
		
		if(_cubeData[xCo, yCo] == null)
		{
			// An empty cell with a blank background block turns gold instead, and its tile sprite,
			// if any, becomes opaque white; in SJQMode the sprite also switches to CubeBg4.
			if(StageManager.GetInstance().BackgroundBlockBlank(xCo, yCo))
			{
				StageManager.GetInstance().SetBackgroundGold(xCo, yCo);
				if(_backgroundTileBlockSprite[xCo, yCo] != null)
				{
					if(SJQMode)
					{
						_backgroundTileBlockSprite[xCo, yCo].spriteName = "CubeBg4";
					}
					_backgroundTileBlockSprite[xCo, yCo].color = new Color(1,1,1,1);
					_backgroundTileBlockSprite[xCo, yCo].MarkAsChanged();
				}
			}
		}
		else
		{
			GameCube script = (GameCube) _cubeData[xCo, yCo].GetComponent(typeof(GameCube));
			if(script.GetCubeType() <= 7 && 
				StageManager.GetInstance().IsCubeTypeInGather(script.GetCubeType()))
			{
				retVal = script.OutputNum;
			}
			// Power cubes keep their existing FruitScore so a repeat destroy does not overwrite
			// it; others get FRUIT_BASE_SCORE + 10 * scoreFactor, e.g. base plus 30 when
			// scoreFactor is 3.
			if(script.IsPowerCube())
			{
				// power.
				// do nothing for repeatedly destroy.
			}
			else
			{
				script.FruitScore = FRUIT_BASE_SCORE + 10 * scoreFactor;
			}
			// The caller's script is handed on as LastEggScript before the normal destroy starts.
			script.LastEggScript = lastScript;
			script.DestroyMeNormal(0);
		}
		
		return retVal;
	}
	
	/// <summary>
	/// Type test on the reflection arrays. Returns false out of bounds, for a null or non-positive
	/// entry, while moving, and for a super bomb or mud cube; otherwise it matches _data directly
	/// or through the cube's own IsBombOfCubeType. Unlike IsCubeOfType it admits destroying eggs
	/// and chain-locked cubes.
	/// </summary>
	private bool IsCubeOfTypeExDestroying(int xCo, int yCo, int type)
	{
		if(xCo < 0 || xCo >= row)
		{
			return false;
		}
		if(yCo < 0 || yCo >= colum)
		{
			return false;
		}
		if(cubesScriptReflection[xCo, yCo] == null)
		{
			return false;
		}
		if(cubesTypeReflection[xCo, yCo] <= 0)
		{
			return false;
		}
		if(cubesScriptReflection[xCo, yCo].IsMoving())
		{
			return false;
		}
		if(cubesScriptReflection[xCo, yCo].IsPowerSuperBomb())
		{
			return false;
		}
		
		if(cubesScriptReflection[xCo, yCo].IsMusked())
		{
			// mud cube can not be eliminate.
			return false;
		}
		
		return _data[xCo,yCo] == type || cubesScriptReflection[xCo, yCo].IsBombOfCubeType(type);
	}
	
	/// <summary>
	/// Maps the four codes 111, 136, 161 and 186 to 1, 2, 3 and 5 on both sides, then compares;
	/// e.g. (136, 2) matches, while (111, 136) becomes (1, 2) and does not.
	/// </summary>
	private bool IsBombOfCubeType(int type1, int type2)
	{
		if(type1 == 111)
			type1 = 1;
		if(type1 == 136)
			type1 = 2;
		if(type1 == 161)
			type1 = 3;
		if(type1 == 186)
			type1 = 5;
		if(type2 == 111)
			type2 = 1;
		if(type2 == 136)
			type2 = 2;
		if(type2 == 161)
			type2 = 3;
		if(type2 == 186)
			type2 = 5;
		return type1 == type2;
	}
	
	/// <summary>
	/// Same gates as IsCubeOfTypeExDestroying plus rejecting an egg cube that is destroying; the
	/// bomb test applies the local code mapping to _data instead of calling the cube's method.
	/// </summary>
	private bool IsCubeOfType2(int xCo, int yCo, int type)
	{
		if(xCo < 0 || xCo >= row)
		{
			return false;
		}
		if(yCo < 0 || yCo >= colum)
		{
			return false;
		}
		if(cubesScriptReflection[xCo, yCo] == null)
		{
			return false;
		}
		if(cubesTypeReflection[xCo, yCo] <= 0)
		{
			return false;
		}
		if(cubesScriptReflection[xCo, yCo].IsMoving())
		{
			return false;
		}
		if(cubesScriptReflection[xCo, yCo].IsPowerSuperBomb())
		{
			return false;
		}
		if(cubesScriptReflection[xCo, yCo].IsEggCube() && cubesScriptReflection[xCo, yCo].IsDestroying())
		{
			return false;
		}
		if(cubesScriptReflection[xCo, yCo].IsMusked())
		{
			// mud cube can not be eliminate.
			return false;
		}
		return _data[xCo,yCo] == type || IsBombOfCubeType(_data[xCo, yCo], type);
	}
	
	/// <summary>
	/// Strictest of the reflection-array tests: it adds a chain-lock rejection to the gates of
	/// IsCubeOfType2 and uses the cube's own IsBombOfCubeType.
	/// </summary>
	private bool IsCubeOfType(int xCo, int yCo, int type)
	{
		if(xCo < 0 || xCo >= row)
		{
			return false;
		}
		if(yCo < 0 || yCo >= colum)
		{
			return false;
		}
		if(cubesScriptReflection[xCo, yCo] == null)
		{
			return false;
		}
		if(cubesTypeReflection[xCo, yCo] <= 0)
		{
			return false;
		}
		if(cubesScriptReflection[xCo, yCo].IsMoving())
		{
			return false;
		}
		if(cubesScriptReflection[xCo, yCo].IsPowerSuperBomb())
		{
			return false;
		}
		if(cubesScriptReflection[xCo, yCo].IsEggCube() && cubesScriptReflection[xCo, yCo].IsDestroying())
		{
			return false;
		}
		if(cubesScriptReflection[xCo, yCo].IsMusked())
		{
			// mud cube can not be eliminate.
			return false;
		}
		if(cubesScriptReflection[xCo, yCo].IsChainLock())
		{
			return false;
		}
		return _data[xCo,yCo] == type || cubesScriptReflection[xCo, yCo].IsBombOfCubeType(type);
	}
	
	/// <summary>
	/// True only for an in-bounds cell holding a cube whose Trapped flag is set.
	/// </summary>
	private bool IsTrappedCube(int xCo, int yCo)
	{
		if(xCo < 0 || xCo >= row)
		{
			return false;
		}
		if(yCo < 0 || yCo >= colum)
		{
			return false;
		}
		if(_cubeData[xCo, yCo] == null)
		{
			return false;
		}
		GameCube cubeScript = (GameCube) _cubeData[xCo, yCo].GetComponent(typeof(GameCube));
		if(cubeScript.Trapped)
		{
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Hides both background panels when the first one exists, destroys every child of
	/// _backgroundPanel except the four named hint and label objects, then clears the tile and
	/// power panels.
	/// </summary>
	private void DestroyGameBackground()
	{
		if(_background1Panel != null)
		{
			_background1Panel.gameObject.SetActive(false);
			_backgroundTilePanel.gameObject.SetActive(false);
		}
		
		// The child count is read once; Unity's Destroy takes effect after the current frame's
		// update, so GetChild indices stay valid through the loop.
		int childTotal = _backgroundPanel.transform.childCount;
		for(int i = 0; i < childTotal; ++i)
		{
			if(_backgroundPanel.transform.GetChild(i).name.Equals("NOTHint"))
			{
				continue;
			}
			if(_backgroundPanel.transform.GetChild(i).name.Equals("NOTHintDrag"))
			{
				continue;
			}
			if(_backgroundPanel.transform.GetChild(i).name.Equals("NOTLabel"))
			{
				continue;
			}
			if(_backgroundPanel.transform.GetChild(i).name.Equals("NOTLabelBg"))
			{
				continue;
			}
			Destroy(_backgroundPanel.transform.GetChild(i).gameObject);
		}
		DestroyGameTileBackground();
	}

	/// <summary>
	/// Returns the cube's type code as text, or F for an empty cell.
	/// </summary>
	private string GetCubeTypeStringEx(int xCo, int yCo)
	{
		if(_cubeData[xCo, yCo] == null)
		{
			return "F";
		}
		GameCube script;
		script = (GameCube) _cubeData[xCo, yCo].GetComponent(typeof(GameCube));
		return script.GetCubeType().ToString();
	}
	
	public string GetCubeType(int x, int y)
	{
		// Joins three views of one cell with colons: the _data code, the cube object's type or F,
		// and the cubesTypeReflection entry.
		return _data[x, y] + ":" + GetCubeTypeStringEx(x, y)+":" + cubesTypeReflection[x, y];
	}
	
	public bool HasCubeObject(int x, int y)
	{
		return cubesScriptReflection[x, y] != null;
	}
	
	/// <summary>
	/// Walks the window from its bottom row up, clearing each cube's tip flag and target, which
	/// CheckPowerTips treats as its visited mark.
	/// </summary>
	public void ResetAllCubesPowerTipsFlag()
	{
		for(int i = _currentWindowStartRow + 10 - 1; i >= _currentWindowStartRow; --i)
		{
			for(int j = 0; j < colum; ++j)
			{
				if(_cubeData[i, j] == null)
				{
					continue;
				}
				GameCube script = (GameCube) _cubeData[i, j].GetComponent(typeof(GameCube));
				script.PowerTipsFlag = false;
				script.PowerTipsTargetCube = null;
			}
		}
	}
	
	public void HideAllCubesPowerTips()
	{
		for(int i = _currentWindowStartRow + 10 - 1; i >= _currentWindowStartRow; --i)
		{
			for(int j = 0; j < colum; ++j)
			{
				if(_cubeData[i, j] == null)
				{
					continue;
				}
				GameCube script = (GameCube) _cubeData[i, j].GetComponent(typeof(GameCube));
				script.HidePowerTips();
			}
		}
	}
	
	/// <summary>
	/// Rebuilds power tips after a reset. Each ordinary cube (type 6 or less) either starts a new
	/// group, which it flood-fills and sizes, or, if an earlier fill claimed it, shows its group
	/// owner's tip.
	/// </summary>
	public void UpdateAllCubesPowerTips()
	{
		ResetAllCubesPowerTipsFlag();
		
		for(int i = _currentWindowStartRow + 10 - 1; i >= _currentWindowStartRow; --i)
		{
			for(int j = 0; j < colum; ++j)
			{
				if(_cubeData[i, j] == null)
				{
					continue;
				}
				GameCube script = (GameCube) _cubeData[i, j].GetComponent(typeof(GameCube));
				
				if(script.GetCubeType() > 6)
				{
					continue;
				}
            	
				// Already claimed by an earlier fill: the tip follows the owner's PowerTipsType,
				// and 0 or less hides it.
				if(script.PowerTipsTargetCube != null)
				{
					script.PowerTipsFlag = true;
            		if(script.PowerTipsTargetCube.PowerTipsType > 0)
            		{
            			script.ShowPowerTips(script.PowerTipsTargetCube.PowerTipsType);
            		}
            		else
            		{
            			script.HidePowerTips();
            		}
					continue;
				}
				
				// The starting cube claims itself as target, so the rest of its group takes the
				// branch above when reached later.
				int blocksNum = CheckPowerTips(i, j, _data[i, j], script);
				script.PowerTipsTargetBlockNum = blocksNum;
				
				// Same thresholds as DoElimination, shown as tip types 6, 5, 1, then 3 or 2; e.g.
				// 8 cubes at stage 4 pass only the 7-cube test and show 1. The coin flip here is
				// separate from the one in DoElimination.
				if(blocksNum >= 11 && UserManager.GetInstance().Stage >= 5)
				{
					script.PowerTipsFlag = true;
					script.ShowPowerTips(6);
				}
				else if(blocksNum >= 9 && UserManager.GetInstance().Stage >= 4)
				{
					script.PowerTipsFlag = true;
					script.ShowPowerTips(5);
				}
				else if(blocksNum >= 7 && UserManager.GetInstance().Stage >= 3)
				{
					script.PowerTipsFlag = true;
					script.ShowPowerTips(1);
				}
				else if(blocksNum >= 5 && UserManager.GetInstance().Stage >= 2)
				{
					if(Random.Range(1, 3) == 1)
					{
						script.PowerTipsFlag = true;
						script.ShowPowerTips(3);
					}
					else
					{
						script.PowerTipsFlag = true;
						script.ShowPowerTips(2);
					}
				}
				else
				{
					script.PowerTipsFlag = true;
					script.HidePowerTips();
				}
			}
		}
	}
	
	private int CheckPowerTips(int xCo, int yCo, int type, GameCube target)
	{
		// Flood fill that marks each counted cube with PowerTipsTargetCube = target instead of
		// Focus, leaving selection state untouched; a cube that already has a target counts as
		// visited.
		int retVal = 0;
		if(xCo < _currentWindowStartRow ||
			xCo >= _currentWindowStartRow + 10)
		{
			return retVal;
		}
		if(yCo < 0 || yCo >= colum)
		{
			return retVal;
		}
		if(_cubeData[xCo, yCo] == null)
		{
			return retVal;
		}
		
		GameCube script;
		script = (GameCube) _cubeData[xCo, yCo].GetComponent(typeof(GameCube));
		if(script.IsPowerCube())
		{
			// power.
			return retVal;
		}
		if(script.IsMusked())
		{
			// mud cube can not be eliminate.
			return retVal;
		}
		
		if(_data[xCo,yCo] != type)
		{
			return retVal;
		}
		if(script.PowerTipsTargetCube != null)
		{
			return retVal;
		}
		
		++retVal;
		script.PowerTipsTargetCube = target;
		retVal += CheckPowerTips(xCo - 1, yCo, type, target);
		retVal += CheckPowerTips(xCo + 1, yCo, type, target);
		retVal += CheckPowerTips(xCo, yCo - 1, type, target);
		retVal += CheckPowerTips(xCo, yCo + 1, type, target);
		
		return retVal;
	}
	
	private void GamePostInit()
	{
		// At most one of the four blank-no-cube mud checks applies per cell, but the four frame
		// mud checks are independent, so one cell can get several SetBackgroundMud calls, applied
		// in order 1 to 4.
		for(int i = 0; i < row; ++i)
		{
			for(int j = 0; j < colum; ++j)
			{
				if(StageManager.GetInstance().BackgroundBlankNoCubeMud1(i, j))
				{
					StageManager.GetInstance().SetBackgroundMud1(i, j);
				}
				else if(StageManager.GetInstance().BackgroundBlankNoCubeMud2(i, j))
				{
					StageManager.GetInstance().SetBackgroundMud2(i, j);
				}
				else if(StageManager.GetInstance().BackgroundBlankNoCubeMud3(i, j))
				{
					StageManager.GetInstance().SetBackgroundMud3(i, j);
				}
				else if(StageManager.GetInstance().BackgroundBlankNoCubeMud4(i, j))
				{
					StageManager.GetInstance().SetBackgroundMud4(i, j);
				}
				
				if(StageManager.GetInstance().BackgroundFrameMud1(i, j))
				{
					StageManager.GetInstance().SetBackgroundMud1(i, j);
				}
				if(StageManager.GetInstance().BackgroundFrameMud2(i, j))
				{
					StageManager.GetInstance().SetBackgroundMud2(i, j);
				}
				if(StageManager.GetInstance().BackgroundFrameMud3(i, j))
				{
					StageManager.GetInstance().SetBackgroundMud3(i, j);
				}
				if(StageManager.GetInstance().BackgroundFrameMud4(i, j))
				{
					StageManager.GetInstance().SetBackgroundMud4(i, j);
				}
			}
		}
	}
	
	private bool IsWallOnBorder(int xCo, int yCo)
	{
		if(xCo < 0 || xCo >= row)
		{
			return false;
		}
		if(yCo < 0 || yCo >= colum)
		{
			return false;
		}
	
		// Checks four directions from the cell: before it and after it along the first index, then
		// before and after it along the second index. Returns true when every cell in any one
		// direction is a single wall. A direction with no cells counts as walled, so any edge cell
		// returns true; e.g. xCo = 0 leaves the first loop empty.
		bool hasOpening = false;
		for(int i = 0; i < xCo; ++i)
		{
			if(!StageManager.GetInstance().BackgroundWallSingle(i, yCo))
			{
				hasOpening = true;
			}
		}
		if(!hasOpening)
		{
			return true;
		}
		hasOpening = false;
		for(int i = xCo + 1; i < row; ++i)
		{
			if(!StageManager.GetInstance().BackgroundWallSingle(i, yCo))
			{
				hasOpening = true;
			}
		}
		if(!hasOpening)
		{
			return true;
		}
		hasOpening = false;
		for(int i = 0; i < yCo; ++i)
		{
			if(!StageManager.GetInstance().BackgroundWallSingle(xCo, i))
			{
				hasOpening = true;
			}
		}
		if(!hasOpening)
		{
			return true;
		}
		hasOpening = false;
		for(int i = yCo + 1; i < colum; ++i)
		{
			if(!StageManager.GetInstance().BackgroundWallSingle(xCo, i))
			{
				hasOpening = true;
			}
		}
		if(!hasOpening)
		{
			return true;
		}
		return false;
	}
	
	private bool NotValidCube(int xCo, int yCo)
	{
		// True for out-of-bounds cells and for cells whose background is a single wall or a sun.
		if(xCo < 0 || xCo >= row)
		{
			return true;
		}
		if(yCo < 0 || yCo >= colum)
		{
			return true;
		}
	
		if(StageManager.GetInstance().BackgroundWallSingle(xCo, yCo) ||
			StageManager.GetInstance().BackgroundSun(xCo, yCo))
		{
			return true;
		}
		
		return false;
	}
	
	private void DestroyGameTileBackground()
	{
		// Destroys every child of the tile and power panels except those named backgroundNot; the
		// deferred Destroy keeps the index loops valid here too.
		int childTotal = _backgroundTilePanel.transform.childCount;
		for(int i = 0; i < childTotal; ++i)
		{
			if(_backgroundTilePanel.transform.GetChild(i).name.Equals("backgroundNot"))
			{
				continue;
			}
			Destroy(_backgroundTilePanel.transform.GetChild(i).gameObject);
		}
		childTotal = _powerPanel.transform.childCount;
		for(int i = 0; i < childTotal; ++i)
		{
			if(_powerPanel.transform.GetChild(i).name.Equals("backgroundNot"))
			{
				continue;
			}
			Destroy(_powerPanel.transform.GetChild(i).gameObject);
		}
	}
	
	public void ShowVictoryParticle()
	{
	}
	
	public void HideVictoryParticle()
	{
	}
	public void ShowGameBackgroundParticle()
	{
	}
	
	public void HideGameBackgroundParticle()
	{
	}
}
