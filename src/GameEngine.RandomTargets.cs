/*
 * Provides end-of-game helpers, power-cube queries, random target pickers and cube counters for
 * the board. Most pickers share one pattern: up to 1000 random cells in the 10-row window from
 * _currentWindowStartRow, then the first acceptable cube in allCubes, then null. The darts,
 * crossbow and fire pickers first collect every untargeted cube not on a golden background and
 * choose one of those uniformly. Several pickers redirect a random hit to cell (1,3) on stage 3
 * while stage3PowerFlag is set. The counters each tally allCubes by a single predicate.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public partial class GameEngine : MonoBehaviour {
	
	/// <summary>
	/// Only clears two flags, which stops pending fruit moves and marks play as over. The text
	/// helpers then show nothing.
	/// </summary>
	public void ShowLoseDialog()
	{
		this._pendingCheckFruitsMoveFlag = false;
		this._gamePlaying = false;
	}

	/// <summary>
	/// Holds _victoryDialogAniming true for 3 seconds (0.2 + 2.8) while the animation plays, and
	/// then hands over to StageVictory and FinishALevel. The animation's local position (320 -
	/// panel.x, 440 - panel.y) places it at (320, 440) in the panel parent's space when the panel
	/// is unscaled.
	/// </summary>
	IEnumerator ShowVictoryDialogCo()
	{
		_victoryDialogAniming = true;
		
		Vector3 aStagePanelPosition = _powerPanel.transform.localPosition;
		float magicX = aStagePanelPosition.x-320;
		float magicY = _powerPanel.transform.localPosition.y-360;
		
		MusicManager.GetInstance().PlaySE(15, 100, 1);
		GameObject animObj = Instantiate(victoryAnimPrefab);
		animObj.transform.parent = _powerPanel.transform;
		animObj.transform.localScale = new Vector3(1.2f, 1.2f, 1);
		animObj.transform.localPosition = new Vector3(-magicX, 80-magicY, -10);
		
		yield return new WaitForSeconds(0.2f);
		
		yield return new WaitForSeconds(2.8f);
		
		_victoryDialogAniming = false;
		
		GameView.GetInstance().StageVictory();
		
		UserRewardManager.GetInstance().FinishALevel();
	}

	public bool DestroyCubeCurrentFrameFlag
	{
		get
		{
			return destroyCubeCurrentFrameFlag;
		}
		set
		{
			destroyCubeCurrentFrameFlag = value;
		}
	}

	/// <summary>
	/// Skips null entries and checks every cube without stopping at the first power cube, so the
	/// result is true if any one of them is a power cube.
	/// </summary>
	private bool HavePowerFruits()
	{
		bool isExist = false;
		GameCube gameCube;
		foreach (GameObject item in allCubes)
		{
			if (item == null)
				continue;
			
			gameCube = item.GetComponent(typeof(GameCube)) as GameCube;
			if (gameCube.IsPowerCube())
			{
				isExist = true;
			}
		}
		
		return isExist;
	}

	public int SplashBulletNum
	{
		get
		{
			return splashBulletNum;
		}
		set
		{
			splashBulletNum = value;
		}
	}

	/// <summary>
	/// True while the splash bullet count is above zero. Callers keep that count through
	/// SplashBulletNum.
	/// </summary>
	private bool HaveSplashBulletFlying()
	{
		return SplashBulletNum>0;
	}

	/// <summary>
	/// Walks the direct children of _gamePanel rather than allCubes, skipping children without a
	/// GameCube. It calls DestroyMeBySuperPower(false) on every power cube and returns true if it
	/// found at least one. _superBombTargetPowerType is reset to -1 first.
	/// </summary>
	private bool InvokeAllPowerCubes()
	{
		bool isExist = false;
		_superBombTargetPowerType = -1;
		
		GameCube gameCube;
		int childCount = this._gamePanel.transform.childCount;
		for (int i = 0; i < childCount; i++)
		{
			gameCube = this._gamePanel.transform.GetChild(i).GetComponent(typeof(GameCube)) as GameCube;
			if (gameCube == null)
				continue;
			
			if (gameCube.IsPowerCube())
			{
				isExist = true;
				gameCube.DestroyMeBySuperPower(false);
			}
		}

		return isExist;
	}

	public bool SplashingCubes
	{
		get
		{
			// True only while the splash phase is on and HavePowerSplashing still reports
			// activity.
			if (!_splashTime)
				return false;
			if (HavePowerSplashing())
			{
				return true;
			}
			return false;
		}
	}

	public bool TrapBulletFlying
	{
		get
		{
			// Unity names an instantiated copy after its prefab with a "(Clone)" suffix. A bullet
			// is therefore detected by that name among _gamePanel's direct children.
			if (this._gamePanel.transform.Find ("cubeTrappedBullet(Clone)") != null)
			{
				return true;
			}
			return false;
		}
	}

	public bool Splashing
	{
		get
		{
			return _splashTime;
		}
	}

	/// <summary>
	/// The argument is mirrored as 10 - r, so r = 3 scans row 7. The row is absolute and not offset
	/// by _currentWindowStartRow. Every power cube in that row gets FruitPowerFlyToRandomFruit.
	/// </summary>
	public void CheckPowerFruitFlyAgain(int r)
	{
		r = 10-r;
		GameCube gameCube;
		for (int i = 0; i < colum; i++)
		{
			if(_cubeData[r, i]==null)
				continue;
			
			gameCube = _cubeData[r, i].GetComponent(typeof(GameCube)) as GameCube;
			if (gameCube.IsPowerCube())
			{
				gameCube.FruitPowerFlyToRandomFruit();
			}
		}
	}

	public void NotifySplashAt(int xCo, int yCo)
	{
		// Row power is triggered before column power at the same cell.
		InvokeRowPowerAt(xCo, yCo);
		InvokeColumPowerAt(xCo, yCo);
	}

	/// <summary>
	/// Uses the shared picker pattern with the IsNonNormalTargetCube filter, including the stage 3
	/// redirect to (1,3).
	/// </summary>
	public GameObject GetARandomFruitForBeans(out int xCo, out int yCo)
	{
		GameCube gameCube;
		bool found = false;
		int repeatTime = 0;
		
		
		xCo = yCo = 0;
		while (repeatTime < 1000)
		{
			repeatTime++;
			xCo = UnityEngine.Random.Range(this._currentWindowStartRow, this._currentWindowStartRow + 10);
			yCo = UnityEngine.Random.Range(0, colum);
			if (_cubeData[xCo, yCo] == null)
				continue;
			
			gameCube = _cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube;
			if (gameCube.IsNonNormalTargetCube())
				continue;
			
			found =  true;
			break;
		}
		
		if (!found)
		{
			foreach (GameObject item in allCubes)
			{
				gameCube = item.GetComponent(typeof(GameCube)) as GameCube;
				if (gameCube.IsNonNormalTargetCube())
					continue;
				
				xCo = gameCube.GetCOX();
				yCo = gameCube.GetCOY();
				return item;
			}	
		}
		else
		{
			if (UserManager.GetInstance().Stage == 3 && stage3PowerFlag)
			{
				xCo = 1;
				yCo = 3;
			}
			
			return _cubeData[xCo, yCo];
		}
		
		return null;
	}

	/// <summary>
	/// Unlike the pickers it has no scan fallback, so it returns false after 1000 misses. A hit
	/// enables spread ice on that cube and then schedules a switch-availability check.
	/// </summary>
	public bool ChangeARandomCubeToSpreadIce()
	{
		GameCube gameCube;
		bool found = false;
		int repeatTime = 0;
		
		int rondomRowIndex = 0;
		int randomColIndex = 0;
		
		while (repeatTime < 1000)
		{
			repeatTime++;
			rondomRowIndex = UnityEngine.Random.Range(this._currentWindowStartRow, this._currentWindowStartRow + 10);
			randomColIndex = UnityEngine.Random.Range(0, colum);
			if (_cubeData[rondomRowIndex, randomColIndex] == null)
				continue;
			
			gameCube = _cubeData[rondomRowIndex, randomColIndex].GetComponent(typeof(GameCube)) as GameCube;
			if (gameCube.IsNonNormalTargetCube())
				continue;
			
			gameCube.EnableMuskSpreadIce();
			found = true;
			break;
		}
		
		if (found)
		{
			this.NotifyPendingCheckIfCanSwitch();
		}
		
		return found;
	}

	/// <summary>
	/// The first pass gathers every cube that the normal filter accepts, that is not yet
	/// darts-targetted, and that is not on a golden background. It picks one at random, so with 5
	/// candidates Range(0, 5) gives index 0 to 4. Only when that list is empty do the random tries
	/// and scan run, and those skip the golden check.
	/// </summary>
	public GameObject GetARandomFruitForDarts(out int xCo, out int yCo)
	{
		GameCube gameCube;
		GameObject gameObj;
		ArrayList foundCubes = new ArrayList();
		foreach (GameObject item in allCubes)
		{
			gameCube = item.GetComponent(typeof(GameCube)) as GameCube;
			if (gameCube.IsNonNormalTargetCube())
				continue;
			if (gameCube.DartsTargetted)
				continue;
			if (StageManager.GetInstance().BackgroundGolden(gameCube.GetCOX(), gameCube.GetCOY()))
				continue;
			
			foundCubes.Add(item);
		}
		
		if (foundCubes.Count > 0)
		{
			int index = UnityEngine.Random.Range(0, foundCubes.Count);
			gameObj = foundCubes[index] as GameObject;
			gameCube = gameObj.GetComponent(typeof(GameCube)) as GameCube;
			xCo = gameCube.GetCOX();
			yCo = gameCube.GetCOY();
			return gameObj;
		}
		
		// This fallback can return a cube on a golden background, and it applies the stage 3
		// redirect on a random hit.
		bool found = false;
		int repeatTime = 0;
		
		xCo = yCo = 0;
		while (repeatTime < 1000)
		{
			repeatTime++;
			xCo = UnityEngine.Random.Range(this._currentWindowStartRow, this._currentWindowStartRow + 10);
			yCo = UnityEngine.Random.Range(0, colum);
			if (_cubeData[xCo, yCo] == null)
				continue;
			
			gameCube = _cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube;
			if (gameCube.IsNonNormalTargetCube())
				continue;
			if (gameCube.DartsTargetted)
				continue;
			
			found =  true;
			break;
		}
		
		if (!found)
		{
			foreach (GameObject item in allCubes)
			{
				gameCube = item.GetComponent(typeof(GameCube)) as GameCube;
				if (gameCube.IsNonNormalTargetCube())
					continue;
				if (gameCube.DartsTargetted)
					continue;
				
				xCo = gameCube.GetCOX();
				yCo = gameCube.GetCOY();
				return item;
			}	
		}
		else
		{
			if (UserManager.GetInstance().Stage == 3 && stage3PowerFlag)
			{
				xCo = 1;
				yCo = 3;
			}
			
			return _cubeData[xCo, yCo];
		}
		
		return null;
	}

	/// <summary>
	/// Same two-stage search as GetARandomFruitForDarts, keyed on CrossBowTargetted.
	/// </summary>
	public GameObject GetARandomFruitForCrossBow(out int xCo, out int yCo)
	{
		GameCube gameCube;
		GameObject gameObj;
		ArrayList foundCubes = new ArrayList();
		foreach (GameObject item in allCubes)
		{
			gameCube = item.GetComponent(typeof(GameCube)) as GameCube;
			if (gameCube.IsNonNormalTargetCube())
				continue;
			if (gameCube.CrossBowTargetted)
				continue;
			if (StageManager.GetInstance().BackgroundGolden(gameCube.GetCOX(), gameCube.GetCOY()))
				continue;
			
			foundCubes.Add(item);
		}
		
		if (foundCubes.Count > 0)
		{
			int index = UnityEngine.Random.Range(0, foundCubes.Count);
			gameObj = foundCubes[index] as GameObject;
			gameCube = gameObj.GetComponent(typeof(GameCube)) as GameCube;
			xCo = gameCube.GetCOX();
			yCo = gameCube.GetCOY();
			return gameObj;
		}
		
		bool found = false;
		int repeatTime = 0;
		
		xCo = yCo = 0;
		while (repeatTime < 1000)
		{
			repeatTime++;
			xCo = UnityEngine.Random.Range(this._currentWindowStartRow, this._currentWindowStartRow + 10);
			yCo = UnityEngine.Random.Range(0, colum);
			if (_cubeData[xCo, yCo] == null)
				continue;
			
			gameCube = _cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube;
			if (gameCube.IsNonNormalTargetCube())
				continue;
			if (gameCube.CrossBowTargetted)
				continue;
			
			found =  true;
			break;
		}
		
		if (!found)
		{
			foreach (GameObject item in allCubes)
			{
				gameCube = item.GetComponent(typeof(GameCube)) as GameCube;
				if (gameCube.IsNonNormalTargetCube())
					continue;
				if (gameCube.CrossBowTargetted)
					continue;
				
				xCo = gameCube.GetCOX();
				yCo = gameCube.GetCOY();
				return item;
			}	
		}
		else
		{
			if (UserManager.GetInstance().Stage == 3 && stage3PowerFlag)
			{
				xCo = 1;
				yCo = 3;
			}
			
			return _cubeData[xCo, yCo];
		}
		
		return null;
	}

	/// <summary>
	/// Same two-stage search as GetARandomFruitForDarts, keyed on FireTargetted.
	/// </summary>
	public GameObject GetARandomFruitForFire(out int xCo, out int yCo)
	{
		GameCube gameCube;
		GameObject gameObj;
		ArrayList foundCubes = new ArrayList();
		foreach (GameObject item in allCubes)
		{
			gameCube = item.GetComponent(typeof(GameCube)) as GameCube;
			if (gameCube.IsNonNormalTargetCube())
				continue;
			if (gameCube.FireTargetted)
				continue;
			if (StageManager.GetInstance().BackgroundGolden(gameCube.GetCOX(), gameCube.GetCOY()))
				continue;
			
			foundCubes.Add(item);
		}
		
		if (foundCubes.Count > 0)
		{
			int index = UnityEngine.Random.Range(0, foundCubes.Count);
			gameObj = foundCubes[index] as GameObject;
			gameCube = gameObj.GetComponent(typeof(GameCube)) as GameCube;
			xCo = gameCube.GetCOX();
			yCo = gameCube.GetCOY();
			return gameObj;
		}
		
		bool found = false;
		int repeatTime = 0;
		
		xCo = yCo = 0;
		while (repeatTime < 1000)
		{
			repeatTime++;
			xCo = UnityEngine.Random.Range(this._currentWindowStartRow, this._currentWindowStartRow + 10);
			yCo = UnityEngine.Random.Range(0, colum);
			if (_cubeData[xCo, yCo] == null)
				continue;
			
			gameCube = _cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube;
			if (gameCube.IsNonNormalTargetCube())
				continue;
			if (gameCube.FireTargetted)
				continue;
			
			found =  true;
			break;
		}
		
		if (!found)
		{
			foreach (GameObject item in allCubes)
			{
				gameCube = item.GetComponent(typeof(GameCube)) as GameCube;
				if (gameCube.IsNonNormalTargetCube())
					continue;
				if (gameCube.FireTargetted)
					continue;
				
				xCo = gameCube.GetCOX();
				yCo = gameCube.GetCOY();
				return item;
			}	
		}
		else
		{
			if (UserManager.GetInstance().Stage == 3 && stage3PowerFlag)
			{
				xCo = 1;
				yCo = 3;
			}
			
			return _cubeData[xCo, yCo];
		}
		
		return null;
	}

	/// <summary>
	/// Shared picker pattern with the normal filter and the stage 3 redirect.
	/// </summary>
	public GameObject GetARandomFruitForBall(out int xCo, out int yCo)
	{
		GameCube gameCube;
		bool found = false;
		int repeatTime = 0;
		
		xCo = yCo = 0;
		while (repeatTime < 1000)
		{
			repeatTime++;
			xCo = UnityEngine.Random.Range(this._currentWindowStartRow, this._currentWindowStartRow + 10);
			yCo = UnityEngine.Random.Range(0, colum);
			if (_cubeData[xCo, yCo] == null)
				continue;
			
			gameCube = _cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube;
			if (gameCube.IsNonNormalTargetCube())
				continue;
			
			found =  true;
			break;
		}
		
		if (!found)
		{
			foreach (GameObject item in allCubes)
			{
				gameCube = item.GetComponent(typeof(GameCube)) as GameCube;
				if (gameCube.IsNonNormalTargetCube())
					continue;
				
				xCo = gameCube.GetCOX();
				yCo = gameCube.GetCOY();
				return item;
			}	
		}
		else
		{
			if (UserManager.GetInstance().Stage == 3 && stage3PowerFlag)
			{
				xCo = 1;
				yCo = 3;
			}
			
			return _cubeData[xCo, yCo];
		}
		
		return null;
	}
	
		
	/// <summary>
	/// Shared picker pattern with the normal filter and no stage redirect.
	/// </summary>
	public GameObject GetARandomFruitForEggy(out int xCo, out int yCo)
	{
		GameCube gameCube;
		bool found = false;
		int repeatTime = 0;
		
		xCo = yCo = 0;
		while (repeatTime < 1000)
		{
			repeatTime++;
			xCo = UnityEngine.Random.Range(this._currentWindowStartRow, this._currentWindowStartRow + 10);
			yCo = UnityEngine.Random.Range(0, colum);
			if (_cubeData[xCo, yCo] == null)
				continue;
			
			gameCube = _cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube;
			if (gameCube.IsNonNormalTargetCube())
				continue;
			
			found =  true;
			break;
		}
		
		if (!found)
		{
			foreach (GameObject item in allCubes)
			{
				gameCube = item.GetComponent(typeof(GameCube)) as GameCube;
				if (gameCube.IsNonNormalTargetCube())
					continue;
				
				xCo = gameCube.GetCOX();
				yCo = gameCube.GetCOY();
				return item;
			}	
		}
		else
		{
			return _cubeData[xCo, yCo];
		}
		
		return null;
	}


	/// <summary>
	/// Returns the background block object at the chosen cell, not the cube. The random tries also
	/// skip cells with any mud or a single wall. The fallback scan checks only IsNonMudTargetCube,
	/// so it can return a cell with mud or a wall.
	/// </summary>
	public GameObject GetARandomBlockForMud(out int xCo, out int yCo)
	{
		
		GameCube gameCube;
		bool found = false;
		int repeatTime = 0;
		xCo = yCo = 0;
		while (repeatTime<1000)
		{
			repeatTime++;
			xCo = UnityEngine.Random.Range(this._currentWindowStartRow, this._currentWindowStartRow + 10);
			yCo = UnityEngine.Random.Range(0, colum);
			if(StageManager.GetInstance().BackgroundMudAll(xCo, yCo) || StageManager.GetInstance().BackgroundWallSingle(xCo, yCo))
				continue;
			if(_cubeData[xCo, yCo]==null)
				continue;
			gameCube = _cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube;
			if(gameCube.IsNonMudTargetCube())
				continue;
			found=true;
			break;
		}
		
		if(!found)
		{
			foreach (GameObject item in allCubes)
			{
				gameCube = item.GetComponent(typeof(GameCube)) as GameCube;
				if(gameCube.IsNonMudTargetCube())
					continue;
				xCo = gameCube.GetCOX();
				yCo = gameCube.GetCOY();
				return _backgroundBlockObjs[xCo, yCo];
			}	
		}
		else
		{
			return _backgroundBlockObjs[xCo, yCo];
		}
		
		return null;
	}

	/// <summary>
	/// Shared picker pattern with the normal filter and the stage 3 redirect.
	/// </summary>
	public GameObject GetARandomFruitForHoney(out int xCo, out int yCo)
	{
		GameCube gameCube;
		bool found = false;
		int repeatTime = 0;
		
		xCo = yCo = 0;
		while (repeatTime < 1000)
		{
			repeatTime++;
			xCo = UnityEngine.Random.Range(this._currentWindowStartRow, this._currentWindowStartRow + 10);
			yCo = UnityEngine.Random.Range(0, colum);
			if (_cubeData[xCo, yCo] == null)
				continue;
			
			gameCube = _cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube;
			if (gameCube.IsNonNormalTargetCube())
				continue;
			
			found =  true;
			break;
		}
		
		if (!found)
		{
			foreach (GameObject item in allCubes)
			{
				gameCube = item.GetComponent(typeof(GameCube)) as GameCube;
				if (gameCube.IsNonNormalTargetCube())
					continue;
				
				xCo = gameCube.GetCOX();
				yCo = gameCube.GetCOY();
				return item;
			}	
		}
		else
		{
			if (UserManager.GetInstance().Stage == 3 && stage3PowerFlag)
			{
				xCo = 1;
				yCo = 3;
			}
			return _cubeData[xCo, yCo];
		}
		
		return null;
	}

	/// <summary>
	/// Shared picker pattern using IsNonBossTargetCube, with the stage 3 redirect.
	/// </summary>
	public GameObject GetARandomFruitForBoss(out int xCo, out int yCo)
	{
		GameCube gameCube;
		bool found = false;
		int repeatTime = 0;
		
		xCo = yCo = 0;
		while (repeatTime < 1000)
		{
			repeatTime++;
			xCo = UnityEngine.Random.Range(this._currentWindowStartRow, this._currentWindowStartRow + 10);
			yCo = UnityEngine.Random.Range(0, colum);
			if (_cubeData[xCo, yCo] == null)
				continue;
			
			gameCube = _cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube;
			if (gameCube.IsNonBossTargetCube())
				continue;
			found =  true;
			break;
		}
		
		if (!found)
		{
			foreach (GameObject item in allCubes)
			{
				gameCube = item.GetComponent(typeof(GameCube)) as GameCube;
				if (gameCube.IsNonBossTargetCube())
					continue;
				
				xCo = gameCube.GetCOX();
				yCo = gameCube.GetCOY();
				return item;
			}			
		}
		else
		{
			if (UserManager.GetInstance().Stage == 3 && stage3PowerFlag)
			{
				xCo = 1;
				yCo = 3;
			}
			
			return _cubeData[xCo, yCo];
		}
		return null;
	}
	
	/// <summary>
	/// Shared picker pattern with the normal filter and the stage 3 redirect.
	/// </summary>
	public GameObject GetARandomFruitForPumpkin(out int xCo, out int yCo)
	{
		GameCube gameCube;
		bool found = false;
		int repeatTime = 0;
		
		xCo = yCo = 0;
		while (repeatTime < 1000)
		{
			repeatTime++;
			xCo = UnityEngine.Random.Range(this._currentWindowStartRow, this._currentWindowStartRow + 10);
			yCo = UnityEngine.Random.Range(0, colum);
			if (_cubeData[xCo, yCo] == null)
				continue;

			gameCube = _cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube;
			if (gameCube.IsNonNormalTargetCube())
				continue;

			found =  true;
			break;
		}
		
		if (!found)
		{
			foreach (GameObject item in allCubes)
			{
				gameCube = item.GetComponent(typeof(GameCube)) as GameCube;
				if (gameCube.IsNonNormalTargetCube())
					continue;

				xCo = gameCube.GetCOX();
				yCo = gameCube.GetCOY();
				return item;
			}			
		}
		else
		{
			if (UserManager.GetInstance().Stage == 3 && stage3PowerFlag)
			{
				xCo = 1;
				yCo = 3;
			}
			return _cubeData[xCo, yCo];
		}
		return null;
	}
	
	/// <summary>
	/// Filters with IsNonPigTargetCube and has no stage redirect. CheckPigDuplicate uses it to
	/// choose cubes to turn into pigs.
	/// </summary>
	public GameObject GetARandomFruitForPig(out int xCo, out int yCo)
	{
		GameCube gameCube;
		bool found = false;
		int repeatTime = 0;
		
		xCo = yCo = 0;
		while (repeatTime < 1000)
		{
			repeatTime++;
			xCo = UnityEngine.Random.Range(this._currentWindowStartRow, this._currentWindowStartRow + 10);
			yCo = UnityEngine.Random.Range(0, colum);
			if (_cubeData[xCo, yCo] == null)
				continue;
			
			gameCube = _cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube;
			if (gameCube.IsNonPigTargetCube())
				continue;
			found =  true;
			break;
		}
		
		if (!found)
		{
			foreach (GameObject item in allCubes)
			{
				gameCube = item.GetComponent(typeof(GameCube)) as GameCube;
				if (gameCube.IsNonPigTargetCube())
					continue;
				
				xCo = gameCube.GetCOX();
				yCo = gameCube.GetCOY();
				return item;
			}			
		}
		else
		{	
			return _cubeData[xCo, yCo];
		}
		return null;
	}

	/// <summary>
	/// The filter is inverted: it picks cubes that IsNonNormalTargetCube reports true. The chosen
	/// script is also passed out through targetCube, which stays null when nothing is found.
	/// </summary>
	public GameObject GetARandomJewelForWhite(out int xCo, out int yCo, out GameCube targetCube)
	{
		GameCube gameCube;
		bool found = false;
		int repeatTime = 0;
		
		xCo = yCo = 0;
		targetCube = null;
		while (repeatTime < 1000)
		{
			repeatTime++;
			xCo = UnityEngine.Random.Range(this._currentWindowStartRow, this._currentWindowStartRow + 10);
			yCo = UnityEngine.Random.Range(0, colum);
			if (_cubeData[xCo, yCo] == null)
				continue;
			
			gameCube = _cubeData[xCo, yCo].GetComponent(typeof(GameCube)) as GameCube;
			if (!gameCube.IsNonNormalTargetCube())
				continue;
			
			found =  true;
			targetCube = gameCube;
			break;
		}
		
		if (!found)
		{
			foreach (GameObject item in allCubes)
			{
				gameCube = item.GetComponent(typeof(GameCube)) as GameCube;
				if (!gameCube.IsNonNormalTargetCube())
					continue;
				
				xCo = gameCube.GetCOX();
				yCo = gameCube.GetCOY();
				targetCube = gameCube;
				return item;
			}			
		}
		else
		{
			return _cubeData[xCo, yCo];
		}
		
		return null;
	}

	/// <summary>
	/// Counts chained cubes. The counters that follow scan allCubes the same way, each with its own
	/// test.
	/// </summary>
	public int GetCurrentChainedNum()
	{
		GameCube gameCube;
		int num = 0;
		foreach (GameObject item in allCubes)
		{
			gameCube = item.GetComponent(typeof(GameCube)) as GameCube;
			if(gameCube.IsChained())
			{
				num++;
			}
		}
		
		return num;
	}
	
	public int GetCurrentMushroomNum()
	{
		GameCube gameCube;
		int num = 0;
		foreach (GameObject item in allCubes)
		{
			gameCube = item.GetComponent(typeof(GameCube)) as GameCube;
			if(gameCube.IsMushroomCube())
			{
				num++;
			}
		}
		
		return num;
	}
	
	public int GetCurrentEnemyNum()
	{
		GameCube gameCube;
		int num = 0;
		foreach (GameObject item in allCubes)
		{
			gameCube = item.GetComponent(typeof(GameCube)) as GameCube;
			if(gameCube.IsEnemyCube())
			{
				num++;
			}
		}
		
		return num;
	}

	public int GetCurrentFlowerNum()
	{
		GameCube gameCube;
		int num = 0;
		foreach (GameObject item in allCubes)
		{
			gameCube = item.GetComponent(typeof(GameCube)) as GameCube;
			if(gameCube.IsFlowerCube())
			{
				num++;
			}
		}
		
		return num;
	}
	
	public int GetCurrentIceHeartNum()
	{
		GameCube gameCube;
		int num = 0;
		foreach (GameObject item in allCubes)
		{
			gameCube = item.GetComponent(typeof(GameCube)) as GameCube;
			if(gameCube.IsIceHeartCube())
			{
				num++;
			}
		}
		
		return num;
	}
	
	/// <summary>
	/// Only black holes with BlackHoleSize above zero are counted.
	/// </summary>
	public int GetCurrentHoleNum()
	{
		GameCube gameCube;
		int num = 0;
		foreach (GameObject item in allCubes)
		{
			gameCube = item.GetComponent(typeof(GameCube)) as GameCube;
			if(gameCube.IsBlackHole() && gameCube.BlackHoleSize>0)
			{
				num++;
			}
		}
		
		return num;
	}
	
	public int GetCurrentChainLockNum()
	{
		GameCube gameCube;
		int num = 0;
		foreach (GameObject item in allCubes)
		{
			gameCube = item.GetComponent(typeof(GameCube)) as GameCube;
			if(gameCube.IsChainLock())
			{
				num++;
			}
		}
		
		return num;
	}
}
