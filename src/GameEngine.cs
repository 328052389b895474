/*
 * Drives the puzzle board from Unity's Update, once per frame. It samples the frame rate and runs
 * timed multi-frame sequences such as screen shake, board shuffles, view-window scrolling and
 * deferred board checks. It then plays out end-of-stage phases, each of which returns early so
 * only one runs per frame. Every sequence is a flag-and-counter state machine on fields shared
 * with the rest of GameEngine, so whatever raises a flag must also set its counter. While the view
 * is initializing, it builds the board one row per frame, turning StageManager background markers
 * into cube types, decorations and rewritten backgrounds.
 */
using System;
using System.Security.Cryptography;
using System.Linq;

using UnityEngine;
using FB = Facebook.Unity.FB;


using UnitySceneManager = UnityEngine.SceneManagement.SceneManager;

public partial class GameEngine : MonoBehaviour
{
    /// <summary>
    /// Unity calls this once per frame. The blocks above the destroying-cubes check all run
    /// whenever their flag is set. From that check down, each of destroying, splash time, time
    /// bonus, game clear, pending lose, pending victory and pause ends the method with return. So
    /// the clock, idle hint, row-by-row initialization and birth queue only advance when none of
    /// those phases is active; per-frame work that must run during them has to sit above those
    /// returns.
    /// </summary>
    private void Update()
    {
        // Called before any phase check, so PackageManager's time update runs on every frame,
        // including paused and end-of-stage frames.
        PackageManager.GetInstance().UpdateTime();
        // Frame-rate sampling: timeleft counts down real frame time while frames counts frames,
        // and when timeleft reaches zero below, the count is published as currentFrameRate. The
        // value is frames per updateInterval, so it equals frames per second only when
        // updateInterval is 1; with 0.5 at 60 fps it reads about 30.
        timeleft -= Time.deltaTime;
        ++frames;


        // A free-running counter for power tips, advanced every frame and wrapped below. The reset
        // happens only once it exceeds POWER_TIPS_FRAME_COUNT, so after this block it holds 0
        // through POWER_TIPS_FRAME_COUNT, a cycle of POWER_TIPS_FRAME_COUNT + 1 frames.
        ++_powerTipsFrameIndex;

        if(_powerTipsFrameIndex > POWER_TIPS_FRAME_COUNT)
        {
            _powerTipsFrameIndex = 0;
        }


        if(timeleft <= 0.0f)
        {
            // Reset by assignment rather than by adding updateInterval, so any overshoot below
            // zero is dropped and each sample window starts fresh.
            timeleft = updateInterval;
            currentFrameRate = frames;
            frames = 0;
        }

        // Screen shake: while shaking, every frame places the game panel at a random x/y offset of
        // up to shakeAmt either way from _shakeOrigPosition, leaving z alone. Once shakeFrameIndex
        // passes 12 the panel is put back exactly on the saved origin and shaking stops, so no
        // jittered position is left behind. A shake begun with the counter at 0 jitters for 12
        // frames and restores on the 13th.
        if(_shaking)
        {
            ++shakeFrameIndex;
            if(shakeFrameIndex > 12)
            {
                _gamePanel.transform.localPosition = _shakeOrigPosition;
                _shaking = false;
            }
            else
            {
                // The float overload of Random.Range includes both ends, so offsets span -shakeAmt
                // to shakeAmt. Each axis is drawn fresh from the saved origin every frame rather
                // than added to the last offset, so the panel does not drift.
                _gamePanel.transform.localPosition = new Vector3(_shakeOrigPosition.x + UnityEngine.Random.Range(-shakeAmt, shakeAmt),
                    _shakeOrigPosition.y + UnityEngine.Random.Range(-shakeAmt, shakeAmt), _shakeOrigPosition.z);  
            }
        }

        bool flag = false;


        if(flag)
        {
            Debug.Log("GameEngine  Update  enter ");
        }

        // Cleared at the top of every frame, before StageManager and the board logic run, so a
        // true value seen later refers only to the current frame.
        DestroyCubeCurrentFrameFlag = false;

        // StageManager gets its per-frame update here, before the deferred board checks below run.
        StageManager.GetInstance().Update();

        // Deferred no-move check: the counter grows only on frames where neither a musk nor a cube
        // is moving, and those frames need not be consecutive. After more than
        // PENDING_CHECK_FRAME_GAP such still frames, the flag is dropped and the board is judged
        // once. The counter is not reset here, so whoever raises the flag must zero it, as the
        // view-window arrival below does.
        if(_pendingCheckIfCanSwitch)
        {
            if(HaveMuskMoving() == false && HaveMovingCubes() == false)
            {
                ++_pendingCheckFrameIndex;
            }

            if(_pendingCheckFrameIndex > PENDING_CHECK_FRAME_GAP)
            {
                _pendingCheckIfCanSwitch = false;

                // When CheckDisappearAll returns true, nothing else happens. Only a false result
                // leads to the switch test, and only a board with no possible switch is reshuffled
                // through GameReinit.
                if(CheckDisappearAll())
                {
                }
                else
                {
                    if(CheckIfCanSwitch() == false)
                    {
                        //clear it
                        GameReinit();
                    }
                }
                
            }
        }

        // Deferred empty-cell pass: the counter advances only on frames with no musk moving. Once
        // it exceeds 8 (nine such frames when it starts at 0), the flag is cleared and
        // CheckEmptyCubeAll runs once.
        if(_pendingCheckEmpty)
        {
            if(HaveMuskMoving() == false)
            {
                ++_pendingCheckEmptyFrameIndex;
            }

            if(_pendingCheckEmptyFrameIndex > 8)
            {
                _pendingCheckEmpty = false;
                CheckEmptyCubeAll();
            }
        }


        // Training advance: counts frames with no moving cubes. Once the count exceeds 10, the
        // flag is dropped and MessageWindow moves to its next training step, so a step is never
        // advanced while cubes are still sliding.
        if(_checkTraningPending && HaveMovingCubes() == false)
        {
            ++_checkTraningPendingFrameIndex;

            if(_checkTraningPendingFrameIndex > 10)
            {
                _checkTraningPending = false;
                MessageWindow.GetInstance().CheckNextTrainingStep();
            }
        }




        // Shuffle sequence keyed on exact counter values: value 1 plays a sound and shows the
        // NoMatch1 banner, and value 60 swaps cube positions and hands over to the
        // WaitForCheckNewReinit coroutine. Every other value does nothing here, and the flag is
        // not cleared in this block. The counter must therefore restart from 0 for a new shuffle
        // to show the banner again.
        if(_gameNewReinitFlaging)
        {

            ++_gameNewReinitFrameIndex;


            if(_gameNewReinitFrameIndex == 1)
            {
                MusicManager.GetInstance().PlaySE(31, 30, 3);

                // The banner is parented to the power panel and starts at zero scale. Its local
                // position subtracts the panel's own local position, so it lands at (320, 420) in
                // the panel's parent space as long as the panel is unscaled and unrotated; the z
                // of -10 separates it from the panel plane.
                GameObject victory = Instantiate(victorySpritePrefab);


                victory.transform.parent = _powerPanel.transform;
                victory.transform.localScale = new Vector3(0.0f, 0.0f, 0.0f);
                victory.transform.localPosition = new Vector3(320.0f - _powerPanel.transform.localPosition.x, 
                    420.0f - _powerPanel.transform.localPosition.y, -10.0f);


                // Configures the banner's animation script: the sprite it shows, its draw depth, a
                // vertical offset for its entrance and its duration. The prefab must carry a
                // SpriteUpInDownOut1 component, or the cast gives null and the next line throws.
                SpriteUpInDownOut1 usbf = (SpriteUpInDownOut1)victory.GetComponent(typeof(SpriteUpInDownOut1));
                usbf.SpriteName = "NoMatch1";
                usbf.Depth = 34;
                usbf.InYOffsetPos = 80;
                usbf.LastTime = 0.8f; 
            }
            if(_gameNewReinitFrameIndex == 60)
            {
                // Scratch map for the shuffle, covering only the ten rows from
                // _currentWindowStartRow. Code -1 marks a movable cube not yet paired, -2 and -3
                // mark cells left alone, and any value of 0 or more is the packed coordinate of
                // the partner this cube will swap with. The array is sized [row, colum], so
                // _currentWindowStartRow + 10 must not exceed row; that holds after a slide
                // finishes, because row is then set to exactly that sum.
                int[,] source_info = new int[row, colum];

                // Incremented once for every shuffle pass that reaches the swapping step.
                reinitTryTimes++;

                // First pass: marks each window cell as empty, excluded by IsCubeCanReinit, or a
                // movable candidate.
                for(int i = _currentWindowStartRow; i < _currentWindowStartRow + 10; ++i)
                {
                    for(int j = 0; j < colum; ++j)
                    {
                        source_info[i, j] = -1;

                        if(_cubeData[i, j] == null)
                        {
                            source_info[i, j] = -2; //EMPTY;
                        }
                        else
                        {
                            var gameCube = (GameCube)_cubeData[i, j].GetComponent(typeof(GameCube));
                            if(IsCubeCanReinit(gameCube) == false)
                            {
                                source_info[i, j] = -3; //Cannot be reinited
                            }
                        }

                    }
                }



                // Second pass: for each candidate still at -1, searches for another unpaired
                // candidate, starting from a random window cell. The pair is recorded in both
                // cells, so the two cubes will trade places.
                for(int i = _currentWindowStartRow; i < _currentWindowStartRow + 10; ++i)
                {
                    for(int j = 0; j < colum; ++j)
                    {
                        if(source_info[i, j] == -2)
                        {
                            continue;
                        }
                        if(source_info[i, j] == -3)
                        {
                            continue;
                        }
                        if(source_info[i, j] >= 0)
                        {
                            continue;
                        }

                        var gameCube = (GameCube)_cubeData[i, j].GetComponent(typeof(GameCube));
                        if(IsCubeCanReinit(gameCube))
                        {

                            
                            // The int overload of Random.Range excludes the maximum, so r falls
                            // inside the ten window rows and c inside 0 to colum - 1.
                            int r = UnityEngine.Random.Range(_currentWindowStartRow, _currentWindowStartRow + 10);
                            int c = UnityEngine.Random.Range(0, colum);

                            bool flag_find = false;

                            // Walks the window in row-major order from the random start: column
                            // first, wrapping to the next row after the last column, and from the
                            // bottom window row back to _currentWindowStartRow. With colum 9 and
                            // the window starting at row 5, a step from (14, 8) goes to (5, 0),
                            // and at most 89 further cells are looked at.
                            for(int k = 0; k < 10 * colum - 1; ++k)
                            {
                                ++c;
                                if(c >= colum)
                                {
                                    c = 0;
                                    ++r;
                                    if(r >= _currentWindowStartRow + 10)
                                    {
                                        r = _currentWindowStartRow;
                                    }
                                }

                                // Only a cell still marked -1 can become a partner. The cell
                                // itself, empty or excluded cells, and cells already paired (0 or
                                // more) are passed over.
                                if(r == i && c == j) continue;
                                if(source_info[r, c] == -2) continue;
                                if(source_info[r, c] == -3) continue;
                                if(source_info[r, c] == -4) continue;
                                if(source_info[r, c] >= 0) continue;

                                gameCube = (GameCube)_cubeData[r, c].GetComponent(typeof(GameCube));

                                if(IsCubeCanReinit(gameCube))
                                {
                                    // Each cell stores its partner packed as rowIndex * row +
                                    // column. With row 15, pairing (3, 2) with (7, 5) stores 47 in
                                    // (7, 5) and 110 in (3, 2); the third pass unpacks 110 as 110
                                    // / 15 = 7 and 110 % 15 = 5. The unpacking gives back the
                                    // column exactly only while the column is smaller than row.
                                    source_info[r, c] = i * row + j;
                                    source_info[i, j] = r * row + c;
                                    flag_find = true;
                                    break;
                                }
                            }

                            // A candidate for which no free partner turns up keeps -1, and the
                            // third pass does not move it.
                            if(flag_find == false)
                            {
                                i = j = 30;
                            }

                        }
                    }
                }

                // Third pass: each paired cube is given its partner's coordinate and starts its
                // fly animation. Both ends of a pair carry an entry, so both cubes move and the
                // two swap places; a cube whose partner's entry is negative is skipped.
                for(int i = _currentWindowStartRow; i < _currentWindowStartRow + 10; ++i)
                {
                    for(int j = 0; j < colum; ++j)
                    {
                        if(source_info[i, j] >= 0)
                        {
                            var gameCube = (GameCube)_cubeData[i, j].GetComponent(typeof(GameCube));
                            if(source_info[source_info[i, j] / row, source_info[i, j] % row] < 0)
                            {
                                continue;
                            }
                            gameCube.SetGameCoordinate(source_info[i, j] / row, source_info[i, j] % row);
                            gameCube.StartReinitFly();
                        }
                    }
                }



                // Started by name, so Unity looks up a coroutine method called
                // WaitForCheckNewReinit on this component. Renaming that method without updating
                // the string stops the follow-up from running.
                StartCoroutine("WaitForCheckNewReinit");

            }
        }

        // Shrink-swap-grow shuffle driven by _gameReinitFrameIndex. Below GAME_REINIT_FRAME_COUNT
        // all cubes shrink by 1/30 per frame; at exactly that count ReinitCubesTypes gives them
        // new types. Up to twice the count they grow back by 1/30 per frame, nothing happens until
        // three times the count, and then scale is forced to 1 and the board is checked. With a
        // count of 30, scale goes from 29/30 down to 1/30, types swap at 30, scale grows back to
        // 29/30 by frame 59, and the sequence finishes at 90.
        if(_gameReinitFlaging)
        {

            ++_gameReinitFrameIndex;

            if(_gameReinitFrameIndex < GAME_REINIT_FRAME_COUNT)
            {
                // The divisor is a fixed 30, not the frame constant, so the scale only nears zero
                // before the type swap when GAME_REINIT_FRAME_COUNT is about 30. A count of 20
                // would stop shrinking at 1 - 19/30, about 0.37.
                SetAllCubesScale(1.0f - _gameReinitFrameIndex * 1.0f / 30.0f);
            }
            else
            {
                if(_gameReinitFrameIndex == GAME_REINIT_FRAME_COUNT)
                {
                    ReinitCubesTypes();

                }
                else
                {
                    if(_gameReinitFrameIndex < GAME_REINIT_FRAME_COUNT * 2)
                    {
                        SetAllCubesScale((_gameReinitFrameIndex - GAME_REINIT_FRAME_COUNT) * 1.0f / 30.0f);
                    }
                    else
                    {
                        if(_gameReinitFrameIndex >= GAME_REINIT_FRAME_COUNT * 3)
                        {
                            SetAllCubesScale(1.0f);
                            _gameReinitFlaging = false;
                            // Same follow-up as the deferred check: a board CheckDisappearAll
                            // accepts is left alone; otherwise a board with no possible switch
                            // starts another reinit.
                            if(CheckDisappearAll())
                            {
                            }
                            else
                            {
                                if(CheckIfCanSwitch() == false)
                                {
                                    Debug.Log("There is no swich you can do. Should restart this game!!! again");
                                    GameReinit();
                                }
                            }

                            // Restarting the idle timer here keeps the four-second hint in the
                            // playing block from firing right after the shuffle.
                            lastMatchTime = DateTime.Now;
                        }
                    }
                }
            }
        }

        // Super-power wait: nothing counts while a child named SuperPower is still under the game
        // panel. Once it is gone, more than 5 frames of its absence clear the flag; those frames
        // need not be consecutive, and the counter is not reset here.
        if(_superPowerFlag)
        {
            if(_gamePanel.transform.Find("SuperPower") == null)
            {
                ++_superPowerFrameIndex;
                if(_superPowerFrameIndex > 5)
                {
                    var childCount = _gamePanel.transform.childCount;

                    _superPowerFlag = false;
                }
            }
        }

        // View-window slide: moves the game panel vertically toward y = -_currentWindowStartRow *
        // tileHeight, at a speed in units per second that eases in and out.
        if(_viewWindowSlipping)
        {
            float y = -_currentWindowStartRow * tileHeight;

            // dy is this frame's step; at the 240 cap and 60 fps it comes to 4 units per frame.
            float dy = viewWindowSpeed * Time.deltaTime;

            // Within 150 units of the target, the speed drops by 2 each frame down to 100;
            // otherwise it rises by 2 each frame up to 240. The change is per frame, not per
            // second, so the ramp completes faster at higher frame rates.
            if(Mathf.Abs(_gamePanel.transform.localPosition.y - y) <= 150.0f)
            {
                viewWindowSpeed -= 2.0f;
                if(viewWindowSpeed < 100.0f) viewWindowSpeed = 100.0f;
            }
            else
            {
                viewWindowSpeed += 2.0f;
                if(viewWindowSpeed > 240.0f) viewWindowSpeed = 240.0f;
            }


            // Snapping once the remaining gap is no larger than the step keeps the panel from
            // overshooting and oscillating around the target.
            if(Mathf.Abs(_gamePanel.transform.localPosition.y - y) <= dy)
            {
                SetViewWindowByY(y);
                _viewWindowSlipping = false;
                // Only the first completed slide marks initialization finished; the idle hint in
                // the playing block stays off until this is set.
                if(gameInitFinished == false)
                {
                    gameInitFinished = true;
                    lastMatchTime = DateTime.Now;
                }

                // After arrival, row becomes one past the last visible row, making the ten window
                // rows the end of the grid's row range. The calls that follow run with this new
                // bound.
                row = _currentWindowStartRow + 10;

                DestoryCubesAboveRow();

                CheckEmptyCubeAll();

                // The resting panel position is saved only after SetViewWindowByY has snapped it
                // exactly onto the target.
                _orignalPosition = _gamePanel.transform.localPosition;

                GameTopBannerView.GetInstance().UpdateTargetObj();

                // The board is checked at once and also re-queued for the deferred check above.
                // That check runs again after PENDING_CHECK_FRAME_GAP frames with nothing moving,
                // so it also sees the board once anything set moving by these calls has stopped.
                CheckDisappearAll();

                if(CheckIfCanSwitch() == false)
                {
                    GameReinit();
                }

                _pendingCheckIfCanSwitch = true;
                _pendingCheckFrameIndex = 0;         


                UpdateAllCubesPowerTips();

                lastMatchTime = DateTime.Now;
            }
            else
            {
                // A panel below the target moves up by dy, otherwise down by dy; only upward
                // motion can trigger the power-fruit check.
                if(_gamePanel.transform.localPosition.y < y)
                {
                    // C# % keeps the sign of the dividend, so for a negative y the remainder lies
                    // between -tileHeight and 0. The call fires on the step that carries that
                    // remainder from -60 or below to above -60. With a tileHeight of 80, y = -222
                    // gives -62 and, after a step of 4, -218 gives -58; CheckPowerFruitFlyAgain
                    // then gets (int)(-222 / 80) = -2, the quotient truncated toward zero.
                    if(_gamePanel.transform.localPosition.y % tileHeight <= -60.0f)
                    {
                        if((_gamePanel.transform.localPosition.y + dy) % tileHeight > -60.0f)
                        {
                            CheckPowerFruitFlyAgain((int)(_gamePanel.transform.localPosition.y / tileHeight));
                        }
                    }

                    SetViewWindowByY(_gamePanel.transform.localPosition.y + dy);
                }
                else
                {
                    SetViewWindowByY(_gamePanel.transform.localPosition.y - dy);
                }
            }
        }

        // Deferred fruit-move check on a 14-frame cycle: at phase 7 any pigs are destroyed, and at
        // phase 0 the fruit check runs if nothing is being destroyed or moving. If the board is
        // still busy, the counter is set back to 1, so the next attempt comes 13 frames later with
        // another pig pass on the way.
        if(_pendingCheckFruitsMoveFlag)
        {
            ++_pendingCheckFruitsFrameIndex;

            if(_pendingCheckFruitsFrameIndex % 14 == 7 && HavePigs())
            {
                DestoryAllPigs();
            }

            if(_pendingCheckFruitsFrameIndex % 14 == 0)
            {
                if((DestroyingCubes == false) && (HaveMovingCubes() == false))
                {

                    CheckFruitsMoving();

                    _pendingCheckFruitsMoveFlag = false;
                }
                else
                {
                    //Recheck
                    _pendingCheckFruitsFrameIndex = 1;
                }

            }
        }

        // While cubes are being destroyed, this phase owns the frame and returns before everything
        // below. The test on destroyingCubesFrameIndex % 1 is true for every value, so
        // destroyingCubesLastIndex rises each frame. Once it exceeds 2, destroyingTime is stamped
        // and DestroyingCubesStopCo is started by name.
        if(destroyingCubesFlag)
        {
            if(destroyingCubesFrameIndex % 1 == 0)
            {
                ++destroyingCubesLastIndex;
                if(destroyingCubesLastIndex > 2)
                {
                    destroyingTime = DateTime.Now;
                    StartCoroutine("DestroyingCubesStopCo");
                }
            }

            ++destroyingCubesFrameIndex;

            return;
        }


        // End-of-stage splash: acts only on every 20th value of _splashTimeIndex, and only when no
        // cube is moving and no power is splashing. Each pass first fires power cubes; when
        // InvokeAllPowerCubes returns false, leftover moves become bullets worth 2000 points each.
        // With 9 moves, one pass might spend 3 leaving 6, the next 4 leaving 2, then the last 2
        // together. The pass after that, with 0 moves and a still board, ends splash time and
        // reports victory.
        if(_splashTime)
        {
            if(_splashTimeIndex % 20 == 0 && HaveMovingCubes() == false && HavePowerSplashing() == false)
            {
                // The score multiplier goes back to 1 on every active splash pass, before any
                // power cube fires.
                scoreFactor = 1;

                if(InvokeAllPowerCubes() == false)
                {
                    int i = 0;

                    if(StageManager.GetInstance().StageMoves <= 0)
                    {
                        if(HaveMovingCubes() == false)
                        {
                            _splashTime = false;
                            GameView.GetInstance().StageVictory();
                        }
                    }
                    else if(StageManager.GetInstance().StageMoves <= 4)
                    {
                        ResetBackgroundBlockFlags();

                        // Post-decrement loop: it tests the old value, so it runs exactly
                        // StageMoves times; with 3 moves, i is 2, 1 and 0 inside the body.
                        for(i = StageManager.GetInstance().StageMoves; i-- > 0; )
                        {
                            int row, col;
                            // Each bullet gets its own random fruit target from GetARandomFruit;
                            // inside this block the local row hides the row field.
                            GetARandomFruit(out row, out col);

                            GameObject scoreFlyTag = Instantiate(splashTimeBulletPrefab);

                            scoreFlyTag.transform.parent = _powerPanel.transform;
                            scoreFlyTag.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                            // Bullets start at the top banner's world position, pulled along z by
                            // EFFECT_Z_OFFSET, and are parented to the power panel.
                            scoreFlyTag.transform.position = new Vector3(GameTopBannerView.GetInstance().transform.position.x,
                                GameTopBannerView.GetInstance().transform.position.y, 
                                GameTopBannerView.GetInstance().transform.position.z - EFFECT_Z_OFFSET);

                            scoreFlyTag.name = "powerTag";

                            SplashTimeBulletScript splashTimeScript = (SplashTimeBulletScript)scoreFlyTag.GetComponent(typeof(SplashTimeBulletScript));

                            splashTimeScript.SetTarget(row, col);

                            GameView.GetInstance().AddScore(2000);
                        }

                        // With at most four moves left, all are spent at once, so StageMoves is
                        // zeroed and the banner refreshed. The next pass then takes the zero-moves
                        // branch.
                        StageManager.GetInstance().StageMoves = 0;

                        GameTopBannerView.GetInstance().UpdateMoves();
                    }
                    else
                    {
                        ResetBackgroundBlockFlags();

                        // The int overload excludes the maximum, so 2, 3 or 4 moves are spent this
                        // pass. This branch only runs with more than 4 moves left, so StageMoves
                        // stays at 1 or more afterwards.
                        i = UnityEngine.Random.Range(2, 5);
                        StageManager.GetInstance().StageMoves -= i;
                        GameTopBannerView.GetInstance().UpdateMoves();

                        for(; i-- > 0; )
                        {
                            int row, col;
                            GetARandomFruit(out row, out col);

                            GameObject scoreFlyTag = Instantiate(splashTimeBulletPrefab);

                            scoreFlyTag.transform.parent = _powerPanel.transform;
                            scoreFlyTag.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                            scoreFlyTag.transform.position = new Vector3(GameTopBannerView.GetInstance().transform.position.x,
                                GameTopBannerView.GetInstance().transform.position.y, 
                                GameTopBannerView.GetInstance().transform.position.z - EFFECT_Z_OFFSET);


                            SplashTimeBulletScript splashTimeScript = (SplashTimeBulletScript)scoreFlyTag.GetComponent(typeof(SplashTimeBulletScript));

                            splashTimeScript.SetTarget(row, col);

                            GameView.GetInstance().AddScore(2000);
                        }
                    }
                }
            }

            ++_splashTimeIndex;

            return;
        }

        // Time bonus countdown: every _timeBonusFrameGap frames, one second of remaining time is
        // consumed. The clock is given timeLimit * 1000 - _timeBonusValue * 1000 milliseconds, so
        // with timeLimit 60 and 15 seconds left it receives 45000. Both _timeBonusFrameGap and
        // _timeBonusStep must be non-zero, since an integer % by zero throws.
        if(_timeBonus)
        {
            ++_timeFrameIndex;
            if(_timeFrameIndex % _timeBonusFrameGap == 0)
            {
                if(_timeBonusValue > 0)
                {
                    GameClock.GetInstance().UpdateTimeEx(timeLimit * 1000 - _timeBonusValue * 1000, timeLimit);   

                    // A coin is added when the remaining value is a multiple of _timeBonusStep,
                    // checked before the decrement; with 15 left and a step of 5, the values 15,
                    // 10 and 5 pay out, three coins. The sound plays only on payouts that also
                    // land on a multiple of 20 frames.
                    if(_timeBonusValue % _timeBonusStep == 0)
                    {
                        if(_timeFrameIndex % 20 == 0)
                        {
                            MusicManager.GetInstance().PlaySE(18, 30, 2);
                        }

                        UserManager.GetInstance().AddCorns(1);
                    }

                    --_timeBonusValue;
                }
                else
                {
                    // When the remaining value reaches 0, the countdown stops and GameView is told
                    // the clear sequence has finished.
                    _timeBonus = false;
                    GameView.GetInstance().NotifyGameClearFinish();
                }
            }

            return;
        }

        // Game clear: on every even value of _gameClearIndex, the next cube in allCubes is told to
        // fall. The counter stops after passing GAME_CLEAR_FRAME_COUNTS, so at most
        // GAME_CLEAR_FRAME_COUNTS / 2 + 1 cubes fall (rounded down). The time bonus then starts
        // with its counter at 0.
        if(_gameClear)
        {
            if((_gameClearIndex % 2 == 0) && (_gameClearIndex / 2) < allCubes.Count)
            {
                // The entry is converted with as GameObject, and the index _gameClearIndex / 2
                // advances one cube every two frames.
                GameObject go = allCubes[_gameClearIndex / 2] as GameObject;
                GameCube gameCube_l = (GameCube)go.GetComponent(typeof(GameCube));

                gameCube_l.FallClear();

            }

            ++_gameClearIndex;

            if(_gameClearIndex > GAME_CLEAR_FRAME_COUNTS)
            {
                _gameClear = false;

                _timeBonus = true;
                _timeFrameIndex = 0;
            }       

            return;
        }

        // Pending loss: in time mode, the loss is reported after three frames. Otherwise a wave
        // runs down the board first: from count 6, on every even count, each cube in row (count -
        // 6) / 2 plays SniffStageJump, and the loss is reported once the count passes 2 * (row +
        // 5) + 10. With row 12 and a count starting at 0, rows 0 to 11 jump on counts 6 to 28 and
        // StageLose fires on count 45.
        if(_pendingGameLose)
        {
            if(timeMode)
            {
                ++_pendingFrameCount;

                if(_pendingFrameCount > 2)
                {
                    _pendingGameLose = false;

                    GameView.GetInstance().StageLose();
                }
            }
            else
            {
                ++_pendingFrameCount;

                if(_pendingFrameCount >= 6 && (_pendingFrameCount % 2 == 0))
                {

                    int index = (_pendingFrameCount - 6) / 2;
                    // The range check keeps the wave inside the grid; counts past the last row do
                    // nothing until the deadline.
                    if(index >= 0 && index <= row - 1)
                    {
                        for(int i = 0; i < colum; ++i)
                        {
                            if(_cubeData[index, i] != null)
                            {
                                GameCube gameCube = (GameCube)_cubeData[index, i].GetComponent(typeof(GameCube));

                                gameCube.SniffStageJump();
                            }
                        }
                    }
                }


                if(_pendingFrameCount > 2 * (row + 5) + 10)
                {
                    _pendingGameLose = false;

                    GameView.GetInstance().StageLose();
                }
            }

            if(flag)
            {
                Debug.Log("GameEngine  Update   pending game lose  returned");
            }

            return;
        }

        // Pending victory: the counter advances only on frames with no moving cubes, and the
        // dialog coroutine starts on a still frame where the count is even. Starting from 0, the
        // first still frame makes it 1 and the second makes it 2, so two still frames are needed.
        if(_pendingGameVictory)
        {
            if(HaveMovingCubes() == false)
            {
                ++_pendingFrameCount;
            }

            if(_pendingFrameCount % 2 == 0 && HaveMovingCubes() == false)
            {
                _pendingGameVictory = false;

                StartCoroutine("ShowVictoryDialogCo");
            }

            return;
        }

        // While paused, the clock, idle hint, initialization and birth queue below are all
        // skipped.
        if(_gamePause)
        {
            if(flag)
            {
                Debug.Log("GameEngine  Update   _gamePause  returned");
            }

            return;
        }

        // Stage clock: elapsed time comes from the wall clock, DateTime.Now minus _gameStartTime,
        // not from Time.deltaTime, so it ignores Time.timeScale and frame rate. timeLimit is in
        // seconds and compared after multiplying by 1000; running past it calls GamePause and then
        // MessageWindow's StageFailed.
        if(_gamePlaying && !_gamePause && !_timeBonus && !_pendingGameVictory && !_gameClear && !_gamePendingV)
        {
            DateTime dt = DateTime.Now;
            TimeSpan timeSpan = dt.Subtract(_gameStartTime);
            double mTime = timeSpan.TotalMilliseconds;

            GameClock.GetInstance().UpdateTime(mTime, timeLimit);

            if(mTime > timeLimit * 1000)
            {
                Debug.Log("GameEngine ||||| time out");
                GamePause();
                MessageWindow.GetInstance().StageFailed();
            }

            // Idle hint: after more than four seconds without a match, once initialization has
            // finished and no training, pause or message window is open, a hint is tried. If
            // ShowHintEx returns false, a board with no possible switch is reshuffled.
            // lastMatchTime is then set to now, so the next attempt comes at least four seconds
            // later even if no hint appeared.
            timeSpan = dt.Subtract(lastMatchTime);
            mTime = timeSpan.TotalMilliseconds;

            if(mTime > 4000.0  && gameInitFinished 
               && MessageWindow.GetInstance().IsTrainingWindowOn() == false
               && MessageWindow.GetInstance().IsPauseWindowShow() == false
               && MessageWindow.GetInstance().IsMessageWindowOn() == false
            )
            {
                if(ShowHintEx() == false)
                {
                    if(CheckIfCanSwitch() == false)
                    {
                        GameReinit();
                    }
                }

                lastMatchTime = dt;
            }
        }

        // Board build: the modulo-1 test passes on every frame, so each frame in the initializing
        // state runs the loop below for colum cells. The cursor (_gameInitIndexX, _gameInitIndexY)
        // is a row/column pair advanced in row-major order at the end of each iteration; a frame
        // that starts at column 0 therefore builds exactly one row, and the loop index i only
        // counts iterations.
        if(InState(GameCubeView.WaitingState.GWS_INITIALIZING))
        {
            if(_gameInitFrameIndex % 1 == 0)
            {
                for(int i = 0; i < colum; ++i)
                {


                    // Walls and blank no-cube cells, plain or with any mud level, get no cube;
                    // every other cell gets one.
                    if(!StageManager.GetInstance().BackgroundBlockWall(_gameInitIndexX, _gameInitIndexY)
                        && !StageManager.GetInstance().BackgroundBlockBlankNoCube(_gameInitIndexX, _gameInitIndexY)
                        && !StageManager.GetInstance().BackgroundBlankNoCubeMud1(_gameInitIndexX, _gameInitIndexY)
                        && !StageManager.GetInstance().BackgroundBlankNoCubeMud2(_gameInitIndexX, _gameInitIndexY)
						&& !StageManager.GetInstance().BackgroundBlankNoCubeMud3(_gameInitIndexX, _gameInitIndexY)
						&& !StageManager.GetInstance().BackgroundBlankNoCubeMud4(_gameInitIndexX, _gameInitIndexY)
						)
                    {
                        // Type selection starts from a random type, which a long series of
                        // independent checks then overrides in a fixed order. Where several checks
                        // match, the last assignment wins, so reordering these blocks changes
                        // which marker takes priority.
                        int initialType = GenerateRandomType(_gameInitIndexX, _gameInitIndexY);

                        // Carrot and gather-diamond stages: on the top row, while GetStageKeyNum
                        // is 0 or less, the cell at column _nextDiamondPos is forced to type 64.
                        // The current diamond count then rises by one and the left count falls by
                        // one. A cell that already rolled 64 is left as it is and not counted
                        // here.
                        if(StageManager.GetInstance().StageMode == (int)StageManager.StageType.EStage_Carrot
                           || StageManager.GetInstance().IsGatherDiamond()
                        )
                        {                        
                            if(_gameInitIndexX == StageManager.GetInstance().GetToppestRow()
                               && StageManager.GetInstance().GetStageKeyNum() <= 0
							   && _gameInitIndexY == _nextDiamondPos
                               && initialType != 64
                            )
                            {
                                Debug.Log("===== Generate a diamond on first row!");
                                initialType = 64;

                                ++_currentDiamondNum;
                                --_leftDiamondNum;
                            }
                        }

                        // For stages 1, 2, 325, 561, 605 and 621, while not yet marked trained,
                        // the random type is replaced from that stage's fixed table, indexed [row,
                        // column]. The background checks after this still override it.
                        if(UserManager.GetInstance().Stage == 1 && !MessageWindow.GetInstance().IsStageTrained(1))
                        {
                            initialType = stage1[_gameInitIndexX, _gameInitIndexY];
                        }
                        if(UserManager.GetInstance().Stage == 2 && !MessageWindow.GetInstance().IsStageTrained(2))
                        {
                            initialType = stage2[_gameInitIndexX, _gameInitIndexY];
                        }
                        if(UserManager.GetInstance().Stage == 325 && !MessageWindow.GetInstance().IsStageTrained(325))
                        {
                            initialType = stage325[_gameInitIndexX, _gameInitIndexY];
                        }
                        if(UserManager.GetInstance().Stage == 561 && !MessageWindow.GetInstance().IsStageTrained(561))
                        {
                            initialType = stage561[_gameInitIndexX, _gameInitIndexY];
                        }
                        if(UserManager.GetInstance().Stage == 605 && !MessageWindow.GetInstance().IsStageTrained(605))
                        {
                            initialType = stage605[_gameInitIndexX, _gameInitIndexY];
                        }
                        if(UserManager.GetInstance().Stage == 621 && !MessageWindow.GetInstance().IsStageTrained(621))
                        {
                            initialType = stage621[_gameInitIndexX, _gameInitIndexY];
                        }

                        // Cloud walls, plain or over mud, become type 96 here and 97 and 98 in the
                        // next two groups. The marker in StageManager is rewritten to its mud
                        // level, tested in order 1 to 4 with the first match deciding, or to blank
                        // when there is no mud.
                        if(StageManager.GetInstance().BackgroundCloudWall1(_gameInitIndexX, _gameInitIndexY)
                           || StageManager.GetInstance().BackgroundCloudWall1Mud1(_gameInitIndexX, _gameInitIndexY)
						   || StageManager.GetInstance().BackgroundCloudWall1Mud2(_gameInitIndexX, _gameInitIndexY)
						   || StageManager.GetInstance().BackgroundCloudWall1Mud3(_gameInitIndexX, _gameInitIndexY)
						   || StageManager.GetInstance().BackgroundCloudWall1Mud4(_gameInitIndexX, _gameInitIndexY)
						)
                        {
                            initialType = 96;
                            
                            if(StageManager.GetInstance().BackgroundCloudWall1Mud1(_gameInitIndexX, _gameInitIndexY))
                            {
                                StageManager.GetInstance().SetBackgroundMud1(_gameInitIndexX, _gameInitIndexY);
                            }
                            else if(StageManager.GetInstance().BackgroundCloudWall1Mud2(_gameInitIndexX, _gameInitIndexY))
							{
							    StageManager.GetInstance().SetBackgroundMud2(_gameInitIndexX, _gameInitIndexY);
							}
                            else if(StageManager.GetInstance().BackgroundCloudWall1Mud3(_gameInitIndexX, _gameInitIndexY))
							{
							    StageManager.GetInstance().SetBackgroundMud3(_gameInitIndexX, _gameInitIndexY);
							}
                            else if(StageManager.GetInstance().BackgroundCloudWall1Mud4(_gameInitIndexX, _gameInitIndexY))
							{
							    StageManager.GetInstance().SetBackgroundMud4(_gameInitIndexX, _gameInitIndexY);
							}
                            else
                            {   
                                StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
                            }
                        }

                        if(StageManager.GetInstance().BackgroundCloudWall2(_gameInitIndexX, _gameInitIndexY)
						   || StageManager.GetInstance().BackgroundCloudWall2Mud1(_gameInitIndexX, _gameInitIndexY)
						   || StageManager.GetInstance().BackgroundCloudWall2Mud2(_gameInitIndexX, _gameInitIndexY)
						   || StageManager.GetInstance().BackgroundCloudWall2Mud3(_gameInitIndexX, _gameInitIndexY)
						   || StageManager.GetInstance().BackgroundCloudWall2Mud4(_gameInitIndexX, _gameInitIndexY)
						)
                        {
                            initialType = 97;

						    if(StageManager.GetInstance().BackgroundCloudWall2Mud1(_gameInitIndexX, _gameInitIndexY))
						    {
						        StageManager.GetInstance().SetBackgroundMud1(_gameInitIndexX, _gameInitIndexY);
						    }
						    else if(StageManager.GetInstance().BackgroundCloudWall2Mud2(_gameInitIndexX, _gameInitIndexY))
						    {
						        StageManager.GetInstance().SetBackgroundMud2(_gameInitIndexX, _gameInitIndexY);
						    }
						    else if(StageManager.GetInstance().BackgroundCloudWall2Mud3(_gameInitIndexX, _gameInitIndexY))
						    {
						        StageManager.GetInstance().SetBackgroundMud3(_gameInitIndexX, _gameInitIndexY);
						    }
						    else if(StageManager.GetInstance().BackgroundCloudWall2Mud4(_gameInitIndexX, _gameInitIndexY))
						    {
						        StageManager.GetInstance().SetBackgroundMud4(_gameInitIndexX, _gameInitIndexY);
						    }
						    else
						    {   
						        StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
						    }
                        }

                        if(StageManager.GetInstance().BackgroundCloudWall3(_gameInitIndexX, _gameInitIndexY)
						   || StageManager.GetInstance().BackgroundCloudWall3Mud1(_gameInitIndexX, _gameInitIndexY)
						   || StageManager.GetInstance().BackgroundCloudWall3Mud2(_gameInitIndexX, _gameInitIndexY)
						   || StageManager.GetInstance().BackgroundCloudWall3Mud3(_gameInitIndexX, _gameInitIndexY)
						   || StageManager.GetInstance().BackgroundCloudWall3Mud4(_gameInitIndexX, _gameInitIndexY)
						)
                        {
                            initialType = 98;
                            

						    if(StageManager.GetInstance().BackgroundCloudWall3Mud1(_gameInitIndexX, _gameInitIndexY))
						    {
						        StageManager.GetInstance().SetBackgroundMud1(_gameInitIndexX, _gameInitIndexY);
						    }
						    else if(StageManager.GetInstance().BackgroundCloudWall3Mud2(_gameInitIndexX, _gameInitIndexY))
						    {
						        StageManager.GetInstance().SetBackgroundMud2(_gameInitIndexX, _gameInitIndexY);
						    }
						    else if(StageManager.GetInstance().BackgroundCloudWall3Mud3(_gameInitIndexX, _gameInitIndexY))
						    {
						        StageManager.GetInstance().SetBackgroundMud3(_gameInitIndexX, _gameInitIndexY);
						    }
						    else if(StageManager.GetInstance().BackgroundCloudWall3Mud4(_gameInitIndexX, _gameInitIndexY))
						    {
						        StageManager.GetInstance().SetBackgroundMud4(_gameInitIndexX, _gameInitIndexY);
						    }
						    else
						    {   
						        StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
						    }
                        }

                        // Mushrooms 1 to 5, plain or over mud, become types 8 to 12 in turn, with
                        // the same mud-or-blank rewrite of the background as the cloud walls.
                        if(StageManager.GetInstance().BackgroundMushroom1(_gameInitIndexX, _gameInitIndexY)
                           || StageManager.GetInstance().BackgroundBlankMushroom1Mud1(_gameInitIndexX, _gameInitIndexY)
						   || StageManager.GetInstance().BackgroundBlankMushroom1Mud2(_gameInitIndexX, _gameInitIndexY)
						   || StageManager.GetInstance().BackgroundBlankMushroom1Mud3(_gameInitIndexX, _gameInitIndexY)
						   || StageManager.GetInstance().BackgroundBlankMushroom1Mud4(_gameInitIndexX, _gameInitIndexY)
						)
                        {
                            initialType = 8;
                            

							if(StageManager.GetInstance().BackgroundBlankMushroom1Mud1(_gameInitIndexX, _gameInitIndexY))
							{
							    StageManager.GetInstance().SetBackgroundMud1(_gameInitIndexX, _gameInitIndexY);
							}
							else if(StageManager.GetInstance().BackgroundBlankMushroom1Mud2(_gameInitIndexX, _gameInitIndexY))
							{
							    StageManager.GetInstance().SetBackgroundMud2(_gameInitIndexX, _gameInitIndexY);
							}
							else if(StageManager.GetInstance().BackgroundBlankMushroom1Mud3(_gameInitIndexX, _gameInitIndexY))
							{
							    StageManager.GetInstance().SetBackgroundMud3(_gameInitIndexX, _gameInitIndexY);
							}
							else if(StageManager.GetInstance().BackgroundBlankMushroom1Mud4(_gameInitIndexX, _gameInitIndexY))
							{
							    StageManager.GetInstance().SetBackgroundMud4(_gameInitIndexX, _gameInitIndexY);
							}
							else
							{   
							    StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
							}
                        }

                        if(StageManager.GetInstance().BackgroundMushroom2(_gameInitIndexX, _gameInitIndexY)
						   || StageManager.GetInstance().BackgroundBlankMushroom2Mud1(_gameInitIndexX, _gameInitIndexY)
						   || StageManager.GetInstance().BackgroundBlankMushroom2Mud2(_gameInitIndexX, _gameInitIndexY)
						   || StageManager.GetInstance().BackgroundBlankMushroom2Mud3(_gameInitIndexX, _gameInitIndexY)
						   || StageManager.GetInstance().BackgroundBlankMushroom2Mud4(_gameInitIndexX, _gameInitIndexY)
						)
                        {
                            initialType = 9;
                            

						    if(StageManager.GetInstance().BackgroundBlankMushroom2Mud1(_gameInitIndexX, _gameInitIndexY))
						    {
						        StageManager.GetInstance().SetBackgroundMud1(_gameInitIndexX, _gameInitIndexY);
						    }
						    else if(StageManager.GetInstance().BackgroundBlankMushroom2Mud2(_gameInitIndexX, _gameInitIndexY))
						    {
						        StageManager.GetInstance().SetBackgroundMud2(_gameInitIndexX, _gameInitIndexY);
						    }
						    else if(StageManager.GetInstance().BackgroundBlankMushroom2Mud3(_gameInitIndexX, _gameInitIndexY))
						    {
						        StageManager.GetInstance().SetBackgroundMud3(_gameInitIndexX, _gameInitIndexY);
						    }
						    else if(StageManager.GetInstance().BackgroundBlankMushroom2Mud4(_gameInitIndexX, _gameInitIndexY))
						    {
						        StageManager.GetInstance().SetBackgroundMud4(_gameInitIndexX, _gameInitIndexY);
						    }
						    else
						    {   
						        StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
						    }
                        }

                        if(StageManager.GetInstance().BackgroundMushroom3(_gameInitIndexX, _gameInitIndexY)
						   || StageManager.GetInstance().BackgroundBlankMushroom3Mud1(_gameInitIndexX, _gameInitIndexY)
						   || StageManager.GetInstance().BackgroundBlankMushroom3Mud2(_gameInitIndexX, _gameInitIndexY)
						   || StageManager.GetInstance().BackgroundBlankMushroom3Mud3(_gameInitIndexX, _gameInitIndexY)
						   || StageManager.GetInstance().BackgroundBlankMushroom3Mud4(_gameInitIndexX, _gameInitIndexY)
						)
                        {
                            initialType = 10;
                            

						    if(StageManager.GetInstance().BackgroundBlankMushroom3Mud1(_gameInitIndexX, _gameInitIndexY))
						    {
						        StageManager.GetInstance().SetBackgroundMud1(_gameInitIndexX, _gameInitIndexY);
						    }
						    else if(StageManager.GetInstance().BackgroundBlankMushroom3Mud2(_gameInitIndexX, _gameInitIndexY))
						    {
						        StageManager.GetInstance().SetBackgroundMud2(_gameInitIndexX, _gameInitIndexY);
						    }
						    else if(StageManager.GetInstance().BackgroundBlankMushroom3Mud3(_gameInitIndexX, _gameInitIndexY))
						    {
						        StageManager.GetInstance().SetBackgroundMud3(_gameInitIndexX, _gameInitIndexY);
						    }
						    else if(StageManager.GetInstance().BackgroundBlankMushroom3Mud4(_gameInitIndexX, _gameInitIndexY))
						    {
						        StageManager.GetInstance().SetBackgroundMud4(_gameInitIndexX, _gameInitIndexY);
						    }
						    else
						    {   
						        StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
						    }
                        }

                        if(StageManager.GetInstance().BackgroundMushroom4(_gameInitIndexX, _gameInitIndexY)
						   || StageManager.GetInstance().BackgroundBlankMushroom4Mud1(_gameInitIndexX, _gameInitIndexY)
						   || StageManager.GetInstance().BackgroundBlankMushroom4Mud2(_gameInitIndexX, _gameInitIndexY)
						   || StageManager.GetInstance().BackgroundBlankMushroom4Mud3(_gameInitIndexX, _gameInitIndexY)
						   || StageManager.GetInstance().BackgroundBlankMushroom4Mud4(_gameInitIndexX, _gameInitIndexY)
						)
                        {
                            initialType = 11;
                            

						    if(StageManager.GetInstance().BackgroundBlankMushroom4Mud1(_gameInitIndexX, _gameInitIndexY))
						    {
						        StageManager.GetInstance().SetBackgroundMud1(_gameInitIndexX, _gameInitIndexY);
						    }
						    else if(StageManager.GetInstance().BackgroundBlankMushroom4Mud2(_gameInitIndexX, _gameInitIndexY))
						    {
						        StageManager.GetInstance().SetBackgroundMud2(_gameInitIndexX, _gameInitIndexY);
						    }
						    else if(StageManager.GetInstance().BackgroundBlankMushroom4Mud3(_gameInitIndexX, _gameInitIndexY))
						    {
						        StageManager.GetInstance().SetBackgroundMud3(_gameInitIndexX, _gameInitIndexY);
						    }
						    else if(StageManager.GetInstance().BackgroundBlankMushroom4Mud4(_gameInitIndexX, _gameInitIndexY))
						    {
						        StageManager.GetInstance().SetBackgroundMud4(_gameInitIndexX, _gameInitIndexY);
						    }
						    else
						    {   
						        StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
						    }
                        }

                        if(StageManager.GetInstance().BackgroundMushroom5(_gameInitIndexX, _gameInitIndexY)
						   || StageManager.GetInstance().BackgroundBlankMushroom5Mud1(_gameInitIndexX, _gameInitIndexY)
						   || StageManager.GetInstance().BackgroundBlankMushroom5Mud2(_gameInitIndexX, _gameInitIndexY)
						   || StageManager.GetInstance().BackgroundBlankMushroom5Mud3(_gameInitIndexX, _gameInitIndexY)
						   || StageManager.GetInstance().BackgroundBlankMushroom5Mud4(_gameInitIndexX, _gameInitIndexY)
						)
                        {
                            initialType = 12;
                            

						    if(StageManager.GetInstance().BackgroundBlankMushroom5Mud1(_gameInitIndexX, _gameInitIndexY))
						    {
						        StageManager.GetInstance().SetBackgroundMud1(_gameInitIndexX, _gameInitIndexY);
						    }
						    else if(StageManager.GetInstance().BackgroundBlankMushroom5Mud2(_gameInitIndexX, _gameInitIndexY))
						    {
						        StageManager.GetInstance().SetBackgroundMud2(_gameInitIndexX, _gameInitIndexY);
						    }
						    else if(StageManager.GetInstance().BackgroundBlankMushroom5Mud3(_gameInitIndexX, _gameInitIndexY))
						    {
						        StageManager.GetInstance().SetBackgroundMud3(_gameInitIndexX, _gameInitIndexY);
						    }
						    else if(StageManager.GetInstance().BackgroundBlankMushroom5Mud4(_gameInitIndexX, _gameInitIndexY))
						    {
						        StageManager.GetInstance().SetBackgroundMud4(_gameInitIndexX, _gameInitIndexY);
						    }
						    else
						    {   
						        StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
						    }
                        }


                        // Flowers, pumpkins and honey pots each map to one fixed type and blank
                        // their marker: flower 36, pumpkins 60 to 63, and honey pots further down
                        // 87 to 89.
                        if(StageManager.GetInstance().BackgroundFlower1(_gameInitIndexX, _gameInitIndexY))
                        {
                            initialType = 36;

                            StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
                        }

                        if(StageManager.GetInstance().BackgroundPumpkin1(_gameInitIndexX, _gameInitIndexY))
                        {
                            initialType = 60;
                            
                            StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
                        }

                        if(StageManager.GetInstance().BackgroundPumpkin2(_gameInitIndexX, _gameInitIndexY))
                        {
                            initialType = 61;
                            
                            StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
                        }

                        if(StageManager.GetInstance().BackgroundPumpkin3(_gameInitIndexX, _gameInitIndexY))
                        {
                            initialType = 62;
                            
                            StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
                        }

                        if(StageManager.GetInstance().BackgroundPumpkin4(_gameInitIndexX, _gameInitIndexY))
                        {
                            initialType = 63;
                            
                            StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
                        }

                        // A key cell becomes type 64, the same type the diamond rule above forces.
                        // It moves the diamond counters the same way: one more current, one fewer
                        // left.
                        if(StageManager.GetInstance().BackgroundKey(_gameInitIndexX, _gameInitIndexY))
                        {
                            initialType = 64;
                            
                            StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);

                            GetInstance().CurrentDiamondNum = GetInstance().CurrentDiamondNum + 1;
                            --_leftDiamondNum;

                            Debug.Log("BACKGROUND_KEY ++");
                        }

                        // Key cells under cloud chains, plain or over mud, are also type 64 and
                        // counted, but their marker is not cleared here. The cloud-chain branch
                        // and the key-cloud-chain mud checks after the cube is created add the
                        // cloud and rewrite the background.
                        if(StageManager.GetInstance().BackgroundKeyCloudChain1(_gameInitIndexX, _gameInitIndexY)
                           || StageManager.GetInstance().BackgroundKeyCloudChain2(_gameInitIndexX, _gameInitIndexY)
                           || StageManager.GetInstance().BackgroundKeyCloudChain3(_gameInitIndexX, _gameInitIndexY)
						   || StageManager.GetInstance().BackgroundKeyCloudChain1Mud1(_gameInitIndexX, _gameInitIndexY)
						   || StageManager.GetInstance().BackgroundKeyCloudChain1Mud2(_gameInitIndexX, _gameInitIndexY)
						   || StageManager.GetInstance().BackgroundKeyCloudChain1Mud3(_gameInitIndexX, _gameInitIndexY)
						   || StageManager.GetInstance().BackgroundKeyCloudChain1Mud4(_gameInitIndexX, _gameInitIndexY)
						   || StageManager.GetInstance().BackgroundKeyCloudChain2Mud1(_gameInitIndexX, _gameInitIndexY)
						   || StageManager.GetInstance().BackgroundKeyCloudChain2Mud2(_gameInitIndexX, _gameInitIndexY)
						   || StageManager.GetInstance().BackgroundKeyCloudChain2Mud3(_gameInitIndexX, _gameInitIndexY)
						   || StageManager.GetInstance().BackgroundKeyCloudChain2Mud4(_gameInitIndexX, _gameInitIndexY)
						   || StageManager.GetInstance().BackgroundKeyCloudChain3Mud1(_gameInitIndexX, _gameInitIndexY)
						   || StageManager.GetInstance().BackgroundKeyCloudChain3Mud2(_gameInitIndexX, _gameInitIndexY)
						   || StageManager.GetInstance().BackgroundKeyCloudChain3Mud3(_gameInitIndexX, _gameInitIndexY)
						   || StageManager.GetInstance().BackgroundKeyCloudChain3Mud4(_gameInitIndexX, _gameInitIndexY)
						)
                        {
                            initialType = 64;

                            GetInstance().CurrentDiamondNum = GetInstance().CurrentDiamondNum + 1;
                            --_leftDiamondNum;

                            Debug.Log("BACKGROUND_KEY ++");
                        }

                        if(StageManager.GetInstance().BackgroundHoneyPot1(_gameInitIndexX, _gameInitIndexY))
                        {
                            initialType = 87;
                            
                            StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
                        }

                        if(StageManager.GetInstance().BackgroundHoneyPot2(_gameInitIndexX, _gameInitIndexY))
                        {
                            initialType = 88;

                            StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
                        }

                        if(StageManager.GetInstance().BackgroundHoneyPot3(_gameInitIndexX, _gameInitIndexY))
                        {
                            initialType = 89;
                            
                            StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
                        }

                        // Enemy markers, plain or over mud, set type 26 here, then CUBE_ENEMY2 and
                        // 24 below, without touching the background; their mud level is written
                        // back after the cube is created. The chain-key marker sets 867 the same
                        // way.
                        if(StageManager.GetInstance().BackgroundBlockEnemy3(_gameInitIndexX, _gameInitIndexY)
                           || StageManager.GetInstance().BackgroundEnemy3Mud1(_gameInitIndexX, _gameInitIndexY)
						   || StageManager.GetInstance().BackgroundEnemy3Mud2(_gameInitIndexX, _gameInitIndexY)
						   || StageManager.GetInstance().BackgroundEnemy3Mud3(_gameInitIndexX, _gameInitIndexY)
						   || StageManager.GetInstance().BackgroundEnemy3Mud4(_gameInitIndexX, _gameInitIndexY)
						)
                        {
                            initialType = 26;
                        }

                        if(StageManager.GetInstance().BackgroundChainKey(_gameInitIndexX, _gameInitIndexY))
                        {
                            initialType = 867;
                        }

                        if(StageManager.GetInstance().BackgroundBlockEnemy2(_gameInitIndexX, _gameInitIndexY)
						   || StageManager.GetInstance().BackgroundEnemy2Mud1(_gameInitIndexX, _gameInitIndexY)
						   || StageManager.GetInstance().BackgroundEnemy2Mud2(_gameInitIndexX, _gameInitIndexY)
						   || StageManager.GetInstance().BackgroundEnemy2Mud3(_gameInitIndexX, _gameInitIndexY)
						   || StageManager.GetInstance().BackgroundEnemy2Mud4(_gameInitIndexX, _gameInitIndexY)
						)
                        {
                            initialType = CubeConstant.CUBE_ENEMY2;
                        }

                        if(StageManager.GetInstance().BackgroundBlockEnemy1(_gameInitIndexX, _gameInitIndexY)
						   || StageManager.GetInstance().BackgroundEnemy1Mud1(_gameInitIndexX, _gameInitIndexY)
						   || StageManager.GetInstance().BackgroundEnemy1Mud2(_gameInitIndexX, _gameInitIndexY)
						   || StageManager.GetInstance().BackgroundEnemy1Mud3(_gameInitIndexX, _gameInitIndexY)
						   || StageManager.GetInstance().BackgroundEnemy1Mud4(_gameInitIndexX, _gameInitIndexY)
						)
                        {
                            initialType = 24;
                        }

                        // age receives the counter base from whichever bomb query matched. The ||
                        // chains short-circuit, so age comes from the first true query; for a cell
                        // matching none, age keeps whatever the last query wrote, and that value
                        // is not used.
                        int age;

                        // Bombs, plain or chained, become types 111, 136, 161 and 186. Each raises
                        // its stage bomb flag with the counter base from the stage data; the
                        // cube's own counter and any chain are applied after creation.
                        if(StageManager.GetInstance().BackgroundBomb1(_gameInitIndexX, _gameInitIndexY, out age)
						   || StageManager.GetInstance().BackgroundBomb1Chain1(_gameInitIndexX, _gameInitIndexY, out age)
						   || StageManager.GetInstance().BackgroundBomb1Chain2(_gameInitIndexX, _gameInitIndexY, out age)
						   || StageManager.GetInstance().BackgroundBomb1Chain3(_gameInitIndexX, _gameInitIndexY, out age)
						   || StageManager.GetInstance().BackgroundBomb1Chain4(_gameInitIndexX, _gameInitIndexY, out age)
						   || StageManager.GetInstance().BackgroundBomb1Chain5(_gameInitIndexX, _gameInitIndexY, out age)
						)
                        {
                            initialType = 111;
                            _stageBomb1Flag = true;
                            _stageBomb1CounterBase = age;
                        }

                        if(StageManager.GetInstance().BackgroundBomb2(_gameInitIndexX, _gameInitIndexY, out age)
						   || StageManager.GetInstance().BackgroundBomb2Chain1(_gameInitIndexX, _gameInitIndexY, out age)
						   || StageManager.GetInstance().BackgroundBomb2Chain2(_gameInitIndexX, _gameInitIndexY, out age)
						   || StageManager.GetInstance().BackgroundBomb2Chain3(_gameInitIndexX, _gameInitIndexY, out age)
						   || StageManager.GetInstance().BackgroundBomb2Chain4(_gameInitIndexX, _gameInitIndexY, out age)
						   || StageManager.GetInstance().BackgroundBomb2Chain5(_gameInitIndexX, _gameInitIndexY, out age)
						)
                        {
                            initialType = 136;
                            _stageBomb2Flag = true;
                            _stageBomb2CounterBase = age;
                        }

                        if(StageManager.GetInstance().BackgroundBomb3(_gameInitIndexX, _gameInitIndexY, out age)
						   || StageManager.GetInstance().BackgroundBomb3Chain1(_gameInitIndexX, _gameInitIndexY, out age)
						   || StageManager.GetInstance().BackgroundBomb3Chain2(_gameInitIndexX, _gameInitIndexY, out age)
						   || StageManager.GetInstance().BackgroundBomb3Chain3(_gameInitIndexX, _gameInitIndexY, out age)
						   || StageManager.GetInstance().BackgroundBomb3Chain4(_gameInitIndexX, _gameInitIndexY, out age)
						   || StageManager.GetInstance().BackgroundBomb3Chain5(_gameInitIndexX, _gameInitIndexY, out age)
						)
                        {
                            initialType = 161;
                            _stageBomb3Flag = true;
                            _stageBomb3CounterBase = age;
                        }

                        if(StageManager.GetInstance().BackgroundBomb5(_gameInitIndexX, _gameInitIndexY, out age)
						   || StageManager.GetInstance().BackgroundBomb5Chain1(_gameInitIndexX, _gameInitIndexY, out age)
						   || StageManager.GetInstance().BackgroundBomb5Chain2(_gameInitIndexX, _gameInitIndexY, out age)
						   || StageManager.GetInstance().BackgroundBomb5Chain3(_gameInitIndexX, _gameInitIndexY, out age)
						   || StageManager.GetInstance().BackgroundBomb5Chain4(_gameInitIndexX, _gameInitIndexY, out age)
						   || StageManager.GetInstance().BackgroundBomb5Chain5(_gameInitIndexX, _gameInitIndexY, out age)
						)
                        {
                            initialType = 186;
                            _stageBomb5Flag = true;
                            _stageBomb5CounterBase = age;
                        }

                        // Fruit bugs of every kind become type 27. The blank one clears its
                        // marker, the mud ones leave the matching mud level, and the chained ones
                        // keep their marker for the chain step after creation.
                        if(StageManager.GetInstance().BackgroundBlankFruitBug(_gameInitIndexX, _gameInitIndexY))
                        {
                            initialType = 27;
                            
                            StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
                        }

                        if(StageManager.GetInstance().BackgroundBugChain1(_gameInitIndexX, _gameInitIndexY)
						   || StageManager.GetInstance().BackgroundBugChain2(_gameInitIndexX, _gameInitIndexY)
						   || StageManager.GetInstance().BackgroundBugChain3(_gameInitIndexX, _gameInitIndexY)
						   || StageManager.GetInstance().BackgroundBugChain4(_gameInitIndexX, _gameInitIndexY)
						   || StageManager.GetInstance().BackgroundBugChain5(_gameInitIndexX, _gameInitIndexY)
						)
                        {
                            initialType = 27;
                        }

                        if(StageManager.GetInstance().BackgroundBugMud1(_gameInitIndexX, _gameInitIndexY))
                        {
                            initialType = 27;
                            
                            StageManager.GetInstance().SetBackgroundMud1(_gameInitIndexX, _gameInitIndexY);
                        }

						if(StageManager.GetInstance().BackgroundBugMud2(_gameInitIndexX, _gameInitIndexY))
						{
						    initialType = 27;
						    
						    StageManager.GetInstance().SetBackgroundMud2(_gameInitIndexX, _gameInitIndexY);
						}

						if(StageManager.GetInstance().BackgroundBugMud3(_gameInitIndexX, _gameInitIndexY))
						{
						    initialType = 27;
						    
						    StageManager.GetInstance().SetBackgroundMud3(_gameInitIndexX, _gameInitIndexY);
						}

						if(StageManager.GetInstance().BackgroundBugMud4(_gameInitIndexX, _gameInitIndexY))
						{
						    initialType = 27;
						    
						    StageManager.GetInstance().SetBackgroundMud4(_gameInitIndexX, _gameInitIndexY);
						}

                        // In gather-bird stages, a cell of type 4 at this point, whether random or
                        // from a table, is turned into the bird start type.
                        if(StageManager.GetInstance().IsGatherBird() && initialType == 4)
                        {
                            initialType = StageManager.GetInstance().GetGatherBirtStartType();
                        }

                        // Special blocks take their type straight from the stage data through
                        // GetBackgroundBlockType, and their marker is then blanked; the type is
                        // read before the blanking.
                        if(StageManager.GetInstance().BackgroundFoamBlocksAll(_gameInitIndexX, _gameInitIndexY)
                           || StageManager.GetInstance().BackgroundWasher(_gameInitIndexX, _gameInitIndexY)
                           || StageManager.GetInstance().BackgroundSoap(_gameInitIndexX, _gameInitIndexY)
                           || StageManager.GetInstance().BackgroundCandyBox(_gameInitIndexX, _gameInitIndexY)
                           || StageManager.GetInstance().BackgroundCandyPot(_gameInitIndexX, _gameInitIndexY)
                           || StageManager.GetInstance().BackgroundBall(_gameInitIndexX, _gameInitIndexY)
                           || StageManager.GetInstance().BackgroundBallSpot(_gameInitIndexX, _gameInitIndexY)
                           || StageManager.GetInstance().BackgroundPiggy(_gameInitIndexX, _gameInitIndexY)
                           || StageManager.GetInstance().BackgroundUFO(_gameInitIndexX, _gameInitIndexY)
                           || StageManager.GetInstance().BackgroundHat(_gameInitIndexX, _gameInitIndexY)
                           || StageManager.GetInstance().BackgroundWindmill(_gameInitIndexX, _gameInitIndexY)
                           || StageManager.GetInstance().BackgroundEggy(_gameInitIndexX, _gameInitIndexY)
                           || StageManager.GetInstance().BackgroundEggyPot(_gameInitIndexX, _gameInitIndexY)
                           || StageManager.GetInstance().BackgroundBowlingAll(_gameInitIndexX, _gameInitIndexY)
                           || StageManager.GetInstance().BackgroundFire1(_gameInitIndexX, _gameInitIndexY)
						   || StageManager.GetInstance().BackgroundFire2(_gameInitIndexX, _gameInitIndexY)
						   || StageManager.GetInstance().BackgroundFire3(_gameInitIndexX, _gameInitIndexY)
						   || StageManager.GetInstance().BackgroundFire4(_gameInitIndexX, _gameInitIndexY)
                           || StageManager.GetInstance().BackgroundTwoLight(_gameInitIndexX, _gameInitIndexY)
                           || StageManager.GetInstance().BackgroundSailBoat(_gameInitIndexX, _gameInitIndexY)
                           || StageManager.GetInstance().BackgroundDarts(_gameInitIndexX, _gameInitIndexY)
                           || StageManager.GetInstance().BackgroundCrossBow(_gameInitIndexX, _gameInitIndexY)
                           || StageManager.GetInstance().BackgroundCrossBowReady(_gameInitIndexX, _gameInitIndexY)
                           || StageManager.GetInstance().BackgroundCarriage(_gameInitIndexX, _gameInitIndexY)
                           || StageManager.GetInstance().BackgroundSpreadIceSource(_gameInitIndexX, _gameInitIndexY)

                           || StageManager.GetInstance().BackgroundIceHeart1(_gameInitIndexX, _gameInitIndexY)
                           || StageManager.GetInstance().BackgroundIceHeart2(_gameInitIndexX, _gameInitIndexY)
                           || StageManager.GetInstance().BackgroundIceHeart3(_gameInitIndexX, _gameInitIndexY)

                           || StageManager.GetInstance().BackgroundAX(_gameInitIndexX, _gameInitIndexY)
                           || StageManager.GetInstance().BackgroundDriftingBottle(_gameInitIndexX, _gameInitIndexY)
						   || StageManager.GetInstance().BackgroundSnowMonster1(_gameInitIndexX, _gameInitIndexY)
						   || StageManager.GetInstance().BackgroundSnowMonster2(_gameInitIndexX, _gameInitIndexY)
						   || StageManager.GetInstance().BackgroundSnowMonster3(_gameInitIndexX, _gameInitIndexY)
						)
                        {
                            initialType = StageManager.GetInstance().GetBackgroundBlockType(_gameInitIndexX, _gameInitIndexY);
                            
                            StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
                        }
                         
                        // Windmill5 cells get type 759 here; the section count and the blanking
                        // follow after the cube is created.
                        if(StageManager.GetInstance().BackgroundWindmill5(_gameInitIndexX, _gameInitIndexY))
                        {
                            initialType = 759;
                        }

                        // Pan and bear parts take their stored type, with 777, 778 and 779 all
                        // folded into 773. Which cube each part hangs from is wired after
                        // creation.
                        if(StageManager.GetInstance().BackgroundPanAll(_gameInitIndexX, _gameInitIndexY)
                           || StageManager.GetInstance().BackgroundBearAll(_gameInitIndexX, _gameInitIndexY))
                        {
                            initialType = StageManager.GetInstance().GetBackgroundBlockType(_gameInitIndexX, _gameInitIndexY);
                            if(initialType == 777
                               || initialType == 778
                               || initialType == 779
                            )
                            {
                                initialType = 773;
                            }
                        }


						// Cube6 chain and cloud-chain markers force type 6; their chain or cloud
						// is added after creation by the independent checks further down.
						if(StageManager.GetInstance().BackgroundCube6Chain1(_gameInitIndexX, _gameInitIndexY)
						   || StageManager.GetInstance().BackgroundCube6Chain2(_gameInitIndexX, _gameInitIndexY)
						   || StageManager.GetInstance().BackgroundCube6Chain3(_gameInitIndexX, _gameInitIndexY)
						   || StageManager.GetInstance().BackgroundCube6Chain4(_gameInitIndexX, _gameInitIndexY)
						   || StageManager.GetInstance().BackgroundCube6Chain5(_gameInitIndexX, _gameInitIndexY)
						   || StageManager.GetInstance().BackgroundCube6CloudChain1(_gameInitIndexX, _gameInitIndexY)
						   || StageManager.GetInstance().BackgroundCube6CloudChain2(_gameInitIndexX, _gameInitIndexY)
						   || StageManager.GetInstance().BackgroundCube6CloudChain3(_gameInitIndexX, _gameInitIndexY)
						)
						{
						    initialType = 6;
						}


                        // Only now, with the type settled, is the cube instantiated, parented to
                        // the game panel at unit scale and placed at its grid position.
                        GameObject go = Instantiate(cubePrefab);

                        go.transform.parent = _gamePanel.transform;
                        go.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                        go.transform.localPosition = GetCubePosition(_gameInitIndexX, _gameInitIndexY);

                        GameCube gameCube = (GameCube)go.GetComponent(typeof(GameCube));

                        // Multi-cell pan and bear parts link to a cube built earlier: a top part
                        // to the cell at [x - 1, y], a right part to [x, y - 1], a top-right part
                        // to [x - 1, y - 1]. The scan runs row-major in increasing order, so those
                        // cells come first, and cubesScriptReflection must already hold their
                        // scripts. Such a marker on row 0 or column 0 would index out of range.
                        if(StageManager.GetInstance().BackgroundPanTop(_gameInitIndexX, _gameInitIndexY) 
                           || StageManager.GetInstance().BackgroundBearTop(_gameInitIndexX, _gameInitIndexY)
                        )
                        {
                            gameCube.PanBaseCube = cubesScriptReflection[_gameInitIndexX - 1, _gameInitIndexY];

                            StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
                        }

                       
                        if(StageManager.GetInstance().BackgroundPanRight(_gameInitIndexX, _gameInitIndexY) 
                           || StageManager.GetInstance().BackgroundBearRight(_gameInitIndexX, _gameInitIndexY)
                        )
                        {
                            gameCube.PanBaseCube = cubesScriptReflection[_gameInitIndexX, _gameInitIndexY - 1];

                            StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
                        }

                        if(StageManager.GetInstance().BackgroundPanTopRight(_gameInitIndexX, _gameInitIndexY) 
                           || StageManager.GetInstance().BackgroundBearTopRight(_gameInitIndexX, _gameInitIndexY)
                        )
                        {
                            gameCube.PanBaseCube = cubesScriptReflection[_gameInitIndexX - 1, _gameInitIndexY - 1];

                            StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
                        }

                        // The base cell of a pan only has its marker cleared. Bear bases also get
                        // a maximum level of 10, 20, 30 or 40, according to the marker.
                        if(StageManager.GetInstance().BackgroundPan(_gameInitIndexX, _gameInitIndexY))
                        {
                           

                            StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
                        }

                        if(StageManager.GetInstance().BackgroundBear(_gameInitIndexX, _gameInitIndexY))
                        {
                            gameCube.BearMaxLevel = 10;


                            StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
                        }
                        if(StageManager.GetInstance().BackgroundBear20(_gameInitIndexX, _gameInitIndexY))
                        {
                            gameCube.BearMaxLevel = 20;
                            
                            
                            StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
                        }
                        if(StageManager.GetInstance().BackgroundBear30(_gameInitIndexX, _gameInitIndexY))
                        {
                            gameCube.BearMaxLevel = 30;
                            
                            
                            StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
                        }
                        if(StageManager.GetInstance().BackgroundBear40(_gameInitIndexX, _gameInitIndexY))
                        {
                            gameCube.BearMaxLevel = 40;
                            
                            
                            StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
                        }

                        if(StageManager.GetInstance().BackgroundWindmill5(_gameInitIndexX, _gameInitIndexY))
                        {
                            gameCube.WindmillSecNum = 5;

                            StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
                        }
                        
                        // Trapped fruit: TrappedType is 1 on a blank trap and 2 in mud. The first
                        // trapped cube found fills slot 1 with rescue credit 1; every later one is
                        // written to slot 2 with credit 2. Its earned credit starts at 0.
                        if(StageManager.GetInstance().BackgroundBlockBlankTrappedFruit(_gameInitIndexX, _gameInitIndexY))
                        {
                            gameCube.TrappedType = 1;

                            gameCube.Trapped = true;
                            if(_trappedFruit1 == null)
                            {                               
                                _trappedFruit1 = go;
                                _trappedFruit1Type = initialType;

                                gameCube.TargetTrappedCredit = StageManager.GetInstance().GetRescueCredit(1);
                            }
                            else
                            {                               
                                _trappedFruit2 = go;
                                _trappedFruit2Type = initialType;

                                gameCube.TargetTrappedCredit = StageManager.GetInstance().GetRescueCredit(2);
                            }

                            gameCube.TrappedCredit = 0;

                            // The slot type is recorded before this change, so the stored
                            // trapped-fruit type keeps the bird start type while the cube itself
                            // is created as type 1.
                            if(initialType == StageManager.GetInstance().GetGatherBirtStartType() )
                            {
                                initialType = 1;
                            }
                        }
                        else if(StageManager.GetInstance().BackgroundBlockTrappedInMudFruit(_gameInitIndexX, _gameInitIndexY))
                        {
                            gameCube.TrappedType = 2;

                            gameCube.Trapped = true;
                            if(_trappedFruit1 == null)
                            {                               
                                _trappedFruit1 = go;
                                _trappedFruit1Type = initialType;

                                gameCube.TargetTrappedCredit = StageManager.GetInstance().GetRescueCredit(1);
                            }
                            else
                            {                               
                                _trappedFruit2 = go;
                                _trappedFruit2Type = initialType;

                                gameCube.TargetTrappedCredit = StageManager.GetInstance().GetRescueCredit(2);
                            }

                            gameCube.TrappedCredit = 0;

                            if(initialType == StageManager.GetInstance().GetGatherBirtStartType() )
                            {
                                initialType = 1;
                            }
                        }

                        // Coordinate, entry move and type are set before any decoration, so the
                        // chains, locks, bombs and musks below go onto a cube that already has its
                        // type. SetCubeType runs again only for the chain-lock reroll.
                        gameCube.SetGameCoordinate(_gameInitIndexX, _gameInitIndexY);
                        gameCube.StartMove(1.0f);
                        gameCube.SetCubeType(initialType, false);

                        // An else-if ladder: a cell gets at most one of chain 1 to 5, case, chain
                        // lock, black hole 1 to 9, honey, spider, spider net or cloud chain 1 to
                        // 3, whichever marker matches first in this order.
                        if(StageManager.GetInstance().BackgroundBlockChain1(_gameInitIndexX, _gameInitIndexY)
                           || StageManager.GetInstance().BackgroundBugChain1(_gameInitIndexX, _gameInitIndexY)
                        )
                        {
                            gameCube.EnableChain1();

                            StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
                        }
                        else if(StageManager.GetInstance().BackgroundBlockChain2(_gameInitIndexX, _gameInitIndexY)
                                || StageManager.GetInstance().BackgroundBugChain2(_gameInitIndexX, _gameInitIndexY)
                        )
                        {
                            gameCube.EnableChain2();

                            StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
                        }
                        else if(StageManager.GetInstance().BackgroundBlockChain3(_gameInitIndexX, _gameInitIndexY)
                                || StageManager.GetInstance().BackgroundBugChain3(_gameInitIndexX, _gameInitIndexY)
                        )
                        {
                            gameCube.EnableChain3();

                            StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
                        }
                        else if(StageManager.GetInstance().BackgroundBlockChain4(_gameInitIndexX, _gameInitIndexY)
                                || StageManager.GetInstance().BackgroundBugChain4(_gameInitIndexX, _gameInitIndexY)
                        )
                        {
                            gameCube.EnableChain4();

                            StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
                        }
                        else if(StageManager.GetInstance().BackgroundBlockChain5(_gameInitIndexX, _gameInitIndexY)
                                || StageManager.GetInstance().BackgroundBugChain5(_gameInitIndexX, _gameInitIndexY)
                        )
                        {
                            gameCube.EnableChain5();

                            StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
                        }

						else if(StageManager.GetInstance().BackgroundCase(_gameInitIndexX, _gameInitIndexY))
						{
						    int type, caseInnerType, caseNum;

						    // The out order is type, inner type, count, while EnableCase takes
						    // type, count, inner type.
						    StageManager.GetInstance().GetBackgroundCaseTypeAndNum(_gameInitIndexX, _gameInitIndexY, out type, out caseInnerType, out caseNum);
						    gameCube.EnableCase(type, caseNum, caseInnerType);
						}

                        else if(StageManager.GetInstance().BackgroundChainLock(_gameInitIndexX, _gameInitIndexY))
                        {
                            gameCube.EnableChainLock();

                            // A chain-locked cell in a gather-bird stage may not hold the bird
                            // start type, so the type is rerolled until it differs and then
                            // applied again.
                            if(StageManager.GetInstance().IsGatherBird() && initialType == StageManager.GetInstance().GetGatherBirtStartType())
                            {
                                while(initialType == StageManager.GetInstance().GetGatherBirtStartType())
                                {
                                    initialType = GenerateRandomType(_gameInitIndexX, _gameInitIndexY);
                                }   
                                gameCube.SetCubeType(initialType, false);
                            }
                        }
                        else if(StageManager.GetInstance().BackgroundBlackHole1(_gameInitIndexX, _gameInitIndexY))
                        {
                            // Black holes pass their level, 1 to 9, straight to EnableBlackHole,
                            // and their marker is left in StageManager.
                            gameCube.EnableBlackHole(1);
                        }
                        else if(StageManager.GetInstance().BackgroundBlackHole2(_gameInitIndexX, _gameInitIndexY))
                        {
                            gameCube.EnableBlackHole(2);
                        }
                        else if(StageManager.GetInstance().BackgroundBlackHole3(_gameInitIndexX, _gameInitIndexY))
                        {
                            gameCube.EnableBlackHole(3);
                        }
                        else if(StageManager.GetInstance().BackgroundBlackHole4(_gameInitIndexX, _gameInitIndexY))
                        {
                            gameCube.EnableBlackHole(4);
                        }
                        else if(StageManager.GetInstance().BackgroundBlackHole5(_gameInitIndexX, _gameInitIndexY))
                        {
                            gameCube.EnableBlackHole(5);
                        }
                        else if(StageManager.GetInstance().BackgroundBlackHole6(_gameInitIndexX, _gameInitIndexY))
                        {
                            gameCube.EnableBlackHole(6);
                        }
                        else if(StageManager.GetInstance().BackgroundBlackHole7(_gameInitIndexX, _gameInitIndexY))
                        {
                            gameCube.EnableBlackHole(7);
                        }
                        else if(StageManager.GetInstance().BackgroundBlackHole8(_gameInitIndexX, _gameInitIndexY))
                        {
                            gameCube.EnableBlackHole(8);
                        }
                        else if(StageManager.GetInstance().BackgroundBlackHole9(_gameInitIndexX, _gameInitIndexY))
                        {
                            gameCube.EnableBlackHole(9);
                        }

                        else if(StageManager.GetInstance().BackgroundHoney(_gameInitIndexX, _gameInitIndexY))
                        {
                            gameCube.EnableChainHoney();

                            StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
                        }

                        else if(StageManager.GetInstance().BackgroundSpider(_gameInitIndexX, _gameInitIndexY))
                        {
                            gameCube.EnableChainSpider(0);

                            StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
                        }
                        else if(StageManager.GetInstance().BackgroundSpiderNet(_gameInitIndexX, _gameInitIndexY))
                        {
                            gameCube.EnableChainSpiderNet();

                            StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
                        }
                        else if(StageManager.GetInstance().BackgroundCloudChain1(_gameInitIndexX, _gameInitIndexY)
                                || StageManager.GetInstance().BackgroundKeyCloudChain1(_gameInitIndexX, _gameInitIndexY)
                        )
                        {
                            gameCube.EnableChainCloud1();

                            StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
                        }
                        else if(StageManager.GetInstance().BackgroundCloudChain2(_gameInitIndexX, _gameInitIndexY)
                                || StageManager.GetInstance().BackgroundKeyCloudChain2(_gameInitIndexX, _gameInitIndexY)
                        )
                        {
                            gameCube.EnableChainCloud2();

                            StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
                        }
                        else if(StageManager.GetInstance().BackgroundCloudChain3(_gameInitIndexX, _gameInitIndexY)
                                || StageManager.GetInstance().BackgroundKeyCloudChain3(_gameInitIndexX, _gameInitIndexY)
                        )
                        {
                            gameCube.EnableChainCloud3();

                            StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
                        }

                        // Independent checks outside the ladder above: cube6 chains and cube6
                        // cloud chains add their chain or cloud and blank the marker.
                        if(StageManager.GetInstance().BackgroundCube6Chain1(_gameInitIndexX, _gameInitIndexY))
						{
						    gameCube.EnableChain1();
						    
						    StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
						}
						if(StageManager.GetInstance().BackgroundCube6Chain2(_gameInitIndexX, _gameInitIndexY))
						{
						    gameCube.EnableChain2();
						    
						    StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
						}
						if(StageManager.GetInstance().BackgroundCube6Chain3(_gameInitIndexX, _gameInitIndexY))
						{
						    gameCube.EnableChain3();
						    
						    StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
						}
						if(StageManager.GetInstance().BackgroundCube6Chain4(_gameInitIndexX, _gameInitIndexY))
						{
						    gameCube.EnableChain4();
						    
						    StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
						}
						if(StageManager.GetInstance().BackgroundCube6Chain5(_gameInitIndexX, _gameInitIndexY))
						{
						    gameCube.EnableChain5();
						    
						    StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
						}                        
						if(StageManager.GetInstance().BackgroundCube6CloudChain1(_gameInitIndexX, _gameInitIndexY))
						{
						    gameCube.EnableChainCloud1();
						    
						    StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
						}
						if(StageManager.GetInstance().BackgroundCube6CloudChain2(_gameInitIndexX, _gameInitIndexY))
						{
						    gameCube.EnableChainCloud2();
						    
						    StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
						}
						if(StageManager.GetInstance().BackgroundCube6CloudChain3(_gameInitIndexX, _gameInitIndexY))
						{
						    gameCube.EnableChainCloud3();
						    
						    StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
						}
						// Mud-backed chain markers add the cloud or chain level the marker names
						// and leave the matching mud level as the background instead of blank.
						// Each is a separate if, so these can apply on top of the ladder above.
						if(StageManager.GetInstance().BackgroundKeyCloudChain1Mud1(_gameInitIndexX, _gameInitIndexY))
						{
						    gameCube.EnableChainCloud1();
						    StageManager.GetInstance().SetBackgroundMud1(_gameInitIndexX, _gameInitIndexY);
						}
						if(StageManager.GetInstance().BackgroundKeyCloudChain1Mud2(_gameInitIndexX, _gameInitIndexY))
						{
						    gameCube.EnableChainCloud1();
						    StageManager.GetInstance().SetBackgroundMud2(_gameInitIndexX, _gameInitIndexY);
						}
						if(StageManager.GetInstance().BackgroundKeyCloudChain1Mud3(_gameInitIndexX, _gameInitIndexY))
						{
						    gameCube.EnableChainCloud1();
						    StageManager.GetInstance().SetBackgroundMud3(_gameInitIndexX, _gameInitIndexY);
						}
						if(StageManager.GetInstance().BackgroundKeyCloudChain1Mud4(_gameInitIndexX, _gameInitIndexY))
						{
						    gameCube.EnableChainCloud1();
						    StageManager.GetInstance().SetBackgroundMud4(_gameInitIndexX, _gameInitIndexY);
						}
						if(StageManager.GetInstance().BackgroundKeyCloudChain2Mud1(_gameInitIndexX, _gameInitIndexY))
						{
						    gameCube.EnableChainCloud2();
						    StageManager.GetInstance().SetBackgroundMud1(_gameInitIndexX, _gameInitIndexY);
						}
						if(StageManager.GetInstance().BackgroundKeyCloudChain2Mud2(_gameInitIndexX, _gameInitIndexY))
						{
						    gameCube.EnableChainCloud2();
						    StageManager.GetInstance().SetBackgroundMud2(_gameInitIndexX, _gameInitIndexY);
						}
						if(StageManager.GetInstance().BackgroundKeyCloudChain2Mud3(_gameInitIndexX, _gameInitIndexY))
						{
						    gameCube.EnableChainCloud2();
						    StageManager.GetInstance().SetBackgroundMud3(_gameInitIndexX, _gameInitIndexY);
						}
						if(StageManager.GetInstance().BackgroundKeyCloudChain2Mud4(_gameInitIndexX, _gameInitIndexY))
						{
						    gameCube.EnableChainCloud2();
						    StageManager.GetInstance().SetBackgroundMud4(_gameInitIndexX, _gameInitIndexY);
						}
						if(StageManager.GetInstance().BackgroundKeyCloudChain3Mud1(_gameInitIndexX, _gameInitIndexY))
						{
						    gameCube.EnableChainCloud3();
						    StageManager.GetInstance().SetBackgroundMud1(_gameInitIndexX, _gameInitIndexY);
						}
						if(StageManager.GetInstance().BackgroundKeyCloudChain3Mud2(_gameInitIndexX, _gameInitIndexY))
						{
						    gameCube.EnableChainCloud3();
						    StageManager.GetInstance().SetBackgroundMud2(_gameInitIndexX, _gameInitIndexY);
						}
						if(StageManager.GetInstance().BackgroundKeyCloudChain3Mud3(_gameInitIndexX, _gameInitIndexY))
						{
						    gameCube.EnableChainCloud3();
						    StageManager.GetInstance().SetBackgroundMud3(_gameInitIndexX, _gameInitIndexY);
						}
						if(StageManager.GetInstance().BackgroundKeyCloudChain3Mud4(_gameInitIndexX, _gameInitIndexY))
						{
						    gameCube.EnableChainCloud3();
						    StageManager.GetInstance().SetBackgroundMud4(_gameInitIndexX, _gameInitIndexY);
						}
						if(StageManager.GetInstance().BackgroundCloudChain1Mud1(_gameInitIndexX, _gameInitIndexY))
						{
						    gameCube.EnableChainCloud1();
						    StageManager.GetInstance().SetBackgroundMud1(_gameInitIndexX, _gameInitIndexY);
						}
						if(StageManager.GetInstance().BackgroundCloudChain1Mud2(_gameInitIndexX, _gameInitIndexY))
						{
						    gameCube.EnableChainCloud1();
						    StageManager.GetInstance().SetBackgroundMud2(_gameInitIndexX, _gameInitIndexY);
						}
						if(StageManager.GetInstance().BackgroundCloudChain1Mud3(_gameInitIndexX, _gameInitIndexY))
						{
						    gameCube.EnableChainCloud1();
						    StageManager.GetInstance().SetBackgroundMud3(_gameInitIndexX, _gameInitIndexY);
						}
						if(StageManager.GetInstance().BackgroundCloudChain1Mud4(_gameInitIndexX, _gameInitIndexY))
						{
						    gameCube.EnableChainCloud1();
						    StageManager.GetInstance().SetBackgroundMud4(_gameInitIndexX, _gameInitIndexY);
						}
						if(StageManager.GetInstance().BackgroundCloudChain2Mud1(_gameInitIndexX, _gameInitIndexY))
						{
						    gameCube.EnableChainCloud2();
						    StageManager.GetInstance().SetBackgroundMud1(_gameInitIndexX, _gameInitIndexY);
						}
						if(StageManager.GetInstance().BackgroundCloudChain2Mud2(_gameInitIndexX, _gameInitIndexY))
						{
						    gameCube.EnableChainCloud2();
						    StageManager.GetInstance().SetBackgroundMud2(_gameInitIndexX, _gameInitIndexY);
						}
						if(StageManager.GetInstance().BackgroundCloudChain2Mud3(_gameInitIndexX, _gameInitIndexY))
						{
						    gameCube.EnableChainCloud2();
						    StageManager.GetInstance().SetBackgroundMud3(_gameInitIndexX, _gameInitIndexY);
						}
						if(StageManager.GetInstance().BackgroundCloudChain2Mud4(_gameInitIndexX, _gameInitIndexY))
						{
						    gameCube.EnableChainCloud2();
						    StageManager.GetInstance().SetBackgroundMud4(_gameInitIndexX, _gameInitIndexY);
						}
						if(StageManager.GetInstance().BackgroundCloudChain3Mud1(_gameInitIndexX, _gameInitIndexY))
						{
						    gameCube.EnableChainCloud3();
						    StageManager.GetInstance().SetBackgroundMud1(_gameInitIndexX, _gameInitIndexY);
						}
						if(StageManager.GetInstance().BackgroundCloudChain3Mud2(_gameInitIndexX, _gameInitIndexY))
						{
						    gameCube.EnableChainCloud3();
						    StageManager.GetInstance().SetBackgroundMud2(_gameInitIndexX, _gameInitIndexY);
						}
						if(StageManager.GetInstance().BackgroundCloudChain3Mud3(_gameInitIndexX, _gameInitIndexY))
						{
						    gameCube.EnableChainCloud3();
						    StageManager.GetInstance().SetBackgroundMud3(_gameInitIndexX, _gameInitIndexY);
						}
						if(StageManager.GetInstance().BackgroundCloudChain3Mud4(_gameInitIndexX, _gameInitIndexY))
						{
						    gameCube.EnableChainCloud3();
						    StageManager.GetInstance().SetBackgroundMud4(_gameInitIndexX, _gameInitIndexY);
						}
						if(StageManager.GetInstance().BackgroundChain1Mud1(_gameInitIndexX, _gameInitIndexY))
						{
						    gameCube.EnableChain1();
						    StageManager.GetInstance().SetBackgroundMud1(_gameInitIndexX, _gameInitIndexY);
						}
						if(StageManager.GetInstance().BackgroundChain1Mud2(_gameInitIndexX, _gameInitIndexY))
						{
						    gameCube.EnableChain1();
						    StageManager.GetInstance().SetBackgroundMud2(_gameInitIndexX, _gameInitIndexY);
						}
						if(StageManager.GetInstance().BackgroundChain1Mud3(_gameInitIndexX, _gameInitIndexY))
						{
						    gameCube.EnableChain1();
						    StageManager.GetInstance().SetBackgroundMud3(_gameInitIndexX, _gameInitIndexY);
						}
						if(StageManager.GetInstance().BackgroundChain1Mud4(_gameInitIndexX, _gameInitIndexY))
						{
						    gameCube.EnableChain1();
						    StageManager.GetInstance().SetBackgroundMud4(_gameInitIndexX, _gameInitIndexY);
						}
						if(StageManager.GetInstance().BackgroundChain2Mud1(_gameInitIndexX, _gameInitIndexY))
						{
						    gameCube.EnableChain2();
						    StageManager.GetInstance().SetBackgroundMud1(_gameInitIndexX, _gameInitIndexY);
						}
						if(StageManager.GetInstance().BackgroundChain2Mud2(_gameInitIndexX, _gameInitIndexY))
						{
						    gameCube.EnableChain2();
						    StageManager.GetInstance().SetBackgroundMud2(_gameInitIndexX, _gameInitIndexY);
						}
						if(StageManager.GetInstance().BackgroundChain2Mud3(_gameInitIndexX, _gameInitIndexY))
						{
						    gameCube.EnableChain2();
						    StageManager.GetInstance().SetBackgroundMud3(_gameInitIndexX, _gameInitIndexY);
						}
						if(StageManager.GetInstance().BackgroundChain2Mud4(_gameInitIndexX, _gameInitIndexY))
						{
						    gameCube.EnableChain2();
						    StageManager.GetInstance().SetBackgroundMud4(_gameInitIndexX, _gameInitIndexY);
						}
						if(StageManager.GetInstance().BackgroundChain3Mud1(_gameInitIndexX, _gameInitIndexY))
						{
						    gameCube.EnableChain3();
						    StageManager.GetInstance().SetBackgroundMud1(_gameInitIndexX, _gameInitIndexY);
						}
						if(StageManager.GetInstance().BackgroundChain3Mud2(_gameInitIndexX, _gameInitIndexY))
						{
						    gameCube.EnableChain3();
						    StageManager.GetInstance().SetBackgroundMud2(_gameInitIndexX, _gameInitIndexY);
						}
						if(StageManager.GetInstance().BackgroundChain3Mud3(_gameInitIndexX, _gameInitIndexY))
						{
						    gameCube.EnableChain3();
						    StageManager.GetInstance().SetBackgroundMud3(_gameInitIndexX, _gameInitIndexY);
						}
						if(StageManager.GetInstance().BackgroundChain3Mud4(_gameInitIndexX, _gameInitIndexY))
						{
						    gameCube.EnableChain3();
						    StageManager.GetInstance().SetBackgroundMud4(_gameInitIndexX, _gameInitIndexY);
						}
						if(StageManager.GetInstance().BackgroundChain4Mud1(_gameInitIndexX, _gameInitIndexY))
						{
						    gameCube.EnableChain4();
						    StageManager.GetInstance().SetBackgroundMud1(_gameInitIndexX, _gameInitIndexY);
						}
						if(StageManager.GetInstance().BackgroundChain4Mud2(_gameInitIndexX, _gameInitIndexY))
						{
						    gameCube.EnableChain4();
						    StageManager.GetInstance().SetBackgroundMud2(_gameInitIndexX, _gameInitIndexY);
						}
						if(StageManager.GetInstance().BackgroundChain4Mud3(_gameInitIndexX, _gameInitIndexY))
						{
						    gameCube.EnableChain4();
						    StageManager.GetInstance().SetBackgroundMud3(_gameInitIndexX, _gameInitIndexY);
						}
						if(StageManager.GetInstance().BackgroundChain4Mud4(_gameInitIndexX, _gameInitIndexY))
						{
						    gameCube.EnableChain4();
						    StageManager.GetInstance().SetBackgroundMud4(_gameInitIndexX, _gameInitIndexY);
						}
						if(StageManager.GetInstance().BackgroundChain5Mud1(_gameInitIndexX, _gameInitIndexY))
						{
						    gameCube.EnableChain5();
						    StageManager.GetInstance().SetBackgroundMud1(_gameInitIndexX, _gameInitIndexY);
						}
						if(StageManager.GetInstance().BackgroundChain5Mud2(_gameInitIndexX, _gameInitIndexY))
						{
						    gameCube.EnableChain5();
						    StageManager.GetInstance().SetBackgroundMud2(_gameInitIndexX, _gameInitIndexY);
						}
						if(StageManager.GetInstance().BackgroundChain5Mud3(_gameInitIndexX, _gameInitIndexY))
						{
						    gameCube.EnableChain5();
						    StageManager.GetInstance().SetBackgroundMud3(_gameInitIndexX, _gameInitIndexY);
						}
						if(StageManager.GetInstance().BackgroundChain5Mud4(_gameInitIndexX, _gameInitIndexY))
						{
						    gameCube.EnableChain5();
						    StageManager.GetInstance().SetBackgroundMud4(_gameInitIndexX, _gameInitIndexY);
						}

                        // Plain bombs set the cube's counter from age, the value the query just
                        // wrote, then blank the marker; chained bombs are handled further down.
                        if(StageManager.GetInstance().BackgroundBomb1(_gameInitIndexX, _gameInitIndexY, out age))
                        {
                            gameCube.SetBombCounter(age);

                            StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
                        }
                        if(StageManager.GetInstance().BackgroundBomb2(_gameInitIndexX, _gameInitIndexY, out age))
                        {
                            gameCube.SetBombCounter(age);

                            StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
                        }
                        if(StageManager.GetInstance().BackgroundBomb3(_gameInitIndexX, _gameInitIndexY, out age))
                        {
                            gameCube.SetBombCounter(age);

                            StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
                        }
                        if(StageManager.GetInstance().BackgroundBomb5(_gameInitIndexX, _gameInitIndexY, out age))
                        {
                            gameCube.SetBombCounter(age);

                            StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
                        }

                        // Spread ice and the musks, plain or over mud, are separate checks that
                        // each enable their layer. Plain ones blank the marker; mud ones keep the
                        // matching mud level.
                        if(StageManager.GetInstance().BackgroundSpreadIce(_gameInitIndexX, _gameInitIndexY))
                        {
                            gameCube.EnableMuskSpreadIce();

                            StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
                        }

                        if(StageManager.GetInstance().BackgroundMusk1(_gameInitIndexX, _gameInitIndexY))
                        {
                            gameCube.EnableMusk1();

                            StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
                        }
                        if(StageManager.GetInstance().BackgroundMusk2(_gameInitIndexX, _gameInitIndexY))
                        {
                            gameCube.EnableMusk2();

                            StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
                        }
                        if(StageManager.GetInstance().BackgroundMusk3(_gameInitIndexX, _gameInitIndexY))
                        {
                            gameCube.EnableMusk3();

                            StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
                        }
                        if(StageManager.GetInstance().BackgroundDMusk(_gameInitIndexX, _gameInitIndexY))
                        {
                            gameCube.EnableDMusk();

                            StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
                        }
                        
						if(StageManager.GetInstance().BackgroundMusk1Mud1(_gameInitIndexX, _gameInitIndexY))
						{
						    gameCube.EnableMusk1();
						    StageManager.GetInstance().SetBackgroundMud1(_gameInitIndexX, _gameInitIndexY);
						}
						if(StageManager.GetInstance().BackgroundMusk1Mud2(_gameInitIndexX, _gameInitIndexY))
						{
						    gameCube.EnableMusk1();
						    StageManager.GetInstance().SetBackgroundMud2(_gameInitIndexX, _gameInitIndexY);
						}
						if(StageManager.GetInstance().BackgroundMusk1Mud3(_gameInitIndexX, _gameInitIndexY))
						{
						    gameCube.EnableMusk1();
						    StageManager.GetInstance().SetBackgroundMud3(_gameInitIndexX, _gameInitIndexY);
						}
						if(StageManager.GetInstance().BackgroundMusk1Mud4(_gameInitIndexX, _gameInitIndexY))
						{
						    gameCube.EnableMusk1();
						    StageManager.GetInstance().SetBackgroundMud4(_gameInitIndexX, _gameInitIndexY);
						}
						if(StageManager.GetInstance().BackgroundMusk2Mud1(_gameInitIndexX, _gameInitIndexY))
						{
						    gameCube.EnableMusk2();
						    StageManager.GetInstance().SetBackgroundMud1(_gameInitIndexX, _gameInitIndexY);
						}
						if(StageManager.GetInstance().BackgroundMusk2Mud2(_gameInitIndexX, _gameInitIndexY))
						{
						    gameCube.EnableMusk2();
						    StageManager.GetInstance().SetBackgroundMud2(_gameInitIndexX, _gameInitIndexY);
						}
						if(StageManager.GetInstance().BackgroundMusk2Mud3(_gameInitIndexX, _gameInitIndexY))
						{
						    gameCube.EnableMusk2();
						    StageManager.GetInstance().SetBackgroundMud3(_gameInitIndexX, _gameInitIndexY);
						}
						if(StageManager.GetInstance().BackgroundMusk2Mud4(_gameInitIndexX, _gameInitIndexY))
						{
						    gameCube.EnableMusk2();
						    StageManager.GetInstance().SetBackgroundMud4(_gameInitIndexX, _gameInitIndexY);
						}
						if(StageManager.GetInstance().BackgroundMusk3Mud1(_gameInitIndexX, _gameInitIndexY))
						{
						    gameCube.EnableMusk3();
						    StageManager.GetInstance().SetBackgroundMud1(_gameInitIndexX, _gameInitIndexY);
						}
						if(StageManager.GetInstance().BackgroundMusk3Mud2(_gameInitIndexX, _gameInitIndexY))
						{
						    gameCube.EnableMusk3();
						    StageManager.GetInstance().SetBackgroundMud2(_gameInitIndexX, _gameInitIndexY);
						}
						if(StageManager.GetInstance().BackgroundMusk3Mud3(_gameInitIndexX, _gameInitIndexY))
						{
						    gameCube.EnableMusk3();
						    StageManager.GetInstance().SetBackgroundMud3(_gameInitIndexX, _gameInitIndexY);
						}
						if(StageManager.GetInstance().BackgroundMusk3Mud4(_gameInitIndexX, _gameInitIndexY))
						{
						    gameCube.EnableMusk3();
						    StageManager.GetInstance().SetBackgroundMud4(_gameInitIndexX, _gameInitIndexY);
						}

						if(StageManager.GetInstance().BackgroundDMuskMud1(_gameInitIndexX, _gameInitIndexY))
						{
						    gameCube.EnableDMusk();
						    StageManager.GetInstance().SetBackgroundMud1(_gameInitIndexX, _gameInitIndexY);
						}
						if(StageManager.GetInstance().BackgroundDMuskMud2(_gameInitIndexX, _gameInitIndexY))
						{
						    gameCube.EnableDMusk();
						    StageManager.GetInstance().SetBackgroundMud2(_gameInitIndexX, _gameInitIndexY);
						}
						if(StageManager.GetInstance().BackgroundDMuskMud3(_gameInitIndexX, _gameInitIndexY))
						{
						    gameCube.EnableDMusk();
						    StageManager.GetInstance().SetBackgroundMud3(_gameInitIndexX, _gameInitIndexY);
						}
						if(StageManager.GetInstance().BackgroundDMuskMud4(_gameInitIndexX, _gameInitIndexY))
						{
						    gameCube.EnableDMusk();
						    StageManager.GetInstance().SetBackgroundMud4(_gameInitIndexX, _gameInitIndexY);
						}

						// Enemy cells already took their type before creation; here only the mud
						// level under them is written back.
						if(StageManager.GetInstance().BackgroundEnemy1Mud1(_gameInitIndexX, _gameInitIndexY)
						   || StageManager.GetInstance().BackgroundEnemy2Mud1(_gameInitIndexX, _gameInitIndexY)
						   || StageManager.GetInstance().BackgroundEnemy3Mud1(_gameInitIndexX, _gameInitIndexY)
						)
						{
						    StageManager.GetInstance().SetBackgroundMud1(_gameInitIndexX, _gameInitIndexY);
						}
						if(StageManager.GetInstance().BackgroundEnemy1Mud2(_gameInitIndexX, _gameInitIndexY)
						   || StageManager.GetInstance().BackgroundEnemy2Mud2(_gameInitIndexX, _gameInitIndexY)
						   || StageManager.GetInstance().BackgroundEnemy3Mud2(_gameInitIndexX, _gameInitIndexY)
						)
						{
						    StageManager.GetInstance().SetBackgroundMud2(_gameInitIndexX, _gameInitIndexY);
						}
						if(StageManager.GetInstance().BackgroundEnemy1Mud3(_gameInitIndexX, _gameInitIndexY)
						   || StageManager.GetInstance().BackgroundEnemy2Mud3(_gameInitIndexX, _gameInitIndexY)
						   || StageManager.GetInstance().BackgroundEnemy3Mud3(_gameInitIndexX, _gameInitIndexY)
						)
						{
						    StageManager.GetInstance().SetBackgroundMud3(_gameInitIndexX, _gameInitIndexY);
						}
						if(StageManager.GetInstance().BackgroundEnemy1Mud4(_gameInitIndexX, _gameInitIndexY)
						   || StageManager.GetInstance().BackgroundEnemy2Mud4(_gameInitIndexX, _gameInitIndexY)
						   || StageManager.GetInstance().BackgroundEnemy3Mud4(_gameInitIndexX, _gameInitIndexY)
						)
						{
						    StageManager.GetInstance().SetBackgroundMud4(_gameInitIndexX, _gameInitIndexY);
						}



						// Chained bombs: the query that matched leaves its counter in age, which
						// goes onto the cube along with chain level 1 to 5, and the marker is
						// blanked.
						if(StageManager.GetInstance().BackgroundBomb1Chain1(_gameInitIndexX, _gameInitIndexY, out age)
						   || StageManager.GetInstance().BackgroundBomb2Chain1(_gameInitIndexX, _gameInitIndexY, out age)
						   || StageManager.GetInstance().BackgroundBomb3Chain1(_gameInitIndexX, _gameInitIndexY, out age)
						   || StageManager.GetInstance().BackgroundBomb5Chain1(_gameInitIndexX, _gameInitIndexY, out age)
						)
                        {
                            gameCube.SetBombCounter(age);

						    gameCube.EnableChain1();

                            StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
                        }

						if(StageManager.GetInstance().BackgroundBomb1Chain2(_gameInitIndexX, _gameInitIndexY, out age)
						   || StageManager.GetInstance().BackgroundBomb2Chain2(_gameInitIndexX, _gameInitIndexY, out age)
						   || StageManager.GetInstance().BackgroundBomb3Chain2(_gameInitIndexX, _gameInitIndexY, out age)
						   || StageManager.GetInstance().BackgroundBomb5Chain2(_gameInitIndexX, _gameInitIndexY, out age)
						)
                        {
                            gameCube.SetBombCounter(age);

						    gameCube.EnableChain2();

                            StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
                        }

						if(StageManager.GetInstance().BackgroundBomb1Chain3(_gameInitIndexX, _gameInitIndexY, out age)
						   || StageManager.GetInstance().BackgroundBomb2Chain3(_gameInitIndexX, _gameInitIndexY, out age)
						   || StageManager.GetInstance().BackgroundBomb3Chain3(_gameInitIndexX, _gameInitIndexY, out age)
						   || StageManager.GetInstance().BackgroundBomb5Chain3(_gameInitIndexX, _gameInitIndexY, out age)
						)
                        {
                            gameCube.SetBombCounter(age);

						    gameCube.EnableChain3();

                            StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
                        }

						if(StageManager.GetInstance().BackgroundBomb1Chain4(_gameInitIndexX, _gameInitIndexY, out age)
						   || StageManager.GetInstance().BackgroundBomb2Chain4(_gameInitIndexX, _gameInitIndexY, out age)
						   || StageManager.GetInstance().BackgroundBomb3Chain4(_gameInitIndexX, _gameInitIndexY, out age)
						   || StageManager.GetInstance().BackgroundBomb5Chain4(_gameInitIndexX, _gameInitIndexY, out age)
						)
                        {
                            gameCube.SetBombCounter(age);

						    gameCube.EnableChain4();

                            StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
                        }

						if(StageManager.GetInstance().BackgroundBomb1Chain5(_gameInitIndexX, _gameInitIndexY, out age)
						   || StageManager.GetInstance().BackgroundBomb2Chain5(_gameInitIndexX, _gameInitIndexY, out age)
						   || StageManager.GetInstance().BackgroundBomb3Chain5(_gameInitIndexX, _gameInitIndexY, out age)
						   || StageManager.GetInstance().BackgroundBomb5Chain5(_gameInitIndexX, _gameInitIndexY, out age)
						)
                        {
                            gameCube.SetBombCounter(age);

						    gameCube.EnableChain5();

                            StageManager.GetInstance().SetBackgroundBlank(_gameInitIndexX, _gameInitIndexY);
                        }

						// For stage 7, while not yet marked trained, the cells at row 2, columns 3
						// and 4, become power cubes of kinds 2 and 1.
						if(UserManager.GetInstance().Stage == 7 && !MessageWindow.GetInstance().IsStageTrained(7))
						{
						    if(_gameInitIndexX == 2 && _gameInitIndexY == 3)
						    {
						        gameCube.ChangeToPowerCube(2);
						    }
						    if(_gameInitIndexX == 2 && _gameInitIndexY == 4)
						    {
						        gameCube.ChangeToPowerCube(1);
						    }
						}
                        // allCubes keeps creation order, which is the row-major scan order; the
                        // game-clear phase drops cubes in this order.
                        allCubes.Add(go);

                        // NotifyCubeBirth is called last, once every decoration is on the cube.
                        NotifyCubeBirth(go, initialType, _gameInitIndexX, _gameInitIndexY);
                    }
                    else
                    {
                        // Blank no-cube cells, with or without mud, are marked 0 in _data; wall
                        // cells leave _data untouched.
                        if(StageManager.GetInstance().BackgroundBlockBlankNoCube(_gameInitIndexX, _gameInitIndexY) 
                           || StageManager.GetInstance().BackgroundBlankNoCubeMud1(_gameInitIndexX, _gameInitIndexY)
						   || StageManager.GetInstance().BackgroundBlankNoCubeMud2(_gameInitIndexX, _gameInitIndexY)
						   || StageManager.GetInstance().BackgroundBlankNoCubeMud3(_gameInitIndexX, _gameInitIndexY)
						   || StageManager.GetInstance().BackgroundBlankNoCubeMud4(_gameInitIndexX, _gameInitIndexY)
						)
                        {
                            _data[_gameInitIndexX, _gameInitIndexY] = 0;
                        }
                    }

                    // Advances the cursor in row-major order: the column wraps at colum and moves
                    // on to the next row.
                    ++_gameInitIndexY;

                    if(_gameInitIndexY >= colum)
                    {
                        _gameInitIndexY = 0;
                        ++_gameInitIndexX;
                    }

                    // After the last row, the board switches to normal play, then frame colours,
                    // the top banner, post-initialization and power tips follow in that order.
                    // InState is false from the next frame on, so building stops.
                    if(_gameInitIndexX >= row)
                    {
                        ToState(GameCubeView.WaitingState.GWS_NORMAL);
                        UpdateGameFrameColors();
                        GameTopBannerView.GetInstance().ShowWindow();
                        GamePostInit();
                        UpdateAllCubesPowerTips();
                    }
                }
            }

            ++_gameInitFrameIndex;
        }
        // Pending births are served one per frame: the modulo-1 test passes every frame, so each
        // Update dequeues one entry, casts it to int and passes it to birthOneCubeDo. This block
        // sits below the early returns, so births wait while any end phase or pause is active.
        if(birthQueue != null && birthQueue.Count > 0)
        {
            Debug.Log("birthQueueIndex=" + birthQueueIndex);
            ++birthQueueIndex;
            if(birthQueueIndex % 1 == 0)
            {
                birthOneCubeDo((int)birthQueue.Dequeue());
            }
        }

        if(flag)
        {
            Debug.Log("GameEngine  Update   leave  normal");
        }

    }


}
