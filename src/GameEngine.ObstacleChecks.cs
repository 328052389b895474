/*
 * Runs the obstacle steps of the match board: conveyor arrows that shift cubes, colour frames, UFO
 * and ice heart life counters and reverts, spreading ice, spiders, lights, bugs, musk and sand.
 * Board state lives in the shared _data and _cubeData grids indexed [row, column], StageManager
 * answers what each background cell holds, and GameCube components carry each cube's type,
 * coordinates and counters. Several checks look only at a ten-row window starting at
 * _currentWindowStartRow, while others walk allCubes. The Update…Lives methods raise LiveLives,
 * and the revert checks act only on cubes with at least one life; the ice heart revert then clears
 * those lives. The random spreading checks return after the first target call that reports
 * success.
 */
using System;
using UnityEngine;
using System.Collections;

public partial class GameEngine : MonoBehaviour
{
	/// <summary>
	/// Moves every cube and blank on an arrow background one step the arrow's way, or to the exit
	/// cell given by an End arrow, all at once. Reads come only from _data and _cubeData and writes
	/// go only to the copies, so a chain shifts in one pass: with left arrows on (2,2) and (2,3),
	/// the cube from (2,3) lands on (2,2) and the one from (2,2) on (2,1), whatever the scan order.
	/// </summary>
	public void CheckArrowMove()
	{
		int i, j, k;

		GameCube script;

		// The copies start identical to the board, so a cell that nothing moves into keeps its old
		// content, including a source cell whose content has moved away.
		int[,] _data_tmp = new int[row, colum];
		GameObject[,] _cubeData_tmp = new GameObject[row, colum];
		for (i = 0; i < row; i++) {
			for (j = 0; j < colum; j++)
			{
				_data_tmp[i, j] = _data[i, j];
				_cubeData_tmp[i, j] = _cubeData[i, j];
			}
		}

		for (i = 0; i < row; i++)
		{
			for (j = 0; j < colum; j++)
			{
				if (_cubeData[i, j] == null)
				{
					// move the blank around arrow
					if (StageManager.GetInstance().BackgroundFrameArrowLeft(i, j) ||
						StageManager.GetInstance().BackgroundFrameArrowLeftStart(i, j, out k, out int l))
					{
						// For plain and Start arrows the target is the neighbour cell, and the
						// coordinates returned by the Start query are not used here. Up is row + 1
						// and down is row - 1. Stage data must keep arrows from pointing off the
						// grid, or the index throws.
						_data_tmp[i, j - 1] = _data[i, j];
						_cubeData_tmp[i, j - 1] = _cubeData[i, j];
					}

					// An End arrow sends the content to the (k, l) cell supplied by StageManager
					// instead of to a neighbour. If several arrow queries match one cell, each one
					// writes the same content to its own target.
					if (StageManager.GetInstance().BackgroundFrameArrowLeftEnd(i, j, out k, out l))
					{
						_data_tmp[k, l] = _data[i, j];
						_cubeData_tmp[k, l] = _cubeData[i, j];
					}
					
					if (StageManager.GetInstance().BackgroundFrameArrowRight(i, j) ||
						StageManager.GetInstance().BackgroundFrameArrowRightStart(i, j, out k, out l))
					{
						_data_tmp[i, j + 1] = _data[i, j];
						_cubeData_tmp[i, j + 1] = _cubeData[i, j];
					}
					if (StageManager.GetInstance().BackgroundFrameArrowRightEnd(i, j, out k, out l))
					{
						_data_tmp[k, l] = _data[i, j];
						_cubeData_tmp[k, l] = _cubeData[i, j];
					}

					if (StageManager.GetInstance().BackgroundFrameArrowUp(i, j) ||
						StageManager.GetInstance().BackgroundFrameArrowUpStart(i, j, out k, out l))
					{
						_data_tmp[i + 1, j] = _data[i, j];
						_cubeData_tmp[i + 1, j] = _cubeData[i, j];
					}

					if (StageManager.GetInstance().BackgroundFrameArrowUpEnd(i, j, out k, out l))
					{
						_data_tmp[k, l] = _data[i, j];
						_cubeData_tmp[k, l] = _cubeData[i, j];
					}

					if (StageManager.GetInstance().BackgroundFrameArrowDown(i, j) ||
						StageManager.GetInstance().BackgroundFrameArrowDownStart(i, j, out k, out l))
					{
						_data_tmp[i - 1, j] = _data[i, j];
						_cubeData_tmp[i - 1, j] = _cubeData[i, j];
					}

					if (StageManager.GetInstance().BackgroundFrameArrowDownEnd(i, j, out k, out l))
					{
						_data_tmp[k, l] = _data[i, j];
						_cubeData_tmp[k, l] = _cubeData[i, j];
					}
				}
				else
				{
					// move non blank cubes
					if (StageManager.GetInstance().BackgroundFrameArrowLeft(i, j) ||
						StageManager.GetInstance().BackgroundFrameArrowLeftStart(i, j, out k, out int l))
					{
						script = _cubeData[i, j].GetComponent(typeof(GameCube)) as GameCube;
						_data_tmp[i, j - 1] = _data[i, j];
						_cubeData_tmp[i, j - 1] = _cubeData[i, j];
						// The cube's own coordinates are set to the target before it animates.
						// Direction code 1 is passed for left, 2 for right, 3 for up and 4 for
						// down, each with 1.0f.
						script.SetGameCoordinate(i, j - 1);
						script.StartMoveArrow(1, 1.0f);
					}

					if (StageManager.GetInstance().BackgroundFrameArrowLeftEnd(i, j, out k, out l))
					{
						script = _cubeData[i, j].GetComponent(typeof(GameCube)) as GameCube;
						_data_tmp[k, l] = _data[i, j];
						_cubeData_tmp[k, l] = _cubeData[i, j];
						script.SetGameCoordinate(k, l);
						script.StartMoveArrow(1, 1.0f);
					}

					if (StageManager.GetInstance().BackgroundFrameArrowRight(i, j) ||
						StageManager.GetInstance().BackgroundFrameArrowRightStart(i, j, out k, out l))
					{
						script = _cubeData[i, j].GetComponent(typeof(GameCube)) as GameCube;
						_data_tmp[i, j + 1] = _data[i, j];
						_cubeData_tmp[i, j + 1] = _cubeData[i, j];
						script.SetGameCoordinate(i, j + 1);
						script.StartMoveArrow(2, 1.0f);
					}
					if (StageManager.GetInstance().BackgroundFrameArrowRightEnd(i, j, out k, out l))
					{
						script = _cubeData[i, j].GetComponent(typeof(GameCube)) as GameCube;
						_data_tmp[k, l] = _data[i, j];
						_cubeData_tmp[k, l] = _cubeData[i, j];
						script.SetGameCoordinate(k, l);
						script.StartMoveArrow(2, 1.0f);
					}

					if (StageManager.GetInstance().BackgroundFrameArrowUp(i, j) ||
						StageManager.GetInstance().BackgroundFrameArrowUpStart(i, j, out k, out l))
					{
						script = _cubeData[i, j].GetComponent(typeof(GameCube)) as GameCube;
						_data_tmp[i + 1, j] = _data[i, j];
						_cubeData_tmp[i + 1, j] = _cubeData[i, j];
						script.SetGameCoordinate(i + 1, j);
						script.StartMoveArrow(3, 1.0f);
					}

					if (StageManager.GetInstance().BackgroundFrameArrowUpEnd(i, j, out k, out l))
					{
						script = _cubeData[i, j].GetComponent(typeof(GameCube)) as GameCube;
						_data_tmp[k, l] = _data[i, j];
						_cubeData_tmp[k, l] = _cubeData[i, j];
						script.SetGameCoordinate(k, l);
						script.StartMoveArrow(3, 1.0f);
					}

					if (StageManager.GetInstance().BackgroundFrameArrowDown(i, j) ||
						StageManager.GetInstance().BackgroundFrameArrowDownStart(i, j, out k, out l))
					{
						script = _cubeData[i, j].GetComponent(typeof(GameCube)) as GameCube;
						_data_tmp[i - 1, j] = _data[i, j];
						_cubeData_tmp[i - 1, j] = _cubeData[i, j];
						script.SetGameCoordinate(i - 1, j);
						script.StartMoveArrow(4, 1.0f);
					}

					if (StageManager.GetInstance().BackgroundFrameArrowDownEnd(i, j, out k, out l))
					{
						script = _cubeData[i, j].GetComponent(typeof(GameCube)) as GameCube;
						_data_tmp[k, l] = _data[i, j];
						_cubeData_tmp[k, l] = _cubeData[i, j];
						script.SetGameCoordinate(k, l);
						script.StartMoveArrow(4, 1.0f);
					}
				}
			}
		}

		// The moved layout is committed only after every cell has been read from the unmodified
		// grids.
		for (i = 0; i < row; i++)
		{
			for (j = 0; j < colum; j++)
			{
				_data[i, j] = _data_tmp[i, j];
				_cubeData[i, j] = _cubeData_tmp[i, j];
			}
		}
	}
	
	public int CubeColorTypeChangingNum
	{
		get {
			return _cubeColorTypeChangingNum;
		}
		
		set {
			_cubeColorTypeChangingNum = value;
		}
	}

	public int CubeColorChangingNum
	{
		get {
			return _cubeColorChangingNum;
		}
		
		set {
			_cubeColorChangingNum = value;
		}
	}
	
	/// <summary>
	/// True while the counter held by CubeColorChangingNum is above zero.
	/// </summary>
	public bool IsCubeColorChanging()
	{
		return (_cubeColorChangingNum > 0);
	}

	/// <summary>
	/// Gives every cube standing on a colour frame a random new type, then refreshes the frame
	/// colours. The refresh runs even when no cube changed.
	/// </summary>
	public void CheckColorTypeChange()
	{
		GameCube script;
		bool bRetVal;
		bRetVal = false;
		for (int i = 0; i < row; i++) {
			for (int j = 0; j < colum; j++) {
				if (_cubeData [i, j] == null)
					continue;
				if (StageManager.GetInstance().BackgroundFrameColor(i, j))
				{
					script = _cubeData[i, j].GetComponent(typeof(GameCube)) as GameCube;
					script.ChangeToRandomType();
					bRetVal = true;
				}
			}
		}
		
		UpdateGameFrameColors();
	}

	/// <summary>
	/// Adds one life to each UFO cube in the window that was not destroyed by a power, scanning the
	/// bottom row (highest index) first, then does the same for ice hearts. The window covers rows
	/// _currentWindowStartRow to _currentWindowStartRow + 9, e.g. rows 29 down to 20 when the start
	/// is 20, so that last index must exist in the grid.
	/// </summary>
	public void UpdateUFOLives() {
		GameCube script;
		ArrayList arrayUfo = new ArrayList ();

		for (int i = _currentWindowStartRow + 10 - 1; i >= _currentWindowStartRow; i--) {
			for (int j = 0; j < colum; j++) {
				if (_cubeData [i, j] == null)
					continue;
				script = _cubeData [i, j].GetComponent (typeof(GameCube)) as GameCube;

				if (script.IsUFOCube() && !script.HaveDestroyedByPower){
					script.LiveLives = script.LiveLives + 1;
				}
			}
		}

		UpdateIceHeartLives();
	}

	/// <summary>
	/// Uses the same window scan as UpdateUFOLives to raise LiveLives on ice heart cubes.
	/// CheckIceHeartRevert needs at least one life on a heart before it advances it.
	/// </summary>
	public void UpdateIceHeartLives() {
		GameCube script;
		ArrayList arrayIceHearts = new ArrayList ();
		
		for (int i = _currentWindowStartRow + 10 - 1; i >= _currentWindowStartRow; i--) {
			for (int j = 0; j < colum; j++) {
				if (_cubeData [i, j] == null)
					continue;
				script = _cubeData [i, j].GetComponent (typeof(GameCube)) as GameCube;
				
				if (script.IsIceHeartCube() && !script.HaveDestroyedByPower){
					script.LiveLives = script.LiveLives + 1;
				}
			}
		}
	}

	/// <summary>
	/// Switches every second-stage UFO cube in the window that has at least one life to type 750,
	/// announces the change through NotifyCubeTypeChanged and calls SniffSelectJump on it. Lives
	/// are not cleared here.
	/// </summary>
	public void CheckUFORevert() {
		GameCube script;
		ArrayList arrayListInvisible = new ArrayList ();
		
		for (int i = _currentWindowStartRow + 10 - 1; i >= _currentWindowStartRow; i--) {
			for (int j = 0; j < colum; j++) {
				if (_cubeData [i, j] == null)
					continue;
				script = _cubeData [i, j].GetComponent (typeof(GameCube)) as GameCube;
				
				if (script.IsUFOCube2()){
					arrayListInvisible.Add (_cubeData [i, j]);
				}
			}
		}
		
		if (arrayListInvisible.Count <= 0)
			return;
		
		for ( int i = 0; i < arrayListInvisible.Count; i++){
			script = (arrayListInvisible[i] as GameObject).GetComponent(typeof(GameCube)) as GameCube;
			if (script.LiveLives < 1)
				continue;

			script.ChangeCubeType (750);
			NotifyCubeTypeChanged(script.GetCOX(), script.GetCOY(), 750, script);

			script.SniffSelectJump();
		}
	}

	/// <summary>
	/// Advances at most one ice heart per call. The first stage-1 heart with a life, in bottom-up
	/// scan order, is set to become stage 2. Only when no stage-1 heart qualifies is the first
	/// qualifying stage-2 heart set to become stage 3. Nothing happens once IceHeartDestroyed is
	/// set, and bDebug only gates log output.
	/// </summary>
	public void CheckIceHeartRevert() {
		GameCube script;
		int nCheck = 0;
		ArrayList arrayListInvisible = new ArrayList ();
		bool bCheck = false;
		bool bDebug = false;
		if (bDebug)
			UnityEngine.Debug.Log ("CheckIceHeartRevert  enter");
		if (IceHeartDestroyed){
			if (bDebug)
				UnityEngine.Debug.Log ("CheckIceHeartRevert  IceHeartDestroyed");
			return;
		}

		//first check type1 to type 2
		for (int i = _currentWindowStartRow + 10 - 1; i >= _currentWindowStartRow; i--) {
			for (int j = 0; j < colum; j++) {
				if (_cubeData [i, j] == null)
					continue;
				script = _cubeData [i, j].GetComponent (typeof(GameCube)) as GameCube;
				
				if (script.IsIceHeartCube1()){
					arrayListInvisible.Add (_cubeData [i, j]);
				}
			}
		}

		if (bDebug)
			UnityEngine.Debug.Log ("CheckIceHeartRevert  ice hearts 1 count=" + arrayListInvisible.Count);
		if (arrayListInvisible.Count > 0){
			for ( int i = 0; i < arrayListInvisible.Count; i++){
				script = (arrayListInvisible[i] as GameObject).GetComponent(typeof(GameCube)) as GameCube;
				if (script.LiveLives < 1)
					continue;
				if (bDebug)
					UnityEngine.Debug.Log ("CheckIceHeartRevert  find a ice heart 1");
				bCheck = true;

				PlayIceStormEffect(script.transform.position);
				// The coroutine is started by method name, so renaming RevertIceHeart2Co breaks
				// this call with no compile error. The type change lands 0.8 seconds after the
				// storm effect starts.
				StartCoroutine("RevertIceHeart2Co", script);

				break;
			}
		}
		
		// Clearing every stage-1 heart's lives, including those not chosen, means each must gain a
		// life again through UpdateIceHeartLives before it can be picked. Returning here skips the
		// stage-2 pass for this call.
		if (bCheck){
			for ( int i = 0; i < arrayListInvisible.Count; i++){
				script = (arrayListInvisible[i] as GameObject).GetComponent(typeof(GameCube)) as GameCube;
				script.LiveLives = 0;
			}
			return;
		}
		
		
		//then check type2 to type 3
		arrayListInvisible = new ArrayList ();
		for (int i = _currentWindowStartRow + 10 - 1; i >= _currentWindowStartRow; i--) {
			for (int j = 0; j < colum; j++) {
				if (_cubeData [i, j] == null)
					continue;
				script = _cubeData [i, j].GetComponent (typeof(GameCube)) as GameCube;
				
				if (script.IsIceHeartCube2()){
					arrayListInvisible.Add (_cubeData [i, j]);
				}
			}
		}

		if (bDebug)
			UnityEngine.Debug.Log ("CheckIceHeartRevert  ice hearts 2 count=" + arrayListInvisible.Count);
		if (arrayListInvisible.Count > 0){
			for ( int i = 0; i < arrayListInvisible.Count; i++){
				script = (arrayListInvisible[i] as GameObject).GetComponent(typeof(GameCube)) as GameCube;
				if (script.LiveLives < 1)
					continue;

				if (bDebug)
					UnityEngine.Debug.Log ("CheckIceHeartRevert  find a ice heart 2");
				bCheck = true;

				PlayIceStormEffect(script.transform.position);
				StartCoroutine("RevertIceHeart3Co", script);

				break;
			}
		}
		
		if (bCheck){
			for ( int i = 0; i < arrayListInvisible.Count; i++){
				script = (arrayListInvisible[i] as GameObject).GetComponent(typeof(GameCube)) as GameCube;
				script.LiveLives = 0;
			}
			return;
		}

		if (bDebug)
			UnityEngine.Debug.Log ("CheckIceHeartRevert  leave");
	}

	/// <summary>
	/// This is the delayed half of the stage-1 revert. After 0.8 seconds it sets type 957, clears
	/// the lives again and reports the new type at the cube's current coordinates.
	/// </summary>
	private IEnumerator RevertIceHeart2Co(GameCube cubeScript)
	{
		yield return new WaitForSeconds (0.8f);
		cubeScript.ChangeCubeType (957);
		cubeScript.LiveLives = 0;
		NotifyCubeTypeChanged(cubeScript.GetCOX(), cubeScript.GetCOY(), 957, cubeScript);
	}

	/// <summary>
	/// This is the stage-2 counterpart of RevertIceHeart2Co, and it sets type 958.
	/// </summary>
	private IEnumerator RevertIceHeart3Co(GameCube cubeScript)
	{
		yield return new WaitForSeconds (0.8f);
		cubeScript.ChangeCubeType (958);
		cubeScript.LiveLives = 0;
		NotifyCubeTypeChanged(cubeScript.GetCOX(), cubeScript.GetCOY(), 958, cubeScript);
	}

	public bool SpreadIceDestroyed
	{
		get {
			return _spreadIceDestroyed;
		}
		
		set {
			_spreadIceDestroyed = value;
		}
	}

	/// <summary>
	/// Picks one spread source at random and freezes one neighbouring cube into spread ice.
	/// Candidates are cubes already holding musk spread ice, plus source cubes whose level reaches
	/// 3. Every source's level rises by one on each call, even when nothing spreads, so a source at
	/// level 1 becomes a candidate two calls later.
	/// </summary>
	public void CheckSpreadIceSpread()
	{
		GameCube script;
		int CoX, CoY;

		ArrayList arraySpreadIceCubes = new ArrayList();

		if (SpreadIceDestroyed)
			return;
		foreach (GameObject obj in allCubes)
		{
			script = obj.GetComponent(typeof(GameCube)) as GameCube;
			if (script.IsMuskSpreadIce())
				arraySpreadIceCubes.Add(obj);

			if (script.IsSpreadIceSourceCube()){
				script.SpreadIceSourceLevel += 1;
				if (script.SpreadIceSourceLevel >= 3)
					arraySpreadIceCubes.Add(obj);
			}
		}

		if (arraySpreadIceCubes.Count <= 0)
			return;

		// Candidates are tried from a random start, wrapping round the list, and each one tries
		// all four directions from a random first one; starting at direction 2 tries down, up,
		// left, right. The first successful spread returns.
		int start = UnityEngine.Random.Range(0, arraySpreadIceCubes.Count);
		for (int i = 0; i < arraySpreadIceCubes.Count; i++)
		{
			script = (arraySpreadIceCubes[start] as GameObject).GetComponent(typeof(GameCube)) as GameCube;
			CoX = script.GetCOX();
			CoY = script.GetCOY();
			int direction = UnityEngine.Random.Range(0, 4);
			for (int j = 0; j < 4; j++)
			{
				switch (direction)
				{
				case 0:	//spread left
					if (SpreadIceSpreadToCube(CoX, CoY, CoX, CoY - 1, script))
						return;
					
					break;
				case 1:	//spread right
					if (SpreadIceSpreadToCube(CoX, CoY, CoX, CoY + 1, script))
						return;
					
					break;
				case 2:	//spread down
					if (SpreadIceSpreadToCube(CoX, CoY, CoX + 1, CoY, script))
						return;
					
					break;
				case 3:	//spread up
					if (SpreadIceSpreadToCube(CoX, CoY, CoX - 1, CoY, script))
						return;
					
					break;
				default:
					break;
				}
				direction++;
				if (direction >= 4)
					direction = 0;
			}

			start++;
			if (start >= arraySpreadIceCubes.Count)
				start = 0;
		}
	}

	/// <summary>
	/// For each chain spider whose SpiderDestroyed flag is set, clears the flag first so the same
	/// hit is not handled again on a later call. It then turns the chain into a spider net and
	/// fires a spider bullet from its cell, with -1 as the last argument.
	/// </summary>
	public void CheckSpiderMove()
	{
		GameCube script;
		int CoX, CoY;
		ArrayList arraySpiderCubes = new ArrayList();

		foreach (GameObject obj in allCubes)
		{
			script = obj.GetComponent(typeof(GameCube)) as GameCube;
			if (script.IsChainSpider())
				arraySpiderCubes.Add(obj);
		}


		if (arraySpiderCubes.Count <= 0)
			return;
		for (int i = 0; i < arraySpiderCubes.Count; i++)
		{
			script = (arraySpiderCubes[i] as GameObject).GetComponent(typeof(GameCube)) as GameCube;
			CoX = script.GetCOX();
			CoY = script.GetCOY();
			if (script.SpiderDestroyed) {
				script.ResetSpiderDestroyFlag();
				script.ChangeChainFromSpiderToSpiderNet();
				BirthSpiderBullet (CoX, CoY, -1);
			}
		}
	}

	/// <summary>
	/// Freezes the target cube into musk spread ice only when both cells lie in rows from the
	/// window start to the last row and in valid columns. The target must also hold a cube that
	/// IsNonSpreadIceCanSpreadCube does not exclude and that is not moving, destroying or falling.
	/// Any failed check returns false with no change. On success the target's state changes before
	/// the bullet is spawned, and the banner targets and power tips are refreshed.
	/// </summary>
	public bool SpreadIceSpreadToCube(int xCo, int yCo, int tX, int tY, GameCube srcCube)
	{
		if (xCo < _currentWindowStartRow || xCo >= row)
			return false;
		if (yCo < 0 || yCo >= colum)
			return false;
		if (tX < _currentWindowStartRow || tX >= row)
			return false;
		if (tY < 0 || tY >= colum)
			return false;

		if (_cubeData[tX, tY] == null)
			return false;
		GameCube script = _cubeData[tX, tY].GetComponent (typeof(GameCube)) as GameCube;
		if (script.IsNonSpreadIceCanSpreadCube ())
			return false;
	
		if (script.IsMoving() || script.IsDestroying() || script.IsFalling())
			return false;

		script.EnableMuskSpreadIce();
		GameTopBannerView.GetInstance().UpdateTargetObj();

		//spreadIce bullet
		GameObject spreadBullet = UnityEngine.Object.Instantiate (spreadIceBulletPrefab);
		
		spreadBullet.transform.parent = _gamePanel.transform;
		spreadBullet.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
		// The bullet is parented to the game panel with scale 1, and it starts at the source
		// cube's position with z reduced by EFFECT_Z_OFFSET.
		spreadBullet.transform.position = new Vector3(srcCube.transform.position.x, srcCube.transform.position.y, srcCube.transform.position.z - EFFECT_Z_OFFSET );
		
		SpreadIceBulletScript bulletScript = spreadBullet.GetComponent(typeof(SpreadIceBulletScript)) as SpreadIceBulletScript;
		
		bulletScript.TargetPos = script.transform.position;

		UpdateAllCubesPowerTips();

		return true;
	}

	/// <summary>
	/// Lights one random two-light cube, but only when none of them has CubeLightLevel above zero.
	/// So this method never switches on a second light while one is still on.
	/// </summary>
	public void CheckTwoLight() {
		GameCube script;
		int CoX, CoY;
		ArrayList arrayLightCubes = new ArrayList(); ;
		
		bool bDebug = false;
		if (bDebug)
			UnityEngine.Debug.Log ("CheckTwoLight  enter");
		bool bLightOn = false;
		foreach (GameObject obj in allCubes)
		{
			script = obj.GetComponent(typeof(GameCube)) as GameCube;
			if (script.IsTwoLightCube()) {
				arrayLightCubes.Add(obj);

				if (script.CubeLightLevel > 0){
					bLightOn = true;
				}
			}
		}
		
		if (bLightOn){
			if (bDebug)
				UnityEngine.Debug.Log ("CheckTwoLight  have lights on");
			return;
		}

		if (arrayLightCubes.Count <= 0) {
			if (bDebug)
				UnityEngine.Debug.Log ("CheckTwoLight  no lights cubes");
			return;
		}
		
		int start = UnityEngine.Random.Range(0, arrayLightCubes.Count);
			script = (arrayLightCubes[start] as GameObject).GetComponent(typeof(GameCube)) as GameCube;
			CoX = script.GetCOX();
			CoY = script.GetCOY();
			
			script.CubeLightLevel = 1;

		if (bDebug)
			UnityEngine.Debug.Log ("CheckTwoLight  leave");
	}

	/// <summary>
	/// Applies the same random start and direction rotation as CheckSpreadIceSpread to every bug
	/// cube in allCubes, and the first BugDuplicateToCube call that returns true ends the method.
	/// The whole step is skipped once BugDestroyed is set.
	/// </summary>
	public void CheckBugDuplicate() {
		GameCube script;
		int CoX, CoY;
		ArrayList arrayBugCubes = new ArrayList(); ;
		bool bDebug = false;
		if (bDebug)
			UnityEngine.Debug.Log ("CheckBugDuplicate  enter ===========================");

		if (BugDestroyed) {
			if (bDebug)
				UnityEngine.Debug.Log ("CheckBugDuplicate bug destroyed");
			return;
		}
		if (bDebug)
			UnityEngine.Debug.Log ("CheckBugDuplicate   1");
		foreach (GameObject obj in allCubes)
		{
			script = obj.GetComponent(typeof(GameCube)) as GameCube;
			if (script.IsBugCube()) {
				arrayBugCubes.Add(obj);
			}
		}

		if (arrayBugCubes.Count <= 0) {
			if (bDebug)
				UnityEngine.Debug.Log ("CheckBugDuplicate  no bugs");
			return;
		}
		if (bDebug)
			UnityEngine.Debug.Log ("CheckBugDuplicate   bugs count=" + arrayBugCubes.Count);

		int start = UnityEngine.Random.Range(0, arrayBugCubes.Count);
		for (int i = 0; i < arrayBugCubes.Count; i++)
		{
			script = (arrayBugCubes[start] as GameObject).GetComponent(typeof(GameCube)) as GameCube;
			CoX = script.GetCOX();
			CoY = script.GetCOY();
			if (bDebug)
				UnityEngine.Debug.Log ("CheckBugDuplicate   Check bug[" +CoX + "," + CoY + "]");
			int direction = UnityEngine.Random.Range(0, 4);
			for (int j = 0; j < 4; j++)
			{
				switch (direction)
				{
				case 0:	//spread left
					if (BugDuplicateToCube(CoX, CoY, CoX, CoY - 1))
						return;
					
					break;
				case 1:	//spread right
					if (BugDuplicateToCube(CoX, CoY, CoX, CoY + 1))
						return;
					
					break;
				case 2:	//spread down
					if (BugDuplicateToCube(CoX, CoY, CoX + 1, CoY))
						return;
					
					break;
				case 3:	//spread up
					if (BugDuplicateToCube(CoX, CoY, CoX - 1, CoY))
						return;
					
					break;
				default:
					break;
				}
				direction++;
				if (direction >= 4)
					direction = 0;
			}
			
			start++;
			if (start >= arrayBugCubes.Count)
				start = 0;
		}
	}

	/// <summary>
	/// Duplicates an ice heart only when every ice heart in rows from CurrentWindowStartRow onward
	/// is stage 3 with lives. Any stage-1 or stage-2 heart, or a stage-3 heart with no lives, sets
	/// bExist and blocks duplication. Candidates are the stage-3 hearts with lives, tried in the
	/// same random rotation as the other spreading checks until IceHeartDuplicateToCube returns
	/// true.
	/// </summary>
	public void CheckIceHeartDuplicate() {
		GameCube script;
		int CoX, CoY;
		ArrayList arrayIceHeartCubes = new ArrayList(); ;
		bool bExist = false;
		bool bDebug = false;
		if (bDebug)
			UnityEngine.Debug.Log ("CheckIceHeartDuplicate   enter");
		if (IceHeartDestroyed) {
			if (bDebug)
				UnityEngine.Debug.Log ("CheckIceHeartDuplicate   IceHeartDestroyed");
			return;
		}
		foreach (GameObject obj in allCubes)
		{
			script = obj.GetComponent(typeof(GameCube)) as GameCube;
			// Cubes above the window start row are ignored, both as candidates and as blockers.
			if (script.GetCOX() < CurrentWindowStartRow )
				continue;
			if (script.IsIceHeartCube3() && script.LiveLives > 0) {
				arrayIceHeartCubes.Add(obj);
			}

			if (script.IsIceHeartCube1() || script.IsIceHeartCube2()){
				bExist = true;
			}
			
			
			if (script.IsIceHeartCube3() && script.LiveLives <= 0){
				bExist = true;
			}
		}

		if (bDebug)
			UnityEngine.Debug.Log ("CheckIceHeartDuplicate   ice hearts count=" + arrayIceHeartCubes.Count );
		if (arrayIceHeartCubes.Count <= 0) {
			return;
		}
		

		if (bExist)
			return;

		if (bDebug)
			UnityEngine.Debug.Log ("CheckIceHeartDuplicate   find a heart to duplicate" );

		int start = UnityEngine.Random.Range(0, arrayIceHeartCubes.Count);
		for (int i = 0; i < arrayIceHeartCubes.Count; i++)
		{
			script = (arrayIceHeartCubes[start] as GameObject).GetComponent(typeof(GameCube)) as GameCube;
			CoX = script.GetCOX();
			CoY = script.GetCOY();
			int direction = UnityEngine.Random.Range(0, 4);
			for (int j = 0; j < 4; j++)
			{
				switch (direction)
				{
				case 0:	//spread left
					if (IceHeartDuplicateToCube(CoX, CoY, CoX, CoY - 1))
						return;
					
					break;
				case 1:	//spread right
					if (IceHeartDuplicateToCube(CoX, CoY, CoX, CoY + 1))
						return;
					
					break;
				case 2:	//spread down
					if (IceHeartDuplicateToCube(CoX, CoY, CoX + 1, CoY))
						return;
					
					break;
				case 3:	//spread up
					if (IceHeartDuplicateToCube(CoX, CoY, CoX - 1, CoY))
						return;
					
					break;
				default:
					break;
				}
				direction++;
				if (direction >= 4)
					direction = 0;
			}
			
			start++;
			if (start >= arrayIceHeartCubes.Count)
				start = 0;
		}

		if (bDebug)
			UnityEngine.Debug.Log ("CheckIceHeartDuplicate   leave" );
	}
	
	/// <summary>
	/// Assigning this counter has side effects. When the new value is zero or less, the board is
	/// checked for anything that can clear, and if nothing can clear and no swap is possible,
	/// GameReinit is called. Writing 0 directly triggers the check too, not only counting down to
	/// it.
	/// </summary>
	public int MoveMuskNum
	{
		get {
			return _moveMuskNum;
		}
		
		set {
			_moveMuskNum = value;
			if (_moveMuskNum <= 0)
			{
				if (CheckDisappearAll())	//check if any block can disappear
				{
					return;
				}

				//check if any cube movable or switchable            
				if (CheckIfCanSwitch () == false) {
					GameReinit();
				}
			}
		}
	}
	
	public bool HaveMuskMoving()
	{
		return (_moveMuskNum > 0);
	}
	/// <summary>
	/// Uses the same bounds and busy-cube rules as SpreadIceSpreadToCube, with IsNonMuskCanMoveCube
	/// excluding targets. On success the move itself is handed to the source cube's MoveMuskToCube.
	/// </summary>
	public bool MuskMoveToCube(GameCube srcScript, int xCo, int yCo, int tX, int tY)
	{    
		if (xCo < _currentWindowStartRow || xCo >= row)
			return false;
		if (yCo < 0 || yCo >= colum)
			return false;
		if (tX < _currentWindowStartRow || tX >= row)
			return false;
		if (tY < 0 || tY >= colum)
			return false;
		
		if (_cubeData[tX, tY] == null)
			return false;
		GameCube script = _cubeData[tX, tY].GetComponent (typeof(GameCube)) as GameCube;
		if (script.IsNonMuskCanMoveCube ())
			return false;
		
		if (script.IsMoving() || script.IsDestroying() || script.IsFalling())
			return false;

		srcScript.MoveMuskToCube (script);
		
		return true;
	}
	/// <summary>
	/// Slides a sand frame object from (xCo, yCo) to (tX, tY) when the target has no sand, wall or
	/// sun frame in StageManager and no sand object in _backgroundFrameSand. The grid reference
	/// moves first. The source's sand level is then copied to the target and the sprite type set to
	/// match, 665 for level 2 and 664 for level 1, before the source is reset to level 0. The
	/// source checks must run before SetBackgroundFrameSand0, or the level would be lost.
	/// </summary>
	public bool SandMoveToCube(GameCubeBackgroundFrame srcScript, int xCo, int yCo, int tX, int tY)
	{    
		if (xCo < _currentWindowStartRow || xCo >= row)
			return false;
		if (yCo < 0 || yCo >= colum)
			return false;
		if (tX < _currentWindowStartRow || tX >= row)
			return false;
		if (tY < 0 || tY >= colum)
			return false;

		//has sand block
		if (StageManager.GetInstance().BackgroundFrameSand2(tX, tY) ||			
			StageManager.GetInstance ().BackgroundFrameSand1 (tX, tY))
				return false;
		//has wall block
		if (StageManager.GetInstance().BackgroundWallSingle(tX, tY) ||			
			StageManager.GetInstance ().BackgroundSun (tX, tY))
				return false;

		if (_backgroundFrameSand[tX, tY] != null)
			return false;

		_backgroundFrameSand [tX, tY] = _backgroundFrameSand [xCo, yCo]; 
		_backgroundFrameSand [xCo, yCo] = null;

		if (StageManager.GetInstance().BackgroundFrameSand2(xCo, yCo)){
			StageManager.GetInstance().SetBackgroundFrameSand2(tX, tY);
			srcScript.SetType(665);
			// A golden cell under the arriving sand is turned blank and its tile sprite made
			// opaque white, switching to CubeBg3 in SJQMode. The sprite is then marked changed so
			// the update takes effect.
			if (StageManager.GetInstance().BackgroundGolden(tX, tY)){
				StageManager.GetInstance().SetBackgroundBlank(tX, tY);
				if (_backgroundTileBlockSprite[tX, tY] != null){
					if (SJQMode == true){
						_backgroundTileBlockSprite[tX, tY].spriteName = "CubeBg3";
					}
					_backgroundTileBlockSprite[tX, tY]. color = new Color(1,1,1,1);
					_backgroundTileBlockSprite[tX, tY].MarkAsChanged();
				}
			}
		}
		
		if (StageManager.GetInstance().BackgroundFrameSand1(xCo, yCo)){
			StageManager.GetInstance().SetBackgroundFrameSand1(tX, tY);
			srcScript.SetType(664);
			if (StageManager.GetInstance().BackgroundGolden(tX, tY)){
				StageManager.GetInstance().SetBackgroundBlank(tX, tY);
				if (_backgroundTileBlockSprite[tX, tY] != null){
					if (SJQMode == true){
						_backgroundTileBlockSprite[tX, tY].spriteName = "CubeBg3";
					}
					_backgroundTileBlockSprite[tX, tY]. color = new Color(1,1,1,1);
					_backgroundTileBlockSprite[tX, tY].MarkAsChanged();
				}
			}
		}

		StageManager.GetInstance().SetBackgroundFrameSand0(xCo, yCo);
		
		// The frame object gets its new coordinates before StartMove begins its movement.
		srcScript.SetCordinate (tX, tY);
		srcScript.StartMove();
		
		return true;
	}

	/// <summary>
	/// Moves each musk cube of the three musk kinds in the window one step into a random acceptable
	/// neighbour. Unlike the spread checks it keeps going after a success. Setting j to 99 only
	/// leaves the direction loop, so every musk gets its own try, and a musk with no acceptable
	/// neighbour stays put.
	/// </summary>
	public void CheckMuskMove() {
		GameCube script;
		int CoX, CoY;
		ArrayList arraySpreadIceCubes = new ArrayList();

		for (int i = _currentWindowStartRow + 10 - 1; i >= _currentWindowStartRow; i--) {
			for (int j = 0; j < colum; j++) {
				if (_cubeData [i, j] == null)
					continue;
				script = _cubeData [i, j].GetComponent (typeof(GameCube)) as GameCube;

				if (script.IsMusk1() || script.IsMusk2() || script.IsMusk3()){
					arraySpreadIceCubes.Add (_cubeData [i, j]);
				}
			}
		}

		if (arraySpreadIceCubes.Count <= 0)
			return;
		for (int i = 0; i < arraySpreadIceCubes.Count; i++)
		{
			script = (arraySpreadIceCubes[i] as GameObject).GetComponent(typeof(GameCube)) as GameCube;
			CoX = script.GetCOX();
			CoY = script.GetCOY();
			int direction = UnityEngine.Random.Range(0, 4);
			for (int j = 0; j < 4; j++)
			{
				switch (direction)
				{
				case 0:	//musk left
					if (MuskMoveToCube(script, CoX, CoY, CoX, CoY - 1))
					{
						j = 99;
					}
					
					break;
				case 1:	//musk right
					if (MuskMoveToCube(script, CoX, CoY, CoX, CoY + 1))
					{
						j = 99;
					}
					
					break;
				case 2:	//musk down
					if (MuskMoveToCube(script, CoX, CoY, CoX + 1, CoY))
					{
						j = 99;
					}
					
					break;
				case 3:	//musk up
					if (MuskMoveToCube(script, CoX, CoY, CoX - 1, CoY))
					{
						j = 99;
					}
					break;
				default:
					break;
				}
				direction++;
				if (direction >= 4)
					direction = 0;
			}
		}
	}
}
