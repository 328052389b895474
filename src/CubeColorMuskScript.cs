/*
 * Shows a mask sprite over one board cell, polling GameEngine every frame with the coordinates
 * given in SetXY. The mask is hidden while the cell has no cube or its cube is moving, changing
 * color or a non-normal mask cube, and shown otherwise. Its sprite name follows the cell's cube
 * type, and its x position shifts with the cube's random index.
 */
using UnityEngine;

public class CubeColorMuskScript : MonoBehaviour
{	
	int _xCo;
	int _yCo;
	int _state;
	const int STATE_HIDE = 0;
	const int STATE_SHOW = 1;
	const float ALPHA_SPEED = 5.0f;
	UISprite _sprite;
	UISprite tempSprite;

	public CubeColorMuskScript ()
	{
	}
	
	/// <summary>
	/// Must be called before the first Update, because every lookup uses these coordinates.
	/// </summary>
	public void SetXY (int xCo, int yCo)
	{
		_xCo = xCo;
		_yCo = yCo;

	}

	void Start ()
	{
		_state = STATE_HIDE;
		_sprite = (this.GetComponent (typeof(UISprite)) as UISprite);		
	}
	
	void Update ()
	{
		GameCube gameCube = GameEngine.GetInstance ().GetCubeScriptWithTarget (_xCo, _yCo);

		if (gameCube == null || gameCube.IsNonNormalMuskCube () || gameCube.IsMoving () || gameCube.IsColorChanging ()) {
			_state = STATE_HIDE;
		} else {
			_state = STATE_SHOW;
		}
		if (_state == STATE_HIDE) {
			_sprite.alpha -= ALPHA_SPEED * Time.deltaTime; 
			_sprite.alpha = 0.0f; 
		} else if (_state == STATE_SHOW) {
			_sprite.alpha += ALPHA_SPEED * Time.deltaTime;
			_sprite.alpha = 1.0f;
		}

		int cubeType = GameEngine.GetInstance().GetCubeTypeEx(_xCo, _yCo);
		// Types not listed leave the sprite name from the previous frame unchanged.
		switch (cubeType) {
		case GameCube.TYPE_MUSK_1:
			_sprite.spriteName = "CubeColorMusk1";
			break;
		case GameCube.TYPE_MUSK_2:
			_sprite.spriteName = "CubeColorMusk2";
			break;
		case GameCube.TYPE_MUSK_3:
			_sprite.spriteName = "CubeColorMusk2";
			break;
		case GameCube.TYPE_MUSK_4:
			_sprite.spriteName = "CubeColorMusk3";
			break;
		case GameCube.TYPE_MUSK_5:
			_sprite.spriteName = "CubeColorMusk4";
			break;
		case GameCube.TYPE_MUSK_6:
			_sprite.spriteName = "CubeColorMusk5";
			break;
		default:
			break;
		}
		if (gameCube!=null){
			// Indexes 1 to 5 offset x by -9, -4.5, 0, +4.5 or +9 from _yCo times tileWidth, and
			// any other index adds no offset. For example, a tileWidth of 50 with _yCo 2 and index
			// 4 gives x 104.5. The sprite keeps its y and z.
			switch(gameCube.GetCubeRandomIndex()){
				case 1:
				_sprite.transform.localPosition = new Vector3((_yCo * GameEngine.GetInstance().tileWidth - 9),_sprite.transform.localPosition.y,_sprite.transform.localPosition.z);
				break;
				case 2:
				_sprite.transform.localPosition = new Vector3((_yCo * GameEngine.GetInstance().tileWidth - 4.5f),_sprite.transform.localPosition.y,_sprite.transform.localPosition.z);
				break;
				case 3:
				_sprite.transform.localPosition = new Vector3((_yCo * GameEngine.GetInstance().tileWidth),_sprite.transform.localPosition.y,_sprite.transform.localPosition.z);
				break;
				case 4:
				_sprite.transform.localPosition = new Vector3((_yCo * GameEngine.GetInstance().tileWidth + 4.5f),_sprite.transform.localPosition.y,_sprite.transform.localPosition.z);
				break;
				case 5:
				_sprite.transform.localPosition = new Vector3((_yCo * GameEngine.GetInstance().tileWidth + 9),_sprite.transform.localPosition.y,_sprite.transform.localPosition.z);
				break;
				default:
				_sprite.transform.localPosition = new Vector3((_yCo * GameEngine.GetInstance().tileWidth),_sprite.transform.localPosition.y,_sprite.transform.localPosition.z);
				break;
			}
		}
	}
}
