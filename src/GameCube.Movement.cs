/*
 * Tracks the tile's grid cell and starts its moves and falls. Each movement starter except
 * StartReinitFly sets _moving and _speedFactor, and most stop any sniff bounce first. The mode
 * flags they set decide which fraction of the engine's move speed MoveSpeed returns. Each
 * coordinate change is reported through NotifyMoveCubes as a move from _lastXTemp/_lastYTemp to
 * the new cell, which then becomes the last cell, so consecutive notices chain without gaps.
 * InvokeCubeAttack turns the tile into a gather bullet in pig-gather or GATHER stages.
 */
using UnityEngine;

public partial class GameCube : MonoBehaviour
{
    private void InvokeCubeAttack()
    {
        GameObject skullDectyObj = null;
        // A tile that is already a power does nothing here.
        if(_powerFlag)
            return;
        if (_type == 65)
        {
            Debug.Log("InvokeCubeAttack   a pig???");
        }

        // When StageMode is 12 or the stage gathers pigs, a type 65 tile not flagged by
        // pigDestroyFlag flies to the second gather slot and leaves a skull effect. It returns
        // before the GATHER branch, so it never also spawns the normal bullet.
        if(StageManager.GetInstance().StageMode == 12 || StageManager.GetInstance().IsGatherPig())
        {
            if (_type == 65 && !pigDestroyFlag)
            {
                GameObject bullet;
                bullet = Instantiate(GatherBulletPrefab);
                // Parented to the tile's grandparent rather than to its parent, where the skull
                // below goes.
                bullet.transform.parent = transform.parent.parent;
                bullet.transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z - 0.1f);
                bullet.transform.localScale = new Vector3(1, 1, 1);
                // Counts this bullet in the engine's tally of gather bullets in flight.
                GameEngine.GetInstance().FlyingGatherBulletSpriteNum++;

                UISprite bulletSprite = (bullet.transform.Find("s").GetComponent(typeof(UISprite)) as UISprite);
                bulletSprite.spriteName = "CubePig";
                bulletSprite.depth = 50;

                var  gb = (bullet.GetComponent(typeof(GatherGeneralSpriteBulletScript)) as GatherGeneralSpriteBulletScript);
                gb.targetTransform = GameTopBannerView.GetInstance()._gatherFruit2.transform;
                gb.cubeType = _type;

                skullDectyObj = Instantiate(skullDeathPrefab);
                skullDectyObj.transform.parent = transform.parent;
                skullDectyObj.transform.localScale = new Vector3(1, 1, 1);
                // Copies the tile's place, then the next line moves it 10 local units along -z.
                skullDectyObj.transform.localPosition = transform.localPosition;
                skullDectyObj.transform.localPosition = new Vector3(skullDectyObj.transform.localPosition.x, skullDectyObj.transform.localPosition.y, skullDectyObj.transform.localPosition.z - 10);
                return;
            }
        }

        // Outside GATHER stages any tile not taken by the branch above ends here with no effect.
        if (StageManager.GetInstance().StageMode != StageMode.GATHER)
            return;

        GameEngine.GetInstance().BirthANormalCubeBulletRandom(_xCo, _yCo, transform.position, _type);

        DisplayCubeDisappearAnim();
    }

    public void SetOrignalPosition(Vector3 v)
    {
        _moving = true;
        _speedFactor = SPEED_FACTOR_STEP;
    }

    public void SetGameCoordinate(int x, int y)
    {
        _xCo = x;
        _yCo = y;

        // Example: a tile last at (5, 2) set to (4, 2) reports (5, 2) to (4, 2). On the first call
        // the marks are -1 and nothing is reported.
        if (_lastXTemp >= 0 && _lastYTemp >= 0)
        {
            GameEngine.GetInstance().NotifyMoveCubes(_lastXTemp , _lastYTemp , gameObject , _type , _xCo , _yCo);
        }

        _lastXTemp = _xCo;
        _lastYTemp = _yCo;
    }

    public void StartMoveSwitch()
    {
        StopSniff();
        _moving = true;
        _speedFactor = SPEED_FACTOR_STEP;
        _fruitsDragFlag = true;
    }
    public void StartMoveSlow()
    {
        StopSniff();
        _moving = true;
        _speedFactor = SPEED_FACTOR_STEP;
        _fruitsMoveFlag = true ;
    }
    public void PendingSlideTo(int slideX, int slideY)
    {
        _pendingSlide = true;
        _pendingSlideFrameIndex = 0;
        _pendingSlideX = slideX;
        _pendingSlideY = slideY;
    }

    public void StartMove(float fast = 1.0f)
    {
        StopSniff();
        _moving = true;
        _speedFactor = SPEED_FACTOR_STEP * fast;
    }

    public void StartMoveVolution(int direction, Vector3 p1, Vector3 p2)
    {
        StopSniff();
        _moving = true;
        _arrowMovingDirection = direction;
        _volutionMovingFlag = true ;
        _volutionHalfFlag = true ;
        volutionP1 = p1;
        volutionP2 = p2;
        _speedFactor = SPEED_FACTOR_STEP;
    }

    public void StartMoveArrow(int direction, float fast = 1.0f)
    {
        fast = 0.3f ;
        StopSniff();
        _moving = true;
        _arrowMovingDirection = direction;
        _arrowMovingHalfFlag = true;
        _speedFactor = SPEED_FACTOR_STEP   * fast;
        GameEngine.GetInstance().CubeArrowMovingNum += 1 ;
        // Direction 1 targets half a tile left, 2 half right, 3 half up and 4 half down, in local
        // coordinates. Any other value leaves the old half-way point in place.
        switch (direction)
        {
            case 1:
                _arrowMovingHalfPos = new Vector3(transform.localPosition.x - GameEngine.GetInstance().tileWidth / 2, transform.localPosition.y, transform.localPosition.z);
                break;
            case 2:
                _arrowMovingHalfPos = new Vector3(transform.localPosition.x + GameEngine.GetInstance().tileWidth / 2, transform.localPosition.y, transform.localPosition.z);
                break;
            case 3:
                _arrowMovingHalfPos = new Vector3(transform.localPosition.x, transform.localPosition.y + GameEngine.GetInstance().tileHeight / 2, transform.localPosition.z);
                break;
            case 4:
                _arrowMovingHalfPos = new Vector3(transform.localPosition.x, transform.localPosition.y - GameEngine.GetInstance().tileHeight / 2, transform.localPosition.z);
                break;
        }
    }

    public bool IsColorChanging()
    {
        return _colorTypeChanging;
    }

    public void ChangeToRandomType()
    {
        // Only colours up to the stage's type count can change. Any higher code is left as is, and
        // no counters move.
        if (_type > GameEngine.GetInstance()._cubeTypeCount)
            return;

        _colorTypeChanging = true;
        _colorTypeChangingDownFlag = true ;
        _colorTypeChangedFlag = false;
        GameEngine.GetInstance().CubeColorChangingNum += 1 ;
        GameEngine.GetInstance().CubeColorTypeChangingNum += 1 ;
    }

    public bool IsReinitFlying()
    {
        return _reinitFlying;
    }

    public void StartReinitFly()
    {
        StopSniff();
        _reinitFlying = true;
        _reinitFlyFrameIndex = 0;
        // Random.Range with ints excludes the upper bound, so each axis is -1, 0 or 1, and (0, 0)
        // is one of the nine outcomes.
        _reinitFlyDirectionX = Random.Range(-1 , 2);
        _reinitFlyDirectionY = Random.Range(-1 , 2);
    }

    public void StartFall()
    {
        _moving = true;
        _falling = true;
        _speedFactor = SPEED_FACTOR_STEP;
        // Reports the _lastCOX/_lastCOY cell, not the _xCo/_yCo cell set by the fall callers.
        GameEngine.GetInstance().NotifyFalling(_lastCOX , _lastCOY , gameObject);
    }

    public float MoveSpeed
    {
        get
        {
            float res;
            // Modes are checked in this order, so drag wins over slow, volution and arrow. With an
            // engine speed of 10, a drag move runs at 5.2, slow at 2.5, volution at 7.5, arrow at
            // 1.5, and anything else at 10.
            if (_fruitsDragFlag)
            {
                res = GameEngine.GetInstance().GetCubeMoveSpeed() * 0.52f;
            }

            else if (_fruitsMoveFlag)
            {
                res = GameEngine.GetInstance().GetCubeMoveSpeed() *0.25f;
            }
            else if (_volutionMovingFlag)
            {
                res = GameEngine.GetInstance().GetCubeMoveSpeed() *0.75f;
            }
            else if (_arrowMovingDirection > 0)
            {
                res = GameEngine.GetInstance().GetCubeMoveSpeed()*0.15f;
            }
            else
            {
              if (GameEngine.GetInstance().Splashing)
                {
                    res = GameEngine.GetInstance().GetCubeMoveSpeed();
                }
                else
                {
                    res = GameEngine.GetInstance().GetCubeMoveSpeed();
                }
            }
            return res;
        }
    }

    public void FallNLevel(int n)
    {
        // A tile already being destroyed only has its cell shifted and reported, with no fall
        // started.
        if (_pendingDestroy || _destroying)
        {
            _xCo -= n;
            GameEngine.GetInstance().NotifyMoveCubes(_lastXTemp , _lastYTemp , gameObject , _type , _xCo , _yCo);
            _lastXTemp = _xCo;
            _lastYTemp = _yCo;
            return;
        }

        // A tile in mid-fall gets the lower cell and restarts StartFall rather than queuing.
        if (_falling)
        {
            _xCo -= n;
            StartFall();
            GameEngine.GetInstance().NotifyMoveCubes(_lastXTemp, _lastYTemp, gameObject, _type, _xCo, _yCo);
            _lastXTemp = _xCo;
            _lastYTemp = _yCo;
            return;
        }

        _moveSpeed = GameEngine.GetInstance().GetCubeFallSpeed();

        // Otherwise the fall is queued. For example, at x 6 with n 2 the tile is reported at 4 and
        // waits with its frame count reset.
        _xCo -= n;
        _pendingFall = true;
        _pendingFallFrameCount = 0;

        StopSniff();
        GameEngine.GetInstance().NotifyMoveCubes(_lastXTemp, _lastYTemp, gameObject, _type, _xCo, _yCo);
        _lastXTemp = _xCo;
        _lastYTemp = _yCo;
    }

    public void FallOneLevel()
    {
        // Same three cases as FallNLevel, with a step of one row.
        if (_pendingDestroy || _destroying)
        {
            _xCo -- ;
            GameEngine.GetInstance().NotifyMoveCubes(_lastXTemp, _lastYTemp, gameObject, _type, _xCo, _yCo);
            _lastXTemp = _xCo;
            _lastYTemp = _yCo;
            return;
        }

        if (_falling)
        {
            _xCo -- ;
            StartFall();
            GameEngine.GetInstance().NotifyMoveCubes(_lastXTemp, _lastYTemp, gameObject, _type, _xCo, _yCo);
            _lastXTemp = _xCo;
            _lastYTemp = _yCo;
            return;
        }

        _moveSpeed = GameEngine.GetInstance().GetCubeFallSpeed();

        _xCo -- ;
        _pendingFall = true;
        _pendingFallFrameCount = 0;

        StopSniff();
        GameEngine.GetInstance().NotifyMoveCubes(_lastXTemp, _lastYTemp, gameObject, _type, _xCo, _yCo);
        _lastXTemp = _xCo;
        _lastYTemp = _yCo;
    }

    public int GetCubeType()
    {
        return _type;
    }

    public void SetCubeTypeSelected(int type)
    {
    }
}
