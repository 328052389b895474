/*
 * Keeps a ten-row view window over the board by moving and clipping the game, background and
 * background-tile panels together. CheckViewWindowMoving scans the grid for targets of each active
 * gather goal and asks MoveViewWindowTo for a smaller start row when one lies before the window.
 * MoveViewWindowTo only records the target row and raises _viewWindowSlipping with a fresh speed,
 * while SetViewWindowByY applies an actual y offset. Boards of ten rows or fewer never scroll:
 * each of their paths pins the window at row 0. InitViewWindow resets the start row to 0 and
 * records the panel's resting position, and StartupViewWindowMove then either finishes startup at
 * once or slides to the last ten rows.
 */
using UnityEngine;
using System;

public partial class GameEngine : MonoBehaviour {

	/// <summary>
	/// Recomputes the window's start row from the remaining goals in stage mode 3. Each enabled
	/// goal contributes the highest row index holding one of its targets, minus five and clamped at
	/// 0, and the largest contribution wins.
	/// </summary>
	public void CheckViewWindowMoving() {
		// No new target is chosen while a slide is in progress, so a running slide is never
		// redirected midway.
		if(IsViewWindowMoving()) {
			return;
		}
		
		int temp =0;
		// Stays 0 when no enabled goal finds a target, which then pulls the window back to start
		// row 0 if its start row is above 0.
		int currentUpper = 0;

		// Only mode 3 acts; mode 13 and any other mode leave the window alone.
		switch(StageManager.GetInstance().StageMode) {
		case 3:
			// Scans rows from the highest index downward, left to right within a row, so the first
			// hit is the goal's highest-indexed row. Example: a target at row 8 gives temp 3, and
			// one at row 3 gives 0 after clamping.
			for(int x = row - 1; x >= 0; x--) {
				for(int y=0; y<colum; y++) {
					if(StageData.GetInstance().IsBlockNeedToGolden(x, y) && !StageManager.GetInstance().BackgroundGolden(x, y)) {
						temp = x;
						temp -= 5;
						if(temp < 0) {
							temp = 0;
						}

						if(temp > currentUpper) {
							currentUpper = temp;
						}

						// With colum at most 100, y = 100 ends the inner loop and x = -1 fails the
						// outer test after its decrement, so the scan stops at the first hit.
						x = -1;
						y = 100;
					}
				}
			}
			// Each following block repeats the same scan and max update for another goal type,
			// guarded by its own gather flag; mud and sand test the stage background rather than a
			// cube.
			if(StageManager.GetInstance().IsGatherMud()) {
				for(int x = row - 1; x >= 0; x--) {
					for(int y=0; y<colum; y++) {
						if(StageManager.GetInstance().BackgroundMudAll(x, y)) {
							temp = x;
							temp -= 5;
							if(temp < 0) {
								temp = 0;
							}

							if(temp > currentUpper) {
								currentUpper = temp;
							}

							x = -1;
							y = 100;
						}
					}
				}
			}

			if(StageManager.GetInstance().IsGatherChain()) {

				for(int x = row - 1; x >= 0; x--) {
					for(int y=0; y<colum; y++) {
						if(IsCubeChainedSingle(x, y)) {
							temp = x;
							temp -= 5;
							if(temp < 0) {
								temp = 0;
							}
							
							if(temp > currentUpper) {
								currentUpper = temp;
							}
							
							x = -1;
							y = 100;
						}
					}
				}
			}
		
			if(StageManager.GetInstance().IsGatherMushroom()) {

				for(int x = row - 1; x >= 0; x--) {
					for(int y=0; y<colum; y++) {
						if(IsCubeMushroom(x, y)) {
							temp = x;
							temp -= 5;
							if(temp < 0) {
								temp = 0;
							}
							
							if(temp > currentUpper) {
								currentUpper = temp;
							}
							
							x = -1;
							y = 100;
						}
					}
				}
			}
			if(StageManager.GetInstance().IsGatherFoam()) {
				for(int x = row - 1; x >= 0; x--) {
					for(int y=0; y<colum; y++) {
						if(IsCubeFoam(x, y)) {
							temp = x;
							temp -= 5;
							if(temp < 0) {
								temp = 0;
							}
							
							if(temp > currentUpper) {
								currentUpper = temp;
							}
							
							x = -1;
							y = 100;
						}
					}
				}
			}

			if(StageManager.GetInstance().IsGatherFoamFix()) {
				for(int x = row - 1; x >= 0; x--) {
					for(int y=0; y<colum; y++) {
						if(IsCubeFoamFix(x, y)) {
							temp = x;
							temp -= 5;
							if(temp < 0) {
								temp = 0;
							}
							
							if(temp > currentUpper) {
								currentUpper = temp;
							}
							
							x = -1;
							y = 100;
						}
					}
				}
			}

			if(StageManager.GetInstance().IsGatherEnemy()) {
				for(int x = row - 1; x >= 0; x--) {
					for(int y=0; y<colum; y++) {
						if(IsCubeEnemy(x, y)) {
							temp = x;
							temp -= 5;
							if(temp < 0) {
								temp = 0;
							}
							
							if(temp > currentUpper) {
								currentUpper = temp;
							}
							
							x = -1;
							y = 100;
						}
					}
				}
			}
			// Balls count only while HaveBallSpot() is false.
			if(StageManager.GetInstance().IsGatherBall() && !HaveBallSpot()) {
				for(int x = row - 1; x >= 0; x--) {
					for(int y=0; y<colum; y++) {
						if(IsCubeBall(x, y)) {
							temp = x;
							temp -= 5;
							if(temp < 0) {
								temp = 0;
							}
							
							if(temp > currentUpper) {
								currentUpper = temp;
							}
							
							x = -1;
							y = 100;
						}
					}
				}
			}
			// Eggies count only while the stage data reports no eggy pot.
			if(StageManager.GetInstance().IsGatherEggy() && !StageData.GetInstance().HaveEggyPot()) {
				for(int x = row - 1; x >= 0; x--) {
					for(int y=0; y<colum; y++) {
						if(IsCubeEggy(x, y)) {
							temp = x;
							temp -= 5;
							if(temp < 0) {
								temp = 0;
							}
							
							if(temp > currentUpper) {
								currentUpper = temp;
							}
							
							x = -1;
							y = 100;
						}
					}
				}
			}
			if(StageManager.GetInstance().IsGatherPiggy()) {
				for(int x = row - 1; x >= 0; x--) {
					for(int y=0; y<colum; y++) {
						if(IsCubePiggy(x, y)) {
							temp = x;
							temp -= 5;
							if(temp < 0) {
								temp = 0;
							}
							
							if(temp > currentUpper) {
								currentUpper = temp;
							}
							
							x = -1;
							y = 100;
						}
					}
				}
			}
			if(StageManager.GetInstance().IsGatherUFO()) {
				for(int x = row - 1; x >= 0; x--) {
					for(int y=0; y<colum; y++) {
						if(IsCubeUFO(x, y)) {
							temp = x;
							temp -= 5;
							if(temp < 0) {
								temp = 0;
							}
							
							if(temp > currentUpper) {
								currentUpper = temp;
							}
							
							x = -1;
							y = 100;
						}
					}
				}
			}
			if(StageManager.GetInstance().IsGatherMusk()) {
				for(int x = row - 1; x >= 0; x--) {
					for(int y=0; y<colum; y++) {
						if(IsCubeMusked(x, y)) {
							temp = x;
							temp -= 5;
							if(temp < 0) {
								temp = 0;
							}
							
							if(temp > currentUpper) {
								currentUpper = temp;
							}
							
							x = -1;
							y = 100;
						}
					}
				}
			}
			if(StageManager.GetInstance().IsGatherSpreadIce()) {
				for(int x = row - 1; x >= 0; x--) {
					for(int y=0; y<colum; y++) {
						if(IsCubeSpreadIce(x, y)) {
							temp = x;
							temp -= 5;
							if(temp < 0) {
								temp = 0;
							}
							
							if(temp > currentUpper) {
								currentUpper = temp;
							}
							
							x = -1;
							y = 100;
						}
					}
				}
			}

			if(StageManager.GetInstance().IsGatherCandy()) {
				for(int x = row - 1; x >= 0; x--) {
					for(int y=0; y<colum; y++) {
						if(IsCubeCandyPot(x, y)) {
							temp = x;
							temp -= 5;
							if(temp < 0) {
								temp = 0;
							}
							
							if(temp > currentUpper) {
								currentUpper = temp;
							}
							
							x = -1;
							y = 100;
						}
					}
				}
			}
			
			if(StageManager.GetInstance().IsGatherDriftingBottle()) {
				for(int x = row - 1; x >= 0; x--) {
					for(int y=0; y<colum; y++) {
						if(IsCubeDriftingBottle(x, y)) {
							temp = x;
							temp -= 5;
							if(temp < 0) {
								temp = 0;
							}
							
							if(temp > currentUpper) {
								currentUpper = temp;
							}
							
							x = -1;
							y = 100;
						}
					}
				}
			}

			if(StageManager.GetInstance().IsGatherTwoLight()) {
				for(int x = row - 1; x >= 0; x--) {
					for(int y=0; y<colum; y++) {
						if(IsCubeTwoLight(x, y)) {
							temp = x;
							temp -= 5;
							if(temp < 0) {
								temp = 0;
							}
							
							if(temp > currentUpper) {
								currentUpper = temp;
							}
							
							x = -1;
							y = 100;
						}
					}
				}
			}

			if(StageManager.GetInstance().IsGatherFlower()) {
				for(int x = row - 1; x >= 0; x--) {
					for(int y=0; y<colum; y++) {
						if(IsCubeFlower(x, y)) {
							temp = x;
							temp -= 5;
							if(temp < 0) {
								temp = 0;
							}
							
							if(temp > currentUpper) {
								currentUpper = temp;
							}
							
							x = -1;
							y = 100;
						}
					}
				}
			}

			if(StageManager.GetInstance().IsGatherIceHeart()) {
				for(int x = row - 1; x >= 0; x--) {
					for(int y=0; y<colum; y++) {
						if(IsCubeIceHeart(x, y)) {
							temp = x;
							temp -= 5;
							if(temp < 0) {
								temp = 0;
							}
							
							if(temp > currentUpper) {
								currentUpper = temp;
							}
							
							x = -1;
							y = 100;
						}
					}
				}
			}

			if(StageManager.GetInstance().IsGatherCube6()) {
				for(int x = row - 1; x >= 0; x--) {
					for(int y=0; y<colum; y++) {
						if(IsCube6(x, y)) {
							temp = x;
							temp -= 5;
							if(temp < 0) {
								temp = 0;
							}
							
							if(temp > currentUpper) {
								currentUpper = temp;
							}
							
							x = -1;
							y = 100;
						}
					}
				}
			}
			if(StageManager.GetInstance().IsGatherTrapped()) {
				for(int x = row - 1; x >= 0; x--) {
					for(int y=0; y<colum; y++) {
						if(IsCubeTrapped(x, y)) {
							temp = x;
							temp -= 5;
							if(temp < 0) {
								temp = 0;
							}
							
							if(temp > currentUpper) {
								currentUpper = temp;
							}
							
							x = -1;
							y = 100;
						}
					}
				}
			}

			if(StageManager.GetInstance().IsGatherSand()) {
				for(int x = row - 1; x >= 0; x--) {
					for(int y=0; y<colum; y++) {
						if(StageManager.GetInstance().BackgroundFrameSandAll(x, y)) {
							temp = x;
							temp -= 5;
							if(temp < 0) {
								temp = 0;
							}
							
							if(temp > currentUpper) {
								currentUpper = temp;
							}
							
							x = -1;
							y = 100;
						}
					}
				}
			} 
			// The window only moves toward smaller start rows here. Example: with the window at
			// start row 5, a target at row 8 yields 3 and starts a slide to row 3, while a target
			// at row 12 yields 7 and changes nothing.
			if(currentUpper < _currentWindowStartRow) {
				MoveViewWindowTo(currentUpper);
			}

			break;
		case 13:
			break;
		}
	}


	/// <summary>
	/// Runs the startup move until gameInitFinished is set; repeated calls on a tall board do
	/// nothing new, because MoveViewWindowTo ignores a request for the row it already targets.
	/// </summary>
	public void CheckStartupViewWindowMove() {

		if(gameInitFinished) {
			return;
		}

		StartupViewWindowMove();
	}

	/// <summary>
	/// Init of view window
	/// </summary>
	public void StartupViewWindowMove() {

		// The whole board fits, so no slide is needed and startup completes here: the match timer
		// is reset, the pig, two-light and empty-cube checks run, and a check of whether a switch
		// is possible is queued from frame 0.
		if(row <= 10) {
			gameInitFinished = true;
			lastMatchTime = DateTime.Now;
			CheckPigDuplicate();
			CheckTwoLight();
			CheckEmptyCubeAll();
			_pendingCheckIfCanSwitch = true;
			_pendingCheckFrameIndex = 0;
			return;
		}

		// Tall boards slide to the last ten rows, and gameInitFinished stays false on this path.
		// Example: 14 rows gives start row 4.
		MoveViewWindowTo(row - 10);
	}

	/// <summary>
	/// Puts the window at y 0 and start row 0 whatever the board height, then records the game
	/// panel's position as its resting position.
	/// </summary>
	public void InitViewWindow() {
		if(row <= 10) {
			SetViewWindowByY(0);
			_currentWindowStartRow = 0;
		} else {
			SetViewWindowByY(0);
			_currentWindowStartRow = 0;
		}

		_orignalPosition = _gamePanel.transform.localPosition;
	}

	/// <summary>
	/// Move view window to target row
	/// </summary>
	/// <param name="startIndex">Start row index.</param>
	public void MoveViewWindowTo(int startIndex = -1) {

		// Repeating the current target is a no-op, so a slide already under way keeps its speed.
		if(startIndex == _currentWindowStartRow) {
			return;
		}

		// Short boards snap to row 0 at once instead of sliding, run CheckDisappearAll and clear
		// the slipping flag, so IsViewWindowMoving reports false.
		if(row <= 10) {
			SetViewWindowByY(0);
			Debug.Log("MoveViewWindowTo 1 _currentWindowStartRow=" + _currentWindowStartRow);
			_currentWindowStartRow = 0;
			CheckDisappearAll();
			_viewWindowSlipping = false;
			return;
		}
		// The default of -1, or any negative index, means the last ten rows, start row row - 10.
		if(startIndex < 0) {
			_currentWindowStartRow = row - 10;
		} else {
			_currentWindowStartRow = startIndex;
		}



		// Only the target and the flag change here; this method moves no panel, and the speed
		// restarts from VIEW_WINDOW_MOVE_INIT_SPEED for each new target.
		_viewWindowSlipping = true;

		viewWindowSpeed = VIEW_WINDOW_MOVE_INIT_SPEED;
	}


	/// <summary>
	/// Sets the view window by Y_position
	/// </summary>
	/// <param name="yPos">Y position.</param>
	void SetViewWindowByY(float yPos) {
		
		// For short boards yPos is ignored: panels keep their positions and the clip is sized to
		// acturalRow rows plus 10 units, centred half that height up. Example: 9 rows of height 80
		// give centre 360 and height 730.
		if(row <= 10) {
			_gamePanel.clipRange = new Vector4(_gamePanel.clipRange.x, acturalRow * tileHeight / 2, _gamePanel.clipRange.z, acturalRow * tileHeight + 10);
			_backgroundPanel.clipRange = new Vector4(_backgroundPanel.clipRange.x, acturalRow * tileHeight / 2, _backgroundPanel.clipRange.z, acturalRow * tileHeight + 10);
			_backgroundTilePanel.clipRange = new Vector4(_backgroundTilePanel.clipRange.x, acturalRow * tileHeight / 2, _backgroundTilePanel.clipRange.z, acturalRow * tileHeight + 10);
			_orignalPosition = _gamePanel.transform.localPosition;
			return;
		}
		
		// The game, power, background and background-tile panels all move by the same y so their
		// contents stay aligned; only the power panel's clip range is left unchanged here.
		_gamePanel.transform.localPosition = new Vector3(_gamePanel.transform.localPosition.x, yPos, _gamePanel.transform.localPosition.z);
		_powerPanel.transform.localPosition = new Vector3(_powerPanel.transform.localPosition.x, yPos, _powerPanel.transform.localPosition.z);
		// NGUI clip centres are in panel-local space, so subtracting yPos offsets the panel's move
		// and keeps the clip band fixed on screen while the contents scroll under it. Example:
		// yPos -160 with the 9-row sizes above gives centre 520.
		_gamePanel.clipRange = new Vector4(_gamePanel.clipRange.x, -yPos + acturalRow * tileHeight / 2, _gamePanel.clipRange.z, acturalRow * tileHeight + 10);
		_backgroundPanel.transform.localPosition = new Vector3(_backgroundPanel.transform.localPosition.x, yPos, _backgroundPanel.transform.localPosition.z);
		_backgroundPanel.clipRange = new Vector4(_backgroundPanel.clipRange.x, -yPos + acturalRow * tileHeight / 2, _backgroundPanel.clipRange.z, acturalRow * tileHeight + 10);
		
		_backgroundTilePanel.transform.localPosition = new Vector3(_backgroundTilePanel.transform.localPosition.x, yPos, _backgroundTilePanel.transform.localPosition.z);
		_backgroundTilePanel.clipRange = new Vector4(_backgroundTilePanel.clipRange.x, -yPos + acturalRow * tileHeight / 2, _backgroundTilePanel.clipRange.z, acturalRow * tileHeight + 10);
		
		// The recorded resting position follows each offset applied here.
		_orignalPosition = _gamePanel.transform.localPosition;

	}

	/// <summary>
	/// Is view window moving
	/// </summary>
	/// <returns>bool</returns>
	public bool IsViewWindowMoving() {
		// Reflects _viewWindowSlipping, which MoveViewWindowTo raises for tall boards and clears
		// on the short-board path.
		return _viewWindowSlipping;
	}
}
