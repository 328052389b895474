/*
 * Builds and updates a board tile's extra visuals: fire particles, paired flame objects, piggy and
 * carriage sprites, a looping pulse on a spot sprite, and a link line toward a neighbouring
 * selected tile. All these objects are made children of the tile, so they move with it and are
 * destroyed with it. ChangeCubeType sets the type first and then calls the Init methods, which
 * test the type again before building anything. The Selected setter reacts to selection changes
 * and to the engine's chain count. SetSelectedType draws the line only if the tile is already
 * selected when it is called.
 */
using UnityEngine;

public partial class GameCube : MonoBehaviour {
	
	/// <summary>
	/// Keeps at most one fire particle object. Each fire variant first destroys any existing one
	/// and then builds its own, so if several IsFireCube tests were true, the last matching block
	/// wins. IsFireCube1 only removes the particle and builds nothing.
	/// </summary>
	private void InitFireParticle(){
		if(IsFireCube1() && fireParticleObj != null){
			GameObject.Destroy(fireParticleObj);
			fireParticleObj = null;
			fireParticleSystem = null;
		}
		if(IsFireCube2()){
			// Destroy is deferred to the end of the frame, so clearing the fields right away is
			// what lets the following null check build a fresh object.
			if(fireParticleObj != null){
				GameObject.Destroy(fireParticleObj);
				fireParticleObj = null;
				fireParticleSystem = null;
			}
			if(fireParticleObj == null){
				fireParticleObj = GameObject.Instantiate(firePrefab3);
				fireParticleObj.transform.parent = transform;
	            fireParticleObj.transform.localScale = new Vector3(1f, 1f, 1f);
	            // Every variant sits at the same local offset, below centre and at z -10.
	            fireParticleObj.transform.localPosition = new Vector3(0, -3f, -10);
				fireParticleSystem = fireParticleObj.GetComponent(typeof(ParticleSystem)) as ParticleSystem;
			}
		}
		if(IsFireCube3()){
			if(fireParticleObj != null){
				GameObject.Destroy(fireParticleObj);
				fireParticleObj = null;
				fireParticleSystem = null;
			}
			if(fireParticleObj == null){
				fireParticleObj = GameObject.Instantiate(firePrefab2);
				fireParticleObj.transform.parent = transform;
	            fireParticleObj.transform.localScale = new Vector3(1f, 1f, 1f);
	            fireParticleObj.transform.localPosition = new Vector3(0, -3f, -10);
				fireParticleSystem = fireParticleObj.GetComponent(typeof(ParticleSystem)) as ParticleSystem;
			}
		}
		if(IsFireCube4()){
			if(fireParticleObj != null){
				GameObject.Destroy(fireParticleObj);
				fireParticleObj = null;
				fireParticleSystem = null;
			}
			if(fireParticleObj == null){
				fireParticleObj = GameObject.Instantiate(firePrefab);
				fireParticleObj.transform.parent = transform;
	            fireParticleObj.transform.localScale = new Vector3(1f, 1f, 1f);
	            fireParticleObj.transform.localPosition = new Vector3(0, -3f, -10);
				fireParticleSystem = fireParticleObj.GetComponent(typeof(ParticleSystem)) as ParticleSystem;
			}
		}
	}
	
	private void InitEnemy1Fire(){
		// The null check on the first object keeps repeated calls from adding another pair. Both
		// flames are created together and placed symmetrically at x -13 and x 13.
		if(_type == 24 && enemy1FireObj_1 == null){
			enemy1FireObj_1 = GameObject.Instantiate(pumpkinFirePrefab);
			enemy1FireObj_1.transform.parent = transform;
            enemy1FireObj_1.transform.localScale = new Vector3(1f, 1f, 1f);
            enemy1FireObj_1.transform.localPosition = new Vector3(-13, 3.5f, -10);
			enemy1FireObj_2 = GameObject.Instantiate(pumpkinFirePrefab);
			enemy1FireObj_2.transform.parent = transform;
            enemy1FireObj_2.transform.localScale = new Vector3(1f, 1f, 1f);
            enemy1FireObj_2.transform.localPosition = new Vector3(13, 3.5f, -10);
		}
	}
	
	private void InitPiggyAnimSprite(){
		// Builds the sprite once; later calls do nothing while _piggySprite is set.
		if(IsPiggyCube3() && _piggySprite == null){
			GameObject obj = GameObject.Instantiate(FruitChainPrefab);
			obj.transform.parent = transform;
			_piggySprite = obj.GetComponent(typeof(UISprite)) as UISprite;
			_piggySprite.spriteName = "CubePiggy_dot";
			_piggySprite.depth = 16;
			_piggySprite.transform.localScale = new Vector3( 18, 20, 1);
			_piggySprite.transform.localPosition = new Vector3( 10, 8, 0);
		}
	}
	
	private void InitCarriageAnimSprite(){
		// Only _carriageBackWSprite is checked, so the front sprite relies on both being created
		// in this same call.
		if(IsCarriageCube() && _carriageBackWSprite == null){
			GameObject obj = GameObject.Instantiate(FruitChainPrefab);
			obj.transform.parent = transform;
			_carriageBackWSprite = obj.GetComponent(typeof(UISprite)) as UISprite;
			_carriageBackWSprite.spriteName = "CubeCarriageBackW";
			_carriageBackWSprite.depth = 16;
			_carriageBackWSprite.transform.localScale = new Vector3( 28, 28, 1);
			_carriageBackWSprite.transform.localPosition = new Vector3( 20, -16, 0);
			
			obj = GameObject.Instantiate(FruitChainPrefab);
			obj.transform.parent = transform;
			_carriageFrontWSprite = obj.GetComponent(typeof(UISprite)) as UISprite;
			_carriageFrontWSprite.spriteName = "CubeCarriageFrontW";
			_carriageFrontWSprite.depth = 16;
			_carriageFrontWSprite.transform.localScale = new Vector3( 24, 24, 1);
			_carriageFrontWSprite.transform.localPosition = new Vector3( -20, -17, 0);
		}
	}
	
	/// <summary>
	/// Runs as iTween's onComplete and names itself as the next onComplete, so the scale keeps
	/// pulsing back and forth. Each run flips the flag first. Example at level 1: flag becomes
	/// true, so the tween grows to 20; on the next run it becomes false and shrinks to 10. Any
	/// level other than 1 to 3 starts no tween, which ends the loop.
	/// </summary>
	private void ScaleTweenComplete()
    {
		_ballScaleDirectionFlag = !_ballScaleDirectionFlag;
		switch(_ballSpotLevel){
			case 1:
				iTween.ScaleTo(_ballSpotSprite.gameObject,  iTween.Hash("scale", !_ballScaleDirectionFlag ? new Vector3( 10, 10, 1) : new Vector3( 20, 20, 1), "time", BALL_SPOT_SCALE_TWEEN_TIME, 
					"islocal", true, "easetype", iTween.EaseType.linear, "onComplete", "ScaleTweenComplete", "onCompleteTarget", gameObject));
				break;
			case 2:
				iTween.ScaleTo(_ballSpotSprite.gameObject,  iTween.Hash("scale", !_ballScaleDirectionFlag ? new Vector3( 10, 10, 1) : new Vector3( 20, 20, 1), "time", BALL_SPOT_SCALE_TWEEN_TIME,
					"islocal", true, "easetype", iTween.EaseType.linear, "onComplete", "ScaleTweenComplete", "onCompleteTarget", gameObject));
				break;
			case 3:
				// At level 3 the small scale comes from BALL_SPOT_L3_SMALL_SCALE and the large
				// one is 50.
				iTween.ScaleTo(_ballSpotSprite.gameObject,  iTween.Hash("scale", !_ballScaleDirectionFlag ? new Vector3( BALL_SPOT_L3_SMALL_SCALE, BALL_SPOT_L3_SMALL_SCALE, 1) : new Vector3( 50, 50, 1), "time", BALL_SPOT_SCALE_TWEEN_TIME, 
					"islocal", true, "easetype", iTween.EaseType.linear, "onComplete", "ScaleTweenComplete", "onCompleteTarget", gameObject));
				break;
		}
    }
	
	public bool Focus {
		get { return _focus; }
		set { _focus = value; }
	}
	
	/// <summary>
	/// Stores an arbitrary coordinate pair. UpdateLastXY below copies the tile's current
	/// coordinates instead.
	/// </summary>
	public void SetLastXY( int xx, int yy){
		_lastCOX = xx;
		_lastCOY = yy;
	}
	
	public void UpdateLastXY(){
		_lastCOX = _xCo;
		_lastCOY = _yCo;
	}
	
	public bool Selected {
		get { return _selected; }
		set { 			
			// Together with the next check, this makes SniffSelectJump run on every real change of
			// selection and never when the value is set to what it already was.
			if(value == true && _selected == false){
				SniffSelectJump();
			}
			
			if(value == false && _selected == true){
				SniffSelectJump();
			}
			
			_selected = value;
			
			// The tile's appearance is redrawn on every assignment, even when the value is
			// unchanged.
			SetCubeType(_type, _selected);
			
			// Example at stage 3: selecting a tile as the 6th of the chain gives it a power
			// object. A tile selected at a count not in the list keeps any object it already has.
			// The object is removed only when the tile is deselected or the stage is 2 or lower.
			if (_selected && UserManager.GetInstance().Stage > 2)
			{
				if( (GameEngine.GetInstance().SelectedJewels == 6 ) || ( GameEngine.GetInstance().SelectedJewels == 12 ) || 
				    ( GameEngine.GetInstance().SelectedJewels == 17 ) || ( GameEngine.GetInstance().SelectedJewels == 21 ) ||
					( GameEngine.GetInstance().SelectedJewels == 24 ) || ( GameEngine.GetInstance().SelectedJewels == 27 ) ||
					( GameEngine.GetInstance().SelectedJewels == 30 ) ){
					if(_cubePowerObj == null){
						_cubePowerObj = GameObject.Instantiate(cubePowerPrefab);
						_cubePowerObj.transform.parent = transform;
						_cubePowerObj.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
						_cubePowerObj.transform.localPosition = new Vector3(0, 0, 0);
					}
				}
			}else if(_cubePowerObj != null){
				GameObject.Destroy(_cubePowerObj);
				_cubePowerObj = null;
			}
		}
	}
	
	private void SetCubeLineColor(){
	}
	
	public void ChangeCubeType( int t ){
		SetCubeType( t, false );
		// 749 and 24 are checked directly here. Fire visuals are handled by InitFireParticle for
		// every fire variant.
		if( t == 749){
			InitPiggyAnimSprite();
		}
		
		if(t == 24){
			InitEnemy1Fire();
		}
		
		if(IsFireCube()){
			InitFireParticle();
		}
	}
	
	private void CreateCubeLine(){
        // The line is created once per tile and starts almost transparent. A direction case in
        // SetSelectedType later sets alpha to 1.
        if (_cubeLine == null)
        {
			GameObject obj = GameObject.Instantiate(cubeLinePrefab);
			obj.transform.parent = transform;
			obj.transform.localPosition = new Vector3(0, 0, 0);
			obj.name = "CubeLine";
			_cubeLine = obj.GetComponent(typeof(UISprite)) as UISprite;
			// Saves the prefab's starting rotation when the line is first created.
			cubeLineOrigRotation = _cubeLine.transform.localRotation;
			_cubeLine.alpha = 0.01f;
			
        }
	}
	
	private void DestroyCubeLine(){
		// Destroys the line's GameObject and clears the _cubeLine field.
		if (_cubeLine != null){
			Destroy(_cubeLine.gameObject);
			_cubeLine = null;
		}
	}

    public GameCube LastEggScript
    {
        get { return _lastEggScript; }
        set { _lastEggScript = value; }
    }

    public void SetSelectedType(int t)
    {
        // The type is stored even when the tile is not selected, but the line is shown only while
        // _selected is true.
        _selectedType = t;
        if (_selected == false)
            return;
        if (_cubeLine != null)
            _cubeLine.transform.localRotation = cubeLineOrigRotation;
        switch (_selectedType)
        {
            case 1:
				CreateCubeLine();
				SetCubeLineColor();
				_cubeLine.alpha = 1f;
                // Transform.Rotate turns relative to the current rotation, so each call adds its
                // angle to whatever rotation the line already has.
                _cubeLine.transform.Rotate(new Vector3(0, 0, 1), 180);
                _cubeLine.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth, GameEngine.GetInstance().tileWidth, 1);
                _cubeLine.MarkAsChanged();
                break;

            case 2:
				CreateCubeLine();
				SetCubeLineColor();
				_cubeLine.alpha = 1f;
                // Case 2 leaves the rotation as it is and only shows and sizes the line.
                _cubeLine.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth, GameEngine.GetInstance().tileWidth, 1);
                _cubeLine.MarkAsChanged();
                break;

            case 4:
				CreateCubeLine();
				SetCubeLineColor();
				_cubeLine.alpha = 1f;
                _cubeLine.transform.Rotate(new Vector3(0, 0, 1), 270);
                _cubeLine.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth, GameEngine.GetInstance().tileWidth, 1);
                _cubeLine.MarkAsChanged();
                break;

            case 3:
				CreateCubeLine();
				SetCubeLineColor();
				_cubeLine.alpha = 1f;
                _cubeLine.transform.Rotate(new Vector3(0, 0, 1), 90);
                _cubeLine.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth, GameEngine.GetInstance().tileWidth, 1);
                _cubeLine.MarkAsChanged();
                break;

            case 7:
				CreateCubeLine();
				SetCubeLineColor();
				_cubeLine.alpha = 1f;
                _cubeLine.transform.Rotate(new Vector3(0, 0, 1), 45);
                // Cases 5 to 8 turn the line by a multiple of 45 degrees and stretch its width by
                // DIAGONAL_LINE_FACTOR. Cases 1 to 4 use a square tileWidth scale.
                _cubeLine.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth * DIAGONAL_LINE_FACTOR, GameEngine.GetInstance().tileWidth, 1);
                _cubeLine.MarkAsChanged();
                break;
            case 5:
				CreateCubeLine();
				SetCubeLineColor();
				_cubeLine.alpha = 1f;
                _cubeLine.transform.Rotate(new Vector3(0, 0, 1), 135);
                _cubeLine.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth * DIAGONAL_LINE_FACTOR, GameEngine.GetInstance().tileWidth, 1);
                _cubeLine.MarkAsChanged();
                break;
            case 6:
				CreateCubeLine();
				SetCubeLineColor();
				_cubeLine.alpha = 1f;
                _cubeLine.transform.Rotate(new Vector3(0, 0, 1), 225);
                _cubeLine.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth * DIAGONAL_LINE_FACTOR, GameEngine.GetInstance().tileWidth, 1);
                _cubeLine.MarkAsChanged();
                break;
            case 8:
				CreateCubeLine();
				SetCubeLineColor();
				_cubeLine.alpha = 1f;
                _cubeLine.transform.Rotate(new Vector3(0, 0, 1), 315);
                _cubeLine.transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth * DIAGONAL_LINE_FACTOR, GameEngine.GetInstance().tileWidth, 1);
                _cubeLine.MarkAsChanged();
                break;
		        
            default:
				// Any unhandled value, including 0, removes the line.
				DestroyCubeLine();
				break;
        }
    }

}
