/*
 * Spawns the objects that fly out of board tiles, and checks or changes tiles at board coordinates
 * for the engine. Gather bullets share one prefab. Each is placed on its source tile, counted in
 * FlyingGatherBulletSpriteNum, aimed at the first top-banner gather slot whose type matches, and
 * given a LeftFlag from its column. Power pieces, darts, crossbow bolts and honey bullets are
 * parented to the game panel at GetCubePosition, and the last three take random target tiles from
 * cubesScriptReflection. Coordinate checks treat xCo as the row and yCo as the column.
 */
using UnityEngine;

public partial class GameEngine : MonoBehaviour {
    /// <summary>
    /// Creates one ice-heart gather bullet at cubePos, or nothing when the stage does not gather
    /// ice hearts. The value 956 is used both to find the banner slot and as the bullet's cubeType.
    /// </summary>
    public void BirthAIceHeartBulletRandom(int xCo, int yCo, Vector3 cubePos) {
        if (!StageManager.GetInstance().IsGatherIceHeart()) {
            return;
        }

        var tmp = Instantiate(gatherCandyBulletPrefab);
        // Gather bullets go under the panel's parent rather than under _gamePanel itself, unlike
        // the power pieces further down.
        tmp.transform.parent = _gamePanel.transform.parent;
        tmp.name = "CubeIceHeartGather";
        tmp.transform.position = cubePos;
        // Setting position puts the bullet on the tile in world space. This line then keeps its
        // local x and y and lowers local z by 10.
        tmp.transform.localPosition = new Vector3(tmp.transform.localPosition.x, tmp.transform.localPosition.y, tmp.transform.localPosition.z - 10);
        // Assigning transform.parent keeps the world scale, so the local scale is reset to 1 here.
        tmp.transform.localScale = new Vector3(1, 1, 1);
        var script = tmp.GetComponent(typeof(GatherGeneralSpriteBulletScript)) as GatherGeneralSpriteBulletScript;
        // The counter rises before a target is chosen. So it also counts a bullet for which no
        // slot matches, whose targetTransform is left as the prefab has it.
        GetInstance().FlyingGatherBulletSpriteNum += 1;

        // Slots are tried in order 1 to 4, and the first one whose gather type equals 956 becomes
        // the flight target.
        if (StageManager.GetInstance().GetGatherType(1) == 956) {
            script.targetTransform = GameTopBannerView.GetInstance()._gatherFruit1.transform;
        } else if (StageManager.GetInstance().GetGatherType(2) == 956) {
            script.targetTransform = GameTopBannerView.GetInstance()._gatherFruit2.transform;
        } else if (StageManager.GetInstance().GetGatherType(3) == 956) {
            script.targetTransform = GameTopBannerView.GetInstance()._gatherFruit3.transform;
        } else if (StageManager.GetInstance().GetGatherType(4) == 956) {
            script.targetTransform = GameTopBannerView.GetInstance()._gatherFruit4.transform;
        }

        script.cubeType = 956;

        // Columns 0 to 3 give false and columns 5 and above give true. For column 4, Random.Range
        // with ints excludes its upper bound and returns 1 or 2, so each side is equally likely.
        // Example: xCo 2 gives false and xCo 7 gives true.
        if (xCo < 4) {
            script.LeftFlag = false;
        } else if (xCo == 4) {
            script.LeftFlag = (Random.Range(1, 3) == 1);
        } else {
            script.LeftFlag = true;
        }

        // The prefab needs a child named "s" that carries a UISprite. Otherwise Find returns null
        // and this line throws.
        UISprite sprite = (tmp.transform.Find("s").GetComponent(typeof(UISprite)) as UISprite);
        sprite.spriteName = "CubeIceHeartGather";
        sprite.depth = GATHER_BULLET_DEPTH;
    }
    /// <summary>
    /// Follows the same steps as the ice-heart bullet, with 763 as the gather type and as cubeType.
    /// </summary>
    public void BirthAEggyBulletRandom(int xCo, int yCo, Vector3 cubePos) {
        if (!StageManager.GetInstance().IsGatherEggy()) {
            return;
        }

        var tmp = Instantiate(gatherCandyBulletPrefab);
        tmp.transform.parent = _gamePanel.transform.parent;
        tmp.name = "GatherEggyBullet";
        tmp.transform.position = cubePos;
        tmp.transform.localPosition = new Vector3(tmp.transform.localPosition.x, tmp.transform.localPosition.y, tmp.transform.localPosition.z - 10);
        tmp.transform.localScale = new Vector3(1, 1, 1);
        var script = tmp.GetComponent(typeof(GatherGeneralSpriteBulletScript)) as GatherGeneralSpriteBulletScript;
        GetInstance().FlyingGatherBulletSpriteNum += 1;

        if (StageManager.GetInstance().GetGatherType(1) == 763) {
            script.targetTransform = GameTopBannerView.GetInstance()._gatherFruit1.transform;
        } else if (StageManager.GetInstance().GetGatherType(2) == 763) {
            script.targetTransform = GameTopBannerView.GetInstance()._gatherFruit2.transform;
        } else if (StageManager.GetInstance().GetGatherType(3) == 763) {
            script.targetTransform = GameTopBannerView.GetInstance()._gatherFruit3.transform;
        } else if (StageManager.GetInstance().GetGatherType(4) == 763) {
            script.targetTransform = GameTopBannerView.GetInstance()._gatherFruit4.transform;
        }

        script.cubeType = 763;

        if (xCo < 4) {
            script.LeftFlag = false;
        } else if (xCo == 4) {
            script.LeftFlag = (Random.Range(1, 3) == 1);
        } else {
            script.LeftFlag = true;
        }

        UISprite sprite = (tmp.transform.Find("s").GetComponent(typeof(UISprite)) as UISprite);
        sprite.spriteName = "CubeEggy-4";
        // Only this bullet resizes its sprite to the texture's pixel size. The other gather
        // bullets here keep the prefab's sprite size.
        sprite.MakePixelPerfect();
        sprite.depth = GATHER_BULLET_DEPTH;
    }
    /// <summary>
    /// Creates count ball bullets, all starting at cubePos with the same target. A count of 0 or
    /// less creates none.
    /// </summary>
    public void BirthBallBulletRandom(int xCo, int yCo, Vector3 cubePos, int count, int cType) {
        if (!StageManager.GetInstance().IsGatherBall()) {
            return;
        }
        for (int i = 0; i < count; i++) {
            var tmp = Instantiate(gatherCandyBulletPrefab);
            tmp.transform.parent = _gamePanel.transform.parent;
            tmp.name = "GatherBallBullet";
            tmp.transform.position = cubePos;
            tmp.transform.localPosition = new Vector3(tmp.transform.localPosition.x, tmp.transform.localPosition.y, tmp.transform.localPosition.z - 10);
            tmp.transform.localScale = new Vector3(1, 1, 1);
            var script = tmp.GetComponent(typeof(GatherGeneralSpriteBulletScript)) as GatherGeneralSpriteBulletScript;
            // Counted once per bullet, so a count of 3 adds 3.
            GetInstance().FlyingGatherBulletSpriteNum += 1;

            if (StageManager.GetInstance().GetGatherType(1) == 745) {
                script.targetTransform = GameTopBannerView.GetInstance()._gatherFruit1.transform;
            } else if (StageManager.GetInstance().GetGatherType(2) == 745) {
                script.targetTransform = GameTopBannerView.GetInstance()._gatherFruit2.transform;
            } else if (StageManager.GetInstance().GetGatherType(3) == 745) {
                script.targetTransform = GameTopBannerView.GetInstance()._gatherFruit3.transform;
            } else if (StageManager.GetInstance().GetGatherType(4) == 745) {
                script.targetTransform = GameTopBannerView.GetInstance()._gatherFruit4.transform;
            }

            script.cubeType = 745;
            // Output is set to 1 on every bullet of the loop. The ice-heart and eggy bullets leave
            // it as the prefab has it.
            script.Output = 1;

            if (xCo < 4) {
                script.LeftFlag = false;
            } else if (xCo == 4) {
                script.LeftFlag = (Random.Range(1, 3) == 1);
            } else {
                script.LeftFlag = true;
            }

            UISprite sprite = (tmp.transform.Find("s").GetComponent(typeof(UISprite)) as UISprite);
            sprite.spriteName = "CubeBallGather";
            sprite.depth = GATHER_BULLET_DEPTH;
        }
    }
    /// <summary>
    /// Runs the same loop as the ball bullets, with 960 as the gather type and cubeType and its own
    /// sprite.
    /// </summary>
    public void BirthDriftingBottleBulletRandom(int xCo, int yCo, Vector3 cubePos, int count, int cType) {
        if (!StageManager.GetInstance().IsGatherDriftingBottle()) {
            return;
        }
        for (int i = 0; i < count; i++) {
            var tmp = Instantiate(gatherCandyBulletPrefab);
            tmp.transform.parent = _gamePanel.transform.parent;
            tmp.name = "GatherDriftingBottleBullet";
            tmp.transform.position = cubePos;
            tmp.transform.localPosition = new Vector3(tmp.transform.localPosition.x, tmp.transform.localPosition.y, tmp.transform.localPosition.z - 10);
            tmp.transform.localScale = new Vector3(1, 1, 1);
            var script = tmp.GetComponent(typeof(GatherGeneralSpriteBulletScript)) as GatherGeneralSpriteBulletScript;
            GetInstance().FlyingGatherBulletSpriteNum += 1;

            if (StageManager.GetInstance().GetGatherType(1) == 960) {
                script.targetTransform = GameTopBannerView.GetInstance()._gatherFruit1.transform;
            } else if (StageManager.GetInstance().GetGatherType(2) == 960) {
                script.targetTransform = GameTopBannerView.GetInstance()._gatherFruit2.transform;
            } else if (StageManager.GetInstance().GetGatherType(3) == 960) {
                script.targetTransform = GameTopBannerView.GetInstance()._gatherFruit3.transform;
            } else if (StageManager.GetInstance().GetGatherType(4) == 960) {
                script.targetTransform = GameTopBannerView.GetInstance()._gatherFruit4.transform;
            }

            script.cubeType = 960;
            script.Output = 1;

            if (xCo < 4) {
                script.LeftFlag = false;
            } else if (xCo == 4) {
                script.LeftFlag = (Random.Range(1, 3) == 1);
            } else {
                script.LeftFlag = true;
            }

            UISprite sprite = (tmp.transform.Find("s").GetComponent(typeof(UISprite)) as UISprite);
            sprite.spriteName = "CubeDriftingBottleGather";
            sprite.depth = GATHER_BULLET_DEPTH;
        }
    }
    /// <summary>
    /// Places a sail-boat power piece on tile (xCo, yCo) inside _gamePanel and hands it the
    /// direction. It uses the CarriagePowerPiece component, as the carriage piece does, and checks
    /// no stage setting first.
    /// </summary>
    public void BirthSailBoatBulletRandom(int xCo, int yCo, int direction) {

        GameObject tmp = Instantiate(sailBoatPowerPiecePrefab);
        tmp.transform.parent = _gamePanel.transform;
        tmp.transform.localScale = new Vector3(1, 1, 1);
        // GetCubePosition is applied as a local position after reparenting, so it is read in
        // _gamePanel's space.
        tmp.transform.localPosition = GetCubePosition(xCo, yCo);

        CarriagePowerPiece script = tmp.GetComponent(typeof(CarriagePowerPiece)) as CarriagePowerPiece;
        script.SetDirection(direction);
        // The sail-boat, spider, ax and carriage pieces all get this same name.
        tmp.name = "powerTag";
    }
    /// <summary>
    /// When no direction is passed, -1 goes to SetDirection unchanged. The bullet also learns its
    /// start tile through SetThisXY.
    /// </summary>
    public void BirthSpiderBullet(int xCo, int yCo, int direction = -1) {

        GameObject tmp = Instantiate(spiderBulletPrefab);
        tmp.transform.parent = _gamePanel.transform;
        tmp.transform.localScale = new Vector3(1, 1, 1);
        tmp.transform.localPosition = GetCubePosition(xCo, yCo);

        SpiderBulletScript script = tmp.GetComponent(typeof(SpiderBulletScript)) as SpiderBulletScript;
        script.SetDirection(direction);
        script.SetThisXY(xCo, yCo);
        tmp.name = "powerTag";
    }
    /// <summary>
    /// Works like the spider bullet, but uses the ax prefab and needs a direction.
    /// </summary>
    public void BirthAxBulletRandom(int xCo, int yCo, int direction) {

        GameObject tmp = Instantiate(axPowerPiecePrefab);
        tmp.transform.parent = _gamePanel.transform;
        tmp.transform.localScale = new Vector3(1, 1, 1);
        tmp.transform.localPosition = GetCubePosition(xCo, yCo);

        AxBulletScript script = tmp.GetComponent(typeof(AxBulletScript)) as AxBulletScript;
        script.SetDirection(direction);
        script.SetThisXY(xCo, yCo);
        tmp.name = "powerTag";
    }
    /// <summary>
    /// Changes the tile whose last coordinates are (xCo, yCo) into type 959. Rows must lie from
    /// _currentWindowStartRow up to row, and columns from 0 up to colum. For example, an xCo below
    /// the window start returns false before any search.
    /// </summary>
    public bool TryToChangeCubeToAx(int xCo, int yCo) {
        if (xCo < _currentWindowStartRow || xCo >= row) {
            return false;
        }
        if (yCo < 0 || yCo >= colum) {
            return false;
        }
        GameCube script;
        // A linear scan of allCubes by last coordinates; only the first matching cube is
        // considered.
        foreach (GameObject tmp in allCubes) {
            script = (tmp.GetComponent(typeof(GameCube)) as GameCube);
            if (script.GetLastX() == xCo && script.GetLastY() == yCo) {
                // A tile that is a non-normal target is left alone, and the call reports false.
                if (script.IsNonNormalTargetCube()) {
                    return false;
                }
                // ChangeCubeType stores the type and builds its visuals first. The engine is then
                // told using the cube's current coordinates from GetCOX and GetCOY rather than the
                // searched ones.
                script.ChangeCubeType(959);
                NotifyCubeTypeChanged(script.GetCOX(), script.GetCOY(), 959, script);
                return true;
            }
        }
        return true;
    }
    /// <summary>
    /// Uses the same bounds and search as TryToChangeCubeToAx. The matched cube keeps its type and
    /// gets a chain spider with cLife instead.
    /// </summary>
    public bool TryToChangeCubeToSpider(int xCo, int yCo, int cLife, int mLife) {
        if (xCo < _currentWindowStartRow || xCo >= row) {
            return false;
        }
        if (yCo < 0 || yCo >= colum) {
            return false;
        }
        GameCube script;
        foreach (GameObject tmp in allCubes) {
            script = (tmp.GetComponent(typeof(GameCube)) as GameCube);
            if (script.GetLastX() == xCo && script.GetLastY() == yCo) {
                if (script.IsNonNormalTargetCube()) {
                    return false;
                }
                script.EnableChainSpider(cLife);
                return true;
            }
        }
        return true;
    }
    /// <summary>
    /// Checks only the bounds and the background wall at the tile. Unlike CanAxSetToCube, it does
    /// not look at the cube there, so a tile holding a non-normal target still passes.
    /// </summary>
    public bool CanAxMoveToCube(int xCo, int yCo) {
        if (xCo < _currentWindowStartRow || xCo >= row) {
            return false;
        }
        if (yCo < 0 || yCo >= colum) {
            return false;
        }
        if (StageManager.GetInstance().BackgroundWallNoBg(xCo, yCo)) {
            return false;
        }
        return true;
    }
    /// <summary>
    /// Passes only when the tile is in bounds and has no wall, a cube in allCubes has those last
    /// coordinates, and that cube is not a non-normal target. Example: an in-bounds cell with no
    /// matching cube returns false.
    /// </summary>
    public bool CanAxSetToCube(int xCo, int yCo) {
        if (xCo < _currentWindowStartRow || xCo >= row) {
            return false;
        }
        if (yCo < 0 || yCo >= colum) {
            return false;
        }
        if (StageManager.GetInstance().BackgroundWallNoBg(xCo, yCo)) {
            return false;
        }
        GameCube script;
        foreach (GameObject tmp in allCubes) {
            script = (tmp.GetComponent(typeof(GameCube)) as GameCube);
            if (script.GetLastX() == xCo && script.GetLastY() == yCo) {
                if (script.IsNonNormalTargetCube()) {
                    return false;
                }
                return true;
            }
        }
        // Reached when no cube has these last coordinates.
        return false;
    }
    /// <summary>
    /// Applies the same checks, in the same order, as CanAxSetToCube.
    /// </summary>
    public bool CanSpiderSetToCube(int xCo, int yCo) {
        if (xCo < _currentWindowStartRow || xCo >= row) {
            return false;
        }
        if (yCo < 0 || yCo >= colum) {
            return false;
        }
        if (StageManager.GetInstance().BackgroundWallNoBg(xCo, yCo)) {
            return false;
        }
        GameCube script;
        foreach (GameObject tmp in allCubes) {
            script = (tmp.GetComponent(typeof(GameCube)) as GameCube);
            if (script.GetLastX() == xCo && script.GetLastY() == yCo) {
                if (script.IsNonNormalTargetCube()) {
                    return false;
                }
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Fires up to count darts from tile (xCo, yCo), each at a tile chosen by
    /// GetARandomFruitForDarts. A pick whose cell holds no cube script is skipped without a retry,
    /// so fewer than count darts can appear.
    /// </summary>
    public void BirthDartsBulletRandom(int xCo, int yCo, int count) {
        int xcoTarget;
        int ycoTarget;
        for (int i = 0; i < count; i++) {
            // The picked coordinates are looked up in cubesScriptReflection, not in allCubes.
            GetARandomFruitForDarts(out xcoTarget, out ycoTarget);
            if (cubesScriptReflection[xcoTarget, ycoTarget] == null) {
                continue;
            }
            GameObject tmp = Instantiate(dartsBulletPrefab);
            tmp.transform.parent = _gamePanel.transform;
            tmp.transform.localScale = new Vector3(1, 1, 1);
            tmp.transform.localPosition = GetCubePosition(xCo, yCo);
            // The dart starts on the source tile, 10 units lower in local z.
            tmp.transform.localPosition = new Vector3(tmp.transform.localPosition.x, tmp.transform.localPosition.y, tmp.transform.localPosition.z - 10);

            CrossBowBulletScript script = tmp.GetComponent(typeof(CrossBowBulletScript)) as CrossBowBulletScript;
            script.SetTargetCube(cubesScriptReflection[xcoTarget, ycoTarget]);
            script.SetThisXY(xCo, yCo);
            cubesScriptReflection[xcoTarget, ycoTarget].DartsTargetted = true;
        }
    }
    /// <summary>
    /// Works like the darts method, with the crossbow prefab, GetARandomFruitForCrossBow and the
    /// CrossBowTargetted flag.
    /// </summary>
    public void BirthCrossBowBulletRandom(int xCo, int yCo, int count) {
        int xcoTarget;
        int ycoTarget;
        for (int i = 0; i < count; i++) {
            GetARandomFruitForCrossBow(out xcoTarget, out ycoTarget);
            if (cubesScriptReflection[xcoTarget, ycoTarget] == null) {
                continue;
            }
            GameObject tmp = Instantiate(crossBowBulletPrefab);
            tmp.transform.parent = _gamePanel.transform;
            tmp.transform.localScale = new Vector3(1, 1, 1);
            tmp.transform.localPosition = GetCubePosition(xCo, yCo);
            tmp.transform.localPosition = new Vector3(tmp.transform.localPosition.x, tmp.transform.localPosition.y, tmp.transform.localPosition.z - 10);

            CrossBowBulletScript script = tmp.GetComponent(typeof(CrossBowBulletScript)) as CrossBowBulletScript;
            script.SetTargetCube(cubesScriptReflection[xcoTarget, ycoTarget]);
            script.SetThisXY(xCo, yCo);
            cubesScriptReflection[xcoTarget, ycoTarget].CrossBowTargetted = true;
        }
    }
    /// <summary>
    /// Places a carriage power piece on the tile like the sail-boat piece does. It then calls
    /// PowerLast with 0.05, which no other method here does.
    /// </summary>
    public void BirthCarriageBulletRandom(int xCo, int yCo, int direction) {
        GameObject tmp = Instantiate(carriagePowerPiecePrefab);
        tmp.transform.parent = _gamePanel.transform;
        tmp.transform.localScale = new Vector3(1, 1, 1);
        tmp.transform.localPosition = GetCubePosition(xCo, yCo);

        CarriagePowerPiece script = (tmp.GetComponent(typeof(CarriagePowerPiece)) as CarriagePowerPiece);
        script.SetDirection(direction);
        tmp.name = "powerTag";
        PowerLast(0.05f);
    }
    /// <summary>
    /// Runs the same loop as the ball bullets, with 65 as the gather type and cubeType.
    /// </summary>
    public void BirthPigBulletRandom(int xCo, int yCo, Vector3 cubePos, int count, int cType) {
        if (!StageManager.GetInstance().IsGatherPig()) {
            return;
        }
        for (int i = 0; i < count; i++) {
            var tmp = Instantiate(gatherCandyBulletPrefab);
            tmp.transform.parent = _gamePanel.transform.parent;
            tmp.name = "GatherPigBullet";
            tmp.transform.position = cubePos;
            tmp.transform.localPosition = new Vector3(tmp.transform.localPosition.x, tmp.transform.localPosition.y, tmp.transform.localPosition.z - 10);
            tmp.transform.localScale = new Vector3(1, 1, 1);
            var script = tmp.GetComponent(typeof(GatherGeneralSpriteBulletScript)) as GatherGeneralSpriteBulletScript;
            GetInstance().FlyingGatherBulletSpriteNum += 1;

            if (StageManager.GetInstance().GetGatherType(1) == 65) {
                script.targetTransform = GameTopBannerView.GetInstance()._gatherFruit1.transform;
            } else if (StageManager.GetInstance().GetGatherType(2) == 65) {
                script.targetTransform = GameTopBannerView.GetInstance()._gatherFruit2.transform;
            } else if (StageManager.GetInstance().GetGatherType(3) == 65) {
                script.targetTransform = GameTopBannerView.GetInstance()._gatherFruit3.transform;
            } else if (StageManager.GetInstance().GetGatherType(4) == 65) {
                script.targetTransform = GameTopBannerView.GetInstance()._gatherFruit4.transform;
            }

            script.cubeType = 65;
            script.Output = 1;

            if (xCo < 4) {
                script.LeftFlag = false;
            } else if (xCo == 4) {
                script.LeftFlag = (Random.Range(1, 3) == 1);
            } else {
                script.LeftFlag = true;
            }

            UISprite sprite = (tmp.transform.Find("s").GetComponent(typeof(UISprite)) as UISprite);
            sprite.spriteName = "CubePigGather";
            sprite.depth = GATHER_BULLET_DEPTH;
        }
    }
    /// <summary>
    /// Creates one gather bullet for an ordinary tile of type cType. Nothing is created when cType
    /// is not among the stage's gather types, or when it is 751.
    /// </summary>
    public void BirthANormalCubeBulletRandom(int xCo, int yCo, Vector3 cubePos, int cType) {
        GameObject tmp;
        var debugLog = false;
        if (debugLog) {
            Debug.Log("BirthANormalCubeBulletRandom  enter  ctype=" + cType);
        }
        if (!StageManager.GetInstance().IsCubeTypeInGather(cType) || cType == 751) {
            if (debugLog) {
                Debug.Log("BirthANormalCubeBulletRandom  retrun !IsCubeTypeInGather");
            }
            return;
        }
        for (int i = 0; i < 1; i++) {
            tmp = Instantiate(gatherCandyBulletPrefab);
            tmp.transform.parent = _gamePanel.transform.parent;
            tmp.name = "GatherCubeBullet";
            tmp.transform.position = cubePos;
            tmp.transform.localPosition = new Vector3(tmp.transform.localPosition.x, tmp.transform.localPosition.y, tmp.transform.localPosition.z - 10);
            tmp.transform.localScale = new Vector3(1, 1, 1);
            var script = tmp.GetComponent(typeof(GatherGeneralSpriteBulletScript)) as GatherGeneralSpriteBulletScript;
            GetInstance().FlyingGatherBulletSpriteNum += 1;

            // Here cType itself is compared with each slot, so the bullet flies to the first slot
            // that gathers that type.
            if (cType == StageManager.GetInstance().GetGatherType(1)) {
                script.targetTransform = GameTopBannerView.GetInstance()._gatherFruit1.transform;
            } else if (cType == StageManager.GetInstance().GetGatherType(2)) {
                script.targetTransform = GameTopBannerView.GetInstance()._gatherFruit2.transform;
            } else if (cType == StageManager.GetInstance().GetGatherType(3)) {
                script.targetTransform = GameTopBannerView.GetInstance()._gatherFruit3.transform;
            } else if (cType == StageManager.GetInstance().GetGatherType(4)) {
                script.targetTransform = GameTopBannerView.GetInstance()._gatherFruit4.transform;
            }

            script.cubeType = cType;
            script.Output = 1;

            if (xCo < 4) {
                script.LeftFlag = false;
            } else if (xCo == 4) {
                script.LeftFlag = (Random.Range(1, 3) == 1);
            } else {
                script.LeftFlag = true;
            }

            UISprite sprite = (tmp.transform.Find("s").GetComponent(typeof(UISprite)) as UISprite);
            // The sprite name is built from the type. For example, cType 12 gives "Cube12Gather".
            sprite.spriteName = "Cube" + cType + "Gather";
            sprite.depth = GATHER_BULLET_DEPTH;
        }
    }
    /// <summary>
    /// Sends up to three honey bullets from tile (xCo, yCo) to tiles chosen by
    /// GetARandomFruitForHoney. Empty picks are skipped, and FlyingHoneyNum rises once for each
    /// bullet actually created.
    /// </summary>
    public void GrowHoneyRandom(int xCo, int yCo) {
        int xcoTarget;
        int ycoTarget;
        for (int i = 0; i < 3; i++) {
            GetARandomFruitForHoney(out xcoTarget, out ycoTarget);
            if (cubesScriptReflection[xcoTarget, ycoTarget] == null) {
                continue;
            }
            GameObject tmp = Instantiate(honeyBulletPrefab);
            tmp.transform.parent = _gamePanel.transform;
            // No local scale is set here, so after reparenting the bullet keeps the world scale it
            // was instantiated with.
            tmp.transform.localPosition = GetCubePosition(xCo, yCo);
            tmp.transform.localPosition = new Vector3(tmp.transform.localPosition.x, tmp.transform.localPosition.y, tmp.transform.localPosition.z - 10);

            HoneyBulletScript script = tmp.GetComponent(typeof(HoneyBulletScript)) as HoneyBulletScript;
            script.SetBulletType(6);
            script.SetTargetCube(cubesScriptReflection[xcoTarget, ycoTarget]);
            GetInstance().FlyingHoneyNum++;
        }

    }

    /// <summary>
    /// Destroys the pumpkin on tile (xCo, yCo) through the reflection arrays. It acts only when
    /// _userCubesReflection is true, the cell's type is above 0 and a script is stored there. Rows
    /// here start at 0, not at _currentWindowStartRow.
    /// </summary>
    private void GrowPumpkinWithTarget(int xCo, int yCo) {
        if (!_userCubesReflection) {
        } else {
            if (xCo < 0 || xCo >= row) {
                return;
            }
            if (yCo < 0 || yCo >= colum) {
                return;
            }

            if (cubesTypeReflection[xCo, yCo] > 0 && cubesScriptReflection[xCo, yCo] != null) {
                GameCube tmpCube = cubesScriptReflection[xCo, yCo];
                if (tmpCube.IsPumpkinCube()) {
                    // Every Grow...WithTarget method passes false to DestroyMeByPower.
                    tmpCube.DestroyMeByPower(false);
                }
            }
        }
    }
    /// <summary>
    /// Works like GrowPumpkinWithTarget, but for a honey-pot cube.
    /// </summary>
    private void GrowHoneyPotWithTarget(int xCo, int yCo) {
        if (!_userCubesReflection) {
        } else {
            if (xCo < 0 || xCo >= row) {
                return;
            }
            if (yCo < 0 || yCo >= colum) {
                return;
            }

            if (cubesTypeReflection[xCo, yCo] > 0 && cubesScriptReflection[xCo, yCo] != null) {
                GameCube tmpCube = cubesScriptReflection[xCo, yCo];
                if (tmpCube.IsHoneyPotCube()) {
                    tmpCube.DestroyMeByPower(false);
                }
            }
        }
    }
    /// <summary>
    /// Destroys a washer at (xCo, yCo). Without the reflection arrays, it scans allCubes by
    /// previous coordinates and stops at the first washer found there; out-of-range coordinates
    /// simply match nothing. With the arrays, it checks bounds and the cell as the pumpkin method
    /// does.
    /// </summary>
    private void GrowWasherWithTarget(int xCo, int yCo) {
        if (!_userCubesReflection) {
            GameCube script;

            foreach (GameObject tmp in allCubes) {
                script = (tmp.GetComponent(typeof(GameCube)) as GameCube);
                // Previous coordinates are used here, while the Try and Can methods match on last
                // coordinates.
                if (script.GetPrevX() == xCo && script.GetPrevY() == yCo && script.IsWasherCube()) {
                    script.DestroyMeByPower(false);
                    return;
                }
            }
        } else {
            if (xCo < 0 || xCo >= row) {
                return;
            }
            if (yCo < 0 || yCo >= colum) {
                return;
            }

            // A type of 0 or less in cubesTypeReflection counts as an empty cell, even if a script
            // is stored for it.
            if (cubesTypeReflection[xCo, yCo] > 0 && cubesScriptReflection[xCo, yCo] != null) {
                GameCube tmpCube = cubesScriptReflection[xCo, yCo];
                if (tmpCube.IsWasherCube()) {
                    tmpCube.DestroyMeByPower(false);
                }
            }
        }
    }
    /// <summary>
    /// Takes the same two paths as GrowWasherWithTarget, for an eggy cube.
    /// </summary>
    private void GrowEggyWithTarget(int xCo, int yCo) {
        if (!_userCubesReflection) {
            GameCube script;

            foreach (GameObject tmp in allCubes) {
                script = (tmp.GetComponent(typeof(GameCube)) as GameCube);
                if (script.GetPrevX() == xCo && script.GetPrevY() == yCo && script.IsEggyCube()) {
                    script.DestroyMeByPower(false);
                    return;
                }
            }
        } else {
            if (xCo < 0 || xCo >= row) {
                return;
            }
            if (yCo < 0 || yCo >= colum) {
                return;
            }

            if (cubesTypeReflection[xCo, yCo] > 0 && cubesScriptReflection[xCo, yCo] != null) {
                GameCube tmpCube = cubesScriptReflection[xCo, yCo];
                if (tmpCube.IsEggyCube()) {
                    tmpCube.DestroyMeByPower(false);
                }
            }
        }
    }
    /// <summary>
    /// Takes the same two paths as GrowWasherWithTarget, for a ball-spot cube.
    /// </summary>
    private void GrowBallSpotWithTarget(int xCo, int yCo) {
        if (!_userCubesReflection) {
            GameCube script;

            foreach (GameObject tmp in allCubes) {
                script = (tmp.GetComponent(typeof(GameCube)) as GameCube);
                if (script.GetPrevX() == xCo && script.GetPrevY() == yCo && script.IsBallSpotCube()) {
                    script.DestroyMeByPower(false);
                    return;
                }
            }
        } else {
            if (xCo < 0 || xCo >= row) {
                return;
            }
            if (yCo < 0 || yCo >= colum) {
                return;
            }
            if (cubesTypeReflection[xCo, yCo] > 0 && cubesScriptReflection[xCo, yCo] != null) {
                GameCube tmpCube = cubesScriptReflection[xCo, yCo];
                if (tmpCube.IsBallSpotCube()) {
                    tmpCube.DestroyMeByPower(false);
                }
            }
        }
    }
    /// <summary>
    /// Takes the same two paths as GrowWasherWithTarget, for a crossbow cube.
    /// </summary>
    private void GrowCrossBowWithTarget(int xCo, int yCo) {
        if (!_userCubesReflection) {
            GameCube script;

            foreach (GameObject tmp in allCubes) {
                script = (tmp.GetComponent(typeof(GameCube)) as GameCube);
                if (script.GetPrevX() == xCo && script.GetPrevY() == yCo && script.IsCrossBowCube()) {
                    script.DestroyMeByPower(false);
                    return;
                }
            }
        } else {
            if (xCo < 0 || xCo >= row) {
                return;
            }
            if (yCo < 0 || yCo >= colum) {
                return;
            }
            if (cubesTypeReflection[xCo, yCo] > 0 && cubesScriptReflection[xCo, yCo] != null) {
                GameCube tmpCube = cubesScriptReflection[xCo, yCo];
                if (tmpCube.IsCrossBowCube()) {
                    tmpCube.DestroyMeByPower(false);
                }
            }
        }
    }
}
