/*
 * Detects three-in-a-line matches on the board and drives the effects of power gems, boosters and
 * trapped fruits. CheckDisappear scans from one cell along both axes of _data, then destroys each
 * run of three or more and adds the run lengths to scoreFactor and magicFactor. Power gems and
 * boosters either destroy cells directly through DestroyCubeByPower or spawn projectile objects
 * that carry a target and a PowerFlag. Work on the first board index is limited to a ten-row
 * window starting at _currentWindowStartRow. The trapped-fruit helpers keep selection flags and
 * credits for up to two fruits.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class GameEngine : MonoBehaviour {

	/// <summary>
	/// Returns true when the cell at [xCo, yCo] lies in a horizontal or vertical run of at least
	/// three same-type cubes, and destroys every run that qualifies as a side effect. A false
	/// result means nothing was destroyed.
	/// </summary>
	private bool CheckDisappear (int xCo, int yCo)
	{
		GameCube cScript;
		GameCube oScript;

		int count;
		int x;
		int y;
		bool canDisappear = false;
		int hCount = 0;
		int scoreTemp;
		bool debug = false;
		if(debug)
		{
			Debug.Log("CheckDisappear  enter  ["+ xCo +"," + yCo+"]");
		}

		// An empty cell, or a cell outside the ten visible rows of the first index, can never
		// start a match.
		if (_cubeData [xCo, yCo] == null) {
			return false;
		}

        if (xCo < _currentWindowStartRow || xCo >= _currentWindowStartRow + 10)
        {
            return false;
        }
		
		// This raw type is remapped below for double powers. The neighbour scans still compare
		// against the unmapped _data value.
		int disCubeType = _data [xCo, yCo];

		if(debug)
		{
			Debug.Log("CheckDisappear  ["+ xCo +"," + yCo+"]   disCubeType=" + disCubeType);
		}

		oScript = cScript = _cubeData [xCo, yCo].GetComponent (typeof(GameCube)) as GameCube;
        
        // Super bombs and chain-locked cubes never take part in a line match.
        if (cScript.IsPowerSuperBomb())
            return false;
        
        if (cScript.IsChainLock()) {
			return false;
		}
        
		// Each double-power code is treated as one plain colour (O, S, T or F) so that it matches
		// cubes of that colour.
		if (disCubeType == (int)GameCube.CommandPower.DOUBLE_POWER_ALL_TYPE) {
			disCubeType = (int)GameCube.CUBE_COLOR.O_TYPE;
		}
		if (disCubeType == (int)GameCube.CommandPower.DOUBLE_POWER_ROW_TYPE) {
		
			disCubeType = (int)GameCube.CUBE_COLOR.S_TYPE;
		}
		if (disCubeType == (int)GameCube.CommandPower.DOUBLE_POWER_COLUM_TYPE) {
			disCubeType = (int)GameCube.CUBE_COLOR.T_TYPE;
		}
		if (disCubeType == (int)GameCube.CommandPower.DOUBLE_POWER_SUPER_TYPE) {
			disCubeType = (int)GameCube.CUBE_COLOR.F_TYPE;
		}
		// Egg cubes and power gems skip the range test. Every other cube must have a type from 1
		// up to F_TYPE, or it cannot match.
		if (!cScript.IsEggCube () && cScript.GetCubeType () != (int)GameCube.CommandPower.POWER_GEM) {
			if (disCubeType > (int)GameCube.CUBE_COLOR.F_TYPE || disCubeType <= 0) {
				return false;
			}
		}

		// The horizontal pass walks the first index inside the visible window. count starts at 1
		// for the centre cell.
		count = 1;
		x = xCo;

		// left
		for (int i = xCo - 1; i >= _currentWindowStartRow; i--) {

			if(debug)
			{
				Debug.Log("CheckDisappear  data[" + i + "," + yCo+"]=" + _data[i, yCo] );
			}
			if(debug)
			{
				Debug.Log("CheckDisappear  data[" + xCo + "," + yCo+"]=" + _data[xCo, yCo] );
			}
			
			if (IsCubeOfType(i,yCo, _data[xCo, yCo])) {
				
				if(debug)
				{
					Debug.Log("CheckDisappear  [" + i + "," + yCo+"]=" + _data[i, yCo] );
				}
				count++;
				x = i;
			} else {
				// Assigning -1 acts as a break, so the run stops at the first cell that does not
				// match.
				i = -1;
			}
		}
		// hCount keeps only the matches to the right. The destroy loop later uses it to start at
		// the far right end of the run.
		for (int j = xCo + 1; j < _currentWindowStartRow + 10; j++) {
			if(debug)
			{
				Debug.Log("CheckDisappear  data[" + j + "," + yCo+"]=" + _data[j, yCo] );
			}
			if(debug)
			{
				Debug.Log("CheckDisappear  data[" + xCo + "," + yCo+"]=" + _data[xCo, yCo] );
			}
			
			if (IsCubeOfType( j,yCo, _data[xCo, yCo])) {
				
				if(debug)
				{
					Debug.Log("CheckDisappear  [" + j + "," + yCo+"]=" + _data[j, yCo] );
				}
				count++;
				hCount++;
			} else {
				j = 100;
			}
		}
		// scoreTemp is the whole horizontal run length. For example, one match to the left and two
		// to the right give 4.
		scoreTemp = count;

		// The vertical pass walks the second index over the full 0 to colum range, with no window
		// limit.
		count = 1;
		y = yCo;

		// left
		for (int i = yCo - 1; i >= 0; i--) {
			if(debug)
			{
				Debug.Log("CheckDisappear  data[" + xCo + "," + i+"]=" + _data[xCo, i] );
			}
			if(debug)
			{
				Debug.Log("CheckDisappear  data[" + xCo + "," + yCo+"]=" + _data[xCo, yCo] );
			}
			
			if (IsCubeOfType(xCo,i, _data[xCo, yCo])) {
				
				if(debug)
				{
					Debug.Log("CheckDisappear  [" + xCo + "," + i+"]=" + _data[xCo, i] );
				}
				count++;
				y = i;
			} else {
				i = -1;
			}
		}
		for (int j = yCo + 1; j < colum; j++) {
			
			
			if(debug)
			{
				Debug.Log("CheckDisappear  data[" + xCo + "," + j+"]=" + _data[xCo, j] );
			}
			if(debug)
			{
				Debug.Log("CheckDisappear  data[" + xCo + "," + yCo+"]=" + _data[xCo, yCo] );
			}
			
			if (IsCubeOfType( xCo,j, _data[xCo, yCo])) {
				if(debug)
				{
					Debug.Log("CheckDisappear  [" + xCo + "," + j+"]=" + _data[xCo, j] );
				}
				count++;
			} else {
				j = 100;
			}
		}

		int vlineCount=count;
		
		// With the example run of 4 (cells xCo-1 through xCo+2), cells are destroyed in the order
		// xCo+2, xCo+1, xCo, xCo-1, with destroyIndex going 0, 1, 2, 3.
		if (scoreTemp >= 3) {
			
			bool invokeMagicFlag = false;

			int destroyIndex = 0;
				
			// For egg colours P, Q and R, this cube becomes the egg script passed to DestroyCube.
			// For other colours, whatever _lastEggScript held from earlier is passed on.
			if (disCubeType == (int)GameCube.CUBE_COLOR.P_TYPE
			    || disCubeType == (int)GameCube.CUBE_COLOR.Q_TYPE
			    || disCubeType == (int)GameCube.CUBE_COLOR.R_TYPE) {
				_lastEggScript = oScript;
			}

			// A match made by the player's swap resets magicFactor to 1. Matches found while not
			// switching increase it by one each.
			if (_switching) {
				magicFactor = 1;
				MessageWindow.GetInstance().CloseTrainingBanner();
				GameTopBannerView.GetInstance().UpdateMoves ();
			} else {
				magicFactor++;
			}
			// scoreFactor grows by the run length. When both directions qualify, it grows by both
			// lengths.
			scoreFactor += scoreTemp;

			if(invokeMagicFlag)
			{
				InvokeSkillMagic(xCo, yCo , _data[xCo, yCo]);

			}
			// Walks from the right end of the run back toward the centre. The loop stops at the
			// first cell that no longer matches disCubeType.
			for (int i = xCo + hCount; i > xCo; i--) {

				if (IsCubeOfType(i,yCo, disCubeType)) {
					
					if(invokeMagicFlag && _data[xCo, yCo] != (int)GameCube.CUBE_COLOR.G_TYPE)
					{
						InvokeSkillMagic(i, yCo , _data[xCo, yCo]);
					}

					// Trapped fruits inside the run are recorded before DestroyCube removes them,
					// so GetRandomTrappedTarget can pick them later.
					if (IsTrappedCube(i, yCo)) {
						StoreTrappedTargetsEx(i, yCo);
					}
					DestroyCube(i , yCo, destroyIndex++, _lastEggScript);
				} else {
					i = -1;
				}
			}
			DestroyCube(xCo , yCo, destroyIndex++, _lastEggScript);
			for (int i = xCo - 1; i >= _currentWindowStartRow; i--) {
				
				if (IsCubeOfType(i ,yCo, disCubeType)) {
					if(invokeMagicFlag && _data[xCo, yCo] != (int)GameCube.CUBE_COLOR.G_TYPE)
					{
						InvokeSkillMagic(i, yCo , _data[xCo, yCo]);

					}
					if (IsTrappedCube(i, yCo)) {
						StoreTrappedTargetsEx(i, yCo);
					}
					DestroyCube(i,yCo, destroyIndex++, _lastEggScript);
				} else {
					i = -1;
				}
			}
			canDisappear = true;


			
        }
		// The vertical run destroys the centre first, then upward and downward. Every call passes
		// destroyIndex 0.
		if (vlineCount >= 3) {
			bool invokeMagicFlag = false;
            
            if (disCubeType == (int)GameCube.CUBE_COLOR.P_TYPE
			    || disCubeType == (int)GameCube.CUBE_COLOR.Q_TYPE
			    || disCubeType == (int)GameCube.CUBE_COLOR.R_TYPE) {
				_lastEggScript = oScript;
			}

			if (_switching) {
				magicFactor = 1;
				MessageWindow.GetInstance().CloseTrainingBanner();
				GameTopBannerView.GetInstance().UpdateMoves();
			} else {
				magicFactor++;
			}

			scoreFactor += vlineCount;
			DestroyCube(xCo , yCo, 0, _lastEggScript);
			for (int i = yCo - 1; i >= 0; i--) {
				
				if (IsCubeOfType(xCo, i, disCubeType)) {
					
					if(invokeMagicFlag && _data[xCo, yCo] != (int)GameCube.CUBE_COLOR.G_TYPE)
					{
						InvokeSkillMagic(xCo, i, _data[xCo, yCo]);

					}

					if (IsTrappedCube(xCo, i)) {
						StoreTrappedTargetsEx(xCo, i);
					}
					DestroyCube(xCo,i, 0, _lastEggScript);
				} else {
					i = -1;
				}
			}
			
			for (int i = yCo + 1; i < colum; i++) {
				
				if (IsCubeOfType(xCo,i , disCubeType)) {
					
					if(invokeMagicFlag && _data[xCo, yCo] != (int)GameCube.CUBE_COLOR.G_TYPE)
					{
						InvokeSkillMagic(xCo, i, _data[xCo, yCo]);

					}
					if (IsTrappedCube(xCo, i)) {
						StoreTrappedTargetsEx(xCo, i);
					}
					DestroyCube(xCo , i, 0, _lastEggScript);
				} else {
					i = 100;
				}
			}
			canDisappear = true;

		}

		return canDisappear;
	}

    
    /// <summary>
    /// Reports the flag set by the POWER_ALL_SAME and POWER_SAME_TYPE cases of InvokePowerGemEx.
    /// </summary>
    public bool IsSuperPowerSplashing()
    {
        return _superPowerFlag;
    }
    
	/// <summary>
	/// Spawns a prop3 bullet at [x1, y1] that homes on the given cube's transform. It does nothing
	/// if the source cell is outside the visible window or the column range.
	/// </summary>
	private void SuperPowerPieceFlyFromToCube1(int x1, int y1,  GameObject cube)
	{
	    //for view window
	    if (x1 < _currentWindowStartRow || x1 >= _currentWindowStartRow + 10)
	    {
	        return;
	    }
		
		if (y1 < 0 || y1 >= colum)
		{
			return;
		}
		GameCube cubeScript = cube.GetComponent(typeof(GameCube)) as GameCube;

		GameObject obj = GameObject.Instantiate (prop3BulletPrefab);
		obj.transform.parent = _gamePanel.transform;
		obj.name = "SuperPower";
		obj.transform.localPosition = GetCubePosition(x1, y1);
		obj.transform.localScale = new Vector3 (1, 1, 1);

		Props3PowerScript1 superPowerScript = obj.GetComponent(typeof(Props3PowerScript1)) as Props3PowerScript1;
		superPowerScript.targetTransform = cubeScript.transform;
		// PowerFlag receives the current value of _superBombTargetPowerType. Callers reset that
		// field to -1 only after all pieces are launched.
		superPowerScript.PowerFlag = _superBombTargetPowerType;
		superPowerScript.cubeScript = cubeScript;
	}

	/// <summary>
	/// Like SuperPowerPieceFlyFromToCube1, but it spawns a super-power piece that flies to a fixed
	/// board position and is rotated to face its path.
	/// </summary>
	private void SuperPowerPieceFlyFromToCube(int x1, int y1,  GameObject cube)
	{
	    //for view window
	    if (x1 < _currentWindowStartRow || x1 >= _currentWindowStartRow + 10)
	    {
	        return;
	    }
		
		if (y1 < 0 || y1 >= colum)
		{
			return;
		}
		GameCube cubeScript = cube.GetComponent(typeof(GameCube)) as GameCube;

		GameObject obj = GameObject.Instantiate (superPowerPiecePrefab);
		obj.transform.parent = _gamePanel.transform;
		obj.name = "SuperPower";
		obj.transform.localPosition = GetCubePosition(x1, y1);
		obj.transform.localScale = new Vector3 (1, 1, 1);

		// graphic rotate
		Vector3 dis = (GetCubePosition(x1, y1) - GetCubePosition (cubeScript.GetCOX (), cubeScript.GetCOY ()));
		// atan(dis.y/dis.x) may between [-0.5*PI, 0.5*PI]
		if (dis.x >= 0) {
			// dis runs from the target to the source. Atan covers only -90 to 90 degrees, so 180
			// is subtracted when dis.x is negative to reach the left half-plane. For example, dis
			// = (-1, 1) gives -45 - 180 = -225 degrees, which is 135 degrees, the true angle of
			// dis.
			obj.transform.Rotate (new Vector3 (0, 0, 1), (Mathf.Atan (dis.y / dis.x) * 180 / Mathf.PI));
		} else {
			obj.transform.Rotate (new Vector3 (0, 0, 1), (Mathf.Atan (dis.y / dis.x) * 180 / Mathf.PI - 180));
		}
        
		SuperPowerScript superPowerScript = obj.GetComponent(typeof(SuperPowerScript)) as SuperPowerScript;
		superPowerScript.TargetPos = GetCubePosition (cubeScript.GetCOX (), cubeScript.GetCOY ());
		superPowerScript.PowerFlag = _superBombTargetPowerType;
		superPowerScript.CubeObj = cube;
		superPowerScript.CubeBaseScript = cubeScript;
	}
	
	/// <summary>
	/// Sends a homing prop3 bullet from [x1, y1] to cubeScript. Both cells must be in the window
	/// and the column range.
	/// </summary>
	private void SuperPowerPieceFlyFromTo1(int x1, int y1, int x2, int y2, GameCube cubeScript)
	{
	    //for view window
	    if (x1 < _currentWindowStartRow || x1 >= _currentWindowStartRow + 10)
	    {
	        return;
	    }
	    //for view window
	    if (x2 < _currentWindowStartRow || x2 >= _currentWindowStartRow + 10)
	    {
	        return;
	    }
		
		if (y1 < 0 || y1 >= colum)
		{
			return;
		}
		
		if (y2 < 0 || y2 >= colum)
		{
			return;
		}

		Vector3 pos = cubeScript.transform.localPosition;
		// Cubes whose local y lies above the board height (row * tileHeight) get no bullet.
		if(pos.y > row * tileHeight)
		{
			return;
		}

		GameObject obj = GameObject.Instantiate (prop3BulletPrefab);
		obj.transform.parent = _gamePanel.transform;
		obj.name = "SuperPower";
		obj.transform.localPosition = GetCubePosition(x1, y1);
		obj.transform.localScale = new Vector3 (1, 1, 1);

		Props3PowerScript1 superPowerScript = obj.GetComponent(typeof(Props3PowerScript1)) as Props3PowerScript1;
		superPowerScript.targetTransform = cubeScript.transform;
		superPowerScript.PowerFlag = _superBombTargetPowerType;
		superPowerScript.cubeScript = cubeScript;
		// Only this variant sets CheckDestroyTypeWallFlag on the bullet.
		superPowerScript.CheckDestroyTypeWallFlag = true;
	}

	/// <summary>
	/// Sends a super-power piece from [x1, y1] to the cube currently at [x2, y2]. An empty target
	/// cell cancels the shot.
	/// </summary>
	private void SuperPowerPieceFlyFromTo(int x1, int y1, int x2, int y2)
	{
	    //for view window
	    if (x1 < _currentWindowStartRow || x1 >= _currentWindowStartRow + 10)
	    {
	        return;
	    }
	    //for view window
	    if (x2 < _currentWindowStartRow || x2 >= _currentWindowStartRow + 10)
	    {
	        return;
	    }
		
		if (y1 < 0 || y1 >= colum)
		{
			return;
		}
		
		if (y2 < 0 || y2 >= colum)
		{
			return;
		}

		if (_cubeData [x2, y2] == null)
		{
			return;
		}
		
		GameObject obj = GameObject.Instantiate (superPowerPiecePrefab);
		obj.transform.parent = _gamePanel.transform;
		obj.name = "SuperPower";
		obj.transform.localPosition = GetCubePosition(x1, y1);
		obj.transform.localScale = new Vector3 (1, 1, 1);

		// graphic rotate
		Vector3 dis = (GetCubePosition(x1, y1) - GetCubePosition (x2, y2));
		// atan(dis.y/dis.x) may between [-0.5*PI, 0.5*PI]
		if (dis.x >= 0) {
			obj.transform.Rotate (new Vector3 (0, 0, 1), (Mathf.Atan (dis.y / dis.x) * 180 / Mathf.PI));
		} else {
			obj.transform.Rotate (new Vector3 (0, 0, 1), (Mathf.Atan (dis.y / dis.x) * 180 / Mathf.PI - 180));
		}

		SuperPowerScript superPowerScript = obj.GetComponent(typeof(SuperPowerScript)) as SuperPowerScript;
		superPowerScript.TargetPos = GetCubePosition (x2, y2);
		superPowerScript.PowerFlag = _superBombTargetPowerType;
		superPowerScript.CubeObj = _cubeData [x2, y2];
	}
	

	/// <summary>
	/// Applies booster number boostIndex. Index 1 and unknown indices do nothing. Indices 2 to 4
	/// reset the boosters, the background block flags and the background particle, while index 5
	/// only adds moves.
	/// </summary>
	public void InvokeMagicBoosterAt(int boostIndex, int xCo, int yCo, int targetType = 0)
	{
		switch (boostIndex)
		{
		case 1:
			break;
			
		case 2:
		{
			GameObject obj = GameObject.Instantiate (booster2Prefab);
			obj.transform.parent = _gamePanel.transform;
			obj.name = "MagicPower";
			obj.transform.localPosition = new Vector3(200, -45, 0);
			obj.transform.localScale = new Vector3 (1, 1, 1);

			// This replaces the position set above, so the object ends at column 0 of row xCo.
			obj.transform.localPosition = GetCubePosition(xCo, 0);//add for view window

			GameBottomBannerView.GetInstance().ResetAllBoosters();
			ResetBackgroundBlockFlags();
			GetInstance().HideGameBackgroundParticle();
		}
			break;
		case 3:
		{
			for(int i=0;i<row;++i)
			{
				for(int j=0;j<colum;++j)
				{
					if (_cubeData [i, j] == null)
					{
						continue;
					}
					GameCube cScript = _cubeData [i, j].GetComponent(typeof(GameCube)) as GameCube;
                    
					// Booster 3 fires one bullet at every cube whose type equals targetType. Super
					// bombs are excluded, and empty cells are skipped.
					if (cScript.GetCubeType () != targetType
                        || cScript.IsPowerSuperBomb())
					{
						continue;
					}
				
					GameObject obj = GameObject.Instantiate (boost3BulletPrefab);
					obj.transform.parent = _gamePanel.transform;
					obj.name = "MagicPower";
					obj.transform.localPosition = cScript.transform.localPosition;
					obj.transform.localScale = new Vector3 (1, 1, 1);
					Boost3BulletScript boost3Script = obj.GetComponent(typeof(Boost3BulletScript)) as Boost3BulletScript;
					boost3Script.TargetCube = cScript;
				}
			}

			GameBottomBannerView.GetInstance().ResetAllBoosters();
			ResetBackgroundBlockFlags();
			GetInstance().HideGameBackgroundParticle();
		}
			break;
		case 4:
		{
			for(int i=0;i<row;++i)
			{
				for(int j=0;j<colum;++j)
				{
					if (_cubeData [i, j] == null)
					{
						continue;
					}
					GameCube cScript = _cubeData [i, j].GetComponent(typeof(GameCube)) as GameCube;
					
					// Booster 4 targets cubes whose type is in the stage's gather set and below
					// POWER_GEM. Each bullet starts at a fixed panel point and carries PowerFlag
					// -2.
					if (!StageManager.GetInstance().CubeTypeInGather (cScript.GetCubeType ()) || cScript.GetCubeType () >= (int)GameCube.CommandPower.POWER_GEM)
					{
						continue;
					}
				
					GameObject obj = GameObject.Instantiate (prop3BulletPrefab);
					obj.transform.parent = _gamePanel.transform;
					obj.name = "MagicPower";
					obj.transform.localPosition = new Vector3(430, -45, 0);
					obj.transform.localScale = new Vector3 (1, 1, 1);
					Props3PowerScript1 props3Script = obj.GetComponent(typeof(Props3PowerScript1)) as Props3PowerScript1;
					props3Script.targetTransform = cScript.transform;
					props3Script.PowerFlag = -2;
					props3Script.cubeScript = cScript;
				}
			}

			GameBottomBannerView.GetInstance().ResetAllBoosters();

			ResetBackgroundBlockFlags();
			GetInstance().HideGameBackgroundParticle();
		}
			break;
		case 5:

			// Booster 5 adds two moves to the stage and shows the text.
			StageManager.GetInstance().StageMoves += 2;

			GameBottomBannerView.GetInstance().ResetAllBoosters();

			ShowGameText("+2 Moves");
			ResetBackgroundBlockFlags();
			break;
		default:
			break;
		}

	}
	
	/// <summary>
	/// Starts PowerLast by its string name, which also allows Unity to stop it by name.
	/// </summary>
	public void StartPowerLastForSeconds(float se)
	{
		StartCoroutine ("PowerLast", se);
	}

	/// <summary>
	/// Calls PowerBirth, waits the given seconds, then calls PowerDestroy.
	/// </summary>
	IEnumerator PowerLast(float seconds)
	{
		PowerBirth();
		yield return new WaitForSeconds (seconds);
		PowerDestroy();
	}
	

	/// <summary>
	/// Fires the power gem of kind type at [xCo, yCo]. tScript is the triggering cube, and it
	/// receives a FruitScore for some kinds. POWER_ROTAE and unknown kinds do nothing.
	/// </summary>
	public void InvokePowerGemEx(int xCo, int yCo, int type, GameCube tScript, int cubeType = -1)
	{
		GameCube cScript;
		switch (type) {
		
		case (int)GameCube.CommandPower.POWER_SQURE:
			tScript.FruitScore = 800;
			// POWER_SQURE hits the 3x3 block centred on the gem. The power phase then lasts
			// SQUARE_POWER_LAST_SECONDS.
			for (int i = xCo - 1; i<= xCo + 1; i++) {
				for(int j = yCo - 1;j <= yCo + 1; j++)
				{
					DestroyCubeByPower(i, j);
				}
			}
			MessageWindow.GetInstance().CloseTrainingBanner();
			StartCoroutine ("PowerLast", SQUARE_POWER_LAST_SECONDS);
			
			break;
		case (int)GameCube.CommandPower.POWER_FLASHEXTENDPSQURE:
		{
            tScript.FruitScore = 800;
			MusicManager.GetInstance().PlaySE(42, SE_VOLUME, 4);
			// The extended flash hits the 5x5 block, from two cells after the gem down to two
			// cells before it on both axes. Its power phase lasts 0.5 seconds.
			for (int i = xCo + 2; i>= xCo - 2; i--) {
				for(int j = yCo + 2;j >= yCo - 2; j--)
				{
					DestroyCubeByPower(i, j);
				}
			}
			MessageWindow.GetInstance().CloseTrainingBanner();
			StartCoroutine ("PowerLast", 0.5f);
			
		}
			break;
        
		case (int)GameCube.CommandPower.POWER_ALL_SAME:
			{
                MusicManager.GetInstance().PlaySE(44, SE_VOLUME, 4);

				foreach(GameObject obj in allCubes)
				{
					cScript = obj.GetComponent(typeof(GameCube)) as GameCube;
					if(cScript != null)
					{
						int cox = cScript.GetCOX();
						int coy = cScript.GetCOY();
						// POWER_ALL_SAME sends a piece to every cube in allCubes for which
						// IsNonBoosterCanDestroy is false. The window and the board-top checks
						// happen inside SuperPowerPieceFlyFromTo1.
						if (!cScript.IsNonBoosterCanDestroy())
						{

                            SuperPowerPieceFlyFromTo1(xCo, yCo, cox, coy, cScript);

						}
					}
				}
				
				if(_superBombTargetCube != null)
				{
					SuperPowerPieceFlyFromToCube1(xCo, yCo, _superBombTargetCube);
				}
                

				// Raising _superPowerFlag and restarting _superPowerFrameIndex at 0 marks the
				// splash as running, as reported by IsSuperPowerSplashing.
				_superPowerFlag = true;
				_superPowerFrameIndex = 0;

				MessageWindow.GetInstance().CloseTrainingBanner();

				// This is reset only after every piece has copied the value into its PowerFlag.
				_superBombTargetPowerType = -1;
				
				
			}
			break;
		case (int)GameCube.CommandPower.POWER_SAME_TYPE:
		{
            
            MusicManager.GetInstance().PlaySE(44, SE_VOLUME, 4);
            
            
            int superPowerCubeType = UnityEngine.Random.Range(1, _cubeTypeCount+1);//default same type

            tScript.FruitScore = 1500;

            // The target type is the chosen super-bomb target's type when one is set. Otherwise it
            // is the triggering cube's own type, which is also stored in _superBombTargetCubeType.
            int targetType;
            
			//get target type
		    if (_superBombTargetCube != null)
		    {
		        GameCube superBombTargetCubeScript = _superBombTargetCube.GetComponent(typeof(GameCube)) as GameCube;
		        targetType = superBombTargetCubeScript.GetCubeType();
		    }
		    else
		    {
		        //auto select target type(from super bomb matchin)
		        targetType = tScript.GetCubeType();
		        _superBombTargetCubeType = targetType;
		    }
            foreach(GameObject obj in allCubes)
            {
                cScript = obj.GetComponent(typeof(GameCube)) as GameCube;
                if(cScript != null)
                {
                    int cox = cScript.GetCOX();
                    int coy = cScript.GetCOY();

                    // Only cubes of the same type inside the visible window get a piece, and super
                    // bombs are excluded.
                    if (IsTheSameType(cScript.GetCubeType(), targetType) && !cScript.IsPowerSuperBomb()  && cox >= _currentWindowStartRow && cox < _currentWindowStartRow + 10)
                    {
                        SuperPowerPieceFlyFromTo1(xCo, yCo, cox, coy, cScript);
                    }
                }
            }
            
            if(_superBombTargetCube != null)
            {
                SuperPowerPieceFlyFromToCube1(xCo, yCo, _superBombTargetCube);
            }
            
		    
            // With the default cubeType of -1, the gem cell is destroyed unless targetType is also
            // -1.
            if (targetType != cubeType)
            {
                if (_cubeData[xCo, yCo] != null)
                {
                    cScript = _cubeData [xCo, yCo].GetComponent(typeof(GameCube)) as GameCube;
                    cScript.DestroyMeByPower(false);
                }
            }
            
			_superPowerFlag = true;
			_superPowerFrameIndex = 0;

			MessageWindow.GetInstance().CloseTrainingBanner();

		    _superBombTargetPowerType = -1;
			
		}
			break;
            
		// Column and row gems play the same sound and hand the work to their own Invoke methods.
		case (int)GameCube.CommandPower.POWER_COLUM:
			MusicManager.GetInstance().PlaySE(43, SE_VOLUME, 4);
			InvokeColumPowerAt(xCo, yCo);
			break;
			
		case (int)GameCube.CommandPower.POWER_ROW:
			MusicManager.GetInstance().PlaySE(43, SE_VOLUME, 4);
			InvokeRowPowerAt(xCo, yCo);
			break;
			
		case (int)GameCube.CommandPower.POWER_ROTAE:
			break;
		default:
			
			break;
		}
	}

	public int TotalJewels {
		get {
			return totalJewels;
		}
	}
	
	/// <summary>
	/// ScoreFactor returns the sum of the match lengths that CheckDisappear has added.
	/// </summary>
	public int ScoreFactor {
		get {
			return scoreFactor;
		}
	}

	/// <summary>
	/// Shows the square effect at the cell, then destroys the 3x3 block around it, like POWER_SQURE
	/// but without the timed power phase.
	/// </summary>
	public void InvokeBombSquare(int xCo, int yCo)
	{
		GameObject obj = GameObject.Instantiate (magicSquarePrefab);
		obj.transform.parent = _gamePanel.transform;
		obj.transform.localScale = new Vector3 (1, 1, 1);
		obj.transform.localPosition = GetCubePosition (xCo, yCo);

		for (int i = xCo - 1; i<= xCo + 1; i++) {
			for(int j = yCo - 1;j <= yCo + 1; j++)
			{
				DestroyCubeByPower(i, j);
			}
		}
	}

	public void InvokeSkillMagic(int xCo, int yCo, int type)
	{
	}

	/// <summary>
	/// Only sets the pending-check flag and restarts its frame counter at zero. The check itself
	/// runs in other code.
	/// </summary>
	public void NotifyGamePlayOn ()
	{
		_pendingCheckIfCanSwitch = true;
		_pendingCheckFrameIndex = 0;
	}

	/// <summary>
	/// Gives time back by moving _gameStartTime later. The shift is capped at the whole seconds
	/// already elapsed.
	/// </summary>
	public void AddTime(float second)
	{
		DateTime conStart = DateTime.Now;
		
		double ms = conStart.Subtract(_gameStartTime).TotalMilliseconds;

		// Example: a game started 7.8 s ago gives 7. AddTime(10) is capped to 7, so the start
		// moves 7 s later.
		int nextStageTime = (int)(ms / 1000);
		if (second > nextStageTime)
		{
			second = nextStageTime;
		}
		_gameStartTime = _gameStartTime.AddSeconds(second);
	}

	/// <summary>
	/// A move is allowed only when a cube is already pressed, meaning non-negative coordinates, and
	/// the target differs from it by exactly one step on one axis.
	/// </summary>
	private bool CheckCanMove (int xCo, int yCo)
	{
		if (_pressedCubeX == xCo && _pressedCubeY == yCo) {
			return false;
		}
		// For example, pressed (3,5) with target (3,4) sums to 1 and passes. Target (4,4) sums to
		// 2 and fails.
		if (_pressedCubeX >= 0 && _pressedCubeY >= 0 && Mathf.Abs (xCo - _pressedCubeX) + Mathf.Abs (yCo - _pressedCubeY) == 1) {        //只有相邻的位置才可以交换
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Fires a row power for every row flagged in shadowRowFlag, using column yCo. It then fires a
	/// column power for every flagged column, using row xCo. Last, it clears all shadow marks.
	/// </summary>
	public void PowerShadowAt(int xCo, int yCo)
	{
		for(int i = 0; i < row; ++i)
		{
			if(IsRowPower(i))
			{
				InvokeRowPowerAt(i, yCo);
			}
		}
        
		for(int i = 0; i < colum; ++i)
		{
			if(IsColumPower(i))
			{
				InvokeColumPowerAt(xCo, i);
			}
		}
        
	 
			
		SetAllCubePowerUnShadow();
			
	}
	
	/// <summary>
	/// Returns false for an out-of-range index instead of reading past the flag array.
	/// </summary>
	private bool IsRowPower(int r)
	{
		if(r < 0 || r >= row)
		{
			return false;
		}
		
		return shadowRowFlag[r];
	}
	
	private bool IsColumPower(int c)
	{
		if(c < 0 || c >= colum)
		{
			return false;
		}
		
		return shadowColumFlag[c];
	}
	
	private bool HaveFruitInRow(int r)
	{
		if(r < 0 || r >= row)
		{
			return false;
		}
		
		return true;
	}
	
	private bool HaveFruitInColum(int c)
	{
		if(c < 0 || c >= colum)
		{
			return false;
		}
		
		return true;
	}
	
	private bool IsBackgroundShadow(int xCo, int yCo)
	{
		if(xCo < 0 || xCo >= row)
		{
			return false;
		}
		
		if(yCo < 0 || yCo >= colum)
		{
			return false;
		}
		
		return false;
	}
	
	/// <summary>
	/// Gives 0 when no jewels are selected. Otherwise it adds the jewels, shadowPowerSelectedNum
	/// times FORCE_DESTROY_COUNT, and 1. For example, 4 jewels with no shadow powers give 5.
	/// </summary>
	private int GetSelectedCredits()
	{

		if (_selectedJewels > 0) {
			int result = _selectedJewels + shadowPowerSelectedNum * (int)GameCube.CommandPower.FORCE_DESTROY_COUNT + 1;
			return result;
		}
		return 0;
	}
	
	/// <summary>
	/// Returns a stored trapped fruit of type cType that was marked selected, or null.
	/// </summary>
	public GameObject GetRandomTrappedTarget(int cType)
	{
		if (_trapped1FruitSelected && _trapped2FruitSelected) {
			if (_trappedFruit1Type == cType && _trappedFruit2Type == cType) {
				// Random.Range with integer bounds returns 1 to 30. Fifteen of those values are
				// odd, so each fruit is picked half the time.
				int rdm = UnityEngine.Random.Range(1, 31);

				if ((rdm % 2) == 1) {
					return _trappedFruit1;
				}
				return _trappedFruit2;
			}

			if (_trappedFruit1Type == cType) {
				return _trappedFruit1;
			}

			if (_trappedFruit2Type == cType) {
				return _trappedFruit2;
			}
		} else {
			// When at most one fruit is selected, each fruit needs its own flag as well as a
			// matching type.
			if (_trapped1FruitSelected && _trappedFruit1Type == cType) {
				return _trappedFruit1;
			}
			
			if (_trapped2FruitSelected && _trappedFruit2Type == cType) {
				return _trappedFruit2;
			}

			return null;
		}

		return null;
	}
	
	/// <summary>
	/// StoreTrappedTargetsEx only ever sets the flags to true, so this is what clears them between
	/// checks.
	/// </summary>
	private void ResetStoreTrappedTargetsEx()
	{
		_trapped1FruitSelected = false;
		_trapped2FruitSelected = false;
	}
	
	/// <summary>
	/// Marks a trapped fruit as selected when the object at a valid, non-empty cell is that fruit.
	/// </summary>
	private void StoreTrappedTargetsEx(int xCo, int yCo)
	{
		if(xCo < 0 || xCo >= row)
		{
			return;
		}
		
		if(yCo < 0 || yCo >= colum)
		{
			return;
		}
		
		if (_cubeData [xCo, yCo] == null)
		{
			return;
		}
		
		if (_cubeData[xCo, yCo].Equals(_trappedFruit1))
		{
			_trapped1FruitSelected = true;
		}
		
		if (_cubeData[xCo, yCo].Equals(_trappedFruit2))
		{
			_trapped2FruitSelected = true;
		}
	}
	
	/// <summary>
	/// Rebuilds both flags from each fruit's Selected state. A missing fruit counts as not
	/// selected.
	/// </summary>
	private void StoreTrappedTargets()
	{	
		GameCube cScript;
		if (_trappedFruit1 != null)
		{
			cScript = _trappedFruit1.GetComponent(typeof(GameCube)) as GameCube;
			if (cScript.Selected)
			{
				_trapped1FruitSelected = true;
			}
			else
			{
				_trapped1FruitSelected = false;
			}
		}
		else{
			_trapped1FruitSelected = false;
		}
		if (_trappedFruit2 != null)
		{
			cScript = _trappedFruit2.GetComponent(typeof(GameCube)) as GameCube;
			if (cScript.Selected)
			{
				_trapped2FruitSelected = true;
			}
			else
			{
				_trapped2FruitSelected = false;
			}
		}
		else{
			_trapped2FruitSelected = false;
		}
	}

	/// <summary>
	/// Returns true while either trapped fruit that exists is still moving.
	/// </summary>
	public bool IsTrappedFruitsMoving()
	{
        GameCube cScript;
		if (_trappedFruit1 != null)
		{
			cScript = _trappedFruit1.GetComponent(typeof(GameCube)) as GameCube;

			if (cScript.IsMoving())
			{
				return true;
			}

		}

		if (_trappedFruit2 != null)
		{
			cScript = _trappedFruit2.GetComponent(typeof(GameCube)) as GameCube;
			if (cScript.IsMoving())
			{
				return true;
			}

		}
		return false;
	}

	private void UpdateCubeCredits()
	{
		// Credits are kept only in the two-trapped-fruit stage modes and in gather-rescue stages,
		// including rescue in mud. Every other mode returns at once.
		if (StageManager.GetInstance ().StageMode != (uint)StageManager.StageType.TRAPPED_TWO_FRUITS
		    && StageManager.GetInstance ().StageMode != (uint)StageManager.StageType.TRAPED_TWO_FRUITS_RANDOM
		    && !StageManager.GetInstance ().IsGatherRescue ()
		    && !StageManager.GetInstance ().IsGatherRescueInMud ()) {
			return;
		}
		
		GameCube cScript;
		if (_trappedFruit1 != null) {

			cScript = _trappedFruit1.GetComponent(typeof(GameCube)) as GameCube;
			cScript.UpdateTrappedCredit();
		}
		
		if (_trappedFruit2 != null) {
			
			cScript = _trappedFruit2.GetComponent(typeof(GameCube)) as GameCube;
			cScript.UpdateTrappedCredit();
		}
	}
	
	/// <summary>
	/// Assigns each trapped fruit its TrappedCredit. A selected fruit gets GetSelectedCredits, and
	/// the value is logged each time.
	/// </summary>
	private void SetCubeCredits()
	{
		if (StageManager.GetInstance ().StageMode != (uint)StageManager.StageType.TRAPPED_TWO_FRUITS
		    && StageManager.GetInstance ().StageMode != (uint)StageManager.StageType.TRAPED_TWO_FRUITS_RANDOM
		    && !StageManager.GetInstance ().IsGatherRescue ()
		    && !StageManager.GetInstance ().IsGatherRescueInMud ()) {
			return;
		}
		GameCube cScript;
		if (_trappedFruit1 != null) {
			cScript = _trappedFruit1.GetComponent(typeof(GameCube)) as GameCube;
			if (cScript.Selected) {
				cScript.TrappedCredit = GetSelectedCredits();
			} else if (IsBackgroundShadow(cScript.GetCOX(), cScript.GetCOY())) {
				cScript.TrappedCredit = shadowPowerSelectedNum * (int)GameCube.CommandPower.FORCE_DESTROY_COUNT;
			} else {
				cScript.TrappedCredit = 0;
			}
			Debug.Log("SetCubeCredits  enter 1  TrappedCredit = " + cScript.TrappedCredit);
		}
		
		if (_trappedFruit2 != null) {
			
			cScript = _trappedFruit2.GetComponent(typeof(GameCube)) as GameCube;
			if (cScript.Selected) {
				cScript.TrappedCredit = GetSelectedCredits();
			} else if (IsBackgroundShadow(cScript.GetCOX(), cScript.GetCOY())) {
				cScript.TrappedCredit = shadowPowerSelectedNum * (int)GameCube.CommandPower.FORCE_DESTROY_COUNT;
			} else {
				cScript.TrappedCredit = 0;
			}
			Debug.Log("SetCubeCredits  enter 2  TrappedCredit = " + cScript.TrappedCredit);
		}
	}
}
