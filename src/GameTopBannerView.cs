/*
 * Drives the in-game top banner, which shows the remaining moves, three score stars and, in gather
 * stages, up to four collection targets. Start registers the single instance and finds the gather
 * slot children by name; ShowWindow then resets the stars, places the banner for the current
 * screen and ad state, runs the stage-start popups when the score is still zero, and refreshes the
 * targets. During play, other code calls UpdateStars, UpdateMoves and ShowGatherEffect. Update
 * shrinks any pulsed gather icon back to its resting scale of 60. HideWindow and HideWindowIM move
 * this banner off screen and hide the bottom banner along with it.
 */
using UnityEngine;

public class GameTopBannerView : MonoBehaviour
{
    /// <summary>
    /// Set only in Start, so GetInstance returns null until this component has started; if several
    /// instances start, the last one wins.
    /// </summary>
    private static GameTopBannerView _instance;
    /// <summary>
    /// Base show height captured in Start; ShowWindow rebuilds SHOW_POS_Y from it on each call, so
    /// its screen and ad adjustments never accumulate.
    /// </summary>
    private float origShowPosY;

    /// <summary>
    /// Local Y used to park the banner off screen, both instantly and as the tween target.
    /// </summary>
    float HIDE_POS_Y = 150.0f;
    /// <summary>
    /// Overwritten by every ShowWindow call with the adjusted height, so GetShowPos reflects the
    /// last show rather than this starting value.
    /// </summary>
    float SHOW_POS_Y = -110.0f;
    /// <summary>
    /// Duration in seconds of the hide tween; showing is instant and does not use it.
    /// </summary>
    public float tweenTime = 0.6f;
    public GameObject gatherStarPrefab;

    public GameObject targetMovesObj;
    public GameObject starsObj;
    public GameObject coinsBulletTargetObj;

    public GameObject targetScoreObj;

    public GameObject targetMudObj;
    public UILabel _mudLabel;

    public GameObject targetGatherObj;

    /// <summary>
    /// Start replaces the four slot roots, icons, count labels and check marks with children found
    /// by name under targetGatherObj, so values set in the inspector for these are overwritten.
    /// </summary>
    public GameObject _gatherItem1;
    public GameObject _gatherItem2;
    public GameObject _gatherItem3;
    public GameObject _gatherItem4;

    public UISprite _gatherFruit1;
    public UISprite _gatherFruit2;
    public UISprite _gatherFruit3;
    public UISprite _gatherFruit4;
    public UILabel _gatherNumLabel1;
    public UILabel _gatherNumLabel2;
    public UILabel _gatherNumLabel3;
    public UILabel _gatherNumLabel4;
    public UISprite _gatherOK1;
    public UISprite _gatherOK2;
    public UISprite _gatherOK3;
    public UISprite _gatherOK4;
    /// <summary>
    /// Unlike the _gatherItem fields, Start does not look these up, so they must be assigned in the
    /// inspector; UpdateTargetObj positions, scales and toggles them.
    /// </summary>
    public GameObject _gatherObj1;
    public GameObject _gatherObj2;
    public GameObject _gatherObj3;
    public GameObject _gatherObj4;

    public GameObject targetDiamondObj;
    public UILabel _diamondLabel;
    public UISprite _diamondSprite;

    public GameObject targetMushroomObj;
    public UILabel _mushroomLabel;

    public GameObject targetEnemyObj;
    public UILabel _enemyLabel;

    public GameObject targetRescueObj;
    public UILabel _rescueLabel;
    public UIFilledSprite _rescueFillSprite;

    public GameObject targetRescueFromMudObj;
    public UILabel _rescueFromMudLabel;
    public UIFilledSprite _rescueFromMudFillSprite;


    public GameObject targetColorSeqObj;
    public UILabel _colorSeqLabel;
    public UILabel _colorSeqCoundLabel;
    public UISprite _colorSeqSprite1;
    public UISprite _colorSeqSprite2;

    public GameObject targetEggObj;
    public UILabel _eggLabel;
    public UISprite _eggSprite;

    public GameObject targetFlowerObj;
    public UILabel _flowerLabel;
    public UISprite _flowerSprite;

    public GameObject targetPigObj;
    public UILabel _pigLabel;
    public UISprite _pigSprite;

    /// <summary>
    /// Each star's fillAmount is set by UpdateStars; a value of 1 or more counts as an earned star
    /// for GetStageStars and the star effects.
    /// </summary>
    public UIFilledSprite _star1;
    public UIFilledSprite _star2;
    public UIFilledSprite _star3;

    public UILabel _movesLabel;

    /// <summary>
    /// Per-frame shrink factor applied by Update to a pulsed gather icon.
    /// </summary>
    float GATHER_SCALE = 0.98f;
    /// <summary>
    /// Pulse multiplier: ShowGatherEffect sets the icon to 60 * 1.2 = 72, and Update then shrinks
    /// it by 0.98 each frame, taking 10 frames to fall below 60 and snap back.
    /// </summary>
    float GATHER_SCALE_MAX = 1.2f;
    void Start()
    {
        // Registers the singleton before any lookups, so GetInstance works even if a later Find
        // throws.
        _instance = this;
        // Centers the banner horizontally and keeps its current height and depth.
        transform.localPosition = new Vector3(0, transform.localPosition.y, transform.localPosition.z);
        // transform.Find returns null when a child name is missing, and the .gameObject or
        // GetComponent call that follows then throws, so the prefab must contain gather1Obj to
        // gather4Obj, each with its named children.
        _gatherItem1 = targetGatherObj.transform.Find("gather1Obj").gameObject;
        _gatherFruit1 = _gatherItem1.transform.Find("gather1").GetComponent(typeof(UISprite)) as UISprite;
        _gatherNumLabel1 = _gatherItem1.transform.Find("gatherLabel1").GetComponent(typeof(UILabel)) as UILabel;
        _gatherOK1 = _gatherItem1.transform.Find("gatherOK1").GetComponent(typeof(UISprite)) as UISprite;

        _gatherItem2 = targetGatherObj.transform.Find("gather2Obj").gameObject;
        _gatherFruit2 = _gatherItem2.transform.Find("gather2").GetComponent(typeof(UISprite)) as UISprite;
        _gatherNumLabel2 = _gatherItem2.transform.Find("gatherLabel2").GetComponent(typeof(UILabel)) as UILabel;
        _gatherOK2 = _gatherItem2.transform.Find("gatherOK2").GetComponent(typeof(UISprite)) as UISprite;

        _gatherItem3 = targetGatherObj.transform.Find("gather3Obj").gameObject;
        _gatherFruit3 = _gatherItem3.transform.Find("gather3").GetComponent(typeof(UISprite)) as UISprite;
        _gatherNumLabel3 = _gatherItem3.transform.Find("gatherLabel3").GetComponent(typeof(UILabel)) as UILabel;
        _gatherOK3 = _gatherItem3.transform.Find("gatherOK3").GetComponent(typeof(UISprite)) as UISprite;

        _gatherItem4 = targetGatherObj.transform.Find("gather4Obj").gameObject;
        _gatherFruit4 = _gatherItem4.transform.Find("gather4").GetComponent(typeof(UISprite)) as UISprite;
        _gatherNumLabel4 = _gatherItem4.transform.Find("gatherLabel4").GetComponent(typeof(UILabel)) as UILabel;
        _gatherOK4 = _gatherItem4.transform.Find("gatherOK4").GetComponent(typeof(UISprite)) as UISprite;
        // Stores the Y from the field's initializer as the base for later ShowWindow calls.
        origShowPosY = SHOW_POS_Y;
    }

    // Update is called once per frame
    void Update()
    {
        // Only enabled slots are checked; a disabled slot keeps whatever scale it has.
        if (StageManager.GetInstance().GatherTargetEnable(1))
        {
            // Only x is tested, and y shrinks by the same factor. Example: 72 becomes 70.56, then
            // 69.15, and so on; on the tenth frame it falls to about 58.8 and is clamped to 60 on
            // both axes.
            if (_gatherFruit1.transform.localScale.x > 60)
            {
                _gatherFruit1.transform.localScale = new Vector3(_gatherFruit1.transform.localScale.x * GATHER_SCALE, _gatherFruit1.transform.localScale.y * GATHER_SCALE, _gatherFruit1.transform.localScale.z);
                if (_gatherFruit1.transform.localScale.x < 60)
                {
                    _gatherFruit1.transform.localScale = new Vector3(60, 60, _gatherFruit1.transform.localScale.z);
                }
            }
        }
        if (StageManager.GetInstance().GatherTargetEnable(2))
        {

            if (_gatherFruit2.transform.localScale.x > 60)
            {
                _gatherFruit2.transform.localScale = new Vector3(_gatherFruit2.transform.localScale.x * GATHER_SCALE, _gatherFruit2.transform.localScale.y * GATHER_SCALE, _gatherFruit2.transform.localScale.z);
                if (_gatherFruit2.transform.localScale.x < 60)
                {
                    _gatherFruit2.transform.localScale = new Vector3(60, 60, _gatherFruit2.transform.localScale.z);
                }
            }
        }
        if (StageManager.GetInstance().GatherTargetEnable(3))
        {
            if (_gatherFruit3.transform.localScale.x > 60)
            {
                _gatherFruit3.transform.localScale = new Vector3(_gatherFruit3.transform.localScale.x * GATHER_SCALE, _gatherFruit3.transform.localScale.y * GATHER_SCALE, _gatherFruit3.transform.localScale.z);
                if (_gatherFruit3.transform.localScale.x < 60)
                {
                    _gatherFruit3.transform.localScale = new Vector3(60, 60, _gatherFruit3.transform.localScale.z);
                }
            }
        }
        if (StageManager.GetInstance().GatherTargetEnable(4))
        {
            if (_gatherFruit4.transform.localScale.x > 60)
            {
                _gatherFruit4.transform.localScale = new Vector3(_gatherFruit4.transform.localScale.x * GATHER_SCALE, _gatherFruit4.transform.localScale.y * GATHER_SCALE, _gatherFruit4.transform.localScale.z);
                if (_gatherFruit4.transform.localScale.x < 60)
                {
                    _gatherFruit4.transform.localScale = new Vector3(60, 60, _gatherFruit4.transform.localScale.z);
                }
            }
        }
    }

    public static GameTopBannerView GetInstance()
    {
        return _instance;
    }

    /// <summary>
    /// Counts stars whose fill has reached 1, giving a value from 0 to 3; this reads the UI state,
    /// so it is only meaningful after UpdateStars has run for the current score.
    /// </summary>
    public int GetStageStars()
    {
        int stars = 0;
        if (_star1.fillAmount >= 1.0f)
            stars++;
        if (_star2.fillAmount >= 1.0f)
            stars++;
        if (_star3.fillAmount >= 1.0f)
            stars++;
        return stars;
    }

    /// <summary>
    /// Adds the root's height offset to the current show height and truncates to int; it depends on
    /// SHOW_POS_Y as last set by ShowWindow.
    /// </summary>
    public int GetShowPos()
    {
        return (int)(SHOW_POS_Y + MyUIRoot.GetInstance().GetMagicHeight());
    }

    /// <summary>
    /// Moves instantly, with no tween, and hides the bottom banner in the same way.
    /// </summary>
    public void HideWindowIM()
    {
        transform.localPosition = new Vector3(transform.localPosition.x, HIDE_POS_Y, transform.localPosition.z);
        GameBottomBannerView.GetInstance().HideWindowIM();
    }

    /// <summary>
    /// iTween animates the local position to the hide height over tweenTime seconds and sends
    /// OnWindowHideComplete to this object when it finishes; the bottom banner starts its own hide
    /// at the same moment.
    /// </summary>
    public void HideWindow()
    {
        iTween.MoveTo(gameObject, iTween.Hash("position",
            new Vector3(transform.localPosition.x, HIDE_POS_Y, transform.localPosition.z),
            "time", tweenTime, "islocal", true, "onComplete", "OnWindowHideComplete", "onCompleteTarget", gameObject));
        GameBottomBannerView.GetInstance().HideWindow();
    }

    /// <summary>
    /// Tween completion target for HideWindow; receiving the message needs no action.
    /// </summary>
    void OnWindowHideComplete()
    {
    }

    /// <summary>
    /// Shows the banner instantly at a height computed for this screen, so it must run after Start,
    /// because it reads origShowPosY and the singletons.
    /// </summary>
    public void ShowWindow()
    {
        // Negative stage moves or time mode hide the moves counter by scaling it to zero; it stays
        // active, and otherwise it is restored to full scale.
        if (StageManager.GetInstance().StageMoves < 0 || GameEngine.GetInstance().TimeMode)
        {
            targetMovesObj.transform.localScale = new Vector3(0, 0, 0);
        }
        else
        {
            targetMovesObj.transform.localScale = new Vector3(1, 1, 1);
        }

        // Clears all three stars so the next UpdateStars sees each one as unfilled and plays its
        // effect when it first fills.
        _star1.fillAmount = 0;
        _star2.fillAmount = 0;
        _star3.fillAmount = 0;

        _star1.alpha = _star2.alpha = _star3.alpha = 0;

        ////// adaptation for longer screen
        SHOW_POS_Y = origShowPosY + (Screen.height * MyUIRoot.GetInstance().UICameraSize() - 960.0f) / 2;
        if (AdBannerManager.WillDisplayAD())
        {
            SHOW_POS_Y -= 42.0f;
        }

        gameObject.transform.localPosition = new Vector3(transform.localPosition.x, SHOW_POS_Y, transform.localPosition.z);

        GameBottomBannerView.GetInstance().ShowWindow();

        // A score of zero or less is treated as the stage start, so the review prompt, intro move
        // and target banner only come up then and not when the banner is shown mid-stage.
        if (GameView.GetInstance().Score <= 0)
        {
            // Prompts only on stages that are multiples of 8 and above 10, such as 16 and 24 but
            // not 8, and only while the review reward has not been granted.
            if ((UserManager.GetInstance().Stage % 8 == 0) && UserManager.GetInstance().Stage > 10 && !UserRewardManager.GetInstance().ReviewRewarded)
            {
                MessageWindow.GetInstance().ShowReviewWindow();
            }
            GameEngine.GetInstance().StartupViewWindowMove();
            MessageWindow.GetInstance().ShowStageTargetBanner();
        }
        // Only gather mode gets extra setup here: the gather panel is activated and each slot root
        // follows its enable flag.
        switch (StageManager.GetInstance().StageMode)
        {
            case StageMode.GATHER:
                targetGatherObj.SetActive(true);

                _gatherItem1.active = StageManager.GetInstance().GatherTargetEnable(1);
                _gatherItem2.active = StageManager.GetInstance().GatherTargetEnable(2);
                _gatherItem3.active = StageManager.GetInstance().GatherTargetEnable(3);
                _gatherItem4.active = StageManager.GetInstance().GatherTargetEnable(4);
                break;

        }
        // Fills sprites, counts, check marks and layout for the current stage state.
        UpdateTargetObj();
    }

    /// <summary>
    /// Refreshes targets in the same way as the end of ShowWindow, for any code that sends this
    /// message after a show.
    /// </summary>
    void OnWindowShowComplete()
    {
        UpdateTargetObj();
    }

    /// <summary>
    /// Maps a gather type id to the sprite name shown in a target slot. Several ids share one
    /// sprite, such as the groups that map to cubeEgg4 or CubeMusk1, and the foam id depends on
    /// whether the stage defines foam colors. Ids not listed and no greater than 7 form a name from
    /// the number, so 3 gives Cube3Gather; any other unlisted id gives an empty string.
    /// </summary>
    public string GetGatherSprite(int gatherType)
    {
        switch (gatherType)
        {
            case 8: return "CubeMushroom1";
            case 879: return "CubeBg1";
            case 65: return "CubePig";
            case 880: return "caseFull";
            case 948: return "CubeLightOn";
            case 18: return "CubeMud1";
            case 64: return "CubeDiamondGather";
            case 666:
                if (StageData.GetInstance().GetStageFoamColorNum() > 0)
                {
                    return "CubeFoam_All";
                }
                return "CubeFoam_normal_1";
            case 702: return "CubeFoam_Fix_3";
            case 32:
            case 33:
            case 34:
            case 35: return "cubeEgg4";
            case 36:
            case 37:
            case 38: return "cubeFlower3";
            case 602:
            case 603:
            case 604:
            case 605: return "CubeMusk1";
            case 60:
            case 61:
            case 62:
            case 63: return "Cube7";
            case 86: return "CubeHoney";
            case 787: return "CubeSpreadIce";
            case 752: return "CubeHatAll";
            case 763: return "CubeEggy-4";
            case 769: return "CubePanGather";
            case 773: return "CubeBearGather";
            case 765: return "CubeBowling-Gather";
            case 759:
            case 790: return "CubeWindmill-full";
            case 956:
            case 957:
            case 958: return "CubeIceHeartGather";
            case 751: return "CubeUFOGather";
            case 745: return "CubeBall";
            case 747: return "CubePiggy1";
            case 716: return "CubeCandy";
            case 24:
            case 25:
            case 26: return "CubeEnemy3";
            case 606: return "CubeWoodChain3";
            case 664: return "CubeSand1";
            case 663: return "CubePowerSuper";
            case 786: return "CubePowerBomb5";
            case 96: return "CloudWall1";
            case 22: return "TrappedAll";
            case 23: return "TrappedMudAll";
            default:
                if (gatherType <= 7)
                {
                    return "Cube" + gatherType + "Gather";
                }
                break;
        }
        return string.Empty;
    }

    /// <summary>
    /// Pulses one target icon to 72 and spawns a star burst in front of it; Update then shrinks the
    /// icon back to 60. Indexes other than 1 to 4 do nothing.
    /// </summary>
    public void ShowGatherEffect(int gIndex)
    {
        switch (gIndex)
        {
            case 1:
                _gatherFruit1.transform.localScale = new Vector3(60 * GATHER_SCALE_MAX, 60 * GATHER_SCALE_MAX, 1);
                GameObject starEffect1 = GameObject.Instantiate(gatherStarPrefab);
                // The burst is parented to the banner, set to unit local scale, then placed at the
                // icon's world position 0.1 nearer the camera so it draws over the icon.
                starEffect1.transform.parent = transform;
                starEffect1.transform.localScale = new Vector3(1, 1, 1);
                starEffect1.transform.position = new Vector3(_gatherFruit1.transform.position.x, _gatherFruit1.transform.position.y, _gatherFruit1.transform.position.z - 0.1f);
                break;
            case 2:
                _gatherFruit2.transform.localScale = new Vector3(60 * GATHER_SCALE_MAX, 60 * GATHER_SCALE_MAX, 1);
                GameObject starEffect2 = GameObject.Instantiate(gatherStarPrefab);
                starEffect2.transform.parent = transform;
                starEffect2.transform.localScale = new Vector3(1, 1, 1);
                starEffect2.transform.position = new Vector3(_gatherFruit2.transform.position.x, _gatherFruit2.transform.position.y, _gatherFruit2.transform.position.z - 0.1f);
                break;
            case 3:
                _gatherFruit3.transform.localScale = new Vector3(60 * GATHER_SCALE_MAX, 60 * GATHER_SCALE_MAX, 1);
                GameObject starEffect3 = GameObject.Instantiate(gatherStarPrefab);
                starEffect3.transform.parent = transform;
                starEffect3.transform.localScale = new Vector3(1, 1, 1);
                starEffect3.transform.position = new Vector3(_gatherFruit3.transform.position.x, _gatherFruit3.transform.position.y, _gatherFruit3.transform.position.z - 0.1f);
                break;
            case 4:
                _gatherFruit4.transform.localScale = new Vector3(60 * GATHER_SCALE_MAX, 60 * GATHER_SCALE_MAX, 1);
                GameObject starEffect4 = GameObject.Instantiate(gatherStarPrefab);
                starEffect4.transform.parent = transform;
                starEffect4.transform.localScale = new Vector3(1, 1, 1);
                starEffect4.transform.position = new Vector3(_gatherFruit4.transform.position.x, _gatherFruit4.transform.position.y, _gatherFruit4.transform.position.z - 0.1f);
                break;
        }
    }

    /// <summary>
    /// Refreshes the gather targets and does nothing in other stage modes; UpdateStars calls it on
    /// every score change and ShowWindow calls it on show.
    /// </summary>
    public void UpdateTargetObj()
    {
        switch (StageManager.GetInstance().StageMode)
        {
            case StageMode.GATHER:
                // Icons are reassigned on every call, so a gather type that changes mid-stage is
                // picked up.
                _gatherFruit1.spriteName = GetGatherSprite(GameEngine.GetInstance().GetGatherType(1));
                _gatherFruit2.spriteName = GetGatherSprite(GameEngine.GetInstance().GetGatherType(2));
                _gatherFruit3.spriteName = GetGatherSprite(GameEngine.GetInstance().GetGatherType(3));
                _gatherFruit4.spriteName = GetGatherSprite(GameEngine.GetInstance().GetGatherType(4));
                // The count shows what is still needed (target minus collected); if
                // NeedUpdateTargetObjs returns false for a slot, its label keeps its previous
                // text.
                if (StageManager.GetInstance().NeedUpdateTargetObjs(1))
                {
                    _gatherNumLabel1.text = (StageManager.GetInstance().GetGatherTarget(1) - StageManager.GetInstance().GetGatherNum(1)).ToString();
                }
                if (StageManager.GetInstance().NeedUpdateTargetObjs(2))
                {
                    _gatherNumLabel2.text = (StageManager.GetInstance().GetGatherTarget(2) - StageManager.GetInstance().GetGatherNum(2)).ToString();
                }
                if (StageManager.GetInstance().NeedUpdateTargetObjs(3))
                {
                    _gatherNumLabel3.text = (StageManager.GetInstance().GetGatherTarget(3) - StageManager.GetInstance().GetGatherNum(3)).ToString();
                }
                if (StageManager.GetInstance().NeedUpdateTargetObjs(4))
                {
                    _gatherNumLabel4.text = (StageManager.GetInstance().GetGatherTarget(4) - StageManager.GetInstance().GetGatherNum(4)).ToString();
                }
                // A slot that has met its target swaps its number for the check mark; below
                // target, the number shows and the check is hidden.
                if (StageManager.GetInstance().GetGatherNum(1) >= StageManager.GetInstance().GetGatherTarget(1))
                {
                    _gatherOK1.alpha = 1;
                    _gatherNumLabel1.alpha = 0;
                }
                else
                {
                    _gatherOK1.alpha = 0;
                    _gatherNumLabel1.alpha = 1;
                }

                if (StageManager.GetInstance().GetGatherNum(2) >= StageManager.GetInstance().GetGatherTarget(2))
                {
                    _gatherOK2.alpha = 1;
                    _gatherNumLabel2.alpha = 0;
                }
                else
                {
                    _gatherOK2.alpha = 0;
                    _gatherNumLabel2.alpha = 1;
                }
                if (StageManager.GetInstance().GetGatherNum(3) >= StageManager.GetInstance().GetGatherTarget(3))
                {
                    _gatherOK3.alpha = 1;
                    _gatherNumLabel3.alpha = 0;
                }
                else
                {
                    _gatherOK3.alpha = 0;
                    _gatherNumLabel3.alpha = 1;
                }
                if (StageManager.GetInstance().GetGatherNum(4) >= StageManager.GetInstance().GetGatherTarget(4))
                {
                    // Slot 4 alone plays a sound, and only when its check goes from hidden to
                    // shown, so the sound plays once per completion rather than on every refresh.
                    if (_gatherOK4.alpha == 0)
                    {
                        MusicManager.GetInstance().PlaySE(6, 100, 2);
                    }
                    _gatherOK4.alpha = 1;
                    _gatherNumLabel4.alpha = 0;
                }
                else
                {
                    _gatherOK4.alpha = 0;
                    _gatherNumLabel4.alpha = 1;
                }

                // Layout follows how far the chain of enabled slots 2, 3 and 4 runs: four slots at
                // 0, 35, 70 and 105 at scale 0.45; three at 10, 50 and 90 at 0.55; two at 30 and
                // 80; one at 55. A slot enabled after a disabled one does not change the layout.
                if (StageManager.GetInstance().GatherTargetEnable(2))
                {
                    if (StageManager.GetInstance().GatherTargetEnable(3))
                    {
                        if (StageManager.GetInstance().GatherTargetEnable(4))
                        {
                            _gatherObj1.transform.localPosition = new Vector3(0, 0, 0);
                            _gatherObj2.transform.localPosition = new Vector3(35, 0, 0);
                            _gatherObj3.transform.localPosition = new Vector3(70, 0, 0);
                            _gatherObj4.transform.localPosition = new Vector3(105, 0, 0);
                            _gatherObj1.transform.localScale = new Vector3(0.45f, 0.45f, 0.45f);
                            _gatherObj2.transform.localScale = new Vector3(0.45f, 0.45f, 0.45f);
                            _gatherObj3.transform.localScale = new Vector3(0.45f, 0.45f, 0.45f);
                            _gatherObj4.transform.localScale = new Vector3(0.45f, 0.45f, 0.45f);
                        }
                        else
                        {
                            _gatherObj1.transform.localPosition = new Vector3(10, 0, 0);
                            _gatherObj2.transform.localPosition = new Vector3(50, 0, 0);
                            _gatherObj3.transform.localPosition = new Vector3(90, 0, 0);
                            _gatherObj4.transform.localPosition = new Vector3(130, 0, 0);
                            _gatherObj1.transform.localScale = new Vector3(0.55f, 0.55f, 0.55f);
                            _gatherObj2.transform.localScale = new Vector3(0.55f, 0.55f, 0.55f);
                            _gatherObj3.transform.localScale = new Vector3(0.55f, 0.55f, 0.55f);
                            _gatherObj4.transform.localScale = new Vector3(0.55f, 0.55f, 0.55f);
                        }
                    }
                    else
                    {
                        _gatherObj1.transform.localPosition = new Vector3(30, 0, 0);
                        _gatherObj2.transform.localPosition = new Vector3(80, 0, 0);
                        _gatherObj3.transform.localPosition = new Vector3(130, 0, 0);
                        _gatherObj4.transform.localPosition = new Vector3(180, 0, 0);
                        _gatherObj1.transform.localScale = new Vector3(0.55f, 0.55f, 0.55f);
                        _gatherObj2.transform.localScale = new Vector3(0.55f, 0.55f, 0.55f);
                        _gatherObj3.transform.localScale = new Vector3(0.55f, 0.55f, 0.55f);
                        _gatherObj4.transform.localScale = new Vector3(0.55f, 0.55f, 0.55f);
                    }
                }
                else
                {
                    _gatherObj1.transform.localPosition = new Vector3(55, 0, 0);
                    _gatherObj2.transform.localPosition = new Vector3(80, 0, 0);
                    _gatherObj3.transform.localPosition = new Vector3(130, 0, 0);
                    _gatherObj4.transform.localPosition = new Vector3(180, 0, 0);
                    _gatherObj1.transform.localScale = new Vector3(0.55f, 0.55f, 0.55f);
                    _gatherObj2.transform.localScale = new Vector3(0.55f, 0.55f, 0.55f);
                    _gatherObj3.transform.localScale = new Vector3(0.55f, 0.55f, 0.55f);
                    _gatherObj4.transform.localScale = new Vector3(0.55f, 0.55f, 0.55f);
                }
                // Disabled slots are hidden after layout, so their positions set above have no
                // visible effect.
                _gatherObj1.SetActive(StageManager.GetInstance().GatherTargetEnable(1));
                _gatherObj2.SetActive(StageManager.GetInstance().GatherTargetEnable(2));
                _gatherObj3.SetActive(StageManager.GetInstance().GatherTargetEnable(3));
                _gatherObj4.SetActive(StageManager.GetInstance().GatherTargetEnable(4));
                break;

        }
    }

    /// <summary>
    /// Refreshes the targets, then sets each star's fill from the score and spawns a burst only for
    /// a star that was below 1 before this call and is at least 1 after it.
    /// </summary>
    public void UpdateStars(int currentScore)
    {
        bool needShowStarsEffect1 = true;
        bool needShowStarsEffect2 = true;
        bool needShowStarsEffect3 = true;
        UpdateTargetObj();
        // Stars already full before this update are excluded, so each burst plays once per fill
        // rather than on every score change.
        if (_star1.fillAmount >= 1.0f)
        {
            needShowStarsEffect1 = false;
        }
        if (_star2.fillAmount >= 1.0f)
        {
            needShowStarsEffect2 = false;
        }
        if (_star3.fillAmount >=1.0f)
        {
            needShowStarsEffect3 = false;
        }
        // The first star fills from 0 up to TargetScore and is not clamped, so scores beyond the
        // target give values above 1, which still count as full.
        _star1.fillAmount = 1.0f * currentScore / StageManager.GetInstance().TargetScore;
        // Star 2 fills over the first half of the range from TargetScore to FullScore. Example:
        // with a target of 1000 and a full score of 3000, a score of 2000 gives (1000 / 2000) * 2
        // = 1, so the star is full, and 1500 gives 0.5.
        _star2.fillAmount = 1.0f * (currentScore - StageManager.GetInstance().TargetScore) / (StageManager.GetInstance().FullScore - StageManager.GetInstance().TargetScore) * 2;
        // Below the target the formula goes negative, so it is clamped to an empty star.
        if (_star2.fillAmount < 0)
        {
            _star2.fillAmount = 0;
        }
        // Star 3 fills over the second half of the range. With the same numbers, 2000 gives (0.5 -
        // 0.5) * 2 = 0 and 3000 gives (1 - 0.5) * 2 = 1.
        _star3.fillAmount = (1.0f * (currentScore - StageManager.GetInstance().TargetScore) / (StageManager.GetInstance().FullScore - StageManager.GetInstance().TargetScore) - 0.5f) * 2;
        if (_star3.fillAmount < 0)
        {
            _star3.fillAmount = 0;
        }
        // Stars still short of full get no burst, which covers those that were empty before and
        // have not reached 1.
        if (_star1.fillAmount < 1.0f)
        {
            needShowStarsEffect1 = false;
        }
        if (_star2.fillAmount < 1.0f)
        {
            needShowStarsEffect2 = false;
        }
        if (_star3.fillAmount < 1.0f)
        {
            needShowStarsEffect3 = false;
        }
        if (needShowStarsEffect1)
        {
            // The burst copies the star's parent, local scale and position, 0.1 nearer the camera,
            // so it overlays the star exactly.
            GameObject starEffectOut1 = GameObject.Instantiate(GameEngine.GetInstance().starScaleOutPrefab);
            starEffectOut1.transform.parent = _star1.transform.parent;
            starEffectOut1.transform.localScale = new Vector3(_star1.transform.localScale.x, _star1.transform.localScale.y, _star1.transform.localScale.z);
            starEffectOut1.transform.localPosition = new Vector3(_star1.transform.localPosition.x, _star1.transform.localPosition.y, _star1.transform.localPosition.z - 0.1f);
        }
        if(needShowStarsEffect2)
        { 
            GameObject starEffectOut2 = GameObject.Instantiate(GameEngine.GetInstance().starScaleOutPrefab);
            starEffectOut2.transform.parent = _star2.transform.parent;
            starEffectOut2.transform.localScale = new Vector3(_star2.transform.localScale.x, _star2.transform.localScale.y, _star2.transform.localScale.z);
            starEffectOut2.transform.localPosition = new Vector3(_star2.transform.localPosition.x, _star2.transform.localPosition.y, _star2.transform.localPosition.z - 0.1f);
        }
        if (needShowStarsEffect3)
        {
            GameObject starEffectOut3 = GameObject.Instantiate(GameEngine.GetInstance().starScaleOutPrefab);
            starEffectOut3.transform.parent = _star3.transform.parent;
            starEffectOut3.transform.localScale = new Vector3(_star3.transform.localScale.x, _star3.transform.localScale.y, _star3.transform.localScale.z);
            starEffectOut3.transform.localPosition = new Vector3(_star3.transform.localPosition.x, _star3.transform.localPosition.y, _star3.transform.localPosition.z - 0.1f);
        }
    }

    /// <summary>
    /// Shows the current StageMoves and spawns a 100 by 120 white square burst just in front of the
    /// label on every call, so the burst appears even if the count has not changed.
    /// </summary>
    public void UpdateMoves()
    {
        _movesLabel.text = StageManager.GetInstance().StageMoves.ToString();
        GameObject effect = GameObject.Instantiate(GameEngine.GetInstance().whiteSquareScaleOutPrefab);
        effect.transform.parent = _movesLabel.transform.parent;
        effect.transform.localScale = new Vector3(100, 120, 1);
        effect.transform.localPosition = new Vector3(_movesLabel.transform.localPosition.x, _movesLabel.transform.localPosition.y, _movesLabel.transform.localPosition.z - 0.1f);
    }
}
