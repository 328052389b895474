/*
 * Holds GameEngine's startup hook, read-only views of the destroy, power-tip and bomb state, and
 * the builder for the static frame layer under the cubes. GenerateGameFrameBackground walks every
 * row x and column y and asks StageManager which frame features that cell has. It creates one
 * sprite object per feature through NewFrameObject and stores it in the matching per-cell array.
 * NewVolutionObject builds on NewFrameObject, so every frame sprite shares the same prefab, parent
 * panel, tile scale and z offset. Sprite depth decides the stacking: borders 20, colour mask 15,
 * arrows 14, portals 13, sand 12.
 */
using UnityEngine;
using System.Collections;

public partial class GameEngine : MonoBehaviour {

	/// <summary>
	/// Sets _instance before ReadPurchaseRecords runs, so anything that reads _instance during that
	/// call sees this engine.
	/// </summary>
	void Start() {
		_instance = this;
		ReadPurchaseRecords();
	}

	public bool DestroyingCubes {
		get { return destroyingCubesFlag; }
	}

	public bool HaveDestroyingCubes() {
		return DestroyingCubes;
	}

	public void TestHaveDestroyingCubes() {
		Debug.Log("TestHaveDestroyingCubes  destroyingCubesFlag=" + destroyingCubesFlag
		          + " frameIndex=" + destroyingCubesFrameIndex + " lastIndex=" + destroyingCubesLastIndex
		          + " destroyingTime=" + destroyingTime);
	}

	/// <summary>
	/// Waits one frame before clearing the destroy flag and its two counters, so code still running
	/// in the current frame keeps seeing DestroyingCubes as true. It only has an effect when it is
	/// started as a coroutine.
	/// </summary>
	IEnumerator DestroyingCubesStopCo() {
		yield return null;
		destroyingCubesFlag = false;
		destroyingCubesFrameIndex = 0;
		destroyingCubesLastIndex = 0;
	}

	private bool IsCubeCanReinit(GameCube gameCube) {
		// Both conditions must hold: a cube that is marked non-reinit or is chained is never
		// reinitialised.
		return !gameCube.IsNonCanReinitCube() && !gameCube.IsChained();
	}

	public string CubeReflectionTest(int xCo, int yCo) {
		// Puts the stored type and the script's own type side by side, such as "3/3", or "3/-"
		// when no GameCube script is recorded for the cell.
		if(cubesScriptReflection[xCo, yCo] == null) {
			return cubesTypeReflection[xCo, yCo] + "/-";
		}
		return cubesTypeReflection[xCo, yCo] + "/" + cubesScriptReflection[xCo, yCo].GetCubeType();
	}

	public bool PowerTipsFlashWhiteFlag {
		get { return _powerTipsFlashWhiteFlag; }
	}

	public int PowerTipsFrameIndex {
		get { return _powerTipsFrameIndex; }
	}

	public bool BombPressed {
		get { return _bombPressed; }
		set { _bombPressed = value; }
	}

	/// <summary>
	/// Builds the frame layer from the stage's frame grids: borders, colour frames, sand, arrows
	/// and volution portals, each under _backgroundPanel at its cell.
	/// </summary>
	private void GenerateGameFrameBackground() {
		StageManager sm = StageManager.GetInstance();
		int portalX, portalY;

		// x indexes rows and is scaled by tileHeight; y indexes columns and is scaled by
		// tileWidth.
		for(int x = 0; x < row; x++) {
			for(int y = 0; y < colum; y++) {
				string s = null;
				// Only the first matching border level is used, so a cell flagged for both level 1
				// and level 3 gets CubeBlockBorder1. The bottom borders below follow the same
				// priority.
				if(sm.BackgroundFrameBorderRight1(x, y)) {
					s = "CubeBlockBorder1";
				} else if(sm.BackgroundFrameBorderRight2(x, y)) {
					s = "CubeBlockBorder2";
				} else if(sm.BackgroundFrameBorderRight3(x, y)) {
					s = "CubeBlockBorder3";
				} else if(sm.BackgroundFrameBorderRight4(x, y)) {
					s = "CubeBlockBorder4";
				} else if(sm.BackgroundFrameBorderRightFix(x, y)) {
					s = "CubeBlockBorderFix";
				}
				if(s != null) {
					// A right border sits one tile further along, at (y + 1) * tileWidth, which is
					// the next column's edge. A bottom border uses the cell's own position.
					_backgroundFrameBorderRight[x, y] = NewFrameObject((y + 1) * tileWidth, x * tileHeight, s, 20);
				}

				s = null;
				if(sm.BackgroundFrameBorderBottom1(x, y)) {
					s = "CubeBlockBorder1-A";
				} else if(sm.BackgroundFrameBorderBottom2(x, y)) {
					s = "CubeBlockBorder2-A";
				} else if(sm.BackgroundFrameBorderBottom3(x, y)) {
					s = "CubeBlockBorder3-A";
				} else if(sm.BackgroundFrameBorderBottom4(x, y)) {
					s = "CubeBlockBorder4-A";
				} else if(sm.BackgroundFrameBorderBottomFix(x, y)) {
					s = "CubeBlockBorderFix-A";
				}
				if(s != null) {
					_backgroundFrameBorderBottom[x, y] = NewFrameObject(y * tileWidth, x * tileHeight, s, 20);
				}

				if(sm.BackgroundFrameColor(x, y)) {
					_backgroundFrameColor[x, y] = NewFrameObject(y * tileWidth, x * tileHeight, "CubeColorMusk", 15);
				}

				if(sm.BackgroundFrameSand1(x, y) || sm.BackgroundFrameSand2(x, y)) {
					GameObject sand = NewFrameObject(y * tileWidth, x * tileHeight, "CubeSand1", 12);
					GameCubeBackgroundFrame frame = sand.AddComponent<GameCubeBackgroundFrame>();
					frame.SetCordinate(x, y);
					// A cell flagged as both sand kinds gets type 665, because the Sand2 test
					// decides the type.
					frame.SetType(sm.BackgroundFrameSand2(x, y) ? 665 : 664);
					_backgroundFrameSand[x, y] = sand;
				}

				// -1 means no arrow. Up, left, down and right map to 0, 90, 180 and 270 degrees
				// about the z axis.
				float angle = -1;
				if(sm.BackgroundFrameArrowUp(x, y)) {
					angle = 0;
				} else if(sm.BackgroundFrameArrowLeft(x, y)) {
					angle = 90;
				} else if(sm.BackgroundFrameArrowDown(x, y)) {
					angle = 180;
				} else if(sm.BackgroundFrameArrowRight(x, y)) {
					angle = 270;
				}
				if(angle >= 0) {
					// Arrows and portals are placed with GetCubePosition, not with the tile-corner
					// formula that borders, colour and sand use.
					Vector3 p = GetCubePosition(x, y);
					_backgroundFrameArrow[x, y] = NewFrameObject(p.x, p.y, "CubeArrow", 14);
					_backgroundFrameArrow[x, y].transform.Rotate(new Vector3(0, 0, 1), angle);
				}

				// portalX and portalY receive coordinates, but only the returned flag decides
				// whether a portal sprite is made. A cell can carry both an in and an out portal.
				if(sm.BackgroundFrameVolumIn(x, y, out portalX, out portalY)) {
					_backgroundFrameVolutionIn[x, y] = NewVolutionObject(x, y, true);
				}
				if(sm.BackgroundFrameVolumOut(x, y, out portalX, out portalY)) {
					_backgroundFrameVolutionOut[x, y] = NewVolutionObject(x, y, false);
				}
			}
		}
	}

	private GameObject NewFrameObject(float posX, float posY, string spriteName, int depth) {
		// Each frame sprite is a cubeBackgroundPrefab instance under _backgroundPanel, scaled to
		// one tile and set at z = -1. The prefab is expected to carry a UISprite, whose name and
		// depth are set here.
		GameObject obj = Instantiate(cubeBackgroundPrefab);
		obj.transform.parent = _backgroundPanel.transform;
		obj.transform.localScale = new Vector3(tileWidth, tileHeight, 1f);
		obj.transform.localPosition = new Vector3(posX, posY, -1f);
		UISprite sprite = obj.GetComponent(typeof(UISprite)) as UISprite;
		sprite.spriteName = spriteName;
		sprite.depth = depth;
		return obj;
	}

	private GameObject NewVolutionObject(int xCo, int yCo, bool volutionIn) {
		Vector3 p = GetCubePosition(xCo, yCo);
		GameObject obj = NewFrameObject(p.x, p.y, volutionIn ? "CubeVolutionIn" : "CubeVolutionOut", 13);
		CubeVolutionObj volution = obj.AddComponent<CubeVolutionObj>();
		// volutionInFlag tells the component whether this object is an entry portal or an exit
		// portal.
		volution.volutionInFlag = volutionIn;
		return obj;
	}
}
