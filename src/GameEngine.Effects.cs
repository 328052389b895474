/*
 * Spawns one-shot visual effects on the game panel, removes specific obstacle cubes at a grid
 * cell, and keeps two counters for gather bullets in flight. Each Play method instantiates a
 * prefab, parents it to _gamePanel, resets its local scale and places it at the given world
 * position with z lowered by EFFECT_Z_OFFSET. Some then shift it by half a tile or play a sound
 * through MusicManager. The Destroy...WithTarget helpers find the cube in one of two ways and hand
 * it to the cube's own destroy method. One way scans allCubes for matching previous coordinates;
 * the other, when _userCubesReflection is set, indexes cubesScriptReflection and
 * cubesTypeReflection directly.
 */
using UnityEngine;

public partial class GameEngine : MonoBehaviour {

	/// <summary>
	/// Destroys the cube at (xCo, yCo) only if IsFoamCubeFix holds; a cell with another kind of
	/// cube, or no cube, is left alone. The soap, fire and cloud-wall helpers below repeat this
	/// same two-branch lookup.
	/// </summary>
	private void DestroyFoamFixWithTarget(int xCo,int yCo,int cubeType){
		if (!_userCubesReflection) {
			// Scan path: compares each cube's GetPrevX/GetPrevY with the target, so it depends on
			// those values matching the cell the cube sits in. The component lookup is used
			// without a null check, so every object in allCubes needs a GameCube here.
			foreach (GameObject goTmp in allCubes) {
				GameCube gameCube = goTmp.GetComponent (typeof(GameCube)) as GameCube;
				if (gameCube.GetPrevX() == xCo &&
					gameCube.GetPrevY() == yCo &&
					gameCube.IsFoamCubeFix()
				) {
					gameCube.DestroyMeByPower(false);
					// Stops at the first match, so at most one cube is destroyed per call even if
					// several objects report the same coordinates.
					return;
				}
			}
		}else{
			// Reflection path indexes the arrays directly, so coordinates outside 0..row-1 and
			// 0..colum-1 are rejected first; e.g. xCo equal to row returns at once.
			if (xCo < 0 || xCo >= row) return;
			if (yCo < 0 || yCo >= colum) return;
			// A type of zero or less, or a null script, means no usable cube in the cell; both are
			// checked before the predicate is read.
			if (cubesTypeReflection [xCo, yCo] > 0 && cubesScriptReflection [xCo, yCo] != null) {
				GameCube gameCube = cubesScriptReflection [xCo, yCo];
				if (gameCube.IsFoamCubeFix()) {
					gameCube.DestroyMeByPower(false);
				}
			}
		}
	}

	/// <summary>
	/// Same two-branch lookup as the foam-fix helper, matching IsSoapCube instead.
	/// </summary>
	private void DestroySoapWithTarget(int xCo,int yCo){
		if (!_userCubesReflection) {
			foreach (GameObject goTmp in allCubes) {
				GameCube gameCube = goTmp.GetComponent (typeof(GameCube)) as GameCube;
				if (gameCube.GetPrevX() == xCo &&
					gameCube.GetPrevY() == yCo &&
					gameCube.IsSoapCube()
				) {
					gameCube.DestroyMeByPower(false);
					return;
				}
			}
		}else{
			if (xCo < 0 || xCo >= row) return;
			if (yCo < 0 || yCo >= colum) return;
			if (cubesTypeReflection [xCo, yCo] > 0 && cubesScriptReflection [xCo, yCo] != null) {
				GameCube gameCube = cubesScriptReflection [xCo, yCo];
				if (gameCube.IsSoapCube()) {
					gameCube.DestroyMeByPower(false);
				}
			}
		}
	}

	/// <summary>
	/// Same two-branch lookup, matching IsFireCube.
	/// </summary>
	private void DestroyFireWithTarget(int xCo,int yCo,int cubeType){
		if (!_userCubesReflection) {
			foreach (GameObject goTmp in allCubes) {
				GameCube gameCube = goTmp.GetComponent (typeof(GameCube)) as GameCube;
				if (gameCube.GetPrevX() == xCo &&
					gameCube.GetPrevY() == yCo &&
					gameCube.IsFireCube()
				) {
					gameCube.DestroyMeByPower(false);
					return;
				}
			}
		}else{
			if (xCo < 0 || xCo >= row) return;
			if (yCo < 0 || yCo >= colum) return;
			if (cubesTypeReflection [xCo, yCo] > 0 && cubesScriptReflection [xCo, yCo] != null) {
				GameCube gameCube = cubesScriptReflection [xCo, yCo];
				if (gameCube.IsFireCube()) {
					gameCube.DestroyMeByPower(false);
				}
			}
		}
	}

	/// <summary>
	/// Same two-branch lookup, matching IsCloudWallCube.
	/// </summary>
	private void DestroyCloudWallWithTarget(int xCo,int yCo){
		if (!_userCubesReflection) {
			foreach (GameObject goTmp in allCubes) {
				GameCube gameCube = goTmp.GetComponent (typeof(GameCube)) as GameCube;
				if (gameCube.GetPrevX() == xCo &&
					gameCube.GetPrevY() == yCo &&
					gameCube.IsCloudWallCube()
				) {
					gameCube.DestroyMeByPower(false);
					return;
				}
			}
		}else{
			if (xCo < 0 || xCo >= row) return;
			if (yCo < 0 || yCo >= colum) return;
			if (cubesTypeReflection [xCo, yCo] > 0 && cubesScriptReflection [xCo, yCo] != null) {
				GameCube gameCube = cubesScriptReflection [xCo, yCo];
				if (gameCube.IsCloudWallCube()) {
					gameCube.DestroyMeByPower(false);
				}
			}
		}
	}

	/// <summary>
	/// Uses the scan only, whatever _userCubesReflection holds, and matches the raw type code 745
	/// from GetCubeType rather than a predicate; the first match is destroyed by power.
	/// </summary>
	private void DestroyBallWithTarget(int xCo,int yCo){
		foreach (GameObject goTmp in allCubes) {
			GameCube gameCube = goTmp.GetComponent (typeof(GameCube)) as GameCube;
			if (gameCube.GetPrevX() == xCo &&
			    gameCube.GetPrevY() == yCo &&
				gameCube.GetCubeType() == 745
			) {
				gameCube.DestroyMeByPower(false);
				return;
			}
		}
	}

	/// <summary>
	/// Scan-only lookup for a sail-boat cube; direction is passed through to DestroyMeSailBoat
	/// instead of the generic DestroyMeByPower path.
	/// </summary>
	private void DestroySailBoatWithTarget(int xCo,int yCo, int direction){
		foreach (GameObject goTmp in allCubes) {
			GameCube gameCube = goTmp.GetComponent (typeof(GameCube)) as GameCube;
			if (gameCube.GetPrevX() == xCo &&
				gameCube.GetPrevY() == yCo &&
				gameCube.IsSailBoatCube()
			) {
				gameCube.DestroyMeSailBoat(direction);
				return;
			}
		}
	}

	/// <summary>
	/// Scan-only lookup for a darts cube, destroyed through its own DestroyMeDarts method.
	/// </summary>
	private void DestroyDartsWithTarget(int xCo,int yCo){
		foreach (GameObject goTmp in allCubes) {
			GameCube gameCube = goTmp.GetComponent (typeof(GameCube)) as GameCube;
			if (gameCube.GetPrevX() == xCo &&
				gameCube.GetPrevY() == yCo &&
				gameCube.IsDartsCube()
			) {
				gameCube.DestroyMeDarts();
				return;
			}
		}
	}

	/// <summary>
	/// Scan-only lookup for an enemy cube at the given previous coordinates.
	/// </summary>
	private void DestroyEnemyWithTarget(int xCo,int yCo){
		foreach (GameObject goTmp in allCubes) {
			GameCube gameCube = goTmp.GetComponent (typeof(GameCube)) as GameCube;
			// Objects without a GameCube component are skipped, so this helper tolerates non-cube
			// entries in allCubes.
			if (gameCube == null) {
				continue;
			}

			if (gameCube.GetPrevX() == xCo &&
				gameCube.GetPrevY() == yCo &&
				gameCube.IsEnemyCube()
			) {
				gameCube.DestroyMeByPower(false);
				return;
			}
		}
	}

	/// <summary>
	/// Count of gather bullets in flight; the setter stores the value as given, so callers do their
	/// own incrementing and decrementing.
	/// </summary>
	public int FlyingGatherBulletNum {
		get {
			return flyingGatherBulletNum;
		}

		set {
			flyingGatherBulletNum = value;
		}
	}

	/// <summary>
	/// True while either counter is positive; e.g. zero normal bullets and one sprite bullet still
	/// yields true.
	/// </summary>
	public bool HaveGatherBulletFlying(){
		return flyingGatherBulletNum > 0 || flyingGatherBulletSpriteNum > 0;
	}

	/// <summary>
	/// Looks only at the sprite counter, unlike HaveGatherBulletFlying.
	/// </summary>
	public bool HaveGatherBulletSpriteFlying(){
		return flyingGatherBulletSpriteNum > 0;
	}

	public int FlyingGatherBulletSpriteNum {
		get {
			return flyingGatherBulletSpriteNum;
		}

		set {
			flyingGatherBulletSpriteNum = value;
		}
	}

	/// <summary>
	/// Places the mud downgrade effect, shifts it half a tile and plays a sound; the order of the
	/// transform steps below matters.
	/// </summary>
	public void PlayMudowngradeEffect(Vector3 worldPos){
		GameObject effObj = GameObject.Instantiate(mudDowngradePrefab);
		// Parenting comes first: the parent setter keeps the world pose, so the world position
		// assigned two lines later is what sticks.
		effObj.transform.parent = _gamePanel.transform;			
		// The parent setter adjusts local scale to preserve world scale, so this resets the effect
		// to the panel's own scale.
		effObj.transform.localScale = new Vector3(1,1,1);
		// World placement at the given point, with only z moved by EFFECT_Z_OFFSET.
		effObj.transform.position = new Vector3 (worldPos.x, worldPos.y, worldPos.z - EFFECT_Z_OFFSET);
		// Then a half-tile shift in panel-local units; e.g. with tileWidth and tileHeight of 80, a
		// local (100, 200) becomes (140, 240), and z is unchanged.
		effObj.transform.localPosition = new Vector3 (effObj.transform.localPosition.x + tileWidth / 2,
			effObj.transform.localPosition.y + tileHeight / 2,
			effObj.transform.localPosition.z);
		// The sound plays on every call, apart from the spawned object's own lifetime.
		MusicManager.GetInstance().PlaySE(5, 100, 2);
	}

	/// <summary>
	/// Same placement and half-tile shift as the mud effect, with the border prefab and its own
	/// sound.
	/// </summary>
	private void PlayBorderDowngradeEffect(Vector3 worldPos){
		GameObject effObj = GameObject.Instantiate(borderDowngradePrefab);
		effObj.transform.parent = _gamePanel.transform;			
		effObj.transform.localScale = new Vector3(1,1,1);
		effObj.transform.position = new Vector3 (worldPos.x, worldPos.y, worldPos.z - EFFECT_Z_OFFSET);
		effObj.transform.localPosition = new Vector3 (effObj.transform.localPosition.x + tileWidth / 2,
			effObj.transform.localPosition.y + tileHeight / 2,
			effObj.transform.localPosition.z);
		MusicManager.GetInstance().PlaySE(45, 100, 4);
	}
	
	/// <summary>
	/// Same placement and half-tile shift, using DestroySandEffectPrefab and its own sound.
	/// </summary>
	private void PlaySandDowngradeEffect(Vector3 worldPos){
		GameObject effObj = GameObject.Instantiate(DestroySandEffectPrefab);
		effObj.transform.parent = _gamePanel.transform;			
		effObj.transform.localScale = new Vector3(1,1,1);
		effObj.transform.position = new Vector3 (worldPos.x, worldPos.y, worldPos.z - EFFECT_Z_OFFSET);
		effObj.transform.localPosition = new Vector3 (effObj.transform.localPosition.x + tileWidth / 2,
			effObj.transform.localPosition.y + tileHeight / 2,
			effObj.transform.localPosition.z);
		MusicManager.GetInstance().PlaySE(20, 100, 3);
	}

	/// <summary>
	/// Spawns the gather-star prefab held by the GameTopBannerView singleton, with no half-tile
	/// shift and no sound.
	/// </summary>
	public void PlayStarEffect(Vector3 worldPos){
		GameObject effObj = GameObject.Instantiate(GameTopBannerView.GetInstance().gatherStarPrefab);
		effObj.transform.parent = _gamePanel.transform;			
		effObj.transform.localScale = new Vector3(1,1,1);
		effObj.transform.position = new Vector3 (worldPos.x, worldPos.y, worldPos.z - EFFECT_Z_OFFSET);
	}

	/// <summary>
	/// Always spawns the base pot-break effect, then a second cover effect at the same spot chosen
	/// by potType; the sound plays in every case.
	/// </summary>
	public void PlayCandyPotBreakEffect(Vector3 worldPos,int potType){
		GameObject effObj = GameObject.Instantiate(candyPotBreakPrefab);
		effObj.transform.parent = _gamePanel.transform;			
		effObj.transform.localScale = new Vector3(1,1,1);
		effObj.transform.position = new Vector3 (worldPos.x, worldPos.y, worldPos.z - EFFECT_Z_OFFSET);

		// Each potType from 1 to 6 picks one cover prefab; any other value, such as 0 or 7, leaves
		// only the base effect.
		switch(potType){
			case 1:
				effObj = GameObject.Instantiate(candyPotCoverBreakPrefab1);
				effObj.transform.parent = _gamePanel.transform;			
				effObj.transform.localScale = new Vector3(1,1,1);
				effObj.transform.position = new Vector3 (worldPos.x, worldPos.y, worldPos.z - EFFECT_Z_OFFSET);
				break;
			case 2:
				effObj = GameObject.Instantiate(candyPotCoverBreakPrefab2);
				effObj.transform.parent = _gamePanel.transform;			
				effObj.transform.localScale = new Vector3(1,1,1);
				effObj.transform.position = new Vector3 (worldPos.x, worldPos.y, worldPos.z - EFFECT_Z_OFFSET);
				break;
			case 3:
				effObj = GameObject.Instantiate(candyPotCoverBreakPrefab3);
				effObj.transform.parent = _gamePanel.transform;			
				effObj.transform.localScale = new Vector3(1,1,1);
				effObj.transform.position = new Vector3 (worldPos.x, worldPos.y, worldPos.z - EFFECT_Z_OFFSET);
				break;
			case 4:
				effObj = GameObject.Instantiate(candyPotCoverBreakPrefab4);
				effObj.transform.parent = _gamePanel.transform;			
				effObj.transform.localScale = new Vector3(1,1,1);
				effObj.transform.position = new Vector3 (worldPos.x, worldPos.y, worldPos.z - EFFECT_Z_OFFSET);
				break;
			case 5:
				effObj = GameObject.Instantiate(candyPotCoverBreakPrefab5);
				effObj.transform.parent = _gamePanel.transform;			
				effObj.transform.localScale = new Vector3(1,1,1);
				effObj.transform.position = new Vector3 (worldPos.x, worldPos.y, worldPos.z - EFFECT_Z_OFFSET);
				break;
			case 6:
				effObj = GameObject.Instantiate(candyPotCoverBreakPrefab6);
				effObj.transform.parent = _gamePanel.transform;			
				effObj.transform.localScale = new Vector3(1,1,1);
				effObj.transform.position = new Vector3 (worldPos.x, worldPos.y, worldPos.z - EFFECT_Z_OFFSET);
				break;
		}

		MusicManager.GetInstance().PlaySE(52, 100, 4);
	}

	public void PlayTwoLightBreakEffect(Vector3 worldPos,int potType){
	}

	/// <summary>
	/// The flower, ice-storm, bowling, two-light and drifting-bottle effects share this shape:
	/// world placement with no half-tile shift, followed by a sound.
	/// </summary>
	public void PlayFlowerDowngradeEffect(Vector3 worldPos){
		GameObject effObj = GameObject.Instantiate(flowerDowngradePrefab);
		effObj.transform.parent = _gamePanel.transform;			
		effObj.transform.localScale = new Vector3(1,1,1);
		effObj.transform.position = new Vector3 (worldPos.x, worldPos.y, worldPos.z - EFFECT_Z_OFFSET);
		MusicManager.GetInstance().PlaySE(45, 100, 4);
	}

	public void PlayIceStormEffect(Vector3 worldPos){
		GameObject effObj = GameObject.Instantiate(iceStormEffectPrefab);
		effObj.transform.parent = _gamePanel.transform;			
		effObj.transform.localScale = new Vector3(1,1,1);
		effObj.transform.position = new Vector3 (worldPos.x, worldPos.y, worldPos.z - EFFECT_Z_OFFSET);
		MusicManager.GetInstance().PlaySE(45, 100, 4);
	}

	/// <summary>
	/// The spread-ice, UFO, windmill and foam effects below spawn their prefab without a sound.
	/// </summary>
	public void PlaySpreadIceBreakEffect(Vector3 worldPos){
		GameObject effObj = GameObject.Instantiate(spreadIceBreakPrefab);
		effObj.transform.parent = _gamePanel.transform;			
		effObj.transform.localScale = new Vector3(1,1,1);
		effObj.transform.position = new Vector3 (worldPos.x, worldPos.y, worldPos.z - EFFECT_Z_OFFSET);
	}

	public void PlayUFODestroyEffect(Vector3 worldPos){
		GameObject effObj = GameObject.Instantiate (destroyUFOPrefab);
		effObj.transform.parent = _gamePanel.transform;
		effObj.transform.localScale = new Vector3 (1, 1, 1);
		effObj.transform.position = new Vector3 (worldPos.x, worldPos.y, worldPos.z - EFFECT_Z_OFFSET);
	}

	public void PlayWindmillDestroyEffect(Vector3 worldPos){
		GameObject effObj = GameObject.Instantiate(destroyWindmillPrefab);
		effObj.transform.parent = _gamePanel.transform;			
		effObj.transform.localScale = new Vector3(1,1,1);
		effObj.transform.position = new Vector3 (worldPos.x, worldPos.y, worldPos.z - EFFECT_Z_OFFSET);
	}

	public void PlayFoamDowngradeEffect(Vector3 worldPos){
		GameObject effObj = GameObject.Instantiate(downgradeFoamPrefab);
		effObj.transform.parent = _gamePanel.transform;			
		effObj.transform.localScale = new Vector3(1,1,1);
		effObj.transform.position = new Vector3 (worldPos.x, worldPos.y, worldPos.z - EFFECT_Z_OFFSET);
	}

	public void PlayFoamFixDowngradeEffect(Vector3 worldPos){
		GameObject effObj = GameObject.Instantiate(downgradeFoamPrefab);
		effObj.transform.parent = _gamePanel.transform;			
		effObj.transform.localScale = new Vector3(1,1,1);
		effObj.transform.position = new Vector3 (worldPos.x, worldPos.y, worldPos.z - EFFECT_Z_OFFSET);
	}

	/// <summary>
	/// Picks the prefab by cubeType from 0 to 6; a value outside that range spawns nothing and
	/// plays no sound.
	/// </summary>
	public void PlayFoamDestroyEffect(Vector3 worldPos,int cubeType){
		GameObject effObj;
		switch(cubeType){
			case 0:
				effObj = GameObject.Instantiate(destroyFoamEffectNormalPrefab);
				effObj.transform.parent = _gamePanel.transform;			
				effObj.transform.localScale = new Vector3(1,1,1);
				effObj.transform.position = new Vector3 (worldPos.x, worldPos.y, worldPos.z - EFFECT_Z_OFFSET);
				break;
			case 1:
				effObj = GameObject.Instantiate(destroyFoamEffect1Prefab);
				effObj.transform.parent = _gamePanel.transform;			
				effObj.transform.localScale = new Vector3(1,1,1);
				effObj.transform.position = new Vector3 (worldPos.x, worldPos.y, worldPos.z - EFFECT_Z_OFFSET);
				break;
			case 2:
				effObj = GameObject.Instantiate(destroyFoamEffect2Prefab);
				effObj.transform.parent = _gamePanel.transform;			
				effObj.transform.localScale = new Vector3(1,1,1);
				effObj.transform.position = new Vector3 (worldPos.x, worldPos.y, worldPos.z - EFFECT_Z_OFFSET);
				break;
			case 3:
				effObj = GameObject.Instantiate(destroyFoamEffect3Prefab);
				effObj.transform.parent = _gamePanel.transform;			
				effObj.transform.localScale = new Vector3(1,1,1);
				effObj.transform.position = new Vector3 (worldPos.x, worldPos.y, worldPos.z - EFFECT_Z_OFFSET);
				break;
			case 4:
				effObj = GameObject.Instantiate(destroyFoamEffect4Prefab);
				effObj.transform.parent = _gamePanel.transform;			
				effObj.transform.localScale = new Vector3(1,1,1);
				effObj.transform.position = new Vector3 (worldPos.x, worldPos.y, worldPos.z - EFFECT_Z_OFFSET);
				break;
			case 5:
				effObj = GameObject.Instantiate(destroyFoamEffect5Prefab);
				effObj.transform.parent = _gamePanel.transform;			
				effObj.transform.localScale = new Vector3(1,1,1);
				effObj.transform.position = new Vector3 (worldPos.x, worldPos.y, worldPos.z - EFFECT_Z_OFFSET);
				break;
			case 6:
				effObj = GameObject.Instantiate(destroyFoamEffect6Prefab);
				effObj.transform.parent = _gamePanel.transform;			
				effObj.transform.localScale = new Vector3(1,1,1);
				effObj.transform.position = new Vector3 (worldPos.x, worldPos.y, worldPos.z - EFFECT_Z_OFFSET);
				break;
		}
	}

	public void PlayFoamFixDestroyEffect(Vector3 worldPos){
		GameObject effObj = GameObject.Instantiate(destroyFoamFixPrefab);
		effObj.transform.parent = _gamePanel.transform;			
		effObj.transform.localScale = new Vector3(1,1,1);
		effObj.transform.position = new Vector3 (worldPos.x, worldPos.y, worldPos.z - EFFECT_Z_OFFSET);
	}

	/// <summary>
	/// Unlike PlayMushroomDowngradeEffect below, this variant does no half-tile shift and plays no
	/// sound.
	/// </summary>
	public void PlayMushroomDowngradeEffect1(Vector3 worldPos){
		GameObject effObj = GameObject.Instantiate(mushroomDowngradePrefab);
		effObj.transform.parent = _gamePanel.transform;			
		effObj.transform.localScale = new Vector3(1,1,1);
		effObj.transform.position = new Vector3 (worldPos.x, worldPos.y, worldPos.z - EFFECT_Z_OFFSET);
	}

	/// <summary>
	/// Same prefab as the variant above, plus the half-tile shift and a sound.
	/// </summary>
	public void PlayMushroomDowngradeEffect(Vector3 worldPos){
		GameObject effObj = GameObject.Instantiate(mushroomDowngradePrefab);
		effObj.transform.parent = _gamePanel.transform;			
		effObj.transform.localScale = new Vector3(1,1,1);
		effObj.transform.position = new Vector3 (worldPos.x, worldPos.y, worldPos.z - EFFECT_Z_OFFSET);
		effObj.transform.localPosition = new Vector3 (effObj.transform.localPosition.x + tileWidth / 2,
			effObj.transform.localPosition.y + tileHeight / 2,
			effObj.transform.localPosition.z);
		MusicManager.GetInstance().PlaySE(49, 100, 4);
	}

	public void PlayBowlingBallDropEffect(Vector3 worldPos){
		GameObject effObj = GameObject.Instantiate(bowlingBallDropPrefab);
		effObj.transform.parent = _gamePanel.transform;			
		effObj.transform.localScale = new Vector3(1,1,1);
		effObj.transform.position = new Vector3 (worldPos.x, worldPos.y, worldPos.z - EFFECT_Z_OFFSET);
		MusicManager.GetInstance().PlaySE(45, 100, 4);
	}

	public void PlayBowlingBreakEffect(Vector3 worldPos){
		GameObject effObj = GameObject.Instantiate(bowlingBreakPrefab);
		effObj.transform.parent = _gamePanel.transform;			
		effObj.transform.localScale = new Vector3(1,1,1);
		effObj.transform.position = new Vector3 (worldPos.x, worldPos.y, worldPos.z - EFFECT_Z_OFFSET);
		MusicManager.GetInstance().PlaySE(45, 100, 4);
	}

	public void PlayTwoLightBreakEffect(Vector3 worldPos){
		GameObject effObj = GameObject.Instantiate(twoLightBreakPrefab);
		effObj.transform.parent = _gamePanel.transform;			
		effObj.transform.localScale = new Vector3(1,1,1);
		effObj.transform.position = new Vector3 (worldPos.x, worldPos.y, worldPos.z - EFFECT_Z_OFFSET);
		MusicManager.GetInstance().PlaySE(45, 100, 4);
	}

	/// <summary>
	/// Chooses the prefab by lv; the sound is played whichever branch runs.
	/// </summary>
	public void PlayDriftingBottleDowngradeEffect(Vector3 worldPos,int lv){
		GameObject effObj;
		switch (lv) {
		case 1:
			effObj = GameObject.Instantiate (driftingBottleDowngradePrefab1);
			effObj.transform.parent = _gamePanel.transform;
			effObj.transform.localScale = new Vector3 (1, 1, 1);
			effObj.transform.position = new Vector3 (worldPos.x, worldPos.y, worldPos.z - EFFECT_Z_OFFSET);
			break;
		case 2:
			effObj = GameObject.Instantiate(driftingBottleDowngradePrefab2);
			effObj.transform.parent = _gamePanel.transform;			
			effObj.transform.localScale = new Vector3(1,1,1);
			effObj.transform.position = new Vector3 (worldPos.x, worldPos.y, worldPos.z - EFFECT_Z_OFFSET);
			break;
		case 3:
			effObj = GameObject.Instantiate(driftingBottleDowngradePrefab3);
			effObj.transform.parent = _gamePanel.transform;			
			effObj.transform.localScale = new Vector3(1,1,1);
			effObj.transform.position = new Vector3 (worldPos.x, worldPos.y, worldPos.z - EFFECT_Z_OFFSET);
			break;
		case 4:
			effObj = GameObject.Instantiate(driftingBottleDowngradePrefab4);
			effObj.transform.parent = _gamePanel.transform;			
			effObj.transform.localScale = new Vector3(1,1,1);
			effObj.transform.position = new Vector3 (worldPos.x, worldPos.y, worldPos.z - EFFECT_Z_OFFSET);
			break;
		case 5:
			effObj = GameObject.Instantiate(driftingBottleDowngradePrefab5);
			effObj.transform.parent = _gamePanel.transform;			
			effObj.transform.localScale = new Vector3(1,1,1);
			effObj.transform.position = new Vector3 (worldPos.x, worldPos.y, worldPos.z - EFFECT_Z_OFFSET);
			break;
		// Any lv outside 1 to 5, including 0, negatives and 6 or more, falls through to the sixth
		// prefab, so every call spawns exactly one effect.
		default:
			effObj = GameObject.Instantiate(driftingBottleDowngradePrefab6);
			effObj.transform.parent = _gamePanel.transform;			
			effObj.transform.localScale = new Vector3(1,1,1);
			effObj.transform.position = new Vector3 (worldPos.x, worldPos.y, worldPos.z - EFFECT_Z_OFFSET);
			break;
		}
		MusicManager.GetInstance().PlaySE(45, 100, 4);
	}

	/// <summary>
	/// Single-prefab break effect followed by a sound.
	/// </summary>
	public void PlayDriftingBottleBreakEffect(Vector3 worldPos){
		GameObject effObj = GameObject.Instantiate(driftingBottleBreakPrefab);
		effObj.transform.parent = _gamePanel.transform;			
		effObj.transform.localScale = new Vector3(1,1,1);
		effObj.transform.position = new Vector3 (worldPos.x, worldPos.y, worldPos.z - EFFECT_Z_OFFSET);
		MusicManager.GetInstance().PlaySE(45, 100, 4);
	}

}
