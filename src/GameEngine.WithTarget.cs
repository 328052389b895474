/*
 * Each method here delivers one hit to a special cube at a board cell, given as xCo (row) and yCo
 * (column), but only if the cube there is of the expected kind, and sometimes only if it matches a
 * cubeType. There are two lookup paths, chosen by _userCubesReflection. When it is false, the
 * method scans allCubes and matches each cube's previous position from GetPrevX and GetPrevY. When
 * it is true, the method checks the coordinates against row and colum and then reads
 * cubesTypeReflection and cubesScriptReflection directly. GrowUFOWithTarget and
 * DestroyMushroomWithTarget use the scan alone, and GrowPanWithTarget redirects hits on a pan's
 * other cells to its anchor cell.
 */
using UnityEngine;

public partial class GameEngine : MonoBehaviour {

	/// <summary>
	/// The direction is passed on to DestroyMeCarriage, so the carriage learns which side the hit
	/// came from; a cell with no carriage gets nothing.
	/// </summary>
	private void GrowCarriageWithTarget(int xCo, int yCo, int direction)
	{
		if(!_userCubesReflection)
		{
			foreach (GameObject obj in allCubes) 
			{
				GameCube tempCube = obj.GetComponent (typeof(GameCube)) as GameCube;
				// A cube is matched by its previous position, not its current one. The first
				// matching cube in allCubes order is hit, and the break keeps a second cube at the
				// same cell from being hit as well.
				if(tempCube.GetPrevX() == xCo && tempCube.GetPrevY() == yCo && tempCube.IsCarriageCube())
				{
					tempCube.DestroyMeCarriage(direction);
					break;
				}
			}
		}
		else
		{
			// The reflection path returns quietly for a cell off the board, for example xCo = -1
			// or xCo = row, instead of indexing outside the arrays. The scan path needs no such
			// check because it only compares coordinates.
			if(xCo < 0 || xCo >= row) 
				return;
			
			if(yCo < 0 || yCo >= colum) 
				return;
			
			// A cell is used only if its stored type is above zero and its script slot is filled,
			// so a cell of type 0, such as a hole, is skipped even if a script is left in it.
			if(cubesTypeReflection[xCo, yCo] > 0 && cubesScriptReflection[xCo, yCo] != null)
			{
				GameCube tempCube = cubesScriptReflection[xCo, yCo];
				if(tempCube.IsCarriageCube ()) 
				{
					tempCube.DestroyMeCarriage(direction);
					return;
				}
			}
		}
	}




	/// <summary>
	/// Hits a snow monster at the cell with the same two lookup paths; the hit is DestroyMeByPower
	/// with false, as for most kinds here.
	/// </summary>
	private void GrowSnowMonsterWithTarget(int xCo, int yCo)
	{
		if(!_userCubesReflection)
		{
			foreach (GameObject obj in allCubes) 
			{
				GameCube tempCube = obj.GetComponent (typeof(GameCube)) as GameCube;
				if(tempCube.GetPrevX() == xCo && tempCube.GetPrevY() == yCo && tempCube.IsSnowMonsterCube())
				{
					tempCube.DestroyMeByPower(false);
					break;
				}
			}
		}
		else
		{
			if(xCo < 0 || xCo >= row) 
				return;
			
			if(yCo < 0 || yCo >= colum) 
				return;
			
			if(cubesTypeReflection[xCo, yCo] > 0 && cubesScriptReflection[xCo, yCo] != null)
			{
				GameCube tempCube = cubesScriptReflection[xCo, yCo];
				if(tempCube.IsSnowMonsterCube()) 
				{
					tempCube.DestroyMeByPower(false);
					return;
				}
			}
		}
	}





	/// <summary>
	/// Hits an eggy pot at the cell, with no cubeType filter, so a pot of any colour there takes
	/// the hit.
	/// </summary>
	private void GrowEggyPotWithTarget(int xCo, int yCo)
	{
		if(!_userCubesReflection)
		{
			foreach (GameObject obj in allCubes) 
			{
				GameCube tempCube = obj.GetComponent (typeof(GameCube)) as GameCube;
				if(tempCube.GetPrevX() == xCo && tempCube.GetPrevY() == yCo && tempCube.IsEggyPotCube())
				{
					tempCube.DestroyMeByPower(false);
					break;
				}
			}
		}
		else
		{
			if(xCo < 0 || xCo >= row)
				return;
			
			if(yCo < 0 || yCo >= colum)
				return;
			
			if(cubesTypeReflection[xCo, yCo] > 0 && cubesScriptReflection[xCo, yCo] != null)
			{
				GameCube tempCube = cubesScriptReflection[xCo, yCo];
				if(tempCube.IsEggyPotCube())
				{
					tempCube.DestroyMeByPower(false);
					return;
				}
			}
		}
	}
	
	
	
	/// <summary>
	/// Hits a white mine at the cell; any other cube there is left alone.
	/// </summary>
	private void GrowMineWithTarget(int xCo, int yCo)
	{
		if (!_userCubesReflection) {
			foreach (GameObject obj in allCubes) {
				GameCube tempCube = obj.GetComponent (typeof(GameCube)) as GameCube;
				if (tempCube.GetPrevX () == xCo && tempCube.GetPrevY () == yCo && tempCube.IsWhiteMineCube ()) {
					// The sound effect plays only when a mine actually matched, and just before
					// the hit; DestroyPigWithTarget plays the same effect for pigs.
					MusicManager.GetInstance ().PlaySE (21, SE_VOLUME, 2);
					tempCube.DestroyMeByPower (false);
					break;
				}
			}
		} else {
			if(xCo < 0 || xCo >= row)
				return;
			
			if(yCo < 0 || yCo >= colum)
				return;
			
			if (cubesTypeReflection[xCo, yCo] > 0 && cubesScriptReflection[xCo, yCo] != null) {
				GameCube tempCube = cubesScriptReflection [xCo, yCo];
				if (tempCube.IsWhiteMineCube ()) {
					MusicManager.GetInstance ().PlaySE (21, SE_VOLUME, 2);
					tempCube.DestroyMeByPower (false);
					return;
				}
			}
		}
	}
	
	/// <summary>
	/// A pan covers more than its own cell. A hit on its top, right or top-right cell is redirected
	/// to the anchor cell at a lower row and column, and the pan is hit there. For example, a hit
	/// at (5,3) on a top-right cell calls again with (4,2).
	/// </summary>
	public void GrowPanWithTarget(int xCo, int yCo, int cubeType)
	{
		if (!_userCubesReflection) {
			foreach (GameObject obj in allCubes) {
				GameCube tempCube = obj.GetComponent (typeof(GameCube)) as GameCube;
				if (tempCube.GetPrevX () == xCo && tempCube.GetPrevY () == yCo)
				{
					// The part checks come before the type check, so a pan part redirects the hit
					// whatever cubeType is; the colour is tested only at the anchor.
					if(tempCube.IsPanTopCube())
					{
						// The recursive call does the whole lookup again at the new cell, using
						// the same path as this call, and the break then ends this scan so the hit
						// is not applied twice.
						GrowPanWithTarget (xCo-1, yCo, cubeType);
						break;
					}
					
					if(tempCube.IsPanRightCube())
					{
						GrowPanWithTarget (xCo, yCo-1, cubeType);
						break;
					}
					
					if(tempCube.IsPanTopRightCube())
					{
						GrowPanWithTarget (xCo-1, yCo-1, cubeType);
						break;
					}

					// The pan is destroyed only if its colour matches cubeType; a pan of another
					// colour, or any other cube, makes this call do nothing.
					if(tempCube.IsPanCube() && tempCube.IsPanOfCubeType(cubeType))
					{
						// Pans, bowling cubes and bears are hit with DestroyMeByPower(true), while
						// the other kinds in this file pass false.
						tempCube.DestroyMeByPower (true);
						break;
					}
				}
			}
		} else {
			if(xCo < 0 || xCo >= row)
				return;
			
			if(yCo < 0 || yCo >= colum)
				return;
			
			if(cubesTypeReflection[xCo, yCo] > 0 && cubesScriptReflection[xCo, yCo] != null)
			{
				GameCube tempCube = cubesScriptReflection[xCo, yCo];
				if(tempCube.IsPanTopCube())
				{
					GrowPanWithTarget (xCo-1, yCo, cubeType);
					return;
				}
				
				if(tempCube.IsPanRightCube())
				{
					GrowPanWithTarget (xCo, yCo-1, cubeType);
					return;
				}
				
				if(tempCube.IsPanTopRightCube())
				{
					GrowPanWithTarget (xCo-1, yCo-1, cubeType);
					return;
				}
				
				if(tempCube.IsPanCube() && tempCube.IsPanOfCubeType(cubeType))
				{
					tempCube.DestroyMeByPower (true);
					return;
				}
			}
		}
	}
	
	
	/// <summary>
	/// Hits a bowling cube at the cell when IsBowlingCubeAll holds, with no colour filter.
	/// </summary>
	public void GrowBowlingWithTarget(int xCo, int yCo)
	{
		if (!_userCubesReflection) {
			foreach (GameObject obj in allCubes) {
				GameCube tempCube = obj.GetComponent (typeof(GameCube)) as GameCube;
				if (tempCube.GetPrevX () == xCo && tempCube.GetPrevY () == yCo
				   && tempCube.IsBowlingCubeAll())
				{
					tempCube.DestroyMeByPower (true);
					break;
				}
			}
		} else {
			if(xCo < 0 || xCo >= row)
				return;
			
			if(yCo < 0 || yCo >= colum)
				return;
			
			if(cubesTypeReflection[xCo, yCo] > 0 && cubesScriptReflection[xCo, yCo] != null)
			{
				GameCube tempCube = cubesScriptReflection[xCo, yCo];
				if(tempCube.IsBowlingCubeAll())
				{
					tempCube.DestroyMeByPower (true);
					return;
				}
			}
		}
	}
	
	
	/// <summary>
	/// Hits a bear at the cell when IsBearCubeAll holds. Unlike the pan, no other cell redirects
	/// here, so callers must pass a cell for which the test is true.
	/// </summary>
	public void GrowBearWithTarget(int xCo, int yCo)
	{
		if (!_userCubesReflection) {
			foreach (GameObject obj in allCubes) {
				GameCube tempCube = obj.GetComponent (typeof(GameCube)) as GameCube;
				if (tempCube.GetPrevX () == xCo && tempCube.GetPrevY () == yCo
				   && tempCube.IsBearCubeAll())
				{
					tempCube.DestroyMeByPower (true);
					break;
				}
			}
		} else {
			if(xCo < 0 || xCo >= row)
				return;
			
			if(yCo < 0 || yCo >= colum)
				return;
			
			if(cubesTypeReflection[xCo, yCo] > 0 && cubesScriptReflection[xCo, yCo] != null)
			{
				GameCube tempCube = cubesScriptReflection[xCo, yCo];
				if(tempCube.IsBearCubeAll())
				{
					tempCube.DestroyMeByPower (true);
					return;
				}
			}
		}
	}

	
	/// <summary>
	/// Hits the source of spreading ice at the cell; a cell that only holds spread ice and fails
	/// IsSpreadIceSourceCube is not touched here.
	/// </summary>
	private void DestroySpreadIceSourceWithTarget(int xCo, int yCo)
	{
		if (!_userCubesReflection) {
			foreach (GameObject obj in allCubes) {
				GameCube tempCube = obj.GetComponent (typeof(GameCube)) as GameCube;
				if (tempCube.GetPrevX () == xCo && tempCube.GetPrevY () == yCo
				   && tempCube.IsSpreadIceSourceCube())
				{
					tempCube.DestroyMeByPower (false);
					break;
				}
			}
		} else {
			if(xCo < 0 || xCo >= row)
				return;
			
			if(yCo < 0 || yCo >= colum)
				return;
			
			if(cubesTypeReflection[xCo, yCo] > 0 && cubesScriptReflection[xCo, yCo] != null)
			{
				GameCube tempCube = cubesScriptReflection[xCo, yCo];
				if(tempCube.IsSpreadIceSourceCube())
				{
					tempCube.DestroyMeByPower (false);
					return;
				}
			}
		}
	}




	/// <summary>
	/// Hits a flower at the cell. Stages 605 and 621 place flowers beside their tutorial swap.
	/// </summary>
	private void GrowFlowerWithTarget(int xCo, int yCo)
	{
		if(!_userCubesReflection)
		{
			foreach (GameObject obj in allCubes) 
			{
				GameCube tempCube = obj.GetComponent (typeof(GameCube)) as GameCube;
				if(tempCube.GetPrevX() == xCo && tempCube.GetPrevY() == yCo && tempCube.IsFlowerCube())
				{					
					tempCube.DestroyMeByPower(false);
					break;
				}
			}
		}
		else
		{
			if(xCo < 0 || xCo >= row) 
				return;
			
			if(yCo < 0 || yCo >= colum) 
				return;
			
			if(cubesTypeReflection[xCo, yCo] > 0 && cubesScriptReflection[xCo, yCo] != null)
			{
				GameCube tempCube = cubesScriptReflection[xCo, yCo];
				if(tempCube.IsFlowerCube()) 
				{
					tempCube.DestroyMeByPower(false);
					return;
				}
			}
		}
	}
	
	
	/// <summary>
	/// Hits an ice heart at the cell, with the same bounds and lookup rules as the other methods.
	/// </summary>
	private void GrowIceHeartWithTarget(int xCo, int yCo)
	{
		if(!_userCubesReflection)
		{
			foreach (GameObject obj in allCubes) 
			{
				GameCube tempCube = obj.GetComponent (typeof(GameCube)) as GameCube;
				if(tempCube.GetPrevX() == xCo && tempCube.GetPrevY() == yCo && tempCube.IsIceHeartCube())
				{
					
					tempCube.DestroyMeByPower(false);
					break;
				}
			}
		}
		else
		{
			if(xCo < 0 || xCo >= row) 
				return;
			
			if(yCo < 0 || yCo >= colum) 
				return;
			
			if(cubesTypeReflection[xCo, yCo] > 0 && cubesScriptReflection[xCo, yCo] != null)
			{
				GameCube tempCube = cubesScriptReflection[xCo, yCo];
				if(tempCube.IsIceHeartCube()) 
				{
					tempCube.DestroyMeByPower(false);
					return;
				}
			}
		}
	}
	
	
	
	/// <summary>
	/// Passes the direction to DestroyMeAx, in the same way as the carriage does, so the axe can
	/// react to the side the hit came from.
	/// </summary>
	private void GrowAXWithTarget(int xCo, int yCo, int direction)
	{
		if(!_userCubesReflection)
		{
			foreach (GameObject obj in allCubes) 
			{
				GameCube tempCube = obj.GetComponent (typeof(GameCube)) as GameCube;
				if(tempCube.GetPrevX() == xCo && tempCube.GetPrevY() == yCo && tempCube.IsAXCube())
				{
					tempCube.DestroyMeAx(direction);
					break;
				}
			}
		}
		else
		{
			if(xCo < 0 || xCo >= row) 
				return;
			
			if(yCo < 0 || yCo >= colum) 
				return;
			
			if(cubesTypeReflection[xCo, yCo] > 0 && cubesScriptReflection[xCo, yCo] != null)
			{
				GameCube tempCube = cubesScriptReflection[xCo, yCo];
				if(tempCube.IsAXCube()) 
				{
					tempCube.DestroyMeAx(direction);
					return;
				}
			}
		}
	}



	/// <summary>
	/// This method always scans allCubes, even when _userCubesReflection is true, so a UFO is found
	/// by its previous position in both modes.
	/// </summary>
	private void GrowUFOWithTarget(int xCo, int yCo)
	{
		foreach (GameObject obj in allCubes) 
		{
			GameCube tempCube = obj.GetComponent (typeof(GameCube)) as GameCube;
			if(tempCube.GetPrevX() == xCo && tempCube.GetPrevY() == yCo && tempCube.IsUFOCube())
			{
				tempCube.DestroyMeByPower(false);
				break;
			}
		}
	}





	/// <summary>
	/// Hits a bug at the cell; after the hit the reflection branch reaches the end of the method.
	/// </summary>
	private void DestroyBugWithTarget(int xCo, int yCo)
	{
		if(!_userCubesReflection)
		{
			foreach (GameObject obj in allCubes) 
			{
				GameCube tempCube = obj.GetComponent (typeof(GameCube)) as GameCube;
				if(tempCube.GetPrevX() == xCo && tempCube.GetPrevY() == yCo && tempCube.IsBugCube())
				{
					tempCube.DestroyMeByPower(false);
					break;
				}
			}
		}
		else
		{
			if(xCo < 0 || xCo >= row) 
				return;
			
			if(yCo < 0 || yCo >= colum) 
				return;
			
			if(cubesTypeReflection[xCo, yCo] > 0 && cubesScriptReflection[xCo, yCo] != null)
			{
				GameCube tempCube = cubesScriptReflection[xCo, yCo];
				if(tempCube.IsBugCube()) 
				{
					tempCube.DestroyMeByPower(false);
				}
			}
		}
	}





	
	/// <summary>
	/// Only a diamond cube that is also chained takes this hit; an unchained diamond at the same
	/// cell is left alone.
	/// </summary>
	private void DestroyCloudKeyWithTarget(int xCo, int yCo)
	{
		if(!_userCubesReflection)
		{
			foreach (GameObject obj in allCubes) 
			{
				GameCube tempCube = obj.GetComponent (typeof(GameCube)) as GameCube;
				if(tempCube.GetPrevX() == xCo && tempCube.GetPrevY() == yCo 
				&& tempCube.IsDiamondCube() && tempCube.IsChained())
				{
					tempCube.DestroyMeByPower(false);
					break;
				}
			}
		}
		else
		{
			if(xCo < 0 || xCo >= row) 
				return;
			
			if(yCo < 0 || yCo >= colum) 
				return;
			
			if(cubesTypeReflection[xCo, yCo] > 0 && cubesScriptReflection[xCo, yCo] != null)
			{
				GameCube tempCube = cubesScriptReflection[xCo, yCo];
				if(tempCube.IsDiamondCube() && tempCube.IsChained ()) 
				{
					tempCube.DestroyMeByPower(false);
				}
			}
		}
	}
	
	
	
	/// <summary>
	/// Matches only a cube whose GetCubeType is 6 and which IsCloudChained reports as chained; the
	/// number is compared as it stands.
	/// </summary>
	private void DestroyCloudCube6WithTarget(int xCo, int yCo)
	{
		if(!_userCubesReflection)
		{
			foreach (GameObject obj in allCubes) 
			{
				GameCube tempCube = obj.GetComponent (typeof(GameCube)) as GameCube;
				if(tempCube.GetPrevX() == xCo && tempCube.GetPrevY() == yCo 
				   && tempCube.GetCubeType() == 6 && tempCube.IsCloudChained())
				{
					tempCube.DestroyMeByPower(false);
					break;
				}
			}
		}
		else
		{
			if(xCo < 0 || xCo >= row) 
				return;
			
			if(yCo < 0 || yCo >= colum) 
				return;
			
			if(cubesTypeReflection[xCo, yCo] > 0 && cubesScriptReflection[xCo, yCo] != null)
			{
				GameCube tempCube = cubesScriptReflection[xCo, yCo];
				if(tempCube.GetCubeType() == 6 && tempCube.IsCloudChained ()) 
				{
					tempCube.DestroyMeByPower(false);
					return;
				}
			}
		}
	}




	/// <summary>
	/// IsMusked tests a state of the cube, not its kind, so any cube at the cell that is musked
	/// takes the hit.
	/// </summary>
	private void DestroyMuskWithTarget(int xCo, int yCo)
	{
		if(!_userCubesReflection)
		{
			foreach (GameObject obj in allCubes) 
			{
				GameCube tempCube = obj.GetComponent (typeof(GameCube)) as GameCube;
				if(tempCube.GetPrevX() == xCo && tempCube.GetPrevY() == yCo && tempCube.IsMusked())
				{
					tempCube.DestroyMeByPower(false);
					break;
				}
			}
		}
		else
		{
			if(xCo < 0 || xCo >= row) 
				return;
			
			if(yCo < 0 || yCo >= colum) 
				return;
			
			if(cubesTypeReflection[xCo, yCo] > 0 && cubesScriptReflection[xCo, yCo] != null)
			{
				GameCube tempCube = cubesScriptReflection[xCo, yCo];
				if(tempCube.IsMusked()) 
				{
					tempCube.DestroyMeByPower(false);
					return;
				}
			}
		}
	}



	/// <summary>
	/// Like GrowUFOWithTarget, this method scans allCubes in both modes and never reads the
	/// reflection arrays.
	/// </summary>
	private void DestroyMushroomWithTarget(int xCo, int yCo)
	{
		foreach (GameObject obj in allCubes) 
		{
			GameCube tempCube = obj.GetComponent (typeof(GameCube)) as GameCube;
			if(tempCube.GetPrevX() == xCo && tempCube.GetPrevY() == yCo && tempCube.IsMushroomCube())
			{
				tempCube.DestroyMeByPower(false);
				break;
			}
		}
	}
	
	
	
	/// <summary>
	/// Hits a pig at the cell and plays the same effect as a white mine before the hit.
	/// </summary>
	private void DestroyPigWithTarget(int xCo, int yCo)
	{
		if(!_userCubesReflection)
		{
			foreach (GameObject obj in allCubes) 
			{
				GameCube tempCube = obj.GetComponent (typeof(GameCube)) as GameCube;
				if(tempCube.GetPrevX() == xCo && tempCube.GetPrevY() == yCo && tempCube.IsPigCube())
				{
					MusicManager.GetInstance().PlaySE(21, SE_VOLUME, 2);
					tempCube.DestroyMeByPower(false);
					break;
				}
			}
		}
		else
		{
			if(xCo < 0 || xCo >= row) 
				return;
			
			if(yCo < 0 || yCo >= colum) 
				return;
			
			if(cubesTypeReflection[xCo, yCo] > 0 && cubesScriptReflection[xCo, yCo] != null)
			{
				GameCube tempCube = cubesScriptReflection[xCo, yCo];
				if(tempCube.IsPigCube()) 
				{
					MusicManager.GetInstance().PlaySE(21, SE_VOLUME, 2);
					tempCube.DestroyMeByPower(false);
					return;
				}
			}
		}
	}





	/// <summary>
	/// A candy pot is hit only when IsCandyPotOfCubeType accepts cubeType, so a pot of another
	/// colour at the cell is left alone.
	/// </summary>
	private void DestroyCandyPotWithTarget(int xCo, int yCo, int cubeType)
	{
		if(!_userCubesReflection)
		{
			foreach (GameObject obj in allCubes) 
			{
				GameCube tempCube = obj.GetComponent (typeof(GameCube)) as GameCube;
				if(tempCube.GetPrevX() == xCo && tempCube.GetPrevY() == yCo
				   && tempCube.IsCandyPotCube() && tempCube.IsCandyPotOfCubeType(cubeType))
				{
					tempCube.DestroyMeByPower(false);
					break;
				}
			}
		}
		else
		{
			if(xCo < 0 || xCo >= row) 
				return;
			
			if(yCo < 0 || yCo >= colum) 
				return;
			
			if(cubesTypeReflection[xCo, yCo] > 0 && cubesScriptReflection[xCo, yCo] != null)
			{
				GameCube tempCube = cubesScriptReflection[xCo, yCo];
				if(tempCube.IsCandyPotCube () && tempCube.IsCandyPotOfCubeType(cubeType)) 
				{
					tempCube.DestroyMeByPower(false);
				}
			}
		}
	}




	/// <summary>
	/// A drifting bottle must match cubeType, and cubeType is passed on to DestroyMeDriftingBottle.
	/// Stage 325's tutorial board sets one beside its swap.
	/// </summary>
	private void DestroyDriftingBottleWithTarget(int xCo, int yCo, int cubeType)
	{
		if(!_userCubesReflection)
		{
			foreach (GameObject obj in allCubes) 
			{
				GameCube tempCube = obj.GetComponent (typeof(GameCube)) as GameCube;
				if(tempCube.GetPrevX() == xCo && tempCube.GetPrevY() == yCo
					&& tempCube.IsDriftingBottleCube() && tempCube.IsDriftingBottleCubeType(cubeType))
				{
					tempCube.DestroyMeDriftingBottle(cubeType);
					break;
				}
			}
		}
		else
		{
			if(xCo < 0 || xCo >= row) 
				return;
			
			if(yCo < 0 || yCo >= colum) 
				return;
			
			if(cubesTypeReflection[xCo, yCo] > 0 && cubesScriptReflection[xCo, yCo] != null)
			{
				GameCube tempCube = cubesScriptReflection[xCo, yCo];
				if(tempCube.IsDriftingBottleCube () && tempCube.IsDriftingBottleCubeType(cubeType)) 
				{
					tempCube.DestroyMeDriftingBottle(cubeType);
					return;
				}
			}
		}
	}





	
	/// <summary>
	/// Hits a two-light cube at the cell; cubeType plays no part in the match.
	/// </summary>
	private void DestroyTwoLightWithTarget(int xCo, int yCo, int cubeType)
	{
		if(!_userCubesReflection)
		{
			foreach (GameObject obj in allCubes) 
			{
				GameCube tempCube = obj.GetComponent (typeof(GameCube)) as GameCube;
				if(tempCube.GetPrevX() == xCo && tempCube.GetPrevY() == yCo 
				&& tempCube.IsTwoLightCube ())
				{
					tempCube.DestroyMeByPower(false);
					break;
				}
			}
		}
		else
		{
			if(xCo < 0 || xCo >= row) 
				return;
			
			if(yCo < 0 || yCo >= colum) 
				return;
			
			if(cubesTypeReflection[xCo, yCo] > 0 && cubesScriptReflection[xCo, yCo] != null)
			{
				GameCube tempCube = cubesScriptReflection[xCo, yCo];
				if(tempCube.IsTwoLightCube ()) 
				{
					tempCube.DestroyMeByPower(false);
				}
			}
		}
	}


	
	/// <summary>
	/// A hat is hit only when IsHatOfCubeType accepts cubeType.
	/// </summary>
	private void GrowHatWithTarget(int xCo, int yCo, int cubeType)
	{
		if(!_userCubesReflection)
		{
			foreach (GameObject obj in allCubes) 
			{
				GameCube tempCube = obj.GetComponent (typeof(GameCube)) as GameCube;
				if(tempCube.GetPrevX() == xCo && tempCube.GetPrevY() == yCo
				   && tempCube.IsHatCube() && tempCube.IsHatOfCubeType(cubeType))
				{
					
					tempCube.DestroyMeByPower(false);
					break;
				}
			}
		}
		else
		{
			if(xCo < 0 || xCo >= row) 
				return;
			
			if(yCo < 0 || yCo >= colum) 
				return;
			
			if(cubesTypeReflection[xCo, yCo] > 0 && cubesScriptReflection[xCo, yCo] != null)
			{
				GameCube tempCube = cubesScriptReflection[xCo, yCo];
				if(tempCube.IsHatCube () && tempCube.IsHatOfCubeType(cubeType)) 
				{
					tempCube.DestroyMeByPower(false);
					return;
				}
			}
		}
	}




	/// <summary>
	/// Any windmill at the cell matches. cubeType is not used as a filter but is passed to
	/// DestroyMeWindmill, so the windmill itself decides what the colour does. Stage 561's tutorial
	/// board places one beside its swap.
	/// </summary>
	private void GrowWindmillWithTarget(int xCo, int yCo, int cubeType)
	{
		if(!_userCubesReflection)
		{
			foreach (GameObject obj in allCubes) 
			{
				GameCube tempCube = obj.GetComponent (typeof(GameCube)) as GameCube;
				if(tempCube.GetPrevX() == xCo && tempCube.GetPrevY() == yCo && tempCube.IsWindmillCube())
				{					
					tempCube.DestroyMeWindmill(cubeType);
					break;
				}
			}
		}
		else
		{
			if(xCo < 0 || xCo >= row) 
				return;
			
			if(yCo < 0 || yCo >= colum) 
				return;
			
			if(cubesTypeReflection[xCo, yCo] > 0 && cubesScriptReflection[xCo, yCo] != null)
			{
				GameCube tempCube = cubesScriptReflection[xCo, yCo];
				if(tempCube.IsWindmillCube()) 
				{
					tempCube.DestroyMeWindmill(cubeType);
					return;
				}
			}
		}
	}


	
	/// <summary>
	/// Any candy box at the cell takes the hit, whatever cubeType is.
	/// </summary>
	private void DestroyCandyBoxWithTarget(int xCo, int yCo, int cubeType)
	{
		if(!_userCubesReflection)
		{
			foreach (GameObject obj in allCubes) 
			{
				GameCube tempCube = obj.GetComponent (typeof(GameCube)) as GameCube;
				if(tempCube.GetPrevX() == xCo && tempCube.GetPrevY() == yCo && tempCube.IsCandyBoxCube())
				{					
					tempCube.DestroyMeByPower(false);
					break;
				}
			}
		}
		else
		{
			if(xCo < 0 || xCo >= row) 
				return;
			
			if(yCo < 0 || yCo >= colum) 
				return;
			
			if(cubesTypeReflection[xCo, yCo] > 0 && cubesScriptReflection[xCo, yCo] != null)
			{
				GameCube tempCube = cubesScriptReflection[xCo, yCo];
				if(tempCube.IsCandyBoxCube()) 
				{
					tempCube.DestroyMeByPower(false);
					return;
				}
			}
		}
	}

	
	/// <summary>
	/// A foam cube is hit only when IsFoamOfCubeType accepts cubeType; foam of another colour
	/// stays.
	/// </summary>
	private void DestroyFoamWithTarget(int xCo, int yCo, int cubeType)
	{
		if(!_userCubesReflection)
		{
			foreach (GameObject obj in allCubes) 
			{
				GameCube tempCube = obj.GetComponent (typeof(GameCube)) as GameCube;
				if(tempCube.GetPrevX() == xCo && tempCube.GetPrevY() == yCo
				   && tempCube.IsFoamCube() && tempCube.IsFoamOfCubeType(cubeType))
				{
					tempCube.DestroyMeByPower(false);
					break;
				}
			}
		}
		else
		{
			if(xCo < 0 || xCo >= row) 
				return;
			
			if(yCo < 0 || yCo >= colum) 
				return;
			
			if(cubesTypeReflection[xCo, yCo] > 0 && cubesScriptReflection[xCo, yCo] != null)
			{
				GameCube tempCube = cubesScriptReflection[xCo, yCo];
				if(tempCube.IsFoamCube () && tempCube.IsFoamOfCubeType(cubeType)) 
				{
					tempCube.DestroyMeByPower(false);
					return;
				}
			}
		}
	}

}
