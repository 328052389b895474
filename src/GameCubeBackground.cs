/*
 * Takes taps on a board cell's background and runs the two-tap hammer (ChuiMode). A first tap
 * moves the ChuiScript marker onto the cell and stores that cell in the engine. A second tap on
 * the same cell spends corns, plays a sound, reports the cell destroyed and ends the mode. Cells
 * that StageManager marks as walls ignore taps.
 */
using UnityEngine;

/// <summary>
/// Game cube background.
/// </summary>
public class GameCubeBackground : MonoBehaviour {

	private int _xCo;
	private int _yCo;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnPress(bool press){
		// The row comes from y and the column from x, at 80 units per cell with truncation:
		// position (170, 90) gives _xCo 1 and _yCo 2.
		_xCo = (int)(this.transform.localPosition.y / 80);
		_yCo = (int)(this.transform.localPosition.x / 80);
		
		if (StageManager.GetInstance ().BackgroundBlockWall (_xCo, _yCo)) {
			return;
		}
		
		if (GameEngine.GetInstance ().ChuiMode) {
			// Only the press-down edge acts; the release event is ignored.
			if (press) {
				if (GameEngine.GetInstance ().ChuiX == _xCo && GameEngine.GetInstance ().ChuiY == _yCo) {
					DestroyByChui ();
					GameEngine.GetInstance ().ChuiMode = false;
				} else {
					// The 40 offset is half a cell, which centres the marker; z -2 sets it apart
					// from the cells.
					ChuiScript.GetInstance ().transform.localPosition = new Vector3 (this.transform.localPosition.x + 40, 
					                                                                 this.transform.localPosition.y + 40, -2);
					GameEngine.GetInstance ().ChuiX = _xCo;
					GameEngine.GetInstance ().ChuiY = _yCo;
				}
			}
		}
	}

	/// <summary>
	/// Destroys the cube by chui.
	/// </summary>
	private void DestroyByChui(){
		// Corns are deducted before the engine is told the cell was destroyed.
		UserManager.GetInstance ().UseCorns (UserManager.GetInstance ().CHUI_COST_CORNS);
		MusicManager.GetInstance ().PlaySE (3, 100, 1);
		GameEngine.GetInstance ().NotifyCubeDestroyed (_xCo, _yCo, gameObject, _xCo, _yCo, true);
	}

}
