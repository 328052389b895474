/*
 * Handles the board's cube-power preview and the input checks around it. ShowShadowAt resets the
 * preview, then calls the row and column markers. Those markers share the shadowRowFlag and
 * shadowColumFlag arrays, which keep each line from being marked twice and end their mutual
 * recursion. The same marks feed the dragged-fruit count that drives the stage goal, because the
 * count reads back the shadow sprites' alpha. The other methods gate tile presses, route the back
 * key by current view, test cells for movability and frame borders, and remove focused cubes one
 * at a time; most of them read the shared _cubeData grid, bounded by row and colum.
 */
using System;
using UnityEngine;

public partial class GameEngine : MonoBehaviour
{
	// Shadow indicator (for cube power) related functions, variables
	// START
	public void ShowShadowAt(int xCo = -1, int yCo = -1)
	{
		// Negative coordinates, which are the defaults, fall back to the last drag cell, so
		// callers can refresh the preview without passing a cell.
		if (xCo < 0)
			xCo = _lastDragX;
		if (yCo < 0)
			yCo = _lastDragY;		
		
		SetAllCubePowerUnShadow();

		// With a count of one, only one line is marked: shadowDirect 1 marks row xCo, and any
		// other value marks column yCo.
		if (shadowPowerSelectedNum == 1) 
		{
			if(shadowDirect == 1)    // selected by row
				SetCubePowerShadowByRow(xCo);
			else
				SetCubePowerShadowByColum(yCo);
		}
		else if (shadowPowerSelectedNum > 1)
		{
			// Higher counts widen the cross around (xCo, yCo). Each step adds the row at xCo+1 if
			// it holds fruit, else the row at xCo-1, and the column at yCo-1 if it holds fruit,
			// else yCo+1. For example, count 4 at (3,5) marks row 3, column 5, row 4 or 2, and
			// column 4 or 6.
			switch(shadowPowerSelectedNum)
			{
			case 2:
				SetCubePowerShadowByRow(xCo);
				SetCubePowerShadowByColum(yCo);
				break;			

			case 3:
				SetCubePowerShadowByRow(xCo);
				SetCubePowerShadowByColum(yCo);
				// Odd counts add one extra line in a single direction, picked by lastShadowDirect:
				// 1 adds a row, and anything else adds a column.
				if(lastShadowDirect == 1)// row
				{
					if(HaveFruitInRow(xCo+1))
						SetCubePowerShadowByRow(xCo+1);
					else
						SetCubePowerShadowByRow(xCo-1);
				}
				else
				{
					if(HaveFruitInColum(yCo-1))
						SetCubePowerShadowByColum(yCo-1);
					else
						SetCubePowerShadowByColum(yCo+1);					
				}
				break;

			case 4:
				SetCubePowerShadowByRow(xCo);
				SetCubePowerShadowByColum(yCo);
				if(HaveFruitInRow(xCo+1))
					SetCubePowerShadowByRow(xCo+1);
				else
					SetCubePowerShadowByRow(xCo-1);
				
				if(HaveFruitInColum(yCo-1))
					SetCubePowerShadowByColum(yCo-1);
				else
					SetCubePowerShadowByColum(yCo+1);					
				break;

			case 5:
				SetCubePowerShadowByRow(xCo);
				SetCubePowerShadowByColum(yCo);
				if(HaveFruitInRow(xCo+1))
					SetCubePowerShadowByRow(xCo+1);
				else
					SetCubePowerShadowByRow(xCo-1);
				
				if(HaveFruitInColum(yCo-1))
					SetCubePowerShadowByColum(yCo-1);
				else
					SetCubePowerShadowByColum(yCo+1);					
				
				// Count 5 is count 4's four lines plus a row or column two away, chosen by
				// lastShadowDirect; counts 6 to 8 keep adding pairs at distances 2 and 3 in the
				// same way.
				if(lastShadowDirect == 1)// row
				{
					if(HaveFruitInRow(xCo+2))
						SetCubePowerShadowByRow(xCo+2);
					else
						SetCubePowerShadowByRow(xCo-2);
				}
				else
				{
					if(HaveFruitInColum(yCo-2))
						SetCubePowerShadowByColum(yCo-2);
					else
						SetCubePowerShadowByColum(yCo+2);					
				}
				break;

			case 6:
				SetCubePowerShadowByRow(xCo);
				SetCubePowerShadowByColum(yCo);
				if(HaveFruitInRow(xCo+1))
					SetCubePowerShadowByRow(xCo+1);
				else
					SetCubePowerShadowByRow(xCo-1);
				
				if(HaveFruitInColum(yCo-1))
					SetCubePowerShadowByColum(yCo-1);
				else
					SetCubePowerShadowByColum(yCo+1);					
				
				if(HaveFruitInRow(xCo+2))
					SetCubePowerShadowByRow(xCo+2);
				else
					SetCubePowerShadowByRow(xCo-2);
				
				if(HaveFruitInColum(yCo-2))
					SetCubePowerShadowByColum(yCo-2);
				else
					SetCubePowerShadowByColum(yCo+2);					
				break;

			case 7:
				SetCubePowerShadowByRow(xCo);
				SetCubePowerShadowByColum(yCo);
				if(HaveFruitInRow(xCo+1))
					SetCubePowerShadowByRow(xCo+1);
				else
					SetCubePowerShadowByRow(xCo-1);
				
				if(HaveFruitInColum(yCo-1))
					SetCubePowerShadowByColum(yCo-1);
				else
					SetCubePowerShadowByColum(yCo+1);					
				
				if(HaveFruitInRow(xCo+2))
					SetCubePowerShadowByRow(xCo+2);
				else
					SetCubePowerShadowByRow(xCo-2);
				
				if(HaveFruitInColum(yCo-2))
					SetCubePowerShadowByColum(yCo-2);
				else
					SetCubePowerShadowByColum(yCo+2);					
				
				if(lastShadowDirect == 1)// row
				{
					if(HaveFruitInRow(xCo+3))
						SetCubePowerShadowByRow(xCo+3);
					else
						SetCubePowerShadowByRow(xCo-3);
				}
				else
				{
					if(HaveFruitInColum(yCo-3))
						SetCubePowerShadowByColum(yCo-3);
					else
						SetCubePowerShadowByColum(yCo+3);					
				}
				break;

			case 8:
				SetCubePowerShadowByRow(xCo);
				SetCubePowerShadowByColum(yCo);
				if(HaveFruitInRow(xCo+1))
					SetCubePowerShadowByRow(xCo+1);
				else
					SetCubePowerShadowByRow(xCo-1);
				
				if(HaveFruitInColum(yCo-1))
					SetCubePowerShadowByColum(yCo-1);
				else
					SetCubePowerShadowByColum(yCo+1);					
				
				if(HaveFruitInRow(xCo+2))
					SetCubePowerShadowByRow(xCo+2);
				else
					SetCubePowerShadowByRow(xCo-2);
				
				if(HaveFruitInColum(yCo-2))
					SetCubePowerShadowByColum(yCo-2);
				else
					SetCubePowerShadowByColum(yCo+2);					
				
				if(HaveFruitInRow(xCo+3))
					SetCubePowerShadowByRow(xCo+3);
				else
					SetCubePowerShadowByRow(xCo-3);
				
				if(HaveFruitInColum(yCo-3))
					SetCubePowerShadowByColum(yCo-3);
				else
					SetCubePowerShadowByColum(yCo+3);					
				break;

			// Counts 9 to 16 mark every row and every column. A count that matches no label marks
			// nothing beyond the reset.
			case 9:
			case 10:
			case 11:
			case 12:
			case 13:
			case 14:
			case 15:
			case 16:
				for(int i=0; i<row; ++i)
				{
					SetCubePowerShadowByRow(i);
				}
				for(int i=0; i<colum; ++i)
				{
					SetCubePowerShadowByColum(i);
				}
				break;
			}
		}
		SetCubeCredits();	
	}
	
	/// <summary>
	/// Out-of-range or empty cells return false instead of throwing, so callers can probe
	/// neighbours of edge cells.
	/// </summary>
	private bool IsSelectedCube(int xCo, int yCo)
	{
		if (xCo<0 || xCo>=row)
			return false;
		if (yCo<0 || yCo>=colum)
			return false;
		
		if (_cubeData[xCo, yCo]==null)
			return false;
		
		GameCube cubeScript = _cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube;
		
		return cubeScript.Selected;
	}

	private bool IsPowerCube(int xCo, int yCo)
	{
		if (xCo<0 || xCo>=row)
			return false;
		if (yCo<0 || yCo>=colum)
			return false;

		if (_cubeData[xCo, yCo]==null)
			return false;
		
		GameCube cubeScript = _cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube;
		
		return cubeScript.IsPowerCube();
	}
	
	/// <summary>
	/// Marks every cell of row r. Each unselected power cube met in the row also marks its whole
	/// column, which can in turn mark more rows; this is how one power chains into others. An
	/// out-of-range r is ignored, so callers pass xCo±n unchecked.
	/// </summary>
	public void SetCubePowerShadowByRow(int r)
	{
		if (r<0 || r>=row)
			return ;

		// The flag is set before the loop, so a recursive column call that reaches this row again
		// stops here; without it, the two methods would recurse without end.
		if (shadowRowFlag[r])
			return ;		

		Debug.Log("SetCubePowerShadowByRow  r="+r);
		
		shadowRowFlag[r] = true;

		int i;
		for (i=0; i<colum; i++)
		{
			SetCubePowerShadow(r, i, true);
			
			// Selected power cubes do not spread the shadow; only unselected ones chain into their
			// column.
			if(IsPowerCube(r,i) && !IsSelectedCube(r,i))
				SetCubePowerShadowByColum(i);
		}		
	}
	
	/// <summary>
	/// Mirrors the row version: marks column c, spreads through unselected power cubes into their
	/// rows, and stops on the same shared flags.
	/// </summary>
	public void SetCubePowerShadowByColum(int c)
	{
		if (c<0 || c>=colum)
			return ;
		
		if (shadowColumFlag[c])
			return ;		
		
		Debug.Log("SetCubePowerShadowByColum  c="+c);
		
		shadowColumFlag[c] = true;
		
		int i;
		for (i=0; i<row; i++)
		{
			SetCubePowerShadow(i, c, true);

			if(IsPowerCube(i,c) && !IsSelectedCube(i,c))
				SetCubePowerShadowByRow(i);
		}		
	}
	
	/// <summary>
	/// Tints the cell's shadow sprite green at alpha 0.75, and only where a background block
	/// exists. GetFruitNumDraggedSelected treats alpha above 0.7 as marked, so this alpha must stay
	/// above that threshold.
	/// </summary>
	public void SetCubePowerShadow(int xCo, int yCo, bool _enable)
	{
		if (xCo<0 || xCo>=row)
			return ;
		
		if (yCo<0 || yCo>=colum)
			return ;

		if(_backgroundBlock[xCo,yCo] != null)
			_backgroundShadowBlock[xCo, yCo].color = new Color(0,0.5f,0.1f,0.75f);
	}
	
	public void SetAllCubePowerUnShadow()
	{
	}

	public int SelectedJewels
	{
		get { return _selectedJewels; }
	}

	public bool Stage3PowerFlag
	{
		get { return stage3PowerFlag; }
	}

	public bool Stage2PowerFlag
	{
		get { return stage2PowerFlag; }
	}

	/// <summary>
	/// Counts power effects in flight; each start call is paired with a stop call.
	/// </summary>
	public void NotifyCubePowerFlyStarted()
	{
		flyingCubePowerCount ++;
	}
	
	public void NotifyCubePowerFlyStopped()
	{
		flyingCubePowerCount --;

		// Once the count drops to zero on stage 3, the next training step is checked.
		// stage3PowerFlag is cleared on every stop call, not only the last.
		if(flyingCubePowerCount<=0 && UserManager.GetInstance().Stage == 3)
		{
			MessageWindow.GetInstance().CheckNextTrainingStepForStage3();
		}
		stage3PowerFlag = false;
	}
	
	/// <summary>
	/// Selects the bomb button for 1 and the brush button for any other value, activates or
	/// deactivates it, and sets both sprites to white when enabled or 40% grey when disabled.
	/// transform.Find also locates children of an inactive object, so the lookup works in both
	/// states.
	/// </summary>
	public void EnableButton(int bomb, bool enable)   // 1 - Bomb   2 - Brush
	{
		UISlicedSprite background;
		UISprite foreground;
		
		if(bomb == 1)
		{
			background = (UISlicedSprite)bombButton.transform.Find("Background").GetComponent(typeof(UISlicedSprite));
			foreground = (UISprite)bombButton.transform.Find("Foreground").GetComponent(typeof(UISprite));
			
			bombButton.gameObject.SetActive(enable);
			if(enable)
			{
				background.color = new Color(1,1,1,1);
				foreground.color = new Color(1,1,1,1);
			}
			else
			{
				background.color = new Color(0.4f,0.4f,0.4f,1);
				foreground.color = new Color(0.4f,0.4f,0.4f,1); 
			}
		}
		else
		{
			background = (UISlicedSprite)brushButton.transform.Find("Background").GetComponent(typeof(UISlicedSprite));
			foreground = (UISprite)brushButton.transform.Find("Foreground").GetComponent(typeof(UISprite));
			
			brushButton.gameObject.SetActive(enable);
			if(enable)
			{
				background.color = new Color(1,1,1,1);
				foreground.color = new Color(1,1,1,1);
			}
			else
			{
				background.color = new Color(0.4f,0.4f,0.4f,1);
				foreground.color = new Color(0.4f,0.4f,0.4f,1); 
			}
		}
	}
	// Shadow indicator (for cube power) related functions, variables
	// END
	
	void FixedUpdate()
	{
	}
	
	/// <summary>
	/// Zeros the five per-type amounts that GetPowerAmtType reads back by type number.
	/// </summary>
	private void ReinitPowerAmtType()
	{
		powerAmtType1 = 0;
		powerAmtType2 = 0;
		powerAmtType3 = 0;
		powerAmtType4 = 0;
		powerAmtType5 = 0;
	}

	/// <summary>
	/// Maps types 1 to 5 onto their fields; any other value, including 0, returns 0.
	/// </summary>
	private int GetPowerAmtType(int pType)
	{
		switch(pType)
		{
			case 1:
			return powerAmtType1;
			
			case 2:
			return powerAmtType2;
			
			case 3:
			return powerAmtType3;
			
			case 4:
			return powerAmtType4;
			
			case 5:
			return powerAmtType5;
			
			default:
			return 0;
		}	
	}

	/// <summary>
	/// Sums OutputNum of same-type fruit in rows from _currentWindowStartRow to the last row, in
	/// two passes. The first adds selected cubes; the second adds unselected cubes on a
	/// shadow-marked cell. Splitting on Selected keeps a selected cube under a shadow from being
	/// counted twice. For example, two selected apples worth 1 and one shadowed apple worth 3 give
	/// 5.
	/// </summary>
	private int GetFruitNumDraggedSelected()
	{
		int res = 0;
		
		foreach (GameObject cubeObject in allCubes)
		{
			GameCube cubeScript = cubeObject.GetComponent(typeof(GameCube)) as GameCube;
			// Cubes above the window start row, or beyond the last row, are left out of the total.
			if(cubeScript.GetCOX() < _currentWindowStartRow || cubeScript.GetCOX() >= row)
				continue;
			if(cubeScript.Selected && IsTheSameType(cubeScript.GetCubeType(),_selectedJewelType))
			{
				res += cubeScript.OutputNum;
			}
		}
		
		for (int i = _currentWindowStartRow; i < row; ++i)
		{
			for (int j = 0; j < colum; ++j)
			{
				// Only shadow sprites with alpha over 0.7 count; the 0.75 tint from
				// SetCubePowerShadow passes this test.
				if(_backgroundShadowBlock[i,j] != null && _backgroundShadowBlock[i,j].alpha > 0.7f && _cubeData[i,j] != null)
				{
					GameCube cubeScript = _cubeData[i,j].GetComponent(typeof(GameCube)) as GameCube;
					
					if(!cubeScript.Selected && IsTheSameType(cubeScript.GetCubeType(),_selectedJewelType))
					{
						res += cubeScript.OutputNum;
					}					
				}
			}
		} 
		return res;
	}
	
	/// <summary>
	/// In stage mode 9, moves ColorSeqCount to the next target once the recomputed total reaches
	/// the current one. For example, a target of 5 with 6 counted advances by exactly one entry per
	/// call.
	/// </summary>
	private void UpdateFruitNumDragged(int count)
	{
		if(StageManager.GetInstance().StageMode != 9)
			return;
		
		if(StageManager.GetInstance().GetColorSeq(StageManager.GetInstance().ColorSeqCount) <= GetFruitNumDraggedSelected())
			StageManager.GetInstance().ColorSeqCount ++;			
	}
	
	private void ShowFruitNumDragged(float x,float y)
	{
		// Only for fruit story mode:
		if(StageManager.GetInstance().StageMode != 9)
			return;
		
		Vector3 temp = GetCubePosition(_lastDragX, _lastDragY);
		int dragged = GetFruitNumDraggedSelected();
		
		// A total of zero or less hides the label rather than showing "0/n".
		if(dragged <= 0)
		{
			HideFruitNumDragged();
			return;
		}
		
		_fruitsNumDraggedLabel.alpha = 1;
		_fruitNumDraggedBgSprite.alpha = 1;

		// The text reads counted/target, for example "4/10" with 4 collected toward a target of
		// 10.
		_fruitsNumDraggedLabel.text = dragged.ToString()+"/"+StageManager.GetInstance().GetColorSeq(StageManager.GetInstance().ColorSeqCount);
		
		// On the last row, the label sits half a tile below the cell; elsewhere it sits half a
		// tile above. The background takes the label's z, so both stay on one layer.
		if(_lastDragX == row-1)
		{
			_fruitsNumDraggedLabel.transform.localPosition = new Vector3(temp.x, temp.y - tileHeight/2, _fruitsNumDraggedLabel.transform.localPosition.z);
			_fruitNumDraggedBgSprite.transform.localPosition = new Vector3(temp.x, temp.y - tileHeight/2, _fruitsNumDraggedLabel.transform.localPosition.z);
		}
		
		else
		{
			_fruitsNumDraggedLabel.transform.localPosition = new Vector3(temp.x, temp.y + tileHeight/2, _fruitsNumDraggedLabel.transform.localPosition.z);
			_fruitNumDraggedBgSprite.transform.localPosition = new Vector3(temp.x, temp.y + tileHeight/2, _fruitsNumDraggedLabel.transform.localPosition.z);
		}
	}
	
	/// <summary>
	/// Hides by alpha rather than deactivating, so ShowFruitNumDragged only has to restore alpha to
	/// 1.
	/// </summary>
	private void HideFruitNumDragged()
	{
		_fruitsNumDraggedLabel.alpha = 0;
		_fruitNumDraggedBgSprite.alpha = 0;
	}

	#region IOS_FLAG
	/// <summary>
	/// OnGUI can run several times a frame, so the key-down is latched in escPressed and acted on
	/// at key-up. Clearing the flag first makes one release act once.
	/// </summary>
	void OnGUI()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			escPressed = true;
		}
		
		if (Input.GetKeyUp(KeyCode.Escape)&&escPressed)
		{
			escPressed = false;
			// Order of precedence: an open message window closes first, then the stage view, and
			// only then does the current view decide.
			if(MessageWindow.GetInstance().IsMessageWindowOn())
			{
				if (SettingManager.GetInstance().IsSEEnable())
				{
					MusicManager.GetInstance().PlayButtonClickSound();	
				}
				MessageWindow.GetInstance().Hide();
			}
			else if(MainView.GetInstance().IsStageViewShow())
			{
				if (SettingManager.GetInstance().IsSEEnable())
				{
					MusicManager.GetInstance().PlayButtonClickSound();	
				}
				MainView.GetInstance().HideStageView();
			}
			else
			{

				// In view 2, the pause window opens only while the game timer is playing and there
				// is no splash, pending end or window scroll. Views 3, 5, 7 and 8 ignore the key.
				switch(UIManager.GetInstance().CurrentView())
				{
				case UIManager.GAME_VIEW:
					if(GetInstance().Splashing)
						return;
					if(GetInstance().GamePendingEnd())
						return;
					if(!GetInstance().GameTimePlaying())
						return;
					if(GetInstance().IsViewWindowMoving())
						return;
					if (SettingManager.GetInstance().IsSEEnable())
					{
						MusicManager.GetInstance().PlayButtonClickSound();	
					}
					MessageWindow.GetInstance().ShowPauseWindow();
					return;
				case 3:
				case UIManager.SHOP_VIEW:
				case 7:
				case 8:
					return;
				case UIManager.ABOUT_VIEW:
					if (SettingManager.GetInstance().IsSEEnable())
					{
						MusicManager.GetInstance().PlayButtonClickSound();	
					}
					// View 4 switches to the main menu view.
					UIManager.GetInstance().ShowView(UIManager.MAIN_MENU_VIEW);					
					return;
				case UIManager.MAP_PANEL_VIEW:
				case UIManager.MAIN_MENU_VIEW:
					if (SettingManager.GetInstance().IsSEEnable())
					{
						MusicManager.GetInstance().PlayButtonClickSound();	
					}
					// In views 1 and 13, an open stage view is closed together with the
					// leaderboard panel; otherwise a quit prompt of message type 8 is shown.
					if (MainView.GetInstance().IsStageViewShow())
					{
						MainView.GetInstance().HideStageView();
						FacebookLeaderboardPannel.GetInstance().HideWindow();
					}
					else 
					{
						MessageWindow.GetInstance().ShowMessage("Quit game?", "Are you sure to quit game?", 8);
					}
					return;
				default:
					return;
				}
			}
		}
	}
	#endregion
	
	public void NotifyCubeRelease(int xCo, int yCo)
	{
		// A release only restamps lastMatchTime, the same as an accepted press.
		lastMatchTime = DateTime.Now;
	}
	
	/// <summary>
	/// Records the pressed cell first, so _pressedCubeX and _pressedCubeY update even when the
	/// press is then rejected. The checks run in order, and the first failure returns: game not
	/// playing, lose animation, no moves left, row outside the ten-row window, victory animation,
	/// window scrolling, pending end, moving or destroying cubes, chained cell, or a lose
	/// condition. Only a press that passes every check restamps lastMatchTime.
	/// </summary>
	public void NotifyCubePress(int xCo, int yCo, GameCube cubeS, Vector3 startP)
	{
		bool isPrintDebugMessage = false;
		if(isPrintDebugMessage)
			Debug.Log("NotifyCubePress  ["+xCo+","+yCo+"]");
		
		_pressedCubeX = xCo;
		_pressedCubeY = yCo;
		
		if (!_gamePlaying)
		{
			return ;
		}
			
		if (_loseAnimingFlag)
			return;
		if (StageManager.GetInstance().StageMoves <= 0)
		{
			// With no moves left, the loss check runs only when none is already pending, so
			// GameLosePending is not triggered twice.
			if (!StageManager.GetInstance().IsPendingCheckLose() && 
				StageManager.GetInstance().CheckLose())
			{
				GameLosePending();
			}
			return;
		}
		// The window spans ten rows from its start; for example, a start of 4 accepts rows 4 to
		// 13.
		if (xCo < _currentWindowStartRow
		|| xCo >= _currentWindowStartRow + 10)
		{
			return ;
		}
		if (victoryAnimingFlag||_victoryDialogAniming)
			return ;
		if (IsViewWindowMoving())
		{
			PrintDebugMessage("GameEngine NotifyCubePress ViewWindow moving");
			return ;
		}
		if (_pendingGameLose || _pendingGameVictory || _gamePendingV)
		{
			PrintDebugMessage("GameEngine NotifyCubePress _pendingGameVictory");
			return ;
		}
		
		if (HaveMovingCubesEx())
		{
			PrintDebugMessage("GameEngine NotifyCubePress HaveMovingCubes");				
			return ;
		}
		if (DestroyingCubes)
		{
			PrintDebugMessage("GameEngine NotifyCubePress DestroyingCubes");
			return ;
		}
		if (ISDestroying(xCo,yCo))
		{
			PrintDebugMessage("GameEngine NotifyCubePress ISDestroying(xCo,yCo)");
			return ;
		}
		if (IsCubeChained(xCo, yCo))
		{
			PrintDebugMessage("GameEngine NotifyCubePress BackgroundBlockDChain");
			return ;
		}
		if (StageManager.GetInstance().CheckLose())
		{
			GameLosePending();
			return ;
		}
		if(isPrintDebugMessage)
			Debug.Log("NotifyCubePressed  pressed xy=["+_pressedCubeX+","+_pressedCubeY+"]");
		lastMatchTime = DateTime.Now;
	}
	
	/// <summary>
	/// A cell can fall when it is in range and holds a non-fixed cube, read from
	/// cubesScriptReflection rather than _cubeData.
	/// </summary>
	public bool IsFallableCube(int xCo, int yCo)
	{
		if (xCo<0 || xCo>=row)
			return false;
		if (yCo<0 || yCo>=colum)
			return false;
		if (cubesScriptReflection[xCo,yCo]==null)
			return false;
		if (cubesScriptReflection[xCo,yCo].IsFixedCube())
			return false;
		
		return true;
	}
	
	public bool IsEmptyCube(int xCo, int yCo)
	{
		if (xCo<0 || xCo>row)
			return false;
		if (yCo<0 || yCo>colum)
			return false;
		
		// A cell counts as empty when StageManager reports no wall there and
		// HaveCubeWithTargetAbsolute finds no cube for it.
		if (StageManager.GetInstance().BackgroundBlockWall(xCo,yCo))
			return false;
		if (HaveCubeWithTargetAbsolute(xCo,yCo))
			return false;
		
		return true;
	}
	
	/// <summary>
	/// Returns true at the first movable cell in row r; an out-of-range r gives false because
	/// IsMovableCube checks bounds.
	/// </summary>
	public bool HaveMovableCubeRow(int r)
	{
		int i;
		for (i=0; i<colum; i++)
		{
			if (IsMovableCube(r,i))
				return true;
		}
		return false;
	}
	
	public bool HaveMovableCubeColum(int c)
	{
		int i;
		for (i=0; i<row; i++)
		{
			if (IsMovableCube(i,c))
				return true;
		}
		return false;		
	}
	
	/// <summary>
	/// A cube is movable when it exists and is none of the fixed, diamond, enemy, piggy, eggy, UFO,
	/// ball, sail boat or darts kinds. Each kind is ruled out by its own check, so a new immovable
	/// kind needs its own line here.
	/// </summary>
	public bool IsMovableCube(int xCo, int yCo)
	{
		if (xCo<0 || xCo>=row)
			return false;
		if (yCo<0 || yCo>=colum)
			return false;
		if (_cubeData[xCo,yCo]==null)
			return false;
		GameCube cubeScript = _cubeData[xCo,yCo].GetComponent(typeof(GameCube)) as GameCube;
		if (cubeScript.IsFixedCube())
			return false;
		if (cubeScript.IsDiamondCube())
			return false;
		if (cubeScript.IsEnemyCube())
			return false;
		if (cubeScript.IsPiggyCube())
			return false;
		if (cubeScript.IsEggyCube())
			return false;
		
		if (cubeScript.IsUFOCube())
			return false;
		if (cubeScript.IsBallCube())
			return false;		
		if (cubeScript.IsSailBoatCube())
			return false;		
		if (cubeScript.IsDartsCube())
			return false;
		return true;
	}
	
	/// <summary>
	/// Decides whether the cube is leftmost among the draggable cubes targeting its row. It
	/// compares live localPosition x rather than grid columns, so cubes mid-drag are judged where
	/// they are drawn. When the cube itself is a diamond cube, every candidate is skipped and the
	/// result is true.
	/// </summary>
	private bool IsMostLeftCube(GameCube cubeScript)
	{
		GameCube cubeScriptCheck;
		
		int j;
		for (j=0; j<colum; j++)
		{
			cubeScriptCheck = GetCubeScriptWithTarget(cubeScript.GetCOX(), j);
			if (cubeScriptCheck==null)
				continue;
			if (cubeScriptCheck.Equals(cubeScript))
				continue;
			if (cubeScriptCheck.IsNonDraggingCube())
				continue;
			if (cubeScript.IsDiamondCube())
				continue;
			
			Vector3 temp = cubeScriptCheck.transform.localPosition;
			if (temp.x<cubeScript.transform.localPosition.x)
			{
				return false;
			}
		}
		
		return true;
	}
	
	/// <summary>
	/// Uses the same test as IsMostLeftCube for the right side: any other draggable cube with a
	/// larger x makes the result false.
	/// </summary>
	private bool IsMostRightCube(GameCube cubeScript)
	{
		GameCube cubeScriptCheck;
		
		int j;
		for (j=0; j<colum; j++)
		{
			cubeScriptCheck = GetCubeScriptWithTarget(cubeScript.GetCOX(), j);
			if (cubeScriptCheck==null)
				continue;
			if (cubeScriptCheck.Equals(cubeScript))
				continue;
			if (cubeScriptCheck.IsNonDraggingCube())
				continue;
			if (cubeScript.IsDiamondCube())
				continue;
			
			Vector3 temp = cubeScriptCheck.transform.localPosition;
			if (temp.x>cubeScript.transform.localPosition.x)
			{
				return false;
			}			
		}
		
		return true;
	}
	
	/// <summary>
	/// Vertical form over the ten window rows in the cube's column; any other draggable cube with a
	/// larger local y makes the result false.
	/// </summary>
	private bool IsMostTopCube(GameCube cubeScript)
	{
		GameCube cubeScriptCheck;
		
		int i;
		for (i = _currentWindowStartRow;
		     i < _currentWindowStartRow + 10;
		     i++)
		{
			cubeScriptCheck = GetCubeScriptWithTarget(i, cubeScript.GetCOY());
			if (cubeScriptCheck==null)
				continue;
			if (cubeScriptCheck.Equals(cubeScript))
				continue;
			if (cubeScriptCheck.IsNonDraggingCube())
				continue;
			if (cubeScript.IsDiamondCube())
				continue;
			
			Vector3 temp = cubeScriptCheck.transform.localPosition;
			if (temp.y>cubeScript.transform.localPosition.y)
			{
				return false;
			}			
		}
		
		return true;
	}
	
	/// <summary>
	/// Any other draggable cube in the window column with a smaller local y makes the result false.
	/// </summary>
	private bool IsMostBottomCube(GameCube cubeScript)
	{
		GameCube cubeScriptCheck;
		
		int i;
		for (i = _currentWindowStartRow;
		     i < _currentWindowStartRow + 10;
		     i++)
		{
			cubeScriptCheck = GetCubeScriptWithTarget(i, cubeScript.GetCOY());
			if (cubeScriptCheck==null)
				continue;
			if (cubeScriptCheck.Equals(cubeScript))
				continue;
			if (cubeScriptCheck.IsNonDraggingCube())
				continue;
			if (cubeScript.IsDiamondCube())
				continue;
			
			Vector3 temp = cubeScriptCheck.transform.localPosition;
			if (temp.y<cubeScript.transform.localPosition.y)
			{
				return false;
			}			
		}
		
		return true;
	}
	
	/// <summary>
	/// Borders are stored only as right and bottom edges, so the direction picks a cell. Direction
	/// 1 reads column yCo-1's right edge, the one shared with this cell. Direction 2 reads this
	/// cell's right edge. Direction 3 reads row xCo+1's bottom edge, and direction 4 reads this
	/// cell's bottom edge. Any other direction returns false.
	/// </summary>
	public bool CheckFrameBorder(int xCo, int yCo, int direction)
	{
		switch(direction)
		{
		case 1:
			if (StageManager.GetInstance().BackgroundFrameBorderRight1(xCo,yCo-1) ||
				StageManager.GetInstance().BackgroundFrameBorderRight2(xCo,yCo-1) ||
				StageManager.GetInstance().BackgroundFrameBorderRight3(xCo,yCo-1) ||
				StageManager.GetInstance().BackgroundFrameBorderRight4(xCo,yCo-1) ||
				StageManager.GetInstance().BackgroundFrameBorderRightFix(xCo,yCo-1))
				return true;				
			break;
		case 2:
			if (StageManager.GetInstance().BackgroundFrameBorderRight1(xCo,yCo) ||
				StageManager.GetInstance().BackgroundFrameBorderRight2(xCo,yCo) ||
				StageManager.GetInstance().BackgroundFrameBorderRight3(xCo,yCo) ||
				StageManager.GetInstance().BackgroundFrameBorderRight4(xCo,yCo) ||
				StageManager.GetInstance().BackgroundFrameBorderRightFix(xCo,yCo))
				return true;				
			break;
		case 3:
			if (StageManager.GetInstance().BackgroundFrameBorderBottom1(xCo+1,yCo) ||
				StageManager.GetInstance().BackgroundFrameBorderBottom2(xCo+1,yCo) ||
				StageManager.GetInstance().BackgroundFrameBorderBottom3(xCo+1,yCo) ||
				StageManager.GetInstance().BackgroundFrameBorderBottom4(xCo+1,yCo) ||
				StageManager.GetInstance().BackgroundFrameBorderBottomFix(xCo+1,yCo))
				return true;
			break;
		case 4:
			if (StageManager.GetInstance().BackgroundFrameBorderBottom1(xCo,yCo) ||
				StageManager.GetInstance().BackgroundFrameBorderBottom2(xCo,yCo) ||
				StageManager.GetInstance().BackgroundFrameBorderBottom3(xCo,yCo) ||
				StageManager.GetInstance().BackgroundFrameBorderBottom4(xCo,yCo) ||
				StageManager.GetInstance().BackgroundFrameBorderBottomFix(xCo,yCo))
				return true;
			break;
		}
		return false;
	}
	
	/// <summary>
	/// Returns true if any cell in row r has a right border of any of the five kinds.
	/// </summary>
	public bool CheckFrameBorderRow(int r)
	{
		int i;
		for (i=0; i<colum; i++)
		{
			if (StageManager.GetInstance().BackgroundFrameBorderRight1(r,i) ||
				StageManager.GetInstance().BackgroundFrameBorderRight2(r,i) ||
				StageManager.GetInstance().BackgroundFrameBorderRight3(r,i) ||
				StageManager.GetInstance().BackgroundFrameBorderRight4(r,i) ||
				StageManager.GetInstance().BackgroundFrameBorderRightFix(r,i))
				return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Scans only the ten rows of the current window, not the whole column.
	/// </summary>
	public bool CheckFrameBorderColum(int c)
	{
		int i;
		for (i=_currentWindowStartRow; i<_currentWindowStartRow+10; i++)
		{
			if (StageManager.GetInstance().BackgroundFrameBorderBottom1(i,c) ||
				StageManager.GetInstance().BackgroundFrameBorderBottom2(i,c) ||
				StageManager.GetInstance().BackgroundFrameBorderBottom3(i,c) ||
				StageManager.GetInstance().BackgroundFrameBorderBottom4(i,c) ||
				StageManager.GetInstance().BackgroundFrameBorderBottomFix(i,c))
				return true;
		}
		
		return false;
	}
	
	// Display the sparkling bullet. Destory cube 
	private void DestroyCubePopStone(
		int xCo, 
		int yCo,
		int index,
		int resPower,
		GameCube clickedCubeScript
		)
	{
		// When a power results and this is not the clicked cube, spawns a bullet at 70% alpha on
		// the cube's position before destroying it. The bullet carries resPower toward the clicked
		// cube.
		GameCube cubeScript = _cubeData[xCo,yCo].GetComponent(typeof(GameCube)) as GameCube;
		if (resPower > 0 && !cubeScript.Equals(clickedCubeScript))
		{
			GameObject newCubePowerGenBullet = 
				Instantiate(cubePowerGenBulletPrefab);
			newCubePowerGenBullet.transform.parent = _gamePanel.transform;
			
			newCubePowerGenBullet.transform.localPosition = cubeScript.transform.localPosition;
			newCubePowerGenBullet.transform.localScale = 
				new Vector3(tileWidth, tileHeight, 1);
			
			UISprite sprite = (UISprite) newCubePowerGenBullet.GetComponent(typeof(UISprite));
			sprite.alpha = 0.7f;

			CubePowerGenBulletScript script = (CubePowerGenBulletScript) 
				newCubePowerGenBullet.GetComponent(typeof(CubePowerGenBulletScript));
			script.TargetCubeScript = clickedCubeScript;
			script.PowerType = resPower;
		}
		
		cubeScript.DestroyMeNormal(0);
	}
	
	
	/// <summary>
	/// Handles one focused cube per call, scanning from the window start row by row and stopping at
	/// the first focused cube, so callers repeat until it returns false. Clearing Focus in both
	/// branches is what lets the next call move on. When a power results and the focused cube is
	/// the clicked one, that cube is kept and flagged PowerToBeFlag; every other focused cube is
	/// destroyed.
	/// </summary>
	public bool DoEliminationOneCube(int resPower, GameCube clickedCubeScript)
	{
		for (int i = _currentWindowStartRow; i <= row-1; i++)
		{
			for (int j = 0; j < colum; j++)
			{
				if (_cubeData[i,j] != null)
				{
					GameCube cubeScript = 
						_cubeData[i,j].GetComponent(typeof(GameCube)) as GameCube;
					if(cubeScript.Focus)
					{
						if (resPower>0
							&& cubeScript.Equals(clickedCubeScript))
						{
							cubeScript.Focus = false;
							cubeScript.PowerToBeFlag = true;
							return true;
						}
						cubeScript.Focus = false;
						DestroyCubePopStone(i, j, 0, resPower, clickedCubeScript);
						
						return true;
					}
				}
			}
		}
		return false;
	}
}
