/*
 * Shows a hint for a power piece on a fruit tile in one of two ways, chosen by the engine's
 * PowerTipsFlashWhiteFlag: a child overlay sprite whose alpha pulses, or a swap of the tile's own
 * background sprite name. ShowPowerTips records the type and sets the look once. UpdatePowerTips
 * then has to run every frame to drive the overlay's alpha, and it does nothing in tile-image
 * mode.
 */
using UnityEngine;

public partial class GameCube : MonoBehaviour {

	public void ShowPowerTips(int powerType){
		_powerTipsType = powerType;
		if (GameEngine.GetInstance().PowerTipsFlashWhiteFlag) {
			// The overlay is created only on the first call and is reused afterwards, so repeated
			// hints never stack extra children.
			if(_powerTipsSprite == null){
				GameObject powerTips = GameObject.Instantiate(FruitChainPrefab);
				powerTips.transform.parent = transform;
				
				_powerTipsSprite = powerTips.GetComponent(typeof(UISprite)) as UISprite;
				_powerTipsSprite.depth = 16;
				_powerTipsSprite.transform.localScale = new Vector3(50f, 50f, 1f);
			}
			
			// Any type other than 1, 2, 3, 5 or 6 keeps whatever sprite name the overlay already
			// had.
			switch(_powerTipsType){
			case 1:
				_powerTipsSprite.spriteName = "CubePowerTips_Bomb3";
				break;
			case 6:
				_powerTipsSprite.spriteName = "CubePowerTips_Bomb5";
				break;
			case 3:
				_powerTipsSprite.spriteName = "CubePowerTips_RocketColum";
				break;
			case 2:
				_powerTipsSprite.spriteName = "CubePowerTips_RocketRow";
				break;
			case 5:
				_powerTipsSprite.spriteName = "CubePowerTips_SuperBlock";
				break;
			}
			
			_powerTipsAlphaIncreaseFlag = true;
			// The x offset comes from _cubeRandomIndex, so index 3 gives 0 and index 5 gives 10.
			_powerTipsSprite.transform.localPosition = new Vector3((_cubeRandomIndex-3)*5, -5, 0);
		}else{
			switch(_powerTipsType){
			case 1:
				// The name joins fruit type and random index, so _type 2 with index 1 gives
				// "Fruit2-1-Bomb3". Types 2 and 3 share the same "-Rocket" image.
				_cubeBackgroundSprite.spriteName = "Fruit"+_type+"-" + _cubeRandomIndex+"-Bomb3";
				break;
			case 6:
				_cubeBackgroundSprite.spriteName = "Fruit"+_type+"-" + _cubeRandomIndex+"-Bomb5";
				break;
			case 3:
				_cubeBackgroundSprite.spriteName = "Fruit"+_type+"-" + _cubeRandomIndex+"-Rocket";
				break;
			case 2:
				_cubeBackgroundSprite.spriteName = "Fruit"+_type+"-" + _cubeRandomIndex+"-Rocket";
				break;
			case 5:
				_cubeBackgroundSprite.spriteName = "Fruit"+_type+"-" + _cubeRandomIndex+"-SuperBlock";
				break;
			}
		}
	}
	
	public void UpdatePowerTips(){
		if (GameEngine.GetInstance().PowerTipsFlashWhiteFlag) {
			if(_powerTipsSprite == null){
				return;
			}
			
			// A type of zero or less fades the overlay out at POWER_TIPS_HIDE_ALPHA_SPEED per
			// second instead of pulsing it.
			if(_powerTipsType <= 0){
				_powerTipsSprite.alpha -= POWER_TIPS_HIDE_ALPHA_SPEED * Time.deltaTime;
				return;
			}
			float speed = 0.011f;
			// This makes a triangle pulse over the shared frame index: index 50 gives 0.6, while 0
			// or 100 gives 0.6 - 0.55 = 0.05.
			_powerTipsSprite.alpha = 0.6f - (Mathf.Abs(GameEngine.GetInstance().PowerTipsFrameIndex-50))*speed;
		}
	}

}
