/*
 * Handles the board's response to a player dragging a cube, to a cube being released at a cell,
 * and to a cube being destroyed, and answers cell-occupancy questions for that logic. A drag
 * enters NotifyCubeDragged, which turns the move down under many game states. If the move is
 * allowed, it either slides the cube into an empty neighbour or records super-bomb, power-combine
 * and drag-origin state and then hands the pair to Switch. The release and destruction handlers
 * clear the cell in _data and call FallOneLevel on the vacated cell and on each run of empty cells
 * with lower row index in the same column. The lookup helpers either scan allCubes or, when
 * _userCubesReflection is set, read the cubesTypeReflection and cubesScriptReflection grids, so
 * those grids must stay in step with allCubes for both paths to agree.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public partial class GameEngine : MonoBehaviour {

    /// <summary>
    /// Reacts to a cube at (xCo,yCo) in one of three ways. A fixed cube only schedules a can-switch
    /// check. A cube with a free cell below starts a fall down the column. A blocked cube may be
    /// carried to the cell that BackgroundFrameVolumIn reports.
    /// </summary>
    public void NotifyCubeNChained(int xCo, int yCo, int type, GameObject cube){
        bool log = false;

        if(log)
            Debug.Log ("NotifyCubeNChained   enter ["+xCo+","+yCo+"]");

        GameCube cubeScript = (cube.GetComponent (typeof(GameCube))) as GameCube;
  
        // A fixed cube never moves. Resetting _pendingCheckFrameIndex to 0 restarts the frame
        // count for the pending switch check.
        if(cubeScript.IsFixedCube())
        {
            _pendingCheckIfCanSwitch = true;
            _pendingCheckFrameIndex = 0;
            return;
        }
  
  
        // The cell at row xCo-1 must lie inside the view window (xCo > start row makes xCo-1 >=
        // start) and be empty, with no wall, fixed cube or targeted cube.
        if(xCo > _currentWindowStartRow && !StageManager.GetInstance().BackgroundBlockWall(xCo-1,yCo) && !IsCubeFixed(xCo-1,yCo) && !HaveCubeWithTarget(xCo-1,yCo)
            && _data[xCo-1,yCo]==0
        )
        {
            _data[xCo,yCo] = 0;

            int fallCount = 0;

            // Walks down from xCo-1 and calls FallOneLevel on each empty cell, stopping at the
            // first occupied one or when the loop condition meets a wall, fixed or targeted cube.
            // With xCo=7, start row 4, rows 6 and 5 empty and row 4 holding type 3, it calls
            // FallOneLevel(6,y) and (5,y) and then breaks at row 4.
            for(int r = xCo-1 ; r >= _currentWindowStartRow && StageManager.GetInstance().BackgroundBlockWall(r,yCo)==false && IsCubeFixed(r,yCo)==false && HaveCubeWithTarget(r,yCo)==false
            ;r --){
                if( _data[r,yCo]==0 && StageManager.GetInstance().BackgroundBlockWall(r,yCo)==false && IsCubeFixed(r,yCo)==false && HaveCubeWithTarget(r,yCo)==false )
                {
                    fallCount++;
                    FallOneLevel(r,yCo);
                }
                else{
                    break;
                }
            }
        }
        else{
  
  
            int xOut , yOut;
            // Runs when the cell below is not free. BackgroundFrameVolumIn can map (xCo-1,yCo) to
            // another cell through its out parameters, and the cube moves only if that call
            // returns true and the mapped cell is empty.
            if(StageManager.GetInstance().BackgroundFrameVolumIn(xCo-1,yCo,out xOut,out yOut) && IsEmptyCube(xOut,yOut))
            {
                if(log)
                    Debug.Log("Volum Out ["+xCo+","+yCo+"].pos = ["+xOut+","+yOut+"]");
                // Both grids are cleared at the origin before the cube takes its new coordinate,
                // so the old cell reads as empty to FallOneLevel below.
                _data[xCo,yCo] = 0;
                _cubeData[xCo,yCo] = null;
                cubeScript.SetGameCoordinate(xOut,yOut);
                Vector3 pos1 = GetCubePosition( xCo,yCo);
                Vector3 pos2 = GetCubePosition( xOut,yOut);
                // The move starts half a tile below the origin's centre and ends half a tile above
                // the destination's centre. With tileHeight 80, pos1.y drops by 40 and pos2.y
                // rises by 40.
                pos1.y -= tileHeight/2;
                pos2.y += tileHeight/2;
  
                cubeScript.StartMoveVolution(4 , pos1,pos2 );
  
                // Lets the column refill the cell the cube just left.
                FallOneLevel(xCo,yCo);
            }
            else{
                // With no free mapped cell, a diamond cube is handed to CubeAtPosition with the
                // value 64. Any other cube stays where it is.
                if(cubeScript.IsDiamondCube())
                {
                    CubeAtPosition(xCo,yCo,64,cube);
                    return;
                }
            }
        }
    }
    public void NotifyCubeDragSwipeFinished(int lastX,int lastY,GameObject cube){
    }
    /// <summary>
    /// NotifyCubeDragged also writes this field when a super bomb is swapped.
    /// </summary>
    public void SetSuperBombTargetCube(GameObject c){
        _superBombTargetCube = c;
    }
    public void PrintDebugMessage(string m){
    }
    public void PringCubePowerDebugMessage(GameCube cubeScript){
    }
    /// <summary>
    /// Handles one drag step. The target cell is taken from the pressed cell
    /// (_pressedCubeX/_pressedCubeY) plus the direction, not from xCo/yCo. Each guard returns
    /// without touching the board, so a rejected drag leaves no state behind.
    /// </summary>
    public void NotifyCubeDragged(int xCo,int yCo, int direction ,GameObject cube){
        int tx = _pressedCubeX , ty = _pressedCubeY;
        bool log = false;

        if(log)
            Debug.Log ("NotifyCubeDragged   enter ["+xCo+","+yCo+"]");

        // The state guards run in order: not playing or losing, row outside the view, victory
        // animation, boss attack, window moving, pending end of game, cubes moving or being
        // destroyed, the origin cell being matched or chained, or a switch already running.
        if(!_gamePlaying || _loseAnimingFlag){

            if(log)
                Debug.Log("NotifyCubeDragged   _loseAnimingFlag");

            return;
        }

        // The view window spans 10 rows from _currentWindowStartRow. With a start of 4, rows 4
        // through 13 are accepted.
        if(xCo < _currentWindowStartRow || xCo >= _currentWindowStartRow+10)
        {
            if(log)
                Debug.Log("GameEngine NotifyCubeDragged out ViewWindow");

            return;
        }


        if(victoryAnimingFlag || _victoryDialogAniming)
        {
            if(log)
                Debug.Log("GameEngine NotifyCubeDragged victoryAnimingFlag");

            return;
        }
		if(BossAtttacking)
		{
			if(log)
				Debug.Log("GameEngine NotifyCubeDragged  BossAtttacking");
			
			return;
		}

        if(IsViewWindowMoving())
        {
            if(log)
                Debug.Log("GameEngine NotifyCubeDragged ViewWindow moving");

            return;
        }
        if(_pendingGameLose || _pendingGameVictory || _gamePendingV)
        {
            if(log)
                Debug.Log("GameEngine NotifyCubeDragged _pendingGameVictory");

            return;
        }
        if(HaveMovingCubes())
        {
            if(log)
                Debug.Log("GameEngine NotifyCubeDragged HaveMovingCubes");

            return;
        }
        if(DestroyingCubes)
        {
             if(log)
                Debug.Log("GameEngine NotifyCubeDragged DestroyingCubes");

            return;
        }

        // when doing matching cube
        if(ISDestroying(xCo , yCo))
        {
            if(log)
                Debug.Log("GameEngine NotifyCubeDragged ISDestroying(xCo,yCo)");

            return;
        }

        // A chained origin cube cannot be dragged at all. The target side is checked more loosely
        // further down.
        if(IsCubeChained(xCo , yCo))
        {
            if(log)
                Debug.Log("GameEngine NotifyCubeDragged BackgroundBlockDChain");

            return;
        }
        if(_switching){
            if(log)
                Debug.Log("GameEngine NotifyCubeDragged _switching");

                return;
        }
        // game lose
        if(StageManager.GetInstance().CheckLose()){
            // The lose check runs before the direction is read, so a lost board ends the game
            // instead of performing the move.
            GameLosePending();
            return;
        }

        // Maps the direction to one neighbour. 3 and 4 step the column by -1 and +1, while 2 and 1
        // step the row by -1 and +1. From pressed cell (5,3), direction 3 gives (5,2) and
        // direction 1 gives (6,3). Direction 0 means no direction.
        switch(direction){
        case 0:{
                if(log)
                    Debug.Log("GameEngine NotifyCubeDragged TOUCH_DIRECTION_NONE");

                return;
            }
        case 3:
            ty = _pressedCubeY - 1;
            break;
        case 4:
            ty = _pressedCubeY + 1;
            break;
        case 2:
            tx = _pressedCubeX - 1;
            break;
        case 1:
            tx = _pressedCubeX + 1;
            break;
        }

        // The target row must also fall inside the 10-row window, and the column must fall in
        // 0..colum-1.
        if(tx < _currentWindowStartRow || tx >= _currentWindowStartRow +10){
            if(log)
                Debug.Log ("GameEngine NotifyCubeDragged tx="+tx+",_currentWindowStartRow");

            if(log)
                Debug.Log("GameEngine NotifyCubeDragged _pressedCubeX="+_pressedCubeX+",_pressedCubeY="+_pressedCubeY);

            return;
        }

        if(ty < 0 || ty >=colum){
            if(log)
                Debug.Log("GameEngine NotifyCubeDragged tx<0");
            return;
        }

        // A chained target blocks the drag unless it is lock-chained, since a key cube can be
        // moved into a lock below.
        if(IsCubeChained(tx , ty) && !IsCubeLockChained(tx,ty))
        {
            if(log)
                Debug.Log("GameEngine NotifyCubeDragged BackgroundBlockDChain(tx,ty)");

            return;
        }

        GameCube cubeScript = (cube.GetComponent (typeof(GameCube))) as GameCube;
        if(cubeScript.IsNonDraggableCube())
        {
            if(log)
                Debug.Log("GameEngine NotifyCubeDragged  IsNonDraggableCube");

            return;
        }

        // An empty target with no wall gets no swap. The dragged cube simply slides into it and
        // the method returns here.
        if(_data[tx,ty] == 0 && _cubeData[tx,ty]==null && !StageManager.GetInstance().BackgroundBlockWall(tx,ty))
        {
            cubeScript = (cube.GetComponent (typeof(GameCube))) as GameCube;
            cubeScript.SetGameCoordinate(tx,ty);
            cubeScript.StartMoveSwitch();        
            moveBlankCubeX = tx;
            moveBlankCubeY = ty;

            // The origin is cleared only after the cube has its new coordinate, so the cell reads
            // as empty for the fall that follows.
            _data[xCo,yCo] = 0;
            _cubeData[xCo,yCo] = null;

            // Every direction except 1 (row +1) triggers FallOneLevel on the vacated origin.
            if( direction != 1)
            {
                FallOneLevel(xCo,yCo);
            }

			// On stage 2 a successful move also closes the training banner.
			if(UserManager.GetInstance().Stage == 2)
			{
				MessageWindow.GetInstance().CloseTrainingBanner();
			}
			GameHint.GetInstance().Hide();
            return;
        }
        else{
            // -1 marks that no slide into a blank cell is in progress for this drag.
            moveBlankCubeX = -1;
            moveBlankCubeY = -1;
        }

        // A negative type at the target is treated as an unusable cell.
        if(_data[tx,ty] < 0)
        {
            Debug.Log("_data[tx,ty]==null");
            return;
        }

        if(_cubeData[tx,ty]==null)
        {
            Debug.Log("_cubeData[tx,ty]==null");
            return;
        }


        GameCube targetCubeScript = (_cubeData[tx,ty].GetComponent (typeof(GameCube))) as GameCube;
        // A target that is animating, being destroyed or covered cannot take part in a swap.
        if(targetCubeScript.IsMoving() || targetCubeScript.IsFalling() || targetCubeScript.IsDestroying() || targetCubeScript.Covered)
        {
            if(log)
                Debug.Log("GameEngine NotifyCubeDragged targetCubeScript.Covered");

            return;
        }

		// A key cube dragged onto a chain lock starts the lock's move-in animation, using the
		// key's offset from the lock, and the key is destroyed. The method does not return here,
		// so the later checks still run.
		if(targetCubeScript.IsChainLock() && cubeScript.IsKeyCube())
		{
			targetCubeScript.LockKeyMoveInStart(cubeScript.transform.localPosition.x - targetCubeScript.transform.localPosition.x,cubeScript.transform.localPosition.y - targetCubeScript.transform.localPosition.y );
			cubeScript.DestroyMeKey();
		}
		// A black hole that has size left accepts the dragged cube when its hole type is -1 or
		// equals the cube's type. Only cube types 1 to 7, 32 and 33 are absorbed, and the absorbed
		// cube is destroyed with no delay.
		if(targetCubeScript.IsBlackHole() && targetCubeScript.BlackHoleSize>0)
		{
			if(targetCubeScript.GetHoleType()==-1 || targetCubeScript.GetHoleType()==cubeScript.GetCubeType())
			{
				if(cubeScript.GetCubeType()==1 || cubeScript.GetCubeType()==2 || cubeScript.GetCubeType()==3 || cubeScript.GetCubeType()==4 || 
					cubeScript.GetCubeType()==5 || cubeScript.GetCubeType()==6 || cubeScript.GetCubeType()==7 || cubeScript.GetCubeType()==32 || cubeScript.GetCubeType()==33)
				{
					targetCubeScript.BlackHoleJewelMoveInStart(cubeScript.transform.localPosition.x - targetCubeScript.transform.localPosition.x,
						cubeScript.transform.localPosition.y - targetCubeScript.transform.localPosition.y, cubeScript.GetCubeType());
					cubeScript.DestroyMeNoDelay();
				}
			}
		}
		// A case cube that is not full absorbs a dragged cube of its own case type in the same way
		// as the black hole.
		if(targetCubeScript.IsCaseCube() && !targetCubeScript.CaseFull() && targetCubeScript.GetCaseCubeType()==cubeScript.GetCubeType())
		{
			targetCubeScript.CaseJewelMoveInStart(cubeScript.transform.localPosition.x - targetCubeScript.transform.localPosition.x,
				cubeScript.transform.localPosition.y - targetCubeScript.transform.localPosition.y);
			cubeScript.DestroyMeNoDelay();
		}
        // Only after those absorptions does a non-draggable target end the drag.
        if(targetCubeScript.IsNonDraggableCube())
            return;

        // Stored trapped-target state is reset before any super-bomb target is recorded, so the
        // trapped-fruit flags below describe only this swap.
        ResetStoreTrappedTargetsEx();
        // A super bomb and a diamond refuse to swap, whichever of them is dragged.
        if(cubeScript.IsPowerSuperBomb() && targetCubeScript.IsDiamondCube())
        {
            if(log)
                Debug.Log("GameEngine NotifyCubeDragged targetCubeScript.IsDiamondCube()");

            return;
        }
        if(targetCubeScript.IsPowerSuperBomb() && cubeScript.IsDiamondCube())
        {
            if(log)
                Debug.Log("GameEngine NotifyCubeDragged cubeScript.IsDiamondCube()");

            return;
        }
        // When the dragged cube is the super bomb, the target cube's object, type, script and
        // power type are stored as the bomb's target. A trapped-fruit flag is set when that type
        // equals a trapped fruit type.
        if(cubeScript.IsPowerSuperBomb())
        {
            _superBombTargetCube = _cubeData[tx,ty];
            _superBombTargetCubeType = targetCubeScript.GetCubeType();
            _superTargetCubeScript = targetCubeScript;
            if(_superBombTargetCubeType == _trappedFruit1Type)
                {_trapped1FruitSelected = true;}
            if(_superBombTargetCubeType == _trappedFruit2Type)
                {_trapped2FruitSelected = true;}
            _superBombTargetPowerType = targetCubeScript.GetPowerType();
        }

        // tempCubeScript keeps the dragged cube while cubeScript briefly points at the target. If
        // the target is the super bomb, the dragged cube becomes the stored target. If both are
        // super bombs, this block runs second and overwrites the first, so the dragged cube ends
        // up stored.
        GameCube tempCubeScript = cubeScript;
        
        cubeScript = (_cubeData[tx,ty].GetComponent (typeof(GameCube))) as GameCube;
        if(cubeScript.IsPowerSuperBomb())
        {
            _superBombTargetCube = cube;
            Debug.Log("GameEngine   NotfiyCubeDragged   store target cube 2");
            _superBombTargetCubeType = tempCubeScript.GetCubeType();
            _superTargetCubeScript = tempCubeScript;
            if(_superBombTargetCubeType == _trappedFruit1Type)
                {_trapped1FruitSelected = true;}
            if(_superBombTargetCubeType == _trappedFruit2Type)
                {_trapped2FruitSelected = true;}
            _superBombTargetPowerType = tempCubeScript.GetPowerType();
            Debug.Log("NotifycubeDragged 1   store targetcube  enter   power type="+tempCubeScript.GetPowerType());
        }
        // cubeScript points back at the dragged cube before the grids are rewritten.
        cubeScript = (cube.GetComponent (typeof(GameCube))) as GameCube;


        // Re-registers the dragged cube at its origin in both grids, so Switch finds both cubes of
        // the pair in place.
        _data[xCo,yCo] = cubeScript.GetCubeType();
        _cubeData[xCo,yCo] = cube;

        // A swap of two power cubes records both power types for a combined effect. The script
        // references are kept only when both are super bombs and are nulled otherwise.
        if(cubeScript.IsPowerCube() && targetCubeScript.IsPowerCube())
        {
            _powerCubesCombine = true;
            _powerCubeType1 = cubeScript.GetPowerType();
            _powerCubeType2 = targetCubeScript.GetPowerType();

            if(cubeScript.IsPowerSuperBomb() && targetCubeScript.IsPowerSuperBomb())
            {
                _powerCubeScript1 = cubeScript;
                _powerCubeScript2 = targetCubeScript;
            }
            else{
                _powerCubeScript1 = null;
                _powerCubeScript2 = null;
            }
        }
        else{
            _powerCubesCombine = false;
        }
        
        // The drag origin is stored for use after the switch, since tx/ty alone only describe the
        // target.
        _draggedCubeX = xCo;
        _draggedCubeY = yCo;
        ResetBackgroundBlockFlags();
        GameHint.GetInstance().Hide();

        // Each swap restarts the match timer and resets scoreFactor to 1.
        lastMatchTime = System.DateTime.Now;
        scoreFactor = 1; 

        // Marks a user swap whose match result is still open. _userDragMatched stays false until
        // some later step sets it.
        _userDragFlag = true;
        _userDragMatched = false;

        if(log)
            Debug.Log("NotifyCubeDragged swich cueb leave  playing="+_gamePlaying+", pause="+_gamePause);

        // Clears the per-swap destruction flags just before Switch, so they reflect only what this
        // swap destroys.
        BugDestroyed = false;
		SpreadIceDestroyed = false;
		IceHeartDestroyed = false;
        // Starts the swap toward (tx,ty) and then plays sound effect 10.
        Switch(tx,ty);
        MusicManager.GetInstance().PlaySE( 10,100,2);
    }
    /// <summary>
    /// Clears the cell, then refills the column. When the cell below is free, FallOneLevel runs on
    /// the cell itself first and then on each consecutive empty cell downward. lastX and lastY are
    /// not read.
    /// </summary>
    public void NotifyMushroomDestroyed(int xCo,int yCo ,int lastX,int lastY){
        _data[xCo,yCo] = 0;
        

        // The cell below must be in the window and be empty, with no wall, fixed cube or targeted
        // cube. This is the same test as in NotifyCubeNChained.
        if(xCo > _currentWindowStartRow && !StageManager.GetInstance().BackgroundBlockWall(xCo-1,yCo) && !IsCubeFixed(xCo-1,yCo) && !HaveCubeWithTarget(xCo-1,yCo)
            && _data[xCo-1,yCo]==0
        )
        {
            // fall another one
            _data[xCo,yCo] = 0;
            // Unlike NotifyCubeNChained, this version also calls FallOneLevel on the destroyed
            // cell before walking down. With xCo=6 and rows 5 and 4 empty above a start row of 3
            // that holds a cube, it calls FallOneLevel for rows 6, 5 and 4.
            FallOneLevel(xCo,yCo);

            int fallCount = 0;
            for(int r = xCo-1 ; r >= _currentWindowStartRow && StageManager.GetInstance().BackgroundBlockWall(r,yCo)==false && IsCubeFixed(r,yCo)==false && HaveCubeWithTarget(r,yCo)==false
            ;r --){
                if( _data[r,yCo]==0 && StageManager.GetInstance().BackgroundBlockWall(r,yCo)==false && IsCubeFixed(r,yCo)==false && HaveCubeWithTarget(r,yCo)==false )
                {
                    fallCount++;
                    FallOneLevel(r,yCo);
                }
                else{
                    break;
                }
            }
        }
        else{
            // With the cell below blocked or occupied, only the destroyed cell is refilled.
            FallOneLevel(xCo,yCo);
        }
    }

    /// <summary>
    /// Runs the same clear-and-fall sequence as the four-integer NotifyMushroomDestroyed, for a
    /// destroyed wall. lastX and lastY are not read.
    /// </summary>
    public void NotifyWallDestroyed(int xCo,int yCo ,int lastX,int lastY){
        _data[xCo,yCo] = 0;
        if(xCo > _currentWindowStartRow && !StageManager.GetInstance().BackgroundBlockWall(xCo-1,yCo) && !IsCubeFixed(xCo-1,yCo) && !HaveCubeWithTarget(xCo-1,yCo)
            && _data[xCo-1,yCo]==0
        )
        {
            // fall another one
            _data[xCo,yCo] = 0;
            FallOneLevel(xCo,yCo);

            int fallCount = 0;
            for(int r = xCo-1 ; r >= _currentWindowStartRow && StageManager.GetInstance().BackgroundBlockWall(r,yCo)==false && IsCubeFixed(r,yCo)==false && HaveCubeWithTarget(r,yCo)==false
            ;r --){
                if( _data[r,yCo]==0 && StageManager.GetInstance().BackgroundBlockWall(r,yCo)==false && IsCubeFixed(r,yCo)==false && HaveCubeWithTarget(r,yCo)==false )
                {
                    fallCount++;
                    FallOneLevel(r,yCo);
                }
                else{
                    break;
                }
            }
        }
        else{
            FallOneLevel(xCo,yCo);
        }
  
    }
    /// <summary>
    /// Each Get...Num method walks every object in allCubes and counts the cubes that match one
    /// predicate. Each call costs one pass over the board's cube list.
    /// </summary>
    public int GetFlowerNum(){
       int num = 0;
        
        System.Collections.IEnumerator enumerator = allCubes.GetEnumerator();
        while(enumerator.MoveNext())
        {
            GameObject cube = (GameObject) enumerator.Current;
            GameCube script = cube.GetComponent(typeof(GameCube)) as GameCube;
            
            if(script.IsFlowerCube())
                num ++;
        }
        return num;
    }
    public int GetIceHeartNum(){
        int num = 0;
        
        System.Collections.IEnumerator enumerator = allCubes.GetEnumerator();
        while(enumerator.MoveNext())
        {
            GameObject cube = (GameObject) enumerator.Current;
            GameCube script = cube.GetComponent(typeof(GameCube)) as GameCube;
            
            if(script.IsIceHeartCube())
                num ++;
        }
        return num;
    }
    public int GetMuskNum(){
        int num = 0;
        
        System.Collections.IEnumerator enumerator = allCubes.GetEnumerator();
        while(enumerator.MoveNext())
        {
            GameObject cube = (GameObject) enumerator.Current;
            GameCube script = cube.GetComponent(typeof(GameCube)) as GameCube;
            
            if(script.IsMusked())
                num ++;
        }
        return num;
    }
    /// <summary>
    /// A cube counts once if it has any of the five chain levels.
    /// </summary>
    public int GetChainedNum(){
        int num = 0;
        
        System.Collections.IEnumerator enumerator = allCubes.GetEnumerator();
        while(enumerator.MoveNext())
        {
            GameObject cube = (GameObject) enumerator.Current;
            GameCube script = cube.GetComponent(typeof(GameCube)) as GameCube;
            
            if(script.IsChain1() || script.IsChain2() || script.IsChain3() || script.IsChain4() || script.IsChain5())
                num ++;
        }
        return num;
    }
    public int GetMushroomNum(){
       int num = 0;
        
        System.Collections.IEnumerator enumerator = allCubes.GetEnumerator();
        while(enumerator.MoveNext())
        {
            GameObject cube = (GameObject) enumerator.Current;
            GameCube script = cube.GetComponent(typeof(GameCube)) as GameCube;
            
            if(script.IsMushroomCube())
                num ++;
        }
        return num;


    }
    public int GetFoamNum(){
        int num = 0;
        
        System.Collections.IEnumerator enumerator = allCubes.GetEnumerator();
        while(enumerator.MoveNext())
        {
            GameObject cube = (GameObject) enumerator.Current;
            GameCube script = cube.GetComponent(typeof(GameCube)) as GameCube;
            
            if(script.IsFoamCube())
                num ++;
        }
        return num;


    }
    public int GetFoamFixNum(){
        int num = 0;
        
        System.Collections.IEnumerator enumerator = allCubes.GetEnumerator();
        while(enumerator.MoveNext())
        {
            GameObject cube = (GameObject) enumerator.Current;
            GameCube script = cube.GetComponent(typeof(GameCube)) as GameCube;
            
            if(script.IsFoamCubeFix())
                num ++;
        }
        return num;
    }
    public int GetCloudWallNum(){
        int num = 0;
        
        System.Collections.IEnumerator enumerator = allCubes.GetEnumerator();
        while(enumerator.MoveNext())
        {
            GameObject cube = (GameObject) enumerator.Current;
            GameCube script = cube.GetComponent(typeof(GameCube)) as GameCube;
            
            if(script.IsCloudWallCube())
                num ++;
        }
        return num;
    }

    //#formation
    bool HaveCubeWithTargetExChained(int xCo,int yCo){
        // Returns true when the cell holds a cube that is not a non-normal target cube, not
        // chained and not masked. The scan skips excluded cubes and keeps looking for another cube
        // at the same cell, while the grid path judges the single script stored for that cell.
        if(_userCubesReflection==false)
        {

            System.Collections.IEnumerator enumerator = allCubes.GetEnumerator();
            while(enumerator.MoveNext())
            {
                GameObject cube = (GameObject) enumerator.Current;
                GameCube script = cube.GetComponent(typeof(GameCube)) as GameCube;
                
                if(script.IsNonNormalCubeWithTarget())
                    continue;
                if(script.IsChained())
                    continue;
				if(script.IsMusked())
					continue;
                
                if(script.GetCOX()==xCo && script.GetCOY()==yCo)
                    return true;
            }
            return false;
        }
        // optimized method
        else{
            // Out-of-range cells return false before the grids are indexed.
            if(xCo < 0 || xCo >= row)
                return false;
            if(yCo < 0 || yCo >= colum)
                return false;
            
            // A positive type in cubesTypeReflection marks the cell as occupied.
            if(cubesTypeReflection[xCo,yCo] > 0)
            {
                GameCube script = cubesScriptReflection[xCo,yCo];
                if(script.IsNonNormalCubeWithTarget())
                    return false;
                if(script.IsChained())
                    return false;
				if(script.IsMusked())
					return false;
                return true;
            }
            return false;
        }
    }
    /// <summary>
    /// Returns the Y position of any cube at the cell, raised to at least row*tileHeight -
    /// tileHeight/2, or -1 when no cube is there. With row 10 and tileHeight 80 the floor is 760,
    /// so a cube at y 700 yields 760 and one at y 900 yields 900.
    /// </summary>
    float GetCubePosYWithTarget(int xCo , int yCo){
        if(_userCubesReflection==false)
        {
            
            System.Collections.IEnumerator enumerator = allCubes.GetEnumerator();
            while(enumerator.MoveNext())
            {
                GameObject cube = (GameObject) enumerator.Current;
                GameCube script = cube.GetComponent(typeof(GameCube)) as GameCube;
                
                if(script.GetCOX()==xCo && script.GetCOY()==yCo)
                    return script.transform.localPosition.y<row*tileHeight-tileHeight/2f?(row*tileHeight-tileHeight/2f):script.transform.localPosition.y;
            }
            return -1;
        }
        // optimized method
        else{
            if(xCo < 0 || xCo >= row)
                return -1;
            if(yCo < 0 || yCo >= colum)
                return -1;

            // The grid path also requires a script reference, so a typed cell with no script reads
            // as empty and returns -1.
            if(cubesTypeReflection[xCo,yCo] > 0 && cubesScriptReflection[xCo,yCo]!=null)
            {
                return (cubesScriptReflection[xCo,yCo].transform.localPosition.y<row*tileHeight-tileHeight/2f?(row*tileHeight-tileHeight/2f):cubesScriptReflection[xCo,yCo].transform.localPosition.y);
            }
            return -1;
        }
    }
	/// <summary>
	/// Works like HaveCubeWithTargetExChained, but the excluded cubes are non-normal target cubes
	/// and cubes that are being destroyed.
	/// </summary>
	bool HaveCubeWithTargetExDestroying(int xCo,int yCo){
		if(_userCubesReflection==false)
		{
			
			System.Collections.IEnumerator enumerator = allCubes.GetEnumerator();
			while(enumerator.MoveNext())
			{
				GameObject cube = (GameObject) enumerator.Current;
				GameCube script = cube.GetComponent(typeof(GameCube)) as GameCube;
				
				if(script.IsNonNormalCubeWithTarget())
					continue;
				if(script.IsDestroying())
					continue;
				
				if(script.GetCOX()==xCo && script.GetCOY()==yCo)
					return true;
			}
			return false;
		}
		// optimized method
		else{
			if(xCo < 0 || xCo >= row)
				return false;
			if(yCo < 0 || yCo >= colum)
				return false;
			
			if(cubesTypeReflection[xCo,yCo] > 0 && cubesScriptReflection[xCo,yCo]!=null)
			{
				GameCube script = cubesScriptReflection[xCo,yCo];
				if(script.IsNonNormalCubeWithTarget())
					return false;
				if(script.IsDestroying())
					return false;
				return true;
			}
			return false;
		}
	}
    /// <summary>
    /// Returns the unclamped local Y position of the cube at the cell, or -1 when none is found or
    /// the cell is out of range.
    /// </summary>
    public float GetCubePosYWithTargetEx(int xCo , int yCo){
        if(_userCubesReflection==false)
        {
            
            System.Collections.IEnumerator enumerator = allCubes.GetEnumerator();
            while(enumerator.MoveNext())
            {
                GameObject cube = (GameObject) enumerator.Current;
                GameCube script = cube.GetComponent(typeof(GameCube)) as GameCube;
                
                if(script.GetCOX()==xCo && script.GetCOY()==yCo)
                    return script.transform.localPosition.y;
            }
            return -1;
        }
        // optimized method
        else{
            if(xCo < 0 || xCo >= row)
                return -1;
            if(yCo < 0 || yCo >= colum)
                return -1;
            
            if(cubesTypeReflection[xCo,yCo] > 0 && cubesScriptReflection[xCo,yCo]!=null)
            {
                GameCube script = cubesScriptReflection[xCo,yCo];
                return script.transform.localPosition.y;
            }
            return -1;
        }
    }
    /// <summary>
    /// Counts any cube at the cell, with no state filter. The grid path reads only the type grid.
    /// </summary>
    bool HaveCubeWithTargetAbsolute(int xCo,int yCo){
        if(_userCubesReflection==false)
        {
            
            System.Collections.IEnumerator enumerator = allCubes.GetEnumerator();
            while(enumerator.MoveNext())
            {
                GameObject cube = (GameObject) enumerator.Current;
                GameCube script = cube.GetComponent(typeof(GameCube)) as GameCube;

                if(script.GetCOX()==xCo && script.GetCOY()==yCo)
                    return true;
            }
            return false;
        }
        // optimized method
        else{
            if(xCo < 0 || xCo >= row)
                return false;
            if(yCo < 0 || yCo >= colum)
                return false;
            
            if(cubesTypeReflection[xCo,yCo] > 0)
            {
                return true;
            }
            return false;
        }
    }
    /// <summary>
    /// The base occupancy test used by the fall loops above. It ignores non-normal target cubes, so
    /// such a cube does not stop a column from falling past its cell.
    /// </summary>
    bool HaveCubeWithTarget(int xCo,int yCo){
        if(_userCubesReflection==false)
        {
            
            System.Collections.IEnumerator enumerator = allCubes.GetEnumerator();
            while(enumerator.MoveNext())
            {
                GameObject cube = (GameObject) enumerator.Current;
                GameCube script = cube.GetComponent(typeof(GameCube)) as GameCube;

                if(script.IsNonNormalCubeWithTarget())
                    continue;
                
                if(script.GetCOX()==xCo && script.GetCOY()==yCo)
                    return true;
            }
            return false;
        }
        // optimized method
        else{
            if(xCo < 0 || xCo >= row)
                return false;
            if(yCo < 0 || yCo >= colum)
                return false;
            
            if(cubesTypeReflection[xCo,yCo] > 0)
            {
                GameCube script = cubesScriptReflection[xCo,yCo];
                if(script.IsNonNormalCubeWithTarget())
                    return false;

                return true;
            }
            return false;
        }
    }
    
    
    /// <summary>
    /// Returns the script of the first qualifying cube at the cell under the same rule as
    /// HaveCubeWithTarget, or null when none qualifies or the cell is out of range.
    /// </summary>
    public GameCube GetCubeWithTarget(int xCo,int yCo){
        if(_userCubesReflection==false)
        {
            
            System.Collections.IEnumerator enumerator = allCubes.GetEnumerator();
            while(enumerator.MoveNext())
            {
                GameObject cube = (GameObject) enumerator.Current;
                GameCube script = cube.GetComponent(typeof(GameCube)) as GameCube;
                
                if(script.IsNonNormalCubeWithTarget())
                    continue;
                
                if(script.GetCOX()==xCo && script.GetCOY()==yCo)
                    return script;
            }
            return null;
        }
        // optimized method
        else{
            if(xCo < 0 || xCo >= row)
                return null;
            if(yCo < 0 || yCo >= colum)
                return null;
            
            if(cubesTypeReflection[xCo,yCo] > 0)
            {
                GameCube script = cubesScriptReflection[xCo,yCo];
                if(script.IsNonNormalCubeWithTarget())
                    return null;
                return script;
            }
            return null;
        }
    }

    /// <summary>
    /// Sets the same pending can-switch pair that NotifyCubeNChained and NotifyBallDestroyed set,
    /// with the frame count reset to 0.
    /// </summary>
    public void NotifyPendingCheckIfCanSwitch()
    {
        _pendingCheckIfCanSwitch = true;
        _pendingCheckFrameIndex = 0;
    }

    /// <summary>
    /// Removes the ball from the board's list, forwards the destruction through the GetInstance()
    /// singleton, refills the cell once and schedules a can-switch check. Unlike the mushroom and
    /// wall handlers, it never walks further down the column.
    /// </summary>
    public void NotifyBallDestroyed(int xCo , int yCo , GameObject cube ,int lastX,int lastY) {

        _data[xCo,yCo] = 0;
        allCubes.Remove(cube);
        GetInstance().NotifyDestroyCubes(xCo, yCo,cube);
        FallOneLevel (xCo,yCo);
        _pendingCheckIfCanSwitch = true;
        _pendingCheckFrameIndex = 0;
    }

    /// <summary>
    /// Removes the cube from allCubes and forwards the destruction through NotifyDestroyCubes
    /// before running the same column refill as the four-integer overload. The cube is therefore
    /// gone from the scan path of HaveCubeWithTarget by the time the fall test runs.
    /// </summary>
    public void NotifyMushroomDestroyed(int xCo , int yCo , GameObject cube , int lastX,int lastY) {
        _data[xCo,yCo] = 0;
        allCubes.Remove(cube);
        GetInstance().NotifyDestroyCubes(xCo, yCo,cube);

        if(xCo > _currentWindowStartRow && !StageManager.GetInstance().BackgroundBlockWall(xCo-1,yCo) && !IsCubeFixed(xCo-1,yCo) && !HaveCubeWithTarget(xCo-1,yCo)
            && _data[xCo-1,yCo]==0
        )
        {
            // fall another one
            _data[xCo,yCo] = 0;
            FallOneLevel(xCo,yCo);

            int fallCount = 0;
            for(int r = xCo-1 ; r >= _currentWindowStartRow && StageManager.GetInstance().BackgroundBlockWall(r,yCo)==false && IsCubeFixed(r,yCo)==false && HaveCubeWithTarget(r,yCo)==false
            ;r --){
                if( _data[r,yCo]==0 && StageManager.GetInstance().BackgroundBlockWall(r,yCo)==false && IsCubeFixed(r,yCo)==false && HaveCubeWithTarget(r,yCo)==false )
                {
                    fallCount++;
                    FallOneLevel(r,yCo);
                }
                else{
                    break;
                }
            }
        }
        else{
            FallOneLevel(xCo,yCo);
        }
    }
}
