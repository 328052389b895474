using System.Collections.Generic;
using UnityEngine;

public partial class GameEngine : MonoBehaviour
{
	/// <summary>
	/// Clears the grid slot and the cube list entry, reports the removal to the target display,
	/// then runs FallOneLevel for this cell. When the neighbouring row toward
	/// _currentWindowStartRow is also open, it runs it for a whole run of cells as well.
	/// </summary>
	public void NotifyBugDestroyed(int xCo, int yCo, UnityEngine.GameObject cube, int lastX, int lastY)
	{
		// A value of 0 in _data marks the cell empty; the neighbour tests below read _data against
		// 0 the same way.
		_data[xCo, yCo] = 0;
		allCubes.Remove(cube);

		// notify target display
		GetInstance().NotifyDestroyCubes(xCo, yCo, cube);
		
		// The first test keeps xCo - 1 inside the current window. The rest require that neighbour
		// to be empty, not a background wall, not fixed and not holding a targeted cube before the
		// chain of falls starts.
		if (xCo > _currentWindowStartRow && !StageManager.GetInstance().BackgroundBlockWall(xCo - 1, yCo)
											&& !IsCubeFixed(xCo - 1, yCo) && !HaveCubeWithTarget(xCo - 1, yCo) && _data[xCo - 1, yCo] == 0)
		{
			_data[xCo, yCo] = 0;
			FallOneLevel(xCo, yCo);
			int i = 0;
			// Walks from xCo - 1 toward the window start and runs FallOneLevel on each consecutive
			// open cell, stopping at the first that fails. For example, with xCo = 5 and window
			// start 2, if rows 4 and 3 are open and row 2 holds a cube, FallOneLevel runs for rows
			// 5, 4 and 3, then the loop breaks at row 2.
			for (int k = xCo - 1; k >= _currentWindowStartRow; k--)
			{
				if (_data[k, yCo] == 0 && !StageManager.GetInstance().BackgroundBlockWall(k, yCo) 
										&& !IsCubeFixed(k, yCo) && !HaveCubeWithTarget(k, yCo))
				{
					i++;
					FallOneLevel(k, yCo);
				}
				else
				{
					break;
				}
			}
		}
		else
		{
			// When the neighbouring row is blocked, only the destroyed cell itself gets
			// FallOneLevel.
			FallOneLevel(xCo, yCo);
		}
	}

	/// <summary>
	/// Same bookkeeping as a normal cube destruction, but without touching the background, walls or
	/// score. It then raises the pending switch check.
	/// </summary>
	public void NotifyEnemyDestroyed(int xCo, int yCo, UnityEngine.GameObject cube, int lastX, int lastY)
	{
	_data[xCo, yCo] = 0;
		allCubes.Remove(cube);
		
		// notify target display
		GetInstance().NotifyDestroyCubes(xCo, yCo, cube);

		FallOneLevel(xCo, yCo);

		// Setting the flag and restarting its frame index at 0 is shared with the mushroom, power
		// cube and ordinary destruction handlers in this class, so any of them restarts the same
		// pending check.
		_pendingCheckIfCanSwitch = true;
		_pendingCheckFrameIndex = 0;
	}
	
	/// <summary>
	/// Resolves the position to hit, falling back to (xCo, yCo), then runs the background hit logic
	/// there. Only mud, sand and border state change; the grid and the cube list are left alone.
	/// </summary>
	public void NotifyEggGrowedAt(int xCo, int yCo, UnityEngine.GameObject cube, int lastX, int lastY)
	{
		// Either coordinate being out of range replaces both, so the pair never mixes a last
		// position with the current one. For example, lastX = -1, lastY = 3 with xCo = 2, yCo = 4
		// resolves to (2, 4).
		if(lastX<0 || lastX>row)
		{
			lastX = xCo;
			lastY = yCo;
		}
		if(lastY<0 || lastY>colum)
		{
			lastX = xCo;
			lastY = yCo;
		}
		NotifyMudDestroyed(lastX, lastY);
	}

	/// <summary>
	/// Runs the wall check on the four neighbours of (lastX, lastY) with the cube's type. Unlike
	/// the other handlers, it uses lastX and lastY exactly as given, without the fallback to xCo
	/// and yCo.
	/// </summary>
	public void NotifyTrappedCubeDestroyed(int xCo, int yCo, GameCube cube, int lastX, int lastY)
	{
		// The last argument tags the side: 2 for the lastX - 1 neighbour, 1 for lastX + 1, 3 for
		// lastY - 1 and 4 for lastY + 1. NotifyCubeChangeToPowerCube and NotifyCubeDestroyed use
		// the same pairing.
		CheckDestroyTypeWall(lastX-1, lastY, cube.GetCubeType(), 2);
		
		CheckDestroyTypeWall(lastX+1, lastY, cube.GetCubeType(), 1);

		CheckDestroyTypeWall(lastX, lastY-1, cube.GetCubeType(), 3);
		
		CheckDestroyTypeWall(lastX, lastY+1, cube.GetCubeType(), 4);			
	}

	/// <summary>
	/// Writes the cube's new type into _data and forwards the type change; out-of-range coordinates
	/// return before anything is touched.
	/// </summary>
	public void NotifyCubeChangeToMushroom(int xCo, int yCo, UnityEngine.GameObject cube)
	{
		if(xCo < 0 || xCo>row)
		{
			return;
		}
		if(yCo < 0 || yCo>colum)
		{
			return;
		}		
		GameCube cubeScript = cube.GetComponent<GameCube>();
		_data[xCo, yCo] = cubeScript.GetCubeType();
		NotifyCubeTypeChange(xCo, yCo, cube, cubeScript.GetCubeType());
		
		_pendingCheckIfCanSwitch = true;
		_pendingCheckFrameIndex = 0;						
	}

	/// <summary>
	/// Handles a cube turning into a power cube at a resolved position: the background there takes
	/// a hit, the neighbouring walls are optionally checked, and the pending switch check is
	/// raised.
	/// </summary>
	public void NotifyCubeChangeToPowerCube(int xCo, int yCo, GameCube cube, int lastX, int lastY, bool checkWall = true)
	{
		if(lastX < 0 || lastX > row)
		{
			lastX = xCo;
			lastY = yCo;
		}
		if(lastY < 0 || lastY > colum)
		{
			lastX = xCo;
			lastY = yCo;
		}
		// A true result means a mud or sand layer absorbed the hit, so the cell is not turned to
		// gold; only when no such layer exists does the else branch mark it gold.
		if(NotifyMudDestroyed(lastX, lastY))
		{
			
		}
		else
		{
			StageManager.GetInstance().SetBackgroundGold(lastX, lastY);

			// The tile sprite may be missing for a cell. When present, it is reset to opaque
			// white, and in SJQMode its sprite name is also switched.
			if(_backgroundTileBlockSprite[lastX, lastY]!=null)
			{
				if (SJQMode)
				{
					_backgroundTileBlockSprite[lastX, lastY].spriteName = "CubeBg4";
				}
				_backgroundTileBlockSprite[lastX, lastY].color = new Color(1, 1, 1, 1);
				_backgroundTileBlockSprite[lastX, lastY].MarkAsChanged();
			}			
		}
		
		// Callers pass checkWall = false to change the cube without touching the four neighbouring
		// walls.
		if(checkWall)
		{
			CheckDestroyTypeWall(lastX-1, lastY, cube.GetCubeType(), 2);
		
			CheckDestroyTypeWall(lastX+1, lastY, cube.GetCubeType(), 1);

			CheckDestroyTypeWall(lastX, lastY-1, cube.GetCubeType(), 3);
		
			CheckDestroyTypeWall(lastX, lastY+1, cube.GetCubeType(), 4);			
		}

		_pendingCheckIfCanSwitch = true;
		_pendingCheckFrameIndex = 0;
	}

	/// <summary>
	/// Removes one level of the bottom border stored at (xCo, yCo): level 1 destroys the sprite
	/// object, while levels 2, 3 and 4 each drop one level and swap to the matching "-A" sprite.
	/// Only one level goes per call, because the branches are an else-if chain.
	/// </summary>
	public void NotifyBorderDestroyedBottom(int xCo, int yCo)
	{
		if (xCo < 0 || xCo > row)
		{
			return;
		}
		if (yCo < 0 || yCo > colum)
		{
			return;
		}
		// The flag is set before any downgrade and is not cleared in this class, so a second call
		// for the same cell returns here even if border levels remain.
		if (_backgroundFrameBorderBottomDestroyFlag[xCo, yCo])
		{
			return;
		}
		_backgroundFrameBorderBottomDestroyFlag[xCo, yCo] = true;
		
		if (StageManager.GetInstance().BackgroundFrameBorderBottom1(xCo, yCo))
		{
			StageManager.GetInstance().SetBackgroundFrameBorderBottom0(xCo, yCo);
			// When StageManager reports a border level, the matching slot in
			// _backgroundFrameBorderBottom must hold an object carrying a UISprite; GetComponent
			// is called on it directly.
			UISprite s = _backgroundFrameBorderBottom[xCo, yCo].GetComponent<UISprite>();
			PlayBorderDowngradeEffect(s.transform.position);
			Destroy(s.gameObject);	
			
		}
		else if (StageManager.GetInstance().BackgroundFrameBorderBottom2(xCo, yCo))
		{
			StageManager.GetInstance().SetBackgroundFrameBorderBottom1(xCo, yCo);
			UISprite s = _backgroundFrameBorderBottom[xCo, yCo].GetComponent<UISprite>();
			// For example, a level 2 border becomes level 1 and shows "CubeBlockBorder1-A", while
			// the effect plays at the sprite's position.
			s.spriteName = "CubeBlockBorder1-A";
			PlayBorderDowngradeEffect(s.transform.position);
		}
		else if (StageManager.GetInstance().BackgroundFrameBorderBottom3(xCo, yCo))
		{
			StageManager.GetInstance().SetBackgroundFrameBorderBottom2(xCo, yCo);
			UISprite s = _backgroundFrameBorderBottom[xCo, yCo].GetComponent<UISprite>();
			s.spriteName = "CubeBlockBorder2-A";
			PlayBorderDowngradeEffect(s.transform.position);
		}
		else if (StageManager.GetInstance().BackgroundFrameBorderBottom4(xCo, yCo))
		{
			StageManager.GetInstance().SetBackgroundFrameBorderBottom3(xCo, yCo);
			UISprite s = _backgroundFrameBorderBottom[xCo, yCo].GetComponent<UISprite>();
			s.spriteName = "CubeBlockBorder3-A";
			PlayBorderDowngradeEffect(s.transform.position);
		}
	}
	
	/// <summary>
	/// Right-edge counterpart of NotifyBorderDestroyedBottom, with its own one-shot flag array and
	/// the sprite names without the "-A" suffix.
	/// </summary>
	public void NotifyBorderDestroyedRight(int xCo, int yCo)
	{
		if (xCo < 0 || xCo > row)
		{
			return;
		}
		if (yCo < 0 || yCo > colum)
		{
			return;
		}
		if (_backgroundFrameBorderRightDestroyFlag[xCo, yCo])
		{
			return;
		}
		_backgroundFrameBorderRightDestroyFlag[xCo, yCo] = true;
		
		if (StageManager.GetInstance().BackgroundFrameBorderRight1(xCo, yCo))
		{
			StageManager.GetInstance().SetBackgroundFrameBorderRight0(xCo, yCo);
			UISprite s = _backgroundFrameBorderRight[xCo, yCo].GetComponent<UISprite>();
			PlayBorderDowngradeEffect(s.transform.position);
			// At level 1 the border object is destroyed and StageManager records level 0.
			Destroy(s.gameObject);	
			
		}
		else if (StageManager.GetInstance().BackgroundFrameBorderRight2(xCo, yCo))
		{
			StageManager.GetInstance().SetBackgroundFrameBorderRight1(xCo, yCo);
			UISprite s = _backgroundFrameBorderRight[xCo, yCo].GetComponent<UISprite>();
			s.spriteName = "CubeBlockBorder1";
			PlayBorderDowngradeEffect(s.transform.position);
		}
		else if (StageManager.GetInstance().BackgroundFrameBorderRight3(xCo, yCo))
		{
			StageManager.GetInstance().SetBackgroundFrameBorderRight2(xCo, yCo);
			UISprite s = _backgroundFrameBorderRight[xCo, yCo].GetComponent<UISprite>();
			s.spriteName = "CubeBlockBorder2";
			PlayBorderDowngradeEffect(s.transform.position);
		}
		else if (StageManager.GetInstance().BackgroundFrameBorderRight4(xCo, yCo))
		{
			StageManager.GetInstance().SetBackgroundFrameBorderRight3(xCo, yCo);
			UISprite s = _backgroundFrameBorderRight[xCo, yCo].GetComponent<UISprite>();
			s.spriteName = "CubeBlockBorder3";
			PlayBorderDowngradeEffect(s.transform.position);
		}
	}
	
	//note: if the backgrund is sand, remove the backgroud
	public bool NotifyMudDestroyed(int xCo, int yCo)
	{
		// recheck background border
		NotifyBorderDestroyedRight(xCo, yCo);
		// These border checks run before the mud and sand tests, so they happen whatever this
		// method returns. The four calls cover the right and bottom edges stored at this cell, the
		// right edge stored one column back and the bottom edge stored one row up in xCo.
		NotifyBorderDestroyedBottom(xCo, yCo);
		NotifyBorderDestroyedRight(xCo, yCo - 1);
		NotifyBorderDestroyedBottom(xCo + 1, yCo);
		
		// mud
		if(StageManager.GetInstance().BackgroundMud1(xCo, yCo))
		{
			// Mud is checked from level 1 upward, and one level is removed per call. The last
			// level hides and destroys the block sprite, sets the background blank and sends a
			// gather effect toward the target display.
			UISprite s = _backgroundBlock[xCo, yCo].GetComponent<UISprite>();
			s.spriteName = "CubeMud1";
			s.alpha = 0f;
			s.MarkAsChanged();
			// The gather effect is launched from the sprite's world position before Destroy
			// removes the object, so the position is still valid.
			GetInstance().GatherWithTypeSprite(s.transform.position, 18);
			StageManager.GetInstance().SetBackgroundBlank(xCo, yCo);
			Destroy(s.gameObject);
			
			return true;
		}		
		else if(StageManager.GetInstance().BackgroundMud2(xCo, yCo))
		{
			// A level 2 mud drops to level 1, showing "CubeMud1" at full alpha and depth 11, the
			// same depth ChangeBlockToMud gives new mud.
			StageManager.GetInstance().SetBackgroundMud1(xCo, yCo);
			UISprite s = _backgroundBlock[xCo, yCo].GetComponent<UISprite>();
			s.spriteName = "CubeMud1";
    		s.alpha = 1f;
			s.MarkAsChanged();
			s.transform.localPosition = new Vector3(s.transform.localPosition.x, s.transform.localPosition.y, s.transform.localPosition.z);
			s.depth = 11;
			PlayMudowngradeEffect(s.transform.position);
			return true;
		}			
		else if(StageManager.GetInstance().BackgroundMud3(xCo, yCo))
		{
			StageManager.GetInstance().SetBackgroundMud2(xCo, yCo);
			UISprite s = _backgroundBlock[xCo, yCo].GetComponent<UISprite>();
			s.spriteName = "CubeMud2";
    		s.alpha = 1f;
			s.MarkAsChanged();
			s.transform.localPosition = new Vector3(s.transform.localPosition.x, s.transform.localPosition.y, s.transform.localPosition.z);
			s.depth = 11;
			PlayMudowngradeEffect(s.transform.position);
			return true;
		}
		else if(StageManager.GetInstance().BackgroundMud4(xCo, yCo))
		{
			// Level 4 drops to 3, so a cell that starts at level 4 needs four hits to clear.
			StageManager.GetInstance().SetBackgroundMud3(xCo, yCo);
			UISprite s = _backgroundBlock[xCo, yCo].GetComponent<UISprite>();
			s.spriteName = "CubeMud3";
    		s.alpha = 1f;
			s.MarkAsChanged();
			s.transform.localPosition = new Vector3(s.transform.localPosition.x, s.transform.localPosition.y, s.transform.localPosition.z);			
			s.depth = 11;
			PlayMudowngradeEffect(s.transform.position);
			return true;
		}
		//sand
		else if(StageManager.GetInstance().BackgroundFrameSand2(xCo, yCo))
		{
			// Sand is only tested when no mud level matched, so a cell reporting both loses mud
			// first. Sand level 2 drops to 1 and keeps its sprite object.
			StageManager.GetInstance().SetBackgroundFrameSand1(xCo, yCo);
			UISprite s = _backgroundFrameSand[xCo, yCo].GetComponent<UISprite>();
			s.spriteName = "CubeSand1";
    		s.alpha = 1f;
			s.MarkAsChanged();
			PlaySandDowngradeEffect(s.transform.position);
			return true;
		}
		else if(StageManager.GetInstance().BackgroundFrameSand1(xCo, yCo))
		{
			StageManager.GetInstance().SetBackgroundFrameSand0(xCo, yCo);
			UISprite s = _backgroundFrameSand[xCo, yCo].GetComponent<UISprite>();
			PlaySandDowngradeEffect(s.transform.position);
			// The slot is nulled after Destroy so later lookups in _backgroundFrameSand find the
			// cell empty, and the top banner is refreshed because the sand target count changed.
			Destroy(_backgroundFrameSand[xCo, yCo]);
			_backgroundFrameSand[xCo, yCo] = null;
			GameTopBannerView.GetInstance().UpdateTargetObj();
			return true;
		}
		
		// False means the cell had no mud or sand; callers then turn the background gold instead.
		return false;
	}
	
	/// <summary>
	/// Main path when a cube is destroyed. In order, it clears _data, resolves the hit position,
	/// applies the background hit unless the cube is exempt, drops the cube from allCubes, adds its
	/// score, notifies the target display, runs FallOneLevel, optionally checks the four walls and
	/// raises the pending switch check.
	/// </summary>
	public void NotifyCubeDestroyed(int xCo, int yCo, UnityEngine.GameObject cube, int lastX, int lastY, bool checkWall = true)
	{
		_data[xCo, yCo] = 0;
		GameCube cubeScript = cube.GetComponent<GameCube>();
		
		// Same fallback as the other handlers: an out-of-range lastX or lastY makes both take xCo
		// and yCo.
		if(lastX<0 || lastX>row)
		{
			lastX = xCo;
			lastY = yCo;
		}
		if(lastY<0 || lastY>colum)
		{
			lastX = xCo;
			lastY = yCo;
		}

		// Cubes for which IsNonCanDestroyMudCube returns true leave the background alone: no mud,
		// sand or border hit, and no gold marking.
		if(cubeScript.IsNonCanDestroyMudCube())
		{
			
		}
		else
		{
			if (NotifyMudDestroyed(lastX, lastY))
			{
			}
			else
			{
				StageManager.GetInstance().SetBackgroundGold(lastX, lastY);

				if(_backgroundTileBlockSprite[lastX, lastY]!=null)
				{
					if (SJQMode)
					{
						_backgroundTileBlockSprite[lastX, lastY].spriteName = "CubeBg4";
					}
					_backgroundTileBlockSprite[lastX, lastY].color = new Color(1, 1, 1, 1);
					_backgroundTileBlockSprite[lastX, lastY].MarkAsChanged();
				}
			}
		}
		
		allCubes.Remove(cube);
		// The score added is the cube's own FruitScore, read through the GameCube component
		// fetched at the start.
		GameView.GetInstance().AddScore(cubeScript.FruitScore);
	
		// notify target display
		GetInstance().NotifyDestroyCubes(xCo, yCo, cube);
		
		FallOneLevel(xCo, yCo);
		if(checkWall)
		{
			// Wall checks centre on the resolved (lastX, lastY), not on (xCo, yCo), and use the
			// side codes 2, 1, 3 and 4 for the four neighbours.
			CheckDestroyTypeWall(lastX-1, lastY, cubeScript.GetCubeType(), 2);
		
			CheckDestroyTypeWall(lastX+1, lastY, cubeScript.GetCubeType(), 1);

			CheckDestroyTypeWall(lastX, lastY-1, cubeScript.GetCubeType(), 3);
		
			CheckDestroyTypeWall(lastX, lastY+1, cubeScript.GetCubeType(), 4);		
		}

		_pendingCheckIfCanSwitch = true;
		_pendingCheckFrameIndex = 0;
	}
	
	public void ShowOutputNumIncreaseEffect(GameCube cubeScript)
	{
	}
	
	public void IncreaseFruitsOutputWithTargetByTarget(int xCo, int yCo)
	{
	}
	
	public void IncreaseFruitsOutputWithTarget(int xCo, int yCo)
	{
	}
	
	/// <summary>
	/// Creates a mud block with a random level of 1 to 3 at an empty background slot, registering
	/// it both as a sprite under _backgroundPanel and as mud in StageManager.
	/// </summary>
	public void ChangeBlockToMud(int xCo, int yCo)
	{
		// An existing block object at the slot ends the call, so a cell never gets a second block
		// object here.
		if(_backgroundBlock[xCo, yCo] != null)
		{
			//some of the wall on the game board will run into this case, so 
			return;
		}
		UnityEngine.GameObject obj = Instantiate(cubeBackgroundPrefab);
		_backgroundBlock[xCo, yCo] = obj;
		obj.transform.parent = _backgroundPanel.transform;
		obj.transform.localScale = new Vector3(tileWidth, tileHeight, 1);
		// Columns map to x and rows to y. For example, with tileWidth = tileHeight = 80, cell (2,
		// 3) is placed at (240, 160, 1).
		obj.transform.localPosition = new Vector3(yCo * tileWidth, xCo * tileHeight, 1);
		UISprite bg = (UISprite) obj.GetComponent(typeof(UISprite));
		// Random.Range with int arguments excludes the upper bound, so it returns 1, 2 or 3.
		switch(Random.Range(1, 4))
		{
		
		case 1:
			bg.spriteName = "CubeMud1";
			StageManager.GetInstance().SetBackgroundMud1(xCo, yCo);
		    break;
		case 2:
			bg.spriteName = "CubeMud2";
			StageManager.GetInstance().SetBackgroundMud2(xCo, yCo);
		    break;
		case 3:
			bg.spriteName = "CubeMud3";
			StageManager.GetInstance().SetBackgroundMud3(xCo, yCo);
		    break;
		default:
			bg.spriteName = "CubeMud1";
			StageManager.GetInstance().SetBackgroundMud1(xCo, yCo);
		    break;
		}
		bg.depth = 11;
	}
	
	/// <summary>
	/// Makes three attempts to fire a mud bullet from (xCo, yCo). Each attempt asks
	/// GetARandomBlockForMud for a target, and an attempt that gets null launches nothing, so zero
	/// to three bullets fly.
	/// </summary>
	public void BirthMudRandom(int xCo, int yCo)
	{
		for(int i=0; i<3; i++)
		{
			int id, jd;
			UnityEngine.GameObject cube = GetARandomBlockForMud(out id, out jd);
			if(cube == null)
			{
				continue;				
			}
			UnityEngine.GameObject obj = Instantiate(mudBulletPrefab);

			obj.transform.parent = _gamePanel.transform;
			obj.transform.localPosition = GetCubePosition(xCo, yCo);
			// The bullet starts at the source cell, moved 10 units along z from the cell position.
			obj.transform.localPosition = new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y, obj.transform.localPosition.z - 10);			
		
			MudBulletScript monsterScript = (MudBulletScript)obj.GetComponent(typeof(MudBulletScript));
		
		    monsterScript.SetBulletType(6);
			monsterScript.SetTargetCube(cube);
		    monsterScript.SetTargetCo(id, jd);		    
		}
	}
	
	/// <summary>
	/// Scans the 3x3 block centred on (xCo, yCo), the centre included, and fires a mud bullet at
	/// each cell that passes the filters. The bullet targets the cell's background block object
	/// rather than the cube.
	/// </summary>
	public void BirthMudAround(int xCo, int yCo)
	{
		for(int i=xCo - 1; i<=xCo+1; i++)
		{
		  for(int j=yCo - 1; j<=yCo+1; j++)
		  {
		    // A cell is skipped if it is already any mud or a single wall, holds no cube, holds a
		    // cube that reports IsNonMudTargetCube, or has no background block object to aim at.
		    if(StageManager.GetInstance().BackgroundMudAll(i,j) || StageManager.GetInstance().BackgroundWallSingle(i,j))
		    {
		      continue;
		    }
		
		    if(_cubeData[i, j]==null)
		    {
		    	continue;
		    }
			GameCube cubeMudAuraScript = (GameCube)_cubeData[i, j].GetComponent(typeof(GameCube));
			if(cubeMudAuraScript.IsNonMudTargetCube())
			{
			  continue;
			}
			

			if(_backgroundBlockObjs[i, j]==null)
			{
				continue;			
			}				
			UnityEngine.GameObject obj = Instantiate(mudBulletPrefab);

		    obj.transform.parent = _gamePanel.transform;
			obj.transform.localPosition = GetCubePosition(xCo, yCo);
			obj.transform.localPosition = new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y, obj.transform.localPosition.z - 10);			
		
			MudBulletScript monsterScript = (MudBulletScript)obj.GetComponent(typeof(MudBulletScript));
		
			monsterScript.SetBulletType(6);
			monsterScript.SetTargetCube(_backgroundBlockObjs[i, j]);
			monsterScript.SetTargetCo(i, j);
		  }
		}
	}

	/// <summary>
	/// Makes four attempts to launch a pumpkin bullet at a fruit picked by GetARandomFruitForBeans.
	/// Each launched bullet adds one to FlyingBeansNum, while attempts that find no cube add
	/// nothing.
	/// </summary>
	public void GrowPumpkingRandom(int xCo, int yCo)
	{
		for(int i=0; i< 4; i++)
		{
			int id, jd;
			// The chosen cube is not flagged here, unlike the fire and piggy launchers.
			GetARandomFruitForBeans(out id, out jd);
			if(cubesScriptReflection[id, jd] == null)
			{
				continue;				
			}
			UnityEngine.GameObject obj = Instantiate(pumpkinBulletPrefab);

			obj.transform.parent = _gamePanel.transform;
			obj.transform.localPosition = GetCubePosition(xCo, yCo);
			obj.transform.localPosition = new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y, obj.transform.localPosition.z - 10);			
		
			PumpkinBulletScript monsterScript = (PumpkinBulletScript)obj.GetComponent(typeof(PumpkinBulletScript));
		
		    monsterScript.SetBulletType(6);
			monsterScript.SetTargetCube(cubesScriptReflection[id, jd]);
			GetInstance().FlyingBeansNum++;
		}
	}

	/// <summary>
	/// Spawns one snow monster bullet under _gamePanel at unit scale and names the object
	/// "snowMonster".
	/// </summary>
	public void PlaySnowMonsterAttack()
	{
		
		UnityEngine.GameObject obj = Instantiate(snowMonsterBulletPrefab);

		obj.transform.parent = _gamePanel.transform;
		obj.transform.localScale = new Vector3(1, 1, 1);
		
		// The start position comes from GetCubePosition with fixed arguments, minus the game
		// panel's own local y.
		obj.transform.localPosition = GetCubePosition(700, 360) - new Vector3(0.0f, obj.transform.parent.localPosition.y, 0);
		
		SnowMonsterBulletScript snowMonsterBulletScript = (SnowMonsterBulletScript)obj.GetComponent(typeof(SnowMonsterBulletScript));
	    obj.name = "snowMonster";


	}

	/// <summary>
	/// Spawns one fire burst effect at the cell, using the same 10-unit z shift as the bullets.
	/// </summary>
	public void DisplayFireBurst(int xCo, int yCo)
	{
		UnityEngine.GameObject obj = Instantiate(fireBurstPrefab);

		obj.transform.parent = _gamePanel.transform;
		obj.transform.localScale = new Vector3(1, 1, 1);
		obj.transform.localPosition = GetCubePosition(xCo, yCo);
		obj.transform.localPosition = new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y, obj.transform.localPosition.z - 10);			
	}
	
	/// <summary>
	/// Makes count attempts to launch fire bullets at fruits from GetARandomFruitForFire. A count
	/// of 0 or less launches nothing.
	/// </summary>
	public void GrowFireRandom(int xCo, int yCo, int count)
	{
		for(int i=0; i< count; i++)
		{
			int id, jd;
			GetARandomFruitForFire(out id, out jd);
			if(cubesScriptReflection[id, jd] == null)
			{
				continue;				
			}
			
			UnityEngine.GameObject obj = Instantiate(fireBulletPrefab);

			obj.transform.parent = _gamePanel.transform;
			obj.transform.localScale = new Vector3(1, 1, 1);
			obj.transform.localPosition = GetCubePosition(xCo, yCo);
			obj.transform.localPosition = new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y, obj.transform.localPosition.z - 10);			
		
			FireBulletScript fireBulletScript = (FireBulletScript)obj.GetComponent(typeof(FireBulletScript));
		
			fireBulletScript.SetTargetCube(cubesScriptReflection[id, jd]);
			// Each hit cube gets FireTargetted set and FlyingBeansNum goes up by one per bullet
			// launched.
			cubesScriptReflection[id, jd].FireTargetted = true;
			GetInstance().FlyingBeansNum++;
		}
	}
	
	/// <summary>
	/// Fire counterpart of BirthMudAround over the same 3x3 block. It only skips single walls,
	/// empty cells and cubes reporting IsNonFireTargetCube, and it aims at the GameCube itself,
	/// flagging it as fire targeted.
	/// </summary>
	public void GrowFireAround(int xCo, int yCo)
	{
		for(int i=xCo - 1; i<=xCo+1; i++)
		{
		  for(int j=yCo - 1; j<=yCo+1; j++)
		  {
		    if(StageManager.GetInstance().BackgroundWallSingle(i,j))
		    {
		      continue;
		    }
		
		    if(_cubeData[i, j]==null)
		    {
		    	continue;
		    }
			GameCube cubeFireAuraScript = (GameCube)_cubeData[i, j].GetComponent(typeof(GameCube));
			if(cubeFireAuraScript.IsNonFireTargetCube())
			{
			  continue;
			}
				
			UnityEngine.GameObject obj = Instantiate(fireBulletPrefab);

		    obj.transform.parent = _gamePanel.transform;
			obj.transform.localScale = new Vector3(1, 1, 1);
			obj.transform.localPosition = GetCubePosition(xCo, yCo);
			obj.transform.localPosition = new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y, obj.transform.localPosition.z - 10);			
		
			FireBulletScript fireBulletScript = (FireBulletScript)obj.GetComponent(typeof(FireBulletScript));
		
			fireBulletScript.SetTargetCube(cubeFireAuraScript);
			cubeFireAuraScript.FireTargetted = true;
		    GetInstance().FlyingBeansNum++;
		  }
		}
	}

	/// <summary>
	/// Makes a single attempt to send a piggy bullet. It returns false without launching when the
	/// random pick has no cube or the cube already has PiggyTarget set, so one cube is never aimed
	/// at by two piggy bullets from this method.
	/// </summary>
	public bool BirthPiggyRandom(int xCo, int yCo)
	{
		int id, jd;
		GetARandomFruitForPiggy(out id, out jd);
		if(cubesScriptReflection[id, jd] == null || cubesScriptReflection[id, jd].PiggyTarget)
		{
			return false;				
		}

		UnityEngine.GameObject obj = Instantiate(piggyBulletPrefab);

		obj.transform.parent = _gamePanel.transform;
		obj.transform.localPosition = GetCubePosition(xCo, yCo);
		obj.transform.localPosition = new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y, obj.transform.localPosition.z - 10);			
		
		PiggyBulletScript monsterScript = (PiggyBulletScript)obj.GetComponent(typeof(PiggyBulletScript));
		
		monsterScript.SetBulletType(749);
		monsterScript.SetTargetCube(cubesScriptReflection[id, jd]);
		// Flags the cube and counts the bullet in FlyingBeansNum only after a successful launch,
		// and only then returns true.
		cubesScriptReflection[id, jd].PiggyTarget = true;
		GetInstance().FlyingBeansNum++;
		return true;
	}

	/// <summary>
	/// Makes three attempts to launch ball bullets at fruits from GetARandomFruitForBall, adding to
	/// FlyingBeansNum once per bullet actually launched.
	/// </summary>
	public void GrowBallRandom(int xCo, int yCo)
	{
		for(int i=0; i< 3; i++)
		{
			int id, jd;
			GetARandomFruitForBall(out id, out jd);
			if(cubesScriptReflection[id, jd] == null)
			{
				continue;				
			}
			
			UnityEngine.GameObject obj = Instantiate(ballBulletPrefab);

			obj.transform.parent = _gamePanel.transform;
			obj.transform.localPosition = GetCubePosition(xCo, yCo);
			obj.transform.localPosition = new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y, obj.transform.localPosition.z - 10);			
		
			BallBulletScript ballBulletScript = (BallBulletScript)obj.GetComponent(typeof(BallBulletScript));
		
		    ballBulletScript.SetBulletType(745);
			ballBulletScript.SetTargetCube(cubesScriptReflection[id, jd]);
			GetInstance().FlyingBeansNum++;
		}
	}

	/// <summary>
	/// Same as GrowBallRandom but with a single attempt, so it launches at most one ball bullet.
	/// </summary>
	public void GrowOneBallRandom(int xCo, int yCo)
	{
		for(int i=0; i< 1; i++)
		{
			int id, jd;
			GetARandomFruitForBall(out id, out jd);
			if(cubesScriptReflection[id, jd] == null)
			{
				continue;				
			}
			
			UnityEngine.GameObject obj = Instantiate(ballBulletPrefab);

			obj.transform.parent = _gamePanel.transform;
			obj.transform.localPosition = GetCubePosition(xCo, yCo);
			obj.transform.localPosition = new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y, obj.transform.localPosition.z - 10);			
		
			BallBulletScript ballBulletScript = (BallBulletScript)obj.GetComponent(typeof(BallBulletScript));
		
		    ballBulletScript.SetBulletType(745);
			ballBulletScript.SetTargetCube(cubesScriptReflection[id, jd]);
			GetInstance().FlyingBeansNum++;
		}
	}

	/// <summary>
	/// Makes three attempts to launch eggy bullets at fruits from GetARandomFruitForEggy. Attempts
	/// that find no cube are skipped without retrying.
	/// </summary>
	public void GrowEggyRandom(int xCo, int yCo)
	{
		for(int i=0; i< 3; i++)
		{
			int id, jd;
			GetARandomFruitForEggy(out id, out jd);
			if(cubesScriptReflection[id, jd] == null)
			{
				continue;				
			}
			
			UnityEngine.GameObject obj = Instantiate(eggyBulletPrefab);

			obj.transform.parent = _gamePanel.transform;
			obj.transform.localPosition = GetCubePosition(xCo, yCo);
			obj.transform.localPosition = new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y, obj.transform.localPosition.z - 10);			
		
			EggyBulletScript eggyBulletScript = (EggyBulletScript)obj.GetComponent(typeof(EggyBulletScript));
		
		    eggyBulletScript.SetBulletType(760);
			eggyBulletScript.SetTargetCube(cubesScriptReflection[id, jd]);
			GetInstance().FlyingBeansNum++;
		}
	}

	/// <summary>
	/// Single-attempt version of GrowEggyRandom; FlyingBeansNum rises by one only when a bullet is
	/// launched.
	/// </summary>
	public void GrowOneEggyRandom(int xCo, int yCo)
	{
		for(int i=0; i< 1; i++)
		{
			int id, jd;
			GetARandomFruitForEggy(out id, out jd);
			if(cubesScriptReflection[id, jd] == null)
			{
				continue;				
			}
			
			UnityEngine.GameObject obj = Instantiate(eggyBulletPrefab);

			obj.transform.parent = _gamePanel.transform;
			obj.transform.localPosition = GetCubePosition(xCo, yCo);
			obj.transform.localPosition = new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y, obj.transform.localPosition.z - 10);			
		
			EggyBulletScript eggyBulletScript = (EggyBulletScript)obj.GetComponent(typeof(EggyBulletScript));
		
		    eggyBulletScript.SetBulletType(760);
			eggyBulletScript.SetTargetCube(cubesScriptReflection[id, jd]);
			GetInstance().FlyingBeansNum++;
		}
	}





}
