/*
 * Sets up a board tile the first time Unity starts its component. It resets the movement, falling,
 * removal and selection state and caches the background sprite together with the rotations and
 * positions that other code uses as reference values. Then, for each special kind that the tile
 * reports through its Is...Cube checks, it instantiates child sprites or effects, parents them to
 * the tile, gives them NGUI depths for a fixed stacking order, and records their starting
 * transforms. UpdateEggyPotAnim and UpdateWindmillSecs run once at the end of their setup to show
 * the starting state, and they depend on the sprites that Start creates.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

public partial class GameCube : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // The speed is read from the GameEngine singleton once, when the tile starts, and is not
        // looked up again in this method.
        _moveSpeed = GameEngine.GetInstance().GetCubeMoveSpeed();
		// All motion and removal flags start false, so a new tile begins neither falling nor being
		// destroyed.
		_pendingDestroy = false;
        _pendingFall = false;
        _falling = false;
		_destroying = false;
        _fallingClear = false;

        // The tile must have a child named Background that carries a UISprite. If Find returns
        // null, GetComponent throws here, and the bear, pan and bowling branches below also read
        // this sprite's local position.
        _cubeBackgroundSprite = transform.Find("Background").GetComponent(typeof(UISprite)) as UISprite;
		// The background's rotation is stored before any effect touches it, so it serves as the
		// reference rotation.
		origRotation = _cubeBackgroundSprite.transform.localRotation;
		_press = false;

        // This is the tile's own local position, not the background's position.
        _sniffOriPosition = transform.localPosition;

		// The output counters both start at 1, and selection and focus start cleared.
		OutputNum = 1;
		PendingOutput = 1;
		_selected = false;
        _selectedType = 0;
		_focus = false;

		if (testCube)
		{
			// The test label is built only for tiles flagged as test cubes.
			InitTestLabel ();
		}

        if (IsBearCube())
        {
			// The bear keeps the background's starting local position as its reference point.
			_bearOrigPosition = _cubeBackgroundSprite.transform.localPosition;

            // Each of the four bars is 140 wide and 10 high, and bar n sits at y = tileHeight/2 -
            // 76 + 10n. For a tile 72 high, the bars land at y -30, -20, -10 and 0, each centred
            // on tileWidth/2.
            int headerYPos = -76;
            int rowWidth = 10;
	        int rowWidth_full = 140;
	        GameObject lifeBarSrpiteObj;

	        // Each bar is a pair: a track from FruitChainPrefab at depth 16 and a foreground from
	        // SliderSpritePrefab at depth 17, so the foreground always draws over its own track.
	        lifeBarSrpiteObj = Instantiate(FruitChainPrefab);
	        // The object is parented before its scale and position are set, so both values are
	        // relative to the tile.
	        lifeBarSrpiteObj.transform.parent = transform;
            _bearLifeBarBg_1 = lifeBarSrpiteObj.GetComponent(typeof(UISprite)) as UISprite;
            // The track sprites use the Filled type, and the foreground sprites keep whatever type
            // their prefab has.
            _bearLifeBarBg_1.type = UISprite.Type.Filled;
            _bearLifeBarBg_1.spriteName = "CubeBear_Bg";
            _bearLifeBarBg_1.depth = 16;
	        _bearLifeBarBg_1.transform.localScale = new Vector3(rowWidth_full, rowWidth, 1f);
            _bearLifeBarBg_1.transform.localPosition = new Vector3(GameEngine.GetInstance().tileWidth / 2, 
	            GameEngine.GetInstance().tileHeight / 2 + headerYPos + rowWidth, 0);
	        
	        lifeBarSrpiteObj = Instantiate(SliderSpritePrefab);
	        lifeBarSrpiteObj.transform.parent = transform;
	        _bearLifeBarFg_1 = lifeBarSrpiteObj.GetComponent(typeof(UISprite)) as UISprite;
	        _bearLifeBarFg_1.spriteName = "CubeBear_Fg_1";
	        _bearLifeBarFg_1.depth = 17;
	        _bearLifeBarFg_1.transform.localScale = new Vector3(rowWidth_full, rowWidth, 1f);
	        _bearLifeBarFg_1.transform.localPosition = new Vector3(GameEngine.GetInstance().tileWidth / 2, 
	            GameEngine.GetInstance().tileHeight / 2 + headerYPos + rowWidth, 0);
	        _bearLifeBarFg_1.fillAmount = 1f;
	        
	        
	        
	        // The second bar repeats the first at rowWidth * 2, one 10-unit step higher.
	        lifeBarSrpiteObj = Instantiate(FruitChainPrefab);
	        lifeBarSrpiteObj.transform.parent = transform;
	        _bearLifeBarBg_2 = lifeBarSrpiteObj.GetComponent(typeof(UISprite)) as UISprite;
	        _bearLifeBarBg_2.type = UISprite.Type.Filled;
	        _bearLifeBarBg_2.spriteName = "CubeBear_Bg";
	        _bearLifeBarBg_2.depth = 16;
	        _bearLifeBarBg_2.transform.localScale = new Vector3(rowWidth_full, rowWidth, 1f);
	        _bearLifeBarBg_2.transform.localPosition = new Vector3(GameEngine.GetInstance().tileWidth / 2, 
	            GameEngine.GetInstance().tileHeight / 2 + headerYPos + (rowWidth * 2), 0);
	        
	        lifeBarSrpiteObj = Instantiate(SliderSpritePrefab);
	        lifeBarSrpiteObj.transform.parent = transform;
	        _bearLifeBarFg_2 = lifeBarSrpiteObj.GetComponent(typeof(UISprite)) as UISprite;
	        _bearLifeBarFg_2.spriteName = "CubeBear_Fg_2";
	        _bearLifeBarFg_2.depth = 17;
	        _bearLifeBarFg_2.transform.localScale = new Vector3(rowWidth_full, rowWidth, 1f);
	        _bearLifeBarFg_2.transform.localPosition = new Vector3(GameEngine.GetInstance().tileWidth / 2, 
	            GameEngine.GetInstance().tileHeight / 2 + headerYPos + (rowWidth * 2), 0);
	        _bearLifeBarFg_2.fillAmount = 2f;






	        // The third bar sits at rowWidth * 3.
	        lifeBarSrpiteObj = Instantiate(FruitChainPrefab);
	        lifeBarSrpiteObj.transform.parent = transform;
	        _bearLifeBarBg_3 = lifeBarSrpiteObj.GetComponent(typeof(UISprite)) as UISprite;
	        _bearLifeBarBg_3.type = UISprite.Type.Filled;
	        _bearLifeBarBg_3.spriteName = "CubeBear_Bg";
	        _bearLifeBarBg_3.depth = 16;
	        _bearLifeBarBg_3.transform.localScale = new Vector3(rowWidth_full, rowWidth, 1f);
	        _bearLifeBarBg_3.transform.localPosition = new Vector3(GameEngine.GetInstance().tileWidth / 2, 
	            GameEngine.GetInstance().tileHeight / 2 + headerYPos + (rowWidth * 3), 0);
	        
	        lifeBarSrpiteObj = Instantiate(SliderSpritePrefab);
	        lifeBarSrpiteObj.transform.parent = transform;
	        _bearLifeBarFg_3 = lifeBarSrpiteObj.GetComponent(typeof(UISprite)) as UISprite;
	        _bearLifeBarFg_3.spriteName = "CubeBear_Fg_3";
	        _bearLifeBarFg_3.depth = 17;
	        _bearLifeBarFg_3.transform.localScale = new Vector3(rowWidth_full, rowWidth, 1f);
	        _bearLifeBarFg_3.transform.localPosition = new Vector3(GameEngine.GetInstance().tileWidth / 2, 
	            GameEngine.GetInstance().tileHeight / 2 + headerYPos + (rowWidth * 3), 0);
	        _bearLifeBarFg_3.fillAmount = 3f;






	        // The fourth bar sits at rowWidth * 4 and is the highest of the four.
	        lifeBarSrpiteObj = Instantiate(FruitChainPrefab);
	        lifeBarSrpiteObj.transform.parent = transform;
	        _bearLifeBarBg_4 = lifeBarSrpiteObj.GetComponent(typeof(UISprite)) as UISprite;
	        _bearLifeBarBg_4.type = UISprite.Type.Filled;
	        _bearLifeBarBg_4.spriteName = "CubeBear_Bg";
	        _bearLifeBarBg_4.depth = 16;
	        _bearLifeBarBg_4.transform.localScale = new Vector3(rowWidth_full, rowWidth, 1f);
	        _bearLifeBarBg_4.transform.localPosition = new Vector3(GameEngine.GetInstance().tileWidth / 2, 
	            GameEngine.GetInstance().tileHeight / 2 + headerYPos + (rowWidth * 4), 0);
	        
	        lifeBarSrpiteObj = Instantiate(SliderSpritePrefab);
	        lifeBarSrpiteObj.transform.parent = transform;
	        _bearLifeBarFg_4 = lifeBarSrpiteObj.GetComponent(typeof(UISprite)) as UISprite;
	        _bearLifeBarFg_4.spriteName = "CubeBear_Fg_4";
	        _bearLifeBarFg_4.depth = 17;
	        _bearLifeBarFg_4.transform.localScale = new Vector3(rowWidth_full, rowWidth, 1f);
	        _bearLifeBarFg_4.transform.localPosition = new Vector3(GameEngine.GetInstance().tileWidth / 2, 
	            GameEngine.GetInstance().tileHeight / 2 + headerYPos + (rowWidth * 4), 0);
	        _bearLifeBarFg_4.fillAmount = 4f;
        }

        if (IsPanCube())
        {
	        // The pancake arrays have a fixed size of 6, matching the loop below and the sprite
	        // names CubePan-s1 to CubePan-s6.
	        _panSprites = new UISprite[6];
	        _panBallOrigPosition = new Vector3[6];

	        // The background's starting local position is kept as the pan's reference point.
	        _panOrigPosition = _cubeBackgroundSprite.transform.localPosition;

	        // bgXSize is used only as the base depth, so the pancakes take depths 16 to 21 and
	        // each later layer draws over the one before it.
	        int bgXSize = 16;
	        int headerYPos = 0;
	        // With headerYPos and rowWidth both 0, every pancake lands on the same point
	        // (tileWidth/2, tileHeight/2). Only the sprite name and the depth tell the layers
	        // apart.
	        int rowWidth = 0;
            for (int i = 0; i < 6; i++)
            {
                GameObject pancakeSpriteObj = Instantiate(FruitChainPrefab);
                pancakeSpriteObj.transform.parent = transform;
                _panSprites[i] = pancakeSpriteObj.GetComponent(typeof(UISprite)) as UISprite;
                _panSprites[i].name = "CubePan-s" + (i + 1).ToString();
                _panSprites[i].spriteName = "CubePan-s" + (i + 1).ToString();
                // Each pancake is scaled to twice the tile's width and height.
                _panSprites[i].transform.localScale = new Vector3(GameEngine.GetInstance().tileWidth * 2, GameEngine.GetInstance().tileHeight * 2, 1f);
                _panSprites[i].transform.localPosition = new Vector3(GameEngine.GetInstance().tileWidth / 2, 
	                GameEngine.GetInstance().tileHeight / 2 + headerYPos + (i * rowWidth), 0);
                _panSprites[i].depth = bgXSize + i;
                // With a bottom pivot, the stored position marks the sprite's bottom centre, so
                // the image extends upward from that point.
                _panSprites[i].pivot = UIWidget.Pivot.Bottom;
                // Each pancake's starting position is kept per index, so layer i can be put back
                // at its own spot.
                _panBallOrigPosition[i] = _panSprites[i].transform.localPosition;
            }
        }

		if (IsBowlingCube())
        {
	        // Ten pins are laid out as a triangle of rows holding 1, 2, 3 and 4 pins.
	        _bowlingBallSprites = new UISprite[10];
	        _bowlingBallOrigPosition = new Vector3[10];
	        
	        _bowlingOrigPosition = _cubeBackgroundSprite.transform.localPosition;

            for (int i = 0; i < 10; i++)
            {
                GameObject bowlingSpriteObj = Instantiate(FruitChainPrefab);
                bowlingSpriteObj.transform.parent = transform;
                _bowlingBallSprites[i] = bowlingSpriteObj.GetComponent(typeof(UISprite)) as UISprite;
                _bowlingBallSprites[i].name = "BowlingBall-" + (i + 1).ToString();
                _bowlingBallSprites[i].spriteName = "CubeBowling-Ball";
                _bowlingBallSprites[i].MakePixelPerfect();
                // Rows step up 10 units: y offsets are -3.5, 6.5, 16.5 and 26.5. Within a row,
                // pins are about 29.67 apart, and each row is shifted half a gap from the row in
                // front. For example, row two sits at ±14.83 and row three at -29.67, 0 and
                // +29.67.
                switch (i)
                {
                    // The front pin is alone in its row and gets the highest depth, 19, so it
                    // draws over the rows behind it.
                    case 0:
                        _bowlingBallSprites[i].transform.localPosition = new Vector3(GameEngine.GetInstance().tileWidth / 2, GameEngine.GetInstance().tileHeight / 2 - 3.5f, 0);
                        _bowlingBallSprites[i].depth = 19;
                        break;
                    // The second row uses depth 18.
                    case 1:
                        _bowlingBallSprites[i].transform.localPosition = new Vector3(GameEngine.GetInstance().tileWidth / 2 - 14.83f, GameEngine.GetInstance().tileHeight / 2 + 6.5f, 0);
                        _bowlingBallSprites[i].depth = 18;
                        break;
                    case 2:
                        _bowlingBallSprites[i].transform.localPosition = new Vector3(GameEngine.GetInstance().tileWidth / 2 + 14.83f, GameEngine.GetInstance().tileHeight / 2 + 6.5f, 0);
                        _bowlingBallSprites[i].depth = 18;
                        break;
                    // The third row uses depth 17.
                    case 3:
                        _bowlingBallSprites[i].transform.localPosition = new Vector3(GameEngine.GetInstance().tileWidth / 2 - 29.67f, GameEngine.GetInstance().tileHeight / 2 + 16.5f, 0);
                        _bowlingBallSprites[i].depth = 17;
                        break;
                    case 4:
                        _bowlingBallSprites[i].transform.localPosition = new Vector3(GameEngine.GetInstance().tileWidth / 2, GameEngine.GetInstance().tileHeight / 2 + 16.5f, 0);
                        _bowlingBallSprites[i].depth = 17;
                        break;
                    case 5:
                        _bowlingBallSprites[i].transform.localPosition = new Vector3(GameEngine.GetInstance().tileWidth / 2 + 29.67f, GameEngine.GetInstance().tileHeight / 2 + 16.5f, 0);
                        _bowlingBallSprites[i].depth = 17;
                        break;
                    // The back row of four uses the lowest depth, 16, so every nearer row covers
                    // it.
                    case 6:
                        _bowlingBallSprites[i].transform.localPosition = new Vector3(GameEngine.GetInstance().tileWidth / 2 - 44.5f, GameEngine.GetInstance().tileHeight / 2 + 26.5f, 0);
                        _bowlingBallSprites[i].depth = 16;
                        break;
                    case 7:
                        _bowlingBallSprites[i].transform.localPosition = new Vector3(GameEngine.GetInstance().tileWidth / 2 - 14.83f, GameEngine.GetInstance().tileHeight / 2 + 26.5f, 0);
                        _bowlingBallSprites[i].depth = 16;
                        break;
                    case 8:
                        _bowlingBallSprites[i].transform.localPosition = new Vector3(GameEngine.GetInstance().tileWidth / 2 + 14.83f, GameEngine.GetInstance().tileHeight / 2 + 26.5f, 0);
                        _bowlingBallSprites[i].depth = 16;
                        break;
                    case 9:
                        _bowlingBallSprites[i].transform.localPosition = new Vector3(GameEngine.GetInstance().tileWidth / 2 + 44.5f, GameEngine.GetInstance().tileHeight / 2 + 26.5f, 0);
                        _bowlingBallSprites[i].depth = 16;
                        break;
                }

                // The bottom pivot makes each stored position the base point of its pin.
                _bowlingBallSprites[i].pivot = UIWidget.Pivot.Bottom;
                // A single rotation field serves all pins, and it ends up holding the value
                // recorded on the last pass.
                _bowlingBallOrigRotation = _bowlingBallSprites[i].transform.localRotation;
                // Each pin's starting position is stored by index alongside its sprite.
                _bowlingBallOrigPosition[i] = _bowlingBallSprites[i].transform.localPosition;
            }
        }

		if (IsWasherCube())
        {
	        // The washer cover uses fixed local values, a 30×30 size at (-9.5, -1), rather than
	        // values derived from the tile size as the bear, pan and pin layouts are.
	        GameObject washerCoverObj = Instantiate(FruitChainPrefab);
	        washerCoverObj.transform.parent = transform;
            _washerSprite = washerCoverObj.GetComponent(typeof(UISprite)) as UISprite;
            _washerSprite.spriteName = "CubeWasherCover";
            _washerSprite.depth = 16;
            _washerSprite.transform.localScale = new Vector3(30f, 30f, 1f);
            _washerSprite.transform.localPosition = new Vector3(-9.5f, -1f, 0);
            // The cover's starting rotation is kept as the reference for later turning.
            _washerOrigRotation = _washerSprite.transform.localRotation;
        }
        
        // These four initialisers run for every tile, whatever its kind. They sit between the
        // washer and ball-spot setups.
        InitPiggyAnimSprite();
        InitEnemy1Fire();
        InitFireParticle();
        InitCarriageAnimSprite();
        
        if (IsBallSpotCube())
        {
	        GameObject ballSpotSpriteObj = Instantiate(FruitChainPrefab);
	        ballSpotSpriteObj.transform.parent = transform;
            _ballSpotSprite = ballSpotSpriteObj.GetComponent(typeof(UISprite)) as UISprite;
            // The ball spot is drawn above the background at depth 16 and offset toward the upper
            // right at (25, 17).
            _ballSpotSprite.spriteName = "CubeBallSpotFire";
            _ballSpotSprite.depth = 16;
            _ballSpotSprite.transform.localScale = new Vector3(30f, 30f, 1f);
            _ballSpotSprite.transform.localPosition = new Vector3(25f, 17f, 0);
            // The rotation is recorded while the sprite is still 30×30. The size is then cut to
            // 10×10, so ScaleTweenComplete is called with the spot at its small size.
            _ballSpotOrigRotation = _ballSpotSprite.transform.localRotation;
	        _ballSpotSprite.transform.localScale = new Vector3(10f, 10f, 1f);
	        
	        ScaleTweenComplete();
        }

        if (IsEggyPotCube())
        {
	        GameObject eggySpriteObj = Instantiate(FruitChainPrefab);
	        eggySpriteObj.transform.parent = transform;
            // The pot background sits at depth 13 and the eggs at depth 14, so the eggs draw on
            // top of the pot.
            _eggyPotBg = eggySpriteObj.GetComponent(typeof(UISprite)) as UISprite;
            _eggyPotBg.spriteName = "CubeEggyPotBg";
            _eggyPotBg.depth = 13;
            _eggyPotBg.transform.localScale = new Vector3(72f, 72f, 1f);
            _eggyPotBg.transform.localPosition = new Vector3(0f, 0f, 0);

            eggySpriteObj = Instantiate(FruitChainPrefab);
            eggySpriteObj.transform.parent = transform;
            _eggyEgg1 = eggySpriteObj.GetComponent(typeof(UISprite)) as UISprite;
            _eggyEgg1.spriteName = "CubeEggy-1";
            _eggyEgg1.depth = 14;
            _eggyEgg1.transform.localScale = new Vector3(30f, 30f, 1f);
            // The three eggs are placed left (-15, -1), right (15, -1) and lower middle (0, -9),
            // and each starting position is stored as the centre for the shaking in
            // UpdateEggyPotAnim.
            _eggyEgg1.transform.localPosition = new Vector3(-15, -1f, 0);
            _eggyEggOrigPosition1 = _eggyEgg1.transform.localPosition;
            
            eggySpriteObj = Instantiate(FruitChainPrefab);
            eggySpriteObj.transform.parent = transform;
            _eggyEgg2 = eggySpriteObj.GetComponent(typeof(UISprite)) as UISprite;
            _eggyEgg2.spriteName = "CubeEggy-1";
            _eggyEgg2.depth = 14;
            _eggyEgg2.transform.localScale = new Vector3(30f, 30f, 1f);
            _eggyEgg2.transform.localPosition = new Vector3(15, -1f, 0);
            _eggyEggOrigPosition2 = _eggyEgg2.transform.localPosition;

            eggySpriteObj = Instantiate(FruitChainPrefab);
            eggySpriteObj.transform.parent = transform;
            _eggyEgg3 = eggySpriteObj.GetComponent(typeof(UISprite)) as UISprite;
            _eggyEgg3.spriteName = "CubeEggy-1";
            _eggyEgg3.depth = 14;
            _eggyEgg3.transform.localScale = new Vector3(30f, 30f, 1f);
            _eggyEgg3.transform.localPosition = new Vector3(0, -9f, 0);
            _eggyEggOrigPosition3 = _eggyEgg3.transform.localPosition;
            
            // This call sets which eggs are visible for the current _eggyPotLevel as soon as the
            // eggs exist.
            UpdateEggyPotAnim();
        }
        
        if (IsWindmillCube())
        {
            // An empty wrapper holds all the section sprites, so one rotation on the wrapper turns
            // them together. The centre piece is parented to the tile instead, so it stays still.
            _windmillWrapperObj = new GameObject();
            _windmillWrapperObj.transform.parent = transform;
	        _windmillWrapperObj.transform.localPosition = new Vector3(0f, 0f, 0f);
	        _windmillWrapperObj.transform.localScale = new Vector3(1f, 1f, 1f);

	        // A WindmillSecNum of 5 turns on section 1. This code only ever sets the flag to true.
	        if (WindmillSecNum == 5)
	        {
		        _windmillSec1Flag = true;
	        }
	        
	        // The draw order from back to front is s51 (16), s1 (17), s6 (18), s2 (19), s3 (20),
	        // s4 (21), s52 (22) and the centre (23). Section 5 is split into two sprites so that
	        // it can sit both behind and in front of the others.
	        GameObject windmillSprite = Instantiate(FruitChainPrefab);
            windmillSprite.transform.parent = _windmillWrapperObj.transform;
            _windmillSec1 = windmillSprite.GetComponent(typeof(UISprite)) as UISprite;
            _windmillSec1.spriteName = "CubeWindmill-s1";
            _windmillSec1.depth = 17;
            _windmillSec1.transform.localScale = new Vector3(72f, 72f, 1f);
            _windmillSec1.transform.localPosition = new Vector3(0f, 0f, 0);

            windmillSprite = Instantiate(FruitChainPrefab);
            windmillSprite.transform.parent = _windmillWrapperObj.transform;
            _windmillSec6 = windmillSprite.GetComponent(typeof(UISprite)) as UISprite;
            _windmillSec6.spriteName = "CubeWindmill-s6";
            _windmillSec6.depth = 18;
            _windmillSec6.transform.localScale = new Vector3(72f, 72f, 1f);
            _windmillSec6.transform.localPosition = new Vector3(0f, 0f, 0);

            windmillSprite = Instantiate(FruitChainPrefab);
            windmillSprite.transform.parent = _windmillWrapperObj.transform;
            _windmillSec2 = windmillSprite.GetComponent(typeof(UISprite)) as UISprite;
            _windmillSec2.spriteName = "CubeWindmill-s2";
            _windmillSec2.depth = 19;
            _windmillSec2.transform.localScale = new Vector3(72f, 72f, 1f);
            _windmillSec2.transform.localPosition = new Vector3(0f, 0f, 0);

            windmillSprite = Instantiate(FruitChainPrefab);
            windmillSprite.transform.parent = _windmillWrapperObj.transform;
            _windmillSec3 = windmillSprite.GetComponent(typeof(UISprite)) as UISprite;
            _windmillSec3.spriteName = "CubeWindmill-s3";
            _windmillSec3.depth = 20;
            _windmillSec3.transform.localScale = new Vector3(72f, 72f, 1f);
            _windmillSec3.transform.localPosition = new Vector3(0f, 0f, 0);

            windmillSprite = Instantiate(FruitChainPrefab);
            windmillSprite.transform.parent = _windmillWrapperObj.transform;
            _windmillSec4 = windmillSprite.GetComponent(typeof(UISprite)) as UISprite;
            _windmillSec4.spriteName = "CubeWindmill-s4";
            _windmillSec4.depth = 21;
            _windmillSec4.transform.localScale = new Vector3(72f, 72f, 1f);
            _windmillSec4.transform.localPosition = new Vector3(0f, 0f, 0);

            windmillSprite = Instantiate(FruitChainPrefab);
            windmillSprite.transform.parent = _windmillWrapperObj.transform;
            _windmillSec5_1 = windmillSprite.GetComponent(typeof(UISprite)) as UISprite;
            _windmillSec5_1.spriteName = "CubeWindmill-s51";
            _windmillSec5_1.depth = 16;
            _windmillSec5_1.transform.localScale = new Vector3(72f, 72f, 1f);
            _windmillSec5_1.transform.localPosition = new Vector3(0f, 0f, 0);

            windmillSprite = Instantiate(FruitChainPrefab);
            windmillSprite.transform.parent = _windmillWrapperObj.transform;
            _windmillSec5_2 = windmillSprite.GetComponent(typeof(UISprite)) as UISprite;
            _windmillSec5_2.spriteName = "CubeWindmill-s52";
            _windmillSec5_2.depth = 22;
            _windmillSec5_2.transform.localScale = new Vector3(72f, 72f, 1f);
            _windmillSec5_2.transform.localPosition = new Vector3(0f, 0f, 0);

            windmillSprite = Instantiate(FruitChainPrefab);
            // The centre sprite is the only windmill piece parented straight to the tile, so
            // rotating the wrapper leaves it in place.
            windmillSprite.transform.parent = transform;
            _windmillBall = windmillSprite.GetComponent(typeof(UISprite)) as UISprite;
            _windmillBall.spriteName = "CubeWindmill-center";
            _windmillBall.depth = 23;
            _windmillBall.transform.localScale = new Vector3(72f, 72f, 1f);
            _windmillBall.transform.localPosition = new Vector3(0f, 0f, 0);

            // The first call hides every section whose flag is off and starts fading in the ones
            // that are on.
            UpdateWindmillSecs();

            // The wrapper's rotation is recorded only after all sections are attached, as the
            // reference for turning the windmill.
            _windmillOrigRotation = _windmillWrapperObj.transform.localRotation;
        }
        

        if (IsSoapCube())
        {
        	// The soap effect is not parented to the tile. It is placed in world space 0.1 nearer
        	// the camera on z, so it stays where it was created and does not follow the tile's
        	// transform.
        	GameObject SoapPaoEffectObj = Instantiate(soapPaoEffectPrefab);
            SoapPaoEffectObj.transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z - .1f);
        }

        if (IsSnowMonsterCube())
        {
	        GameObject SnowMonsterEffectObj = Instantiate(snoMonsterEffectPrefab);
	        // The snow effect is parented first and then given a world position 0.1 in front of
	        // the tile, so it moves with the tile afterwards.
	        SnowMonsterEffectObj.transform.parent = transform;
	        SnowMonsterEffectObj.transform.localScale = new Vector3(1, 1, 1);
	        SnowMonsterEffectObj.transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z - .1f);
        }
        
        if (IsSpreadIceSourceCube())
        {
	        // The ice bubble is kept in a field and sits at local z -10, in front of the tile's
	        // other sprites.
	        _spreadIceSourceBubbleObj = Instantiate(spreadIceSourceParticlePrefab);
	        _spreadIceSourceBubbleObj.transform.parent = transform;
	        _spreadIceSourceBubbleObj.transform.localPosition = new Vector3(0, 0, -10f);
	        _spreadIceSourceBubbleObj.transform.localScale = new Vector3(1f, 1f, 1f);
        }
    }

    /// <summary>
    /// Shows a number of eggs equal to _eggyPotLevel - 1 and shakes the visible ones around their
    /// stored centres. The shake grows by 0.6 per level: ±0.6 at level 2, ±1.2 at level 3 and ±1.8
    /// at level 4. Any level outside 1 to 4 leaves the sprites as they were. Calling it repeatedly
    /// gives fresh random offsets each time.
    /// </summary>
    public void UpdateEggyPotAnim()
    {
	    // Tiles of other kinds have no egg sprites, so the method returns before touching them.
	    if (!IsEggyPotCube())
	    {
		    return;	
	    }
	    
	    if (_eggyPotLevel == 1)
	    {
		    _eggyEgg1.alpha = 0f;
		    _eggyEgg2.alpha = 0f;
		    _eggyEgg3.alpha = 0f;
	    } else if (_eggyPotLevel == 2)
	    {
		    _eggyEgg1.alpha = 1f;
		    _eggyEgg2.alpha = 0f;
		    _eggyEgg3.alpha = 0f;
		    
		    // The offset is random on both x and y and is applied to the stored centre, not the
		    // current position, so the jitter never drifts. z is set to 1 instead of being kept
		    // from the stored position.
		    _eggyEgg1.transform.localPosition = new Vector3(_eggyEggOrigPosition1.x + UnityEngine.Random.Range(-.6f, .6f), _eggyEggOrigPosition1.y + UnityEngine.Random.Range(-.6f, .6f), 1f);
	    } else if (_eggyPotLevel == 3)
	    {
		    _eggyEgg1.alpha = 1f;
		    _eggyEgg2.alpha = 1f;
		    _eggyEgg3.alpha = 0f;

		    _eggyEgg1.transform.localPosition = new Vector3(_eggyEggOrigPosition1.x + UnityEngine.Random.Range(-1.2f, 1.2f), _eggyEggOrigPosition1.y + UnityEngine.Random.Range(-1.2f, 1.2f), 1f);
		    _eggyEgg2.transform.localPosition = new Vector3(_eggyEggOrigPosition2.x + UnityEngine.Random.Range(-1.2f, 1.2f), _eggyEggOrigPosition2.y + UnityEngine.Random.Range(-1.2f, 1.2f), 1f);
	    } else if (_eggyPotLevel == 4)
	    {
		    _eggyEgg1.alpha = 1f;
		    _eggyEgg2.alpha = 1f;
		    _eggyEgg3.alpha = 1f;
		    
		    _eggyEgg1.transform.localPosition = new Vector3(_eggyEggOrigPosition1.x + UnityEngine.Random.Range(-1.8000001f, 1.8000001f), _eggyEggOrigPosition1.y + UnityEngine.Random.Range(-1.8000001f, 1.8000001f), 1f);
		    _eggyEgg2.transform.localPosition = new Vector3(_eggyEggOrigPosition2.x + UnityEngine.Random.Range(-1.8000001f, 1.8000001f), _eggyEggOrigPosition2.y + UnityEngine.Random.Range(-1.8000001f, 1.8000001f), 1f);
		    _eggyEgg3.transform.localPosition = new Vector3(_eggyEggOrigPosition3.x + UnityEngine.Random.Range(-1.8000001f, 1.8000001f), _eggyEggOrigPosition3.y + UnityEngine.Random.Range(-1.8000001f, 1.8000001f), 1f);
	    }
    }
    
    /// <summary>
    /// Fades in each windmill section whose flag is on, raising its alpha by
    /// WINDMILL_ALPHA_MINUSE_ACC times the frame time on each call, and sets every section whose
    /// flag is off to 0. Because the step scales with Time.deltaTime, calling it once per frame
    /// gives a fade that does not depend on frame rate. For example, with a constant of 2 at 60
    /// frames per second, alpha rises about 0.033 per frame and reaches 1 after about 30 frames.
    /// </summary>
    public void UpdateWindmillSecs()
    {
	    // Each flag controls its own section independently. Turning a flag off hides that section
	    // at once rather than fading it out.
	    if (_windmillSec1Flag)
	    {
		    _windmillSec1.alpha += WINDMILL_ALPHA_MINUSE_ACC * Time.deltaTime;
	    } else
	    {
		    _windmillSec1.alpha = 0f;
	    }
	    
	    if (_windmillSec2Flag)
	    {
		    _windmillSec2.alpha += WINDMILL_ALPHA_MINUSE_ACC * Time.deltaTime;
	    } else
	    {
		    _windmillSec2.alpha = 0f;
	    }
	    
	    if (_windmillSec3Flag)
	    {
		    _windmillSec3.alpha += WINDMILL_ALPHA_MINUSE_ACC * Time.deltaTime;
	    } else
	    {
		    _windmillSec3.alpha = 0f;
	    }
	    
	    if (_windmillSec4Flag)
	    {
		    _windmillSec4.alpha += WINDMILL_ALPHA_MINUSE_ACC * Time.deltaTime;
	    } else
	    {
		    _windmillSec4.alpha = 0f;
	    }
	    
	    // Section 5 is two sprites, one behind and one in front of the others, so both halves
	    // change together.
	    if (_windmillSec5Flag)
	    {
		    _windmillSec5_1.alpha += WINDMILL_ALPHA_MINUSE_ACC * Time.deltaTime;
		    _windmillSec5_2.alpha += WINDMILL_ALPHA_MINUSE_ACC * Time.deltaTime;
	    } else
	    {
		    _windmillSec5_1.alpha = 0f;
		    _windmillSec5_2.alpha = 0f;
	    }
	    
	    if (_windmillSec6Flag)
	    {
		    _windmillSec6.alpha += WINDMILL_ALPHA_MINUSE_ACC * Time.deltaTime;
	    } else
	    {
		    _windmillSec6.alpha = 0f;
	    }
    }

    /// <summary>
    /// Exposes _piggyTarget directly; reading or writing this property touches no other state.
    /// </summary>
    public bool PiggyTarget {
	    get
	    {
		    return _piggyTarget;
	    }

	    set
	    {
		    _piggyTarget = value;
	    }
    }
}
