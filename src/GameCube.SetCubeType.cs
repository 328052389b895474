/*
 * Sets the look of a cube's "Background" child sprite from its type and power flags. The power
 * flags are checked first in a fixed order, and each of those branches returns at once, so they
 * skip both the random-index roll and the resize at the end. For ordinary types it rolls the
 * random indices once and picks a sprite name from a long switch on _type. Most cases also raise
 * depth to MAX_CUBE_DEPTH, many call MakePixelPerfect, and some hide the extra parts of multi-tile
 * objects with alpha 0. It then sizes the sprite to the engine's cube size and stretches three
 * anchor types over a 2 by 2 block of tiles; the _cubeRandomIndex rolled here also feeds the
 * sprite names and offsets in ShowPowerTips.
 */
using System;
using UnityEngine;

public partial class GameCube : MonoBehaviour {
	/// <summary>
	/// _type is stored before any branch, so it changes even when a power flag decides the look and
	/// the type switch is never reached. Each call only overwrites the fields its branch touches,
	/// so a field left alone, such as alpha or rotation, keeps the value from an earlier call: a
	/// cube once hidden as a bowling part stays at alpha 0 after being set to type 1.
	/// </summary>
	public void SetCubeType (int type, bool selected = false) {
		_type = type;
		// Requires a direct child named "Background". Transform.Find returns null when there is
		// none, and reading .gameObject from it then throws before the sprite is touched; the
		// child must also carry a UISprite, or s is null and the first property write throws.
		GameObject o =  transform.Find("Background").gameObject;
		UISprite s = (UISprite)o.GetComponent (typeof(UISprite));
		// The checks run in a set order, so when several power flags are on at once the first
		// match wins: destroy-this-type or destroy-all beats row, row beats column, column beats
		// the 3 bomb, and the 3 bomb beats the 5 bomb.
		if (_powerDestroyThisType || _powerDestroyAll) {
			// Both destroy flags share the one "CubePowerSuper" image.
			s.spriteName = "CubePowerSuper"; 
			s.depth = MAX_CUBE_DEPTH;
			// Returning here skips the resize at the end of the method, so every power look keeps
			// whatever local scale the sprite already had.
			return;
		} else if (_powerDestroyRow ) {
			s.spriteName = "CubePowerRow"; 
			s.depth = MAX_CUBE_DEPTH;
			// Random.Range with int arguments excludes the upper bound, so this yields 1 or 2 and
			// the image is flipped by 180 degrees on about half the calls. Transform.Rotate adds
			// to the current rotation, so a second flip on a later call turns it back upright.
			if (UnityEngine.Random.Range (1, 3) == 1) {
				s.transform.Rotate (new Vector3 (0, 0, 1), 180);
			}
			return;
		} else if (_powerDestroyColum ) {
			s.spriteName = "CubePowerColum";
			s.depth = MAX_CUBE_DEPTH;
			// Same coin toss as the row case: the column image is flipped on about half the calls,
			// and a repeat flip undoes the first.
			if (UnityEngine.Random.Range (1, 3) == 1) {
				s.transform.Rotate (new Vector3 (0, 0, 1), 180);
			}
			return;
		} else if( _powerBomb) {
			// The two bomb looks differ only in image name; like the other power looks they set no
			// rotation and keep their current scale.
			s.spriteName = "CubePowerBomb3";
			s.depth = MAX_CUBE_DEPTH;
			return;
		} else if (_powerBomb5) {
			s.spriteName = "CubePowerBomb5";
			s.depth = MAX_CUBE_DEPTH;
			return;
		}
		else {
			// Each index is rolled only while it is still negative, so the first ordinary call
			// fixes it and later calls, even with another type, reuse the same value; a 0 or
			// positive value set elsewhere is kept as it is. Random.Range(1, 6) with int arguments
			// returns 1 to 5.
			if (_cubeRandomIndex < 0) {
				_cubeRandomIndex = UnityEngine.Random.Range (1, 6);
			}
			// _cubeDiamondIndex gets the same 1 to 5 range but is not read again in this method.
			if (_cubeDiamondIndex < 0) {
				_cubeDiamondIndex = UnityEngine.Random.Range (1, 6);
			}
			// Any value of _type with no case below falls through to the default branch at the end
			// of this switch.
			switch (_type) {
			// Types 1 to 7 map straight to "Cube1" through "Cube7" and, unlike most named types
			// below, do not call MakePixelPerfect.
			case 1:
				s.spriteName = "Cube1";
				s.depth = MAX_CUBE_DEPTH;
				break;
			case 2:
				s.spriteName = "Cube2"; 
				s.depth = MAX_CUBE_DEPTH;
				break;
			case 3:
				s.spriteName = "Cube3"; 
				s.depth = MAX_CUBE_DEPTH;
				break;
			case 4:
				s.spriteName = "Cube4"; 
				s.depth = MAX_CUBE_DEPTH;
				break;
			case 5:
				s.spriteName = "Cube5";
				s.depth = MAX_CUBE_DEPTH;
				break;
			case 6:
				s.spriteName = "Cube6";
				s.depth = MAX_CUBE_DEPTH;
				break;
			case 7:
				s.spriteName = "Cube7";
				s.depth = MAX_CUBE_DEPTH;
				break;
			// From here through the CUBE_FOAM_FIX2 cases every named type sets depth and then
			// calls MakePixelPerfect, with CUBE_DIAMOND as the one exception.
			case CubeConstant.CUBE_BUG:
				s.spriteName = "CubeBug"; 
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			case CubeConstant.CUBE_PIG:
				s.spriteName = "CubePig"; 
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			case CubeConstant.CUBE_ENEMY3:
				s.spriteName = "CubeEnemy3"; 
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			case CubeConstant.CUBE_ENEMY2:
				s.spriteName = "CubeEnemy2"; 
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			case CubeConstant.CUBE_ENEMY1:
				s.spriteName = "CubeEnemy1"; 
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			// Egg, pumpkin, honey pot, cloud wall, mushroom and flower stages each map to their
			// own numbered image, so the stage shows directly in the sprite name.
			case CubeConstant.CUBE_EGG_1:
				s.spriteName = "cubeEgg1"; 
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			case CubeConstant.CUBE_EGG_2:
				s.spriteName = "cubeEgg2"; 
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			case CubeConstant.CUBE_EGG_3:
				s.spriteName = "cubeEgg3"; 
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			case CubeConstant.CUBE_EGG_4:
				s.spriteName = "cubeEgg4"; 
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			case CubeConstant.CUBE_BOMB_1:
				s.spriteName = "CubeBomb1";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			case CubeConstant.CUBE_BOMB_2:
				s.spriteName = "CubeBomb2";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			case CubeConstant.CUBE_BOMB_3:
				s.spriteName = "CubeBomb3";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			case CubeConstant.CUBE_BOMB_5:
				s.spriteName = "CubeBomb5";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			case CubeConstant.CUBE_PUMPKIN_1:
				s.spriteName = "cubePumpkin1";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			case CubeConstant.CUBE_PUMPKIN_2:
				s.spriteName = "cubePumpkin2";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			case CubeConstant.CUBE_PUMPKIN_3:
				s.spriteName = "cubePumpkin3";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			case CubeConstant.CUBE_PUMPKIN_4:
				s.spriteName = "cubePumpkin4";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			case CubeConstant.CUBE_POT_HONEY_1:
				s.spriteName = "CubeHoneyPot1";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			case CubeConstant.CUBE_POT_HONEY_2:
				s.spriteName = "CubeHoneyPot2";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			case CubeConstant.CUBE_POT_HONEY_3:
				s.spriteName = "CubeHoneyPot3";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			case CubeConstant.CUBE_CLOUD_WALL_1:
				s.spriteName = "CloudWall1";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			case CubeConstant.CUBE_CLOUD_WALL_2:
				s.spriteName = "CloudWall2";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			case CubeConstant.CUBE_CLOUD_WALL_3:
				s.spriteName = "CloudWall3";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			
			case CubeConstant.CUBE_MUSHROOM_1:
				s.spriteName = "CubeMushroom1";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			
			case CubeConstant.CUBE_MUSHROOM_2:
				s.spriteName = "CubeMushroom2";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			case CubeConstant.CUBE_MUSHROOM_3:
				s.spriteName = "CubeMushroom3";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			
			case CubeConstant.CUBE_MUSHROOM_4:
				s.spriteName = "CubeMushroom4"; 
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			case CubeConstant.CUBE_MUSHROOM_5:
				s.spriteName = "CubeMushroom5";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			case CubeConstant.CUBE_FLOWER_1:
				s.spriteName = "cubeFlower1";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			case CubeConstant.CUBE_FLOWER_2:
				s.spriteName = "cubeFlower2";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			case CubeConstant.CUBE_FLOWER_3:
				s.spriteName = "cubeFlower3";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			// CUBE_DIAMOND only swaps the name: depth is not set and MakePixelPerfect is not
			// called, so the sprite keeps whatever depth it had before.
			case CubeConstant.CUBE_DIAMOND: 
				s.spriteName = "CubeDiamond"; 
				break;
			case CubeConstant.CUBE_CHAIN:
				s.spriteName = "ChainKey";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			// Bowling, pan and bear each use one shared image for all four parts. Only the _1 part
			// stays visible, and the end of the method stretches that one over 2 by 2 tiles.
			case CubeConstant.CUBE_BOWLING_1:
				s.spriteName = "CubeBowling";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			case CubeConstant.CUBE_BOWLING_2:
				// The _2 to _4 parts are made fully transparent, so the picture is not drawn a
				// second time over the neighbouring tiles that the _1 part already covers.
				s.spriteName = "CubeBowling";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				s.alpha = 0;
				break;
			case CubeConstant.CUBE_BOWLING_3:
				s.spriteName = "CubeBowling";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				s.alpha = 0;
				break;
			case CubeConstant.CUBE_BOWLING_4:
				s.spriteName = "CubeBowling";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				s.alpha = 0;
				break;
			case CubeConstant.CUBE_PAN_1:
				s.spriteName = "CubePanBase";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			// Pan follows the bowling pattern: _1 keeps its alpha and _2 to _4 are set to alpha 0.
			case CubeConstant.CUBE_PAN_2:
				s.spriteName = "CubePanBase";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				s.alpha = 0;
				break;
			case CubeConstant.CUBE_PAN_3:
				s.spriteName = "CubePanBase";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				s.alpha = 0;
				break;
			case CubeConstant.CUBE_PAN_4:
				s.spriteName = "CubePanBase";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				s.alpha = 0;
				break;
			case CubeConstant.CUBE_BEAR_1:
				s.spriteName = "CubeBear";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			// Bear follows the same pattern, with _2 to _4 hidden at alpha 0.
			case CubeConstant.CUBE_BEAR_2:
				s.spriteName = "CubeBear";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				s.alpha = 0;
				break;
			case CubeConstant.CUBE_BEAR_3:
				s.spriteName = "CubeBear";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				s.alpha = 0;
				break;
			case CubeConstant.CUBE_BEAR_4:
				s.spriteName = "CubeBear";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				s.alpha = 0;
				break;
			case CubeConstant.CUBE_EGGYPOT:
				s.spriteName = "CubeEggyPot";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			// The eggy stages use a dash before the number, so CUBE_EGGY_2 shows "CubeEggy-2".
			case CubeConstant.CUBE_EGGY_1:
				s.spriteName = "CubeEggy-1";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			case CubeConstant.CUBE_EGGY_2:
				s.spriteName = "CubeEggy-2";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			case CubeConstant.CUBE_EGGY_3:
				s.spriteName = "CubeEggy-3";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			// The literal 790 shares the windmill look with CUBE_WINDMILL.
			case CubeConstant.CUBE_WINDMILL:
			case 790:
				s.spriteName = "CubeWindmill-empty";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			case CubeConstant.CUBE_HAT_1:
				s.spriteName = "CubeHat_universal";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			// Hat numbering is shifted by one: CUBE_HAT_1 uses the universal image and CUBE_HAT_n
			// for n from 2 to 7 uses "CubeHat_" followed by n - 1, so CUBE_HAT_4 shows
			// "CubeHat_3".
			case CubeConstant.CUBE_HAT_2:
				s.spriteName = "CubeHat_1";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			case CubeConstant.CUBE_HAT_3:
				s.spriteName = "CubeHat_2";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			case CubeConstant.CUBE_HAT_4:
				s.spriteName = "CubeHat_3";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			case CubeConstant.CUBE_HAT_5:
				s.spriteName = "CubeHat_4";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			case CubeConstant.CUBE_HAT_6:
				s.spriteName = "CubeHat_5";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			case CubeConstant.CUBE_HAT_7:
				s.spriteName = "CubeHat_6";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			case CubeConstant.CUBE_U_F_O_1:
				s.spriteName = "CubeUFO_1";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			case CubeConstant.CUBE_U_F_O_2:
				s.spriteName = "CubeUFO_2";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			case CubeConstant.CUBE_PIGGY1: 
				s.spriteName = "CubePiggy1";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			case CubeConstant.CUBE_PIGGY2: 
				s.spriteName = "CubePiggy2";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			case CubeConstant.CUBE_PIGGY3: 
				s.spriteName = "CubePiggy3";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			case CubeConstant.CUBE_BALLSPOT: 
				s.spriteName = "CubeBallSpot";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			case CubeConstant.CUBE_BALL: 
				s.spriteName = "CubeBall";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			case CubeConstant.CUBE_CANDYBOX_1: 
				s.spriteName = "CubeCandyBox1";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			case CubeConstant.CUBE_CANDYBOX_2: 
				s.spriteName = "CubeCandyBox2";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			case CubeConstant.CUBE_CANDYBOX_3: 
				s.spriteName = "CubeCandyBox3";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			case CubeConstant.CUBE_CANDYBOX_4: 
				s.spriteName = "CubeCandyBox4";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			// Candy pot names mirror the constant, so CUBE_CANDYPOT_a_b shows "CubeCandyPot_a_b"
			// for a from 1 to 6 and b from 1 to 4.
			case CubeConstant.CUBE_CANDYPOT_1_1: 
				s.spriteName = "CubeCandyPot_1_1";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			case CubeConstant.CUBE_CANDYPOT_1_2: 
				s.spriteName = "CubeCandyPot_1_2";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			case CubeConstant.CUBE_CANDYPOT_1_3: 
				s.spriteName = "CubeCandyPot_1_3";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			case CubeConstant.CUBE_CANDYPOT_1_4: 
				s.spriteName = "CubeCandyPot_1_4";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			case CubeConstant.CUBE_CANDYPOT_2_1: 
				s.spriteName = "CubeCandyPot_2_1";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			case CubeConstant.CUBE_CANDYPOT_2_2: 
				s.spriteName = "CubeCandyPot_2_2";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			case CubeConstant.CUBE_CANDYPOT_2_3: 
				s.spriteName = "CubeCandyPot_2_3";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			case CubeConstant.CUBE_CANDYPOT_2_4: 
				s.spriteName = "CubeCandyPot_2_4";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			case CubeConstant.CUBE_CANDYPOT_3_1: 
				s.spriteName = "CubeCandyPot_3_1";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			case CubeConstant.CUBE_CANDYPOT_3_2: 
				s.spriteName = "CubeCandyPot_3_2";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			case CubeConstant.CUBE_CANDYPOT_3_3: 
				s.spriteName = "CubeCandyPot_3_3";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			case CubeConstant.CUBE_CANDYPOT_3_4: 
				s.spriteName = "CubeCandyPot_3_4";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			case CubeConstant.CUBE_CANDYPOT_4_1: 
				s.spriteName = "CubeCandyPot_4_1";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			case CubeConstant.CUBE_CANDYPOT_4_2: 
				s.spriteName = "CubeCandyPot_4_2";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			case CubeConstant.CUBE_CANDYPOT_4_3: 
				s.spriteName = "CubeCandyPot_4_3";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			case CubeConstant.CUBE_CANDYPOT_4_4: 
				s.spriteName = "CubeCandyPot_4_4";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			case CubeConstant.CUBE_CANDYPOT_5_1: 
				s.spriteName = "CubeCandyPot_5_1";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			case CubeConstant.CUBE_CANDYPOT_5_2: 
				s.spriteName = "CubeCandyPot_5_2";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			case CubeConstant.CUBE_CANDYPOT_5_3: 
				s.spriteName = "CubeCandyPot_5_3";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			case CubeConstant.CUBE_CANDYPOT_5_4: 
				s.spriteName = "CubeCandyPot_5_4";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			case CubeConstant.CUBE_CANDYPOT_6_1: 
				s.spriteName = "CubeCandyPot_6_1";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			case CubeConstant.CUBE_CANDYPOT_6_2: 
				s.spriteName = "CubeCandyPot_6_2";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			case CubeConstant.CUBE_CANDYPOT_6_3: 
				s.spriteName = "CubeCandyPot_6_3";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			case CubeConstant.CUBE_CANDYPOT_6_4: 
				s.spriteName = "CubeCandyPot_6_4";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			case CubeConstant.CUBE_SOAP:
				s.spriteName = "CubeSoap";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			// All four fire levels share the "CubeFire1" image, so the level cannot be told apart
			// from this sprite's name.
			case CubeConstant.CUBE_FIRE_1:
				s.spriteName = "CubeFire1";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			case CubeConstant.CUBE_FIRE_2:
				s.spriteName = "CubeFire1";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			case CubeConstant.CUBE_FIRE_3:
				s.spriteName = "CubeFire1";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			case CubeConstant.CUBE_FIRE_4:
				s.spriteName = "CubeFire1";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			case CubeConstant.CUBE_WASHER:
				s.spriteName = "CubeWasher";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			// The normal foam levels run 1 to 6, and CUBE_FOAM_a_b maps to "CubeFoam_a_b" for a
			// and b from 1 to 6.
			case CubeConstant.CUBE_FOAM_NORMAL_1:
				s.spriteName = "CubeFoam_normal_1";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			case CubeConstant.CUBE_FOAM_NORMAL_2:
				s.spriteName = "CubeFoam_normal_2";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			case CubeConstant.CUBE_FOAM_NORMAL_3:
				s.spriteName = "CubeFoam_normal_3";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			case CubeConstant.CUBE_FOAM_NORMAL_4:
				s.spriteName = "CubeFoam_normal_4";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			case CubeConstant.CUBE_FOAM_NORMAL_5:
				s.spriteName = "CubeFoam_normal_5";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			case CubeConstant.CUBE_FOAM_NORMAL_6:
				s.spriteName = "CubeFoam_normal_6";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			case CubeConstant.CUBE_FOAM_1_1:
				s.spriteName = "CubeFoam_1_1";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			case CubeConstant.CUBE_FOAM_1_2:
				s.spriteName = "CubeFoam_1_2";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			case CubeConstant.CUBE_FOAM_1_3:
				s.spriteName = "CubeFoam_1_3";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			case CubeConstant.CUBE_FOAM_1_4:
				s.spriteName = "CubeFoam_1_4";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			case CubeConstant.CUBE_FOAM_1_5:
				s.spriteName = "CubeFoam_1_5";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			case CubeConstant.CUBE_FOAM_1_6:
				s.spriteName = "CubeFoam_1_6";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			case CubeConstant.CUBE_FOAM_2_1:
				s.spriteName = "CubeFoam_2_1";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			case CubeConstant.CUBE_FOAM_2_2:
				s.spriteName = "CubeFoam_2_2";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			case CubeConstant.CUBE_FOAM_2_3:
				s.spriteName = "CubeFoam_2_3";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			case CubeConstant.CUBE_FOAM_2_4:
				s.spriteName = "CubeFoam_2_4";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			case CubeConstant.CUBE_FOAM_2_5:
				s.spriteName = "CubeFoam_2_5";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			case CubeConstant.CUBE_FOAM_2_6:
				s.spriteName = "CubeFoam_2_6";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			case CubeConstant.CUBE_FOAM_3_1:
				s.spriteName = "CubeFoam_3_1";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			case CubeConstant.CUBE_FOAM_3_2:
				s.spriteName = "CubeFoam_3_2";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			case CubeConstant.CUBE_FOAM_3_3:
				s.spriteName = "CubeFoam_3_3";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			case CubeConstant.CUBE_FOAM_3_4:
				s.spriteName = "CubeFoam_3_4";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			case CubeConstant.CUBE_FOAM_3_5:
				s.spriteName = "CubeFoam_3_5";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			case CubeConstant.CUBE_FOAM_3_6:
				s.spriteName = "CubeFoam_3_6";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			case CubeConstant.CUBE_FOAM_4_1:
				s.spriteName = "CubeFoam_4_1";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			case CubeConstant.CUBE_FOAM_4_2:
				s.spriteName = "CubeFoam_4_2";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			case CubeConstant.CUBE_FOAM_4_3:
				s.spriteName = "CubeFoam_4_3";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			case CubeConstant.CUBE_FOAM_4_4:
				s.spriteName = "CubeFoam_4_4";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			case CubeConstant.CUBE_FOAM_4_5:
				s.spriteName = "CubeFoam_4_5";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			case CubeConstant.CUBE_FOAM_4_6:
				s.spriteName = "CubeFoam_4_6";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			case CubeConstant.CUBE_FOAM_5_1:
				s.spriteName = "CubeFoam_5_1";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			case CubeConstant.CUBE_FOAM_5_2:
				s.spriteName = "CubeFoam_5_2";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			case CubeConstant.CUBE_FOAM_5_3:
				s.spriteName = "CubeFoam_5_3";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			case CubeConstant.CUBE_FOAM_5_4:
				s.spriteName = "CubeFoam_5_4";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			case CubeConstant.CUBE_FOAM_5_5:
				s.spriteName = "CubeFoam_5_5";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			case CubeConstant.CUBE_FOAM_5_6:
				s.spriteName = "CubeFoam_5_6";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			case CubeConstant.CUBE_FOAM_6_1:
				s.spriteName = "CubeFoam_6_1";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			case CubeConstant.CUBE_FOAM_6_2:
				s.spriteName = "CubeFoam_6_2";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			case CubeConstant.CUBE_FOAM_6_3:
				s.spriteName = "CubeFoam_6_3";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			case CubeConstant.CUBE_FOAM_6_4:
				s.spriteName = "CubeFoam_6_4";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			case CubeConstant.CUBE_FOAM_6_5:
				s.spriteName = "CubeFoam_6_5";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			case CubeConstant.CUBE_FOAM_6_6:
				s.spriteName = "CubeFoam_6_6";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			// The name takes the index rolled above, so with _cubeRandomIndex 4 it becomes
			// "CubeFoam_Fix_4", the same image CUBE_FOAM_FIX_4 uses. A freshly rolled index gives
			// a suffix from 1 to 5, and because the index is kept, the cube shows the same variant
			// on every call.
			case CubeConstant.CUBE_FOAM_FIX_1:
				s.spriteName = "CubeFoam_Fix_" + _cubeRandomIndex.ToString ();
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			// Same scheme with the "Fix2" prefix, so index 2 gives "CubeFoam_Fix2_2", the image
			// CUBE_FOAM_FIX2_2 uses.
			case CubeConstant.CUBE_FOAM_FIX_2:
				s.spriteName = "CubeFoam_Fix2_" + _cubeRandomIndex.ToString ();
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			case CubeConstant.CUBE_FOAM_FIX_3:
				s.spriteName = "CubeFoam_Fix_3";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			case CubeConstant.CUBE_FOAM_FIX_4:
				s.spriteName = "CubeFoam_Fix_4";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			case CubeConstant.CUBE_FOAM_FIX_5:
				s.spriteName = "CubeFoam_Fix_5";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			case CubeConstant.CUBE_FOAM_FIX_6:
				s.spriteName = "CubeFoam_Fix_6";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			case CubeConstant.CUBE_FOAM_FIX2_1:
				s.spriteName = "CubeFoam_Fix2_1";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			case CubeConstant.CUBE_FOAM_FIX2_2:
				s.spriteName = "CubeFoam_Fix2_2";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			case CubeConstant.CUBE_FOAM_FIX2_3:
				s.spriteName = "CubeFoam_Fix2_3";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			case CubeConstant.CUBE_FOAM_FIX2_4:
				s.spriteName = "CubeFoam_Fix2_4";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			case CubeConstant.CUBE_FOAM_FIX2_5:
				s.spriteName = "CubeFoam_Fix2_5";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			case CubeConstant.CUBE_FOAM_FIX2_6:
				s.spriteName = "CubeFoam_Fix2_6";
				s.depth = MAX_CUBE_DEPTH;
				s.MakePixelPerfect ();
				break;
			// The jewel cases and every case after them set name and depth only, with no
			// MakePixelPerfect call.
			case CubeConstant.CUBE_JEWEL_CASE_1:
				s.spriteName = "caseJewel_1";
				s.depth = MAX_CUBE_DEPTH;
				break;
			case CubeConstant.CUBE_JEWEL_CASE_2:
				s.spriteName = "caseJewel_2";
				s.depth = MAX_CUBE_DEPTH;
				break;
			case CubeConstant.CUBE_JEWEL_CASE_4:
				s.spriteName = "caseJewel_4";
				s.depth = MAX_CUBE_DEPTH;
				break;
			case CubeConstant.CUBE_JEWEL_CASE_5:
				s.spriteName = "caseJewel_5";
				s.depth = MAX_CUBE_DEPTH;
				break;
			case CubeConstant.CUBE_JEWEL_CASE_6:
				s.spriteName = "caseJewel_6";
				s.depth = MAX_CUBE_DEPTH;
				break;
			case CubeConstant.CUBE_FULL_CASE :
				s.spriteName = "caseFull";
				s.depth = MAX_CUBE_DEPTH;
				break;
			
			case CubeConstant.CUBE_FULL_CASE_1:
				s.spriteName = "caseFull_1";
				s.depth = MAX_CUBE_DEPTH;
				break;
			
			case CubeConstant.CUBE_FULL_CASE_2:
				s.spriteName = "caseFull_2";
				s.depth = MAX_CUBE_DEPTH;
				break;
			
			case CubeConstant.CUBE_FULL_CASE_4:
				s.spriteName = "caseFull_4";
				s.depth = MAX_CUBE_DEPTH;
				break;
			
			case CubeConstant.CUBE_FULL_CASE_5:
				s.spriteName = "caseFull_5";
				s.depth = MAX_CUBE_DEPTH;
				break;
			case CubeConstant.CUBE_FULL_CASE_6:
				s.spriteName = "caseFull_6";
				s.depth = MAX_CUBE_DEPTH;
				break;
			
			// Open and closed black holes each have a plain form and numbered forms 1 to 6 whose
			// images carry a matching "_n" suffix.
			case CubeConstant.CUBE_BLACKHOLE:
				s.spriteName = "blackHole";
				s.depth = MAX_CUBE_DEPTH;
				break;
			case CubeConstant.CUBE_BLACKHOLE_1:
				s.spriteName = "blackHole_1";
				s.depth = MAX_CUBE_DEPTH;
				break;
			case CubeConstant.CUBE_BLACKHOLE_2:
				s.spriteName = "blackHole_2";
				s.depth = MAX_CUBE_DEPTH;
				break;
			case CubeConstant.CUBE_BLACKHOLE_3:
				s.spriteName = "blackHole_3";
				s.depth = MAX_CUBE_DEPTH;
				break;
			case CubeConstant.CUBE_BLACKHOLE_4:
				s.spriteName = "blackHole_4";
				s.depth = MAX_CUBE_DEPTH;
				break;
			case CubeConstant.CUBE_BLACKHOLE_5:
				s.spriteName = "blackHole_5";
				s.depth = MAX_CUBE_DEPTH;
				break;
			case CubeConstant.CUBE_BLACKHOLE_6:
				s.spriteName = "blackHole_6";
				s.depth = MAX_CUBE_DEPTH;
				break;
			case CubeConstant.CUBE_BLACKHOLE_CLOSE:
				s.spriteName = "blackHoleClose";
				s.depth = MAX_CUBE_DEPTH;
				break;
			case CubeConstant.CUBE_BLACKHOLE_1_CLOSE:
				s.spriteName = "blackHoleClose_1";
				s.depth = MAX_CUBE_DEPTH;
				break;
			case CubeConstant.CUBE_BLACKHOLE_2_CLOSE:
				s.spriteName = "blackHoleClose_2";
				s.depth = MAX_CUBE_DEPTH;
				break;
			case CubeConstant.CUBE_BLACKHOLE_3_CLOSE:
				s.spriteName = "blackHoleClose_3";
				s.depth = MAX_CUBE_DEPTH;
				break;
			case CubeConstant.CUBE_BLACKHOLE_4_CLOSE:
				s.spriteName = "blackHoleClose_4";
				s.depth = MAX_CUBE_DEPTH;
				break;
			case CubeConstant.CUBE_BLACKHOLE_5_CLOSE:
				s.spriteName = "blackHoleClose_5";
				s.depth = MAX_CUBE_DEPTH;
				break;
			case CubeConstant.CUBE_BLACKHOLE_6_CLOSE:
				s.spriteName = "blackHoleClose_6";
				s.depth = MAX_CUBE_DEPTH;
				break;
			// The three mine stages map directly to "mine1" through "mine3".
			case CubeConstant.CUBE_MINE_1:
				s.spriteName = "mine1";
				s.depth = MAX_CUBE_DEPTH;
				break;
			case CubeConstant.CUBE_MINE_2:
				s.spriteName = "mine2";
				s.depth = MAX_CUBE_DEPTH;
				break;
			case CubeConstant.CUBE_MINE_3:
				s.spriteName = "mine3";
				s.depth = MAX_CUBE_DEPTH;
				break;
			case CubeConstant.CUBE_LIGHTBULB:
				// Only levels 0, 1 and 2 pick a name; any other CubeLightLevel keeps the name the
				// sprite had before, while depth is still set below.
				if (CubeLightLevel == 0) {
					s.spriteName = "CubeLightOff";
				} else if (CubeLightLevel == 1) {
					s.spriteName = "CubeLight1";
				} else if (CubeLightLevel == 2) {
					s.spriteName = "CubeLightOn";
				}
				s.depth = MAX_CUBE_DEPTH;
				break;
			case CubeConstant.CUBE_SAILBOAT:
				s.spriteName = "CubeSailBoat";
				s.depth = MAX_CUBE_DEPTH;
				break;
			case CubeConstant.CUBE_DART:
				s.spriteName = "CubeDarts";
				s.depth = MAX_CUBE_DEPTH;
				break;
			case CubeConstant.CUBE_CROSSBOW:
				s.spriteName = "CubeCrossBow";
				s.depth = MAX_CUBE_DEPTH;
				break;
			// The ready crossbow is a separate type with its own image, so switching between the
			// two crossbow looks means calling this method again with the other type.
			case CubeConstant.CUBE_CROSSBOW_READY:
				s.spriteName = "CubeCrossBowReady";
				s.depth = MAX_CUBE_DEPTH;
				break;
			case CubeConstant.CUBE_CARRIAGE:
				s.spriteName = "CubeCarriage";
				s.depth = MAX_CUBE_DEPTH;
				break; 
			case CubeConstant.CUBE_ICE_SOURCE:
				s.spriteName = "CubeSpreadIceSource";
				s.depth = MAX_CUBE_DEPTH;
				break;
			// The three heart ice levels map to "CubeIceHeart1" through "CubeIceHeart3".
			case CubeConstant.CUBE_HEART_ICE_LEVEL_1:
				s.spriteName = "CubeIceHeart1";
				s.depth = MAX_CUBE_DEPTH;
				break;
			case CubeConstant.CUBE_HEART_ICE_LEVEL_2:
				s.spriteName = "CubeIceHeart2";
				s.depth = MAX_CUBE_DEPTH;
				break;
			case CubeConstant.CUBE_HEART_ICE_LEVEL_3:
				s.spriteName = "CubeIceHeart3";
				s.depth = MAX_CUBE_DEPTH;
				break;
			case CubeConstant.CUBE_AX:
				s.spriteName = "CubeAX";
				s.depth = MAX_CUBE_DEPTH;
				break;
			case CubeConstant.CUBE_DRIFTING_BOTTLE:
				// Level 1 shows the empty bottle, whose name has no bottle type in it. Level 2
				// gives the half image and every other level, including 0, the full one, so
				// _driftingBottleType 3 at level 2 yields "CubeDriftingBottle_3_Half".
				if (_driftingBottleLevel == 1) {
					s.spriteName = "CubeDriftingBottle_Empty";
				} else if (_driftingBottleLevel == 2) {
					s.spriteName = "CubeDriftingBottle_" + _driftingBottleType + "_Half";
				} else {
					s.spriteName = "CubeDriftingBottle_" + _driftingBottleType + "_Full";
				}
				s.depth = MAX_CUBE_DEPTH;
				break;
			// Snow monster levels 1 to 3 map to their matching numbered images.
			case CubeConstant.CUBE_SNOWMONSTER_1:
				s.spriteName = "CubeSnowMonster1";
				s.depth = MAX_CUBE_DEPTH;
				break;
			case CubeConstant.CUBE_SNOWMONSTER_2:
				s.spriteName = "CubeSnowMonster2";
				s.depth = MAX_CUBE_DEPTH;
				break;
			case CubeConstant.CUBE_SNOWMONSTER_3:
				s.spriteName = "CubeSnowMonster3";
				s.depth = MAX_CUBE_DEPTH;
				break;
			default:
				// Unknown types remove the UISprite component from the Background child. Unity
				// carries out Destroy after the current update loop, so the scaling lines below
				// still run on this sprite's transform.
				UnityEngine.Object.Destroy (s);
				break;
			}
		}
		// Every non-power path ends here, the default branch included: the transform's local scale
		// is replaced with the engine's cube sprite width and height, whatever an earlier step
		// left there.
		s.transform.localScale = new Vector3 (GameEngine.GetInstance ().GetCubeSpriteWidth (), GameEngine.GetInstance ().GetCubeSpriteHeight (), 1);
		// Only the _1 anchors of bowling, pan and bear get the enlarged size; their _2 to _4
		// partners were hidden above and keep the plain cube size.
		if (_type == CubeConstant.CUBE_BOWLING_1 || _type == CubeConstant.CUBE_PAN_1 || _type == CubeConstant.CUBE_BEAR_1) {
			// A tileWidth of 70 gives a width of 140, twice one tile, and this replaces the cube
			// size set just above.
			s.transform.localScale = new Vector3 (GameEngine.GetInstance().tileWidth * 2, GameEngine.GetInstance().tileHeight * 2, 1);
			// Moves the centre half a tile right and up, 35 units for a 70-wide tile, so the
			// doubled image covers this tile and its neighbours in that direction. The shift adds
			// to the current position, so each later call with one of these types moves the sprite
			// a further half tile.
			s.transform.localPosition = new Vector3 (s.transform.localPosition.x + GameEngine.GetInstance ().tileWidth / 2, s.transform.localPosition.y + GameEngine.GetInstance().tileHeight / 2, s.transform.localPosition.z);
		}
	}
}
