/*
 * Creates, animates and destroys the game's popup windows and tutorial banners as children of this
 * object, and runs the one-off tutorial each stage shows on entry. Most Show methods return early
 * if their window already exists, call Hide to drop any plain message or warning, clone a prefab
 * at y 1136, and chain two iTween moves whose onComplete names call back into this component:
 * first to 40 below the rest point, then to it. Close methods either destroy at once or run the
 * reverse chain, and most then call CloseDialog. Callers reach the component through the static
 * instance, and tutorial progress is kept per stage in PlayerPrefs.
 */
using UnityEngine;

/// <summary>
/// A MonoBehaviour whose public prefab fields are set in the Inspector; each Show method clones one
/// of them under this object's transform.
/// </summary>
public class MessageWindow : MonoBehaviour
{
	/// <summary>
	/// Prefabs cloned by the matching Show methods. Object.Instantiate throws when given null, so
	/// any prefab a call uses must be assigned.
	/// </summary>
	public GameObject messageWindowPrefab;
	public GameObject warningWindowPrefab;
	public GameObject goldCornsPurchaseWindowPrefab;
	public GameObject lifePurchaseWindowPrefab;
	public GameObject stageFailedWindowPrefab;
	public GameObject settingWindowPrefab;
	public GameObject vipWindowPrefab;
	public GameObject houseAdWindowPrefab;
	public GameObject facebookWindowPrefab;
	public GameObject crossPromitionWindowPrefab;
	public GameObject limitOfferWindowPrefab;
	public GameObject stageTargetBannerPrefab;
	public GameObject splashTimeBannerPrefab;
	public GameObject pauseWindowPrefab;
	public GameObject reviewWindowPrefab;
	public GameObject freeCoinsWindowPrefab;
	public GameObject packageWindowPrefab;
	public GameObject boosterDescWindowPrefab;
	public GameObject trainingImageWindowExPrefab;


	
	//dialog window
	private GameObject _dialog = null;
	
	//purchase window
	private GameObject _coinsPurchaseWindow = null;
	/// <summary>
	/// Live window instances, one field per window kind. Non-null means the window is on screen or
	/// still animating, and the Show methods test it to refuse a second copy.
	/// </summary>
	private GameObject _lifePurchaseWindow = null;
	private GameObject _stageFailedWindow = null;
	private GameObject _stagePlayDialog = null;
	private GameObject _friendAppRequestWindow = null;
	private GameObject _backupDialog = null;
	private GameObject _settingWindow = null;
	private GameObject _vipWindow = null;
	private GameObject _houseAdWindow = null;
	private GameObject _facebookWindow = null;
	private GameObject _crossPromotionWindow = null;
	private GameObject _limitOfferWindow = null;
	private GameObject _stageTargetBanner = null;
	private GameObject _splashTimeBannerObject = null;
	private GameObject _pauseWindow = null;
	private GameObject _reviewWindow = null;
	private GameObject _freeCoinsWindow = null;
	private GameObject _packageWindow = null;
	private GameObject _boosterDescWindow =null;
	private GameObject _trainingWindow =null;

	/// <summary>
	/// Z offsets placed on each window's local position, all negative. For example, the warning is
	/// -(7 + 78) = -85, the largest in magnitude, and the review window is -(7 + 49) = -56.
	/// Setting, VIP, house ad and message windows all share -80.
	/// </summary>
	private const int MESSAGE_WINOW_Z_BASE = -(7 + 33);
	private const int MESSAGE_WINDOW_Z_ORDER_BOOST_PURCHASE = -(7 + 51);
	private const int MESSAGE_WINDOW_Z_ORDER = -(7 + 53);
	private const int MESSAGE_WINDOW_Z_ORDER_SETTING_WINDOW = -(7 + 73);
	private const int MESSAGE_WINDOW_Z_ORDER_VIP_WINDOW = -(7 + 73);
	private const int MESSAGE_WINDOW_Z_HOUSEAD_WINDOW = -(7 + 73);
	private const int MESSAGE_WINDOW_Z_ORDER_REVIEW_WINDOW = -(7 + 49);
	private const int MESSAGE_WINDOW_Z_ORDER_PAUSE_WINDOW = -(7 + 50);
	private const int MESSAGE_WINDOW_Z_ORDER_PURCHASE_BOOSTER = -(7 + 72);
	private const int MESSAGE_WINDOW_Z_ORDER_FACEBOOK_WINDOW = -(7 + 65);
	private const int MESSAGE_WINDOW_Z_ORDER_9 = -(7 + 52);
	private const int MESSAGE_WINDOW_Z_ORDER_12 = -(7 + 55);
	private const int MESSAGE_WINDOW_Z_ORDER_MESSAGE_WINDOW = -(7 + 73);
	private const int MESSAGE_WINDOW_Z_ORDER_WARNING = -(7 + 78);
	private const int MESSAGE_WINDOW_Z_ORDER_OUT_MOVES = -(7 + 51);

	private const int MESSAGE_WINDOW_Z_ORDER_TRAINING = -(7 + 59);

	private const int MESSAGE_WINDOW_Z_ORDER_PACKAGE_WINDOW = -(7 + 65);
	private const int MESSAGE_WINDOW_Z_ORDER_LIMIT_OFFER_WINDOW = -(7 + 65);
	private const int MESSAGE_WINDOW_Z_ORDER_BOOSTER_DESC_WINDOW = -(7 + 67);
	private const int MESSAGE_WINDOW_Z_ORDER_PURCHASE_COINS = -(7 + 69);

	/// <summary>
	/// Fixed English texts for labels and messages, public so callers can hand them to ShowMessage
	/// or ShowWarning.
	/// </summary>
	public const string MESSAGE_STRING_UNLIMITED = "Unlimited";
	public const string MESSAGE_STRING_BOOSTER_HAMOR = "Help you destroy one jewel.";
	public const string MESSAGE_STRING_BOOSTER_ZUAN = "Help you destroy a row of jewels.";
	public const string MESSAGE_STRING_BOOSTER_BOMB = "Help you destroy a 3x3 block of jewelw.";
	public const string MESSAGE_STRING_BOOSTER_TIME = "Add 60 seconds for current stage.";

	public const string MESSAGE_STRING_BOOSTER_FREE_CONTINUE_30MIN = "Free to continue with game when failed. Last 30 minutes.";
	public const string MESSAGE_STRING_BOOSTER_FREE_CONTINUE_1HOUR = "Free to continue with game when failed. Last 1 hour.";
	public const string MESSAGE_STRING_BOOSTER_FREE_CONTINUE_2HOUR = "Free to continue with game when failed. Last 2 hours.";
	public const string MESSAGE_STRING_BOOSTER_FREE_CONTINUE_3HOUR = "Free to continue with game when failed. Last 3 hours.";
	public const string MESSAGE_STRING_BOOSTER_FREE_CONTINUE_6HOUR = "Free to continue with game when failed. Last 6 hours.";
	public const string MESSAGE_STRING_BOOSTER_FREE_CONTINUE_12HOUR = "Free to continue with game when failed. Last 12 hours.";
	public const string MESSAGE_STRING_BOOSTER_FREE_CONTINUE_1DAY = "Free to continue with game when failed. Last 1 day.";
	public const string MESSAGE_STRING_BOOSTER_FREE_CONTINUE_1WEEK = "Free to continue with game when failed. Last 1 week.";
	public const string MESSAGE_STRING_BOOSTER_FREE_CONTINUE_UNLIMITED = "Free to continue with game when failed. Unlimited time.";

	public const string MESSAGE_STRING_BOOSTER_BUTTON_TIPS_BUY = "Click to buy.";
	public const string MESSAGE_STRING_BOOSTER_BUTTON_TIPS_USE = "Click to use.";


	public const string MESSAGE_STRING_BUTTON_USE = "Use";
	public const string MESSAGE_STRING_BUTTON_BUY = "Buy";
	public const string MESSAGE_STRING_PURCHASEED = "Purchaseed";
	public const string MESSAGE_STRING_PURCHASE_4_99 = "Buy $4.99";
	public const string MESSAGE_STRING_PURCHASE_9_99 = "Buy $9.99";
	public const string MESSAGE_PROCESSING_PREVIOUS_REQUEST = "Processing previous request. Please wait!";
	public const string MESSAGE_STRING_PURCHASE_COINS_SUCCEED = "Purchase succeed. Have fun!";
	public const string MESSAGE_STRING_PURCHASE_COINS_FAILED = "Purchase failed! Try it later!";
	public const string MESSAGE_STRING_RESTORE_FAILED = "Restore failed! Try it later!";
	public const string MESSAGE_STRING_RESTORE_SUCCEED = "Restore succeed. Have fun!!";
	public const string MESSAGE_STRING_PURCHASE_BOOSTER_SUCCEED = "Purchase succeed. Please check your package for details.";
	public const string MESSAGE_STRING_USE_FREE_CONTINUE_BOOSTER = "Now, you can continue playing game freely!";
	public const string MESSAGE_STRING_CAN_NOT_USE_FREE_CONTINUE_BOOSTER = "You've already under \"Free Continue\" mode.";

	public const string MESSAGE_STRING_NOT_ENOUGH_COINS = "Not enough coins. Click \"Coins\" tab to buy more!";

	//store message
	public const string MESSAGE_QUIT_GAME = "Are you sure to quit game?";
	
	//level clear message
	public const string MESSAGE_ALL_LEVELS_CLEAR = "Woo! All levels cleared. New update with new levels coming soon!";

	public const string MESSAGE_STRING_TASK_REWARDED = "Coins rewarded. Have fun!";
	
	public const string MESSAGE_STRING_QUIT_LEVEL = "Are you sure give up this round?";
	
	public const string MESSAGE_STRING_QUIT_GAME = "Are you sure exit game?";
	
	public const string MESSAGE_STRING_NEW_GAME_WARNING_1 = "New game will lost your record, go on?";
	public const string MESSAGE_STRING_NEW_GAME_WARNING_2 = "You will start from level 1, are your sure?";
	
	public const string MESSAGE_STRING_REVIEW = "It will be appreciate if you could give us a 5-star review?";
	
	public const string MESSAGE_STRING_ALL_LEVELS_CLEARED = "Congratulations! You finished all levels! New levels is coming soon!";
	public const string MESSAGE_STRING_FACEBOOK_SHARE_SUCCEED = "Share succeed, you can continue your game free now. Have FUN!";

	/// <summary>
	/// The single plain message or warning window. Hide destroys it, and ShowMessage and
	/// ShowWarning call Hide before replacing it, so at most one exists.
	/// </summary>
	private GameObject _window = null;
	private GameObject _purchaseWindow = null;

	/// <summary>
	/// Assigned in Start, so GetInstance returns null until this component's Start has run. A
	/// second MessageWindow in the scene would overwrite it.
	/// </summary>
	private static MessageWindow _instance;

	private int bonus;

	/// <summary>
	/// Ids stored in _type and exposed through Type. Values 1 to 11 are distinct, and the aliases
	/// below reuse them; for example, MESSAGE_EXIT_APP equals MESSAGE_WINDOW_QUIT_GAME, which is 8.
	/// </summary>
	public const int MESSAGE_WINDOW_NEW_GAME_CONFIRM = 1;
	public const int MESSAGE_WINDOW_BUY_CORNS_CONFIRM = 2;
	public const int MESSAGE_WINDOW_WARNING = 3;
	public const int MESSAGE_WINDOW_PRUCHASE_CORNS = 4;
	public const int MESSAGE_WINDOW_PURCHASE_IN_GAME = 5;
	public const int MESSAGE_WINDOW_CUSTOMER_REVIEW = 6;
	public const int MESSAGE_WINDOW_EXIT_GAME_CONFIRM = 7;
	public const int MESSAGE_WINDOW_QUIT_GAME = 8;
	public const int MESSAGE_WINDOW_NEW_GAME_WARNING_1 = 9;
	public const int MESSAGE_WINDOW_NEW_GAME_WARNING_2 = 10;
	public const int MESSAGE_WINDOW_FACEBOOK_LOGIN = 11;

	public const int MESSAGE_GAME_OVER = MESSAGE_WINDOW_EXIT_GAME_CONFIRM;
	public const int MESSAGE_EXIT_APP = MESSAGE_WINDOW_QUIT_GAME;
	public const int MESSAGE_CONFIRM_NEW_GAME = MESSAGE_WINDOW_NEW_GAME_WARNING_1;
	public const int MESSAGE_NEW_GAME = MESSAGE_WINDOW_NEW_GAME_WARNING_2;
	public const int MESSAGE_FACEBOOK_LOGIN = MESSAGE_WINDOW_FACEBOOK_LOGIN;
	/// <summary>
	/// 12 and 13 carry on past the last window id, so they never equal any aliased value.
	/// </summary>
	public const int MESSAGE_GET_COINS = 12;
	public const int MESSAGE_OUT_OF_CONTINUE = 13;

	/// <summary>
	/// Image ids handled by the switch in ShowImageTrainingBannerEx. 26 has no constant, so passing
	/// it matches no case and leaves the prefab's own sprite.
	/// </summary>
	private const int TRAING_IMAGE_FLOWER = 1;
	private const int TRAING_IMAGE_EGG = 2;
	private const int TRAING_IMAGE_ENEMY = 3;
	private const int TRAING_IMAGE_KEY = 4;
	private const int TRAING_IMAGE_BUG = 5;
	private const int TRAING_IMAGE_TRAPPED = 6;
	private const int TRAING_IMAGE_TRAPPED_IN_MUD = 7;
	private const int TRAING_IMAGE_FIX_BORDER = 8;
	private const int TRAING_IMAGE_BEANS = 9;
	private const int TRAING_IMAGE_COLOR_MUSK = 10;
	private const int TRAING_IMAGE_MUSK = 11;
	private const int TRAING_IMAGE_BORDER = 12;
	private const int TRAING_IMAGE_SAND = 13;
	private const int TRAING_IMAGE_HONEY = 14;
	private const int TRAING_IMAGE_BUBBLE = 15;
	private const int TRAING_IMAGE_BALL = 16;
	private const int TRAING_IMAGE_PIGGY = 17;
	private const int TRAING_IMAGE_SUPER_BLOCK = 18;
	private const int TRAING_IMAGE_BOMB5 = 19;
	private const int TRAING_IMAGE_SPREAD_ICE = 20;
	private const int TRAING_IMAGE_CANDY_BOX = 21;
	private const int TRAING_IMAGE_HAT = 22;
	private const int TRAING_IMAGE_BALL_POT = 23;
	private const int TRAING_IMAGE_EGGY = 24;
	private const int TRAING_IMAGE_PUMPKIN = 25;
	private const int TRAING_IMAGE_FOAM_FIX = 27;
	private const int TRAING_IMAGE_CANDY_POT = 28;
	private const int TRAING_IMAGE_WASHER = 29;
	private const int TRAING_IMAGE_DIAMOND = 30;
	private const int TRAING_IMAGE_FOAM_NORMAL = 31;
	private const int TRAING_IMAGE_CHAIN = 32;
	private const int TRAING_IMAGE_FOAM_1 = 33;
	private const int TRAING_IMAGE_WINDMILL = 34;
	private const int TRAING_IMAGE_UFO = 35;
	private const int TRAING_IMAGE_MUSHROOM = 36;
	private const int TRAING_IMAGE_EGGY_POT = 37;
	private const int TRAING_IMAGE_MUD = 38;
	private const int TRAING_IMAGE_ICE_HEART = 39;
	private const int TRAING_IMAGE_DRIFTING_BOTTLE_2 = 40;
	private const int TRAING_IMAGE_CARRIAGE = 41;
	private const int TRAING_IMAGE_BLACK_HOLE = 42;
	private const int TRAING_IMAGE_SNOW_MONSTER = 43;
	private const int TRAING_IMAGE_WOLF = 44;
	private const int TRAING_IMAGE_ICE_SOURCE = 45;
	/// <summary>
	/// Added to every training banner's y. AD_BANNER_Y_OFFSET is added on top for untimed banners
	/// when AdBannerManager reports that an ad will show.
	/// </summary>
	private const int TRAINING_BANNER_Y_OFFSET = 20;
	private const int AD_BANNER_Y_OFFSET = 42;
	/// <summary>
	/// Rest y of the current training banner. The show chain and both close chains read it, so all
	/// of them move relative to the same point.
	/// </summary>
	private int trainingTargetPos =0 ;
	/// <summary>
	/// Step counter for multi-step stage tutorials. ShowStageTargetBanner sets it to 1 and
	/// CheckNextTrainingStep advances it, so its value decides which step branch runs next.
	/// </summary>
	private int magicStepIndex = 0;
	/// <summary>
	/// Kept from the latest show call, because OnTrainingInComplete2 is called later by iTween with
	/// no arguments and needs it to decide on the auto-close countdown.
	/// </summary>
	private bool _timedFlag = false;
	/// <summary>
	/// True from a training show until a close or the countdown ends. CloseTrainingBanner does
	/// nothing while it is false.
	/// </summary>
	private bool _trainingBannerShow = false;
	private bool _showBanner = false;
	/// <summary>
	/// Counted in frames, not seconds. The countdown passes this at the 91st frame, which is about
	/// 1.5 seconds at 60 frames per second and longer on slower devices.
	/// </summary>
	public const int BANNER_FRAME_MAX = 90;
	private int _bannerIndex = 0;
	/// <summary>
	/// Registers the singleton in Start, which runs after every Awake, so a GetInstance call made
	/// in another script's Awake sees null.
	/// </summary>
	void Start()
	{
		_instance = this;
	}
	/// <summary>
	/// Each leg of a two-step tween lasts 0.2 seconds, so a full slide in or out takes about 0.4
	/// seconds. boundValue is the 40-unit overshoot below the rest y.
	/// </summary>
	float tweenTime = 0.2f;
	float boundValue = 40f;

	// Update is called once per frame
	void Update()
	{
		// Runs each frame while _showBanner is set. _bannerIndex counts 1, 2, 3 and so on; when it
		// reaches 91, the training flags are cleared and the stage-target banner slides out.
		if (_showBanner)
		{
			_bannerIndex ++;
			if (_bannerIndex >BANNER_FRAME_MAX )
			{
				_showBanner = false;
				_trainingBannerShow = false;
				CloseStageTargetBanner();
			}
		}
	}
	public static MessageWindow GetInstance()
	{
		return _instance;
	}
	/// <summary>
	/// Replaces any message window with a warning at z -85, with no animation. _dialog is destroyed
	/// outright here, not through CloseDialog's tweens.
	/// </summary>
	public void ShowWarning(string message)
	{
		Hide();
		
		if (_dialog != null)
		{
			Object.Destroy(_dialog);
			_dialog = null;
		}
		_window = Object.Instantiate(warningWindowPrefab);
		// Assigning a parent keeps the world transform, so local scale and position are set
		// afterwards to place the window relative to this object.
		_window.transform.parent = transform;
		_window.transform.localScale = new Vector3(1, 1, 1);
		_window.transform.localPosition = new Vector3(0, 0, MESSAGE_WINDOW_Z_ORDER_WARNING);
		// Transform.Find returns null when the prefab has no child named exactly Message-Label,
		// and the GetComponent call would then throw.
		UILabel matchLabel = (UILabel)_window.transform.Find("Message-Label").GetComponent(typeof(UILabel));
		matchLabel.text = message;
		// Type reports MESSAGE_WINDOW_WARNING (3) until another call sets it.
		_type = MESSAGE_WINDOW_WARNING;
	}
	/// <summary>
	/// Works like ShowWarning, but with the message prefab at z -80. It stores the caller's id, so
	/// Type returns it afterwards.
	/// </summary>
	public void ShowMessage(string title, string message, int type)
	{
		Hide();

		if (_dialog != null)
		{
			Object.Destroy(_dialog);
			_dialog = null;
		}		
		_window = Object.Instantiate(messageWindowPrefab);
		_window.transform.parent = transform;
		_window.transform.localScale = new Vector3(1, 1, 1);
		_window.transform.localPosition = new Vector3(0, 0, MESSAGE_WINDOW_Z_ORDER_MESSAGE_WINDOW);
		UILabel matchLabel = (UILabel)_window.transform.Find("Message-Label").GetComponent(typeof(UILabel));
		matchLabel.text = message;
		_type = type;
	}

	/// <summary>
	/// Does nothing when _dialog is null. Otherwise it moves the dialog to y -40 at z -8;
	/// OnOutComplete1 then lifts it to 1136 and OnOutComplete2 destroys it. _dialog stays non-null
	/// during the roughly 0.4 seconds of motion, so DialogOn is still true then.
	/// </summary>
	public void CloseDialog()
	{
		if (_dialog != null)
		{
			// iTween invokes the onComplete method by its name on onCompleteTarget, so renaming
			// OnOutComplete1 or any other callback silently breaks the chain without a compile
			// error.
			iTween.MoveTo(_dialog, iTween.Hash("position", new Vector3(0, -boundValue, -8), "time", tweenTime, "islocal", true, "onComplete", "OnOutComplete1"
			              , "onCompleteTarget", gameObject));
		}
	}
	
	private void OnOutComplete1()
	{
		Debug.Log("OnOutComplete1 enter");
		iTween.MoveTo(_dialog, iTween.Hash("position", new Vector3(0, 1136, -8), "time", tweenTime, "islocal", true, "onComplete", "OnOutComplete2"
		                                   , "onCompleteTarget", gameObject));
	}
	
	/// <summary>
	/// The null check covers the dialog being cleared while the tweens ran, for example by
	/// ShowWarning or ShowMessage.
	/// </summary>
	private void OnOutComplete2()
	{
		Debug.Log("OnOutComplete2 enter");
		if (_dialog != null)
		{
			Debug.Log("OnOutComplete2 destroy dialog");
			Object.Destroy(_dialog);
			_dialog = null;
		}
	}
	
	/// <summary>
	/// Reverses the show chain: down to y -40, up to 1400, then destroy and CloseDialog, all at the
	/// review window's z of -56.
	/// </summary>
	public void CloseReviewWindow()
	{
		iTween.MoveTo(_reviewWindow, iTween.Hash("position", new Vector3(0, -boundValue, MESSAGE_WINDOW_Z_ORDER_REVIEW_WINDOW), "time", tweenTime, "islocal", true, "onComplete", "OnCloseReviewWindowComplete1"
		                                  , "onCompleteTarget", gameObject));
	}
	
	private void OnCloseReviewWindowComplete1()
	{
		iTween.MoveTo(_reviewWindow, iTween.Hash("position", new Vector3(0, 1400, MESSAGE_WINDOW_Z_ORDER_REVIEW_WINDOW), "time", tweenTime, "islocal", true, "onComplete", "OnCloseReviewWindowComplete2"
		                                  , "onCompleteTarget", gameObject));
	}
	
	private void OnCloseReviewWindowComplete2()
	{
		if (_reviewWindow != null)
		{
			Object.Destroy(_reviewWindow);
			_reviewWindow = null;
		}
		CloseDialog();
	}
	
	/// <summary>
	/// Ignored while a review window exists. The first leg ends at z -11 and the second at -56, so
	/// the window changes depth as it settles.
	/// </summary>
	public void ShowReviewWindow()
	{
		if (_reviewWindow != null)
		{
			return;
		}
		Hide();
		
		_reviewWindow = Object.Instantiate(reviewWindowPrefab);
		_reviewWindow.transform.parent = transform;
		_reviewWindow.transform.localScale = new Vector3(1, 1, 1);
		_reviewWindow.transform.localPosition = new Vector3(0, 1136, MESSAGE_WINDOW_Z_ORDER_REVIEW_WINDOW);
		
		iTween.MoveTo(_reviewWindow, iTween.Hash("position", new Vector3(0, -boundValue, -11), "time", tweenTime, "islocal", true, "onComplete", "OnReviewWindowInComplete1"
		                                   , "onCompleteTarget", gameObject));
	}
	
	private void OnReviewWindowInComplete1()
	{
		Debug.Log("OnOutComplete1 enter");
		iTween.MoveTo(_reviewWindow, iTween.Hash("position", new Vector3(0, 0, MESSAGE_WINDOW_Z_ORDER_REVIEW_WINDOW), "time", tweenTime, "islocal", true, "onComplete", "OnReviewWindowInComplete2"
		                                   , "onCompleteTarget", gameObject));
	}
	
	/// <summary>
	/// Empty end of the show chain; work that must wait until the window has settled belongs here.
	/// </summary>
	private void OnReviewWindowInComplete2()
	{
	}
	
	/// <summary>
	/// True from ShowPauseWindow until OnClosePauseWindowComplete2 destroys the window, so it also
	/// reads true during the closing slide.
	/// </summary>
	public bool IsPauseWindowShow()
	{
		return _pauseWindow != null;
	}
	
	/// <summary>
	/// The game resumes only after both legs of the slide-out finish, so play stays paused for
	/// about 0.4 seconds after this call.
	/// </summary>
	public void ClosePauseWindow()
	{
		if (_pauseWindow == null)
		{
			return;
		}
		iTween.MoveTo(_pauseWindow, iTween.Hash("position", new Vector3(0, -boundValue, MESSAGE_WINDOW_Z_ORDER_PAUSE_WINDOW), "time", tweenTime, "islocal", true, "onComplete", "OnClosePauseWindowComplete1"
		                                  , "onCompleteTarget", gameObject));
	}
	
	private void OnClosePauseWindowComplete1()
	{
		iTween.MoveTo(_pauseWindow, iTween.Hash("position", new Vector3(0, 1400, MESSAGE_WINDOW_Z_ORDER_PAUSE_WINDOW), "time", tweenTime, "islocal", true, "onComplete", "OnClosePauseWindowComplete2"
		                                  , "onCompleteTarget", gameObject));
	}
	
	private void OnClosePauseWindowComplete2()
	{
		if (_pauseWindow != null)
		{
			Object.Destroy(_pauseWindow);
			_pauseWindow = null;
		}
		CloseDialog();
		// GameResume runs after the window is destroyed, once per completed close chain.
		GameEngine.GetInstance().GameResume();
	}
	
	/// <summary>
	/// Pauses through GameEngine before the window exists. A repeat call while the window is
	/// present returns before pausing again.
	/// </summary>
	public void ShowPauseWindow()
	{
		if (_pauseWindow != null)
		{
			return;
		}
		Hide();
		
		GameEngine.GetInstance().GamePause();
		
		_pauseWindow = Object.Instantiate(pauseWindowPrefab);
		_pauseWindow.transform.parent = transform;
		_pauseWindow.transform.localScale = new Vector3(1, 1, 1);
		_pauseWindow.transform.localPosition = new Vector3(0, 1136, MESSAGE_WINDOW_Z_ORDER_PAUSE_WINDOW);
		iTween.MoveTo(_pauseWindow, iTween.Hash("position", new Vector3(0, -boundValue, -11), "time", tweenTime, "islocal", true, "onComplete", "OnPauseWindowInComplete1"
		                                  , "onCompleteTarget", gameObject));
	}
	
	private void OnPauseWindowInComplete1()
	{
		iTween.MoveTo(_pauseWindow, iTween.Hash("position", new Vector3(0, 0, MESSAGE_WINDOW_Z_ORDER_PAUSE_WINDOW), "time", tweenTime, "islocal", true, "onComplete", "OnPauseWindowInComplete2"
		                                   , "onCompleteTarget", gameObject));
	}
	
	private void OnPauseWindowInComplete2()
	{
	}



	/// <summary>
	/// Shows an icon-and-text training window at a given point, with no tweens. For example,
	/// targetY 100, untimed, with an ad pending gives 100 + 20 + 42 = 162, which becomes both
	/// trainingTargetPos and the final y. The timed argument only sets _timedFlag. No countdown
	/// starts on this path, so the window stays until CloseTrainingBanner removes it.
	/// </summary>
	public void ShowImageTrainingBannerEx(string text,bool timed ,int targetX, int targetY,int imageType)
	{

		if (_trainingWindow !=null)
		{
			return;
		}
		// Set before Hide and the clone, so IsTrainingWindowOn reads true at once.
		_trainingBannerShow = true;
		Hide();
		Debug.Log("ShowImageTrainingBannerEx  enter");
		_timedFlag = timed;


		targetY += TRAINING_BANNER_Y_OFFSET;
		trainingTargetPos = targetY;
		if (timed==false && AdBannerManager.WillDisplayAD() )
		{
			trainingTargetPos += AD_BANNER_Y_OFFSET;
			targetY+= AD_BANNER_Y_OFFSET;
		}

		_trainingWindow = Object.Instantiate(trainingImageWindowExPrefab);
		_trainingWindow.transform.parent = transform;
		_trainingWindow.transform.localScale = new Vector3(1, 1, 1);
		// The off-screen y of 1136 is overwritten at the end of this method, in the same frame.
		_trainingWindow.transform.localPosition = new Vector3(0, 1136, MESSAGE_WINDOW_Z_ORDER_TRAINING);
		
		// set image
		UISprite iconSprite = (UISprite)_trainingWindow.transform.Find("icon").GetComponent(typeof(UISprite));
		// Maps an image id to a sprite name; ids with no case keep the prefab's sprite. Callers
		// below also pass the plain literals 2, 5 and 6, which are TRAING_IMAGE_EGG,
		// TRAING_IMAGE_BUG and TRAING_IMAGE_TRAPPED.
		switch(imageType)
		{
			case TRAING_IMAGE_FLOWER:
				iconSprite.spriteName = "cubeFlower3";
				break;
			case TRAING_IMAGE_EGG:
				iconSprite.spriteName = "TrainingEgg";
				break;
			case TRAING_IMAGE_ENEMY:
				iconSprite.spriteName = "FruitE3";
				break;
			case TRAING_IMAGE_KEY:
				iconSprite.spriteName = "CubeDiamond";
				break;
			case TRAING_IMAGE_BUG:
				iconSprite.spriteName = "CubeBug";
				break;
			case TRAING_IMAGE_TRAPPED:
				iconSprite.spriteName = "TrappedAll";
				break;
			case TRAING_IMAGE_TRAPPED_IN_MUD:
				iconSprite.spriteName = "TrappedMudAll";
				break;
			case TRAING_IMAGE_FIX_BORDER:
				iconSprite.spriteName = "CubeBlockBorderFix";
				break;
			case TRAING_IMAGE_BEANS:
				iconSprite.spriteName = "cubePumpkin4";
				break;
			case TRAING_IMAGE_COLOR_MUSK:
				iconSprite.spriteName = "CubeColorMusk";
				break;
			case TRAING_IMAGE_MUSK:
				iconSprite.spriteName = "CubeMusk1";
				break;
			case TRAING_IMAGE_BORDER:
				iconSprite.spriteName = "CubeBlockBorder1";
				break;
			case TRAING_IMAGE_SAND:
				iconSprite.spriteName = "CubeSand2";
				break;
			case TRAING_IMAGE_HONEY:
				iconSprite.spriteName = "CubeHoney";
				break;
			case TRAING_IMAGE_BUBBLE:
				iconSprite.spriteName = "CubeMud1";
				break;
			case TRAING_IMAGE_BALL:
				iconSprite.spriteName = "CubeBallGather";
				break;
			case TRAING_IMAGE_PIGGY:
				iconSprite.spriteName = "CubePiggyGather";
				break;
			case TRAING_IMAGE_SUPER_BLOCK:
				iconSprite.spriteName = "CubePowerSuper";
				break;
			case TRAING_IMAGE_BOMB5:
				iconSprite.spriteName = "CubePowerBomb5";
				break;
			case TRAING_IMAGE_SPREAD_ICE:
				iconSprite.spriteName = "CubeSpreadIce";
				break;
			case TRAING_IMAGE_CANDY_BOX:
				iconSprite.spriteName = "CubeCandyBox1";
				break;
			case TRAING_IMAGE_HAT:
				iconSprite.spriteName = "CubeHatAll";
				break;
			case TRAING_IMAGE_BALL_POT:
				iconSprite.spriteName = "CubeBallSpot";
				break;
			case TRAING_IMAGE_EGGY:
				iconSprite.spriteName = "CubeEggy-1";
				break;
			case TRAING_IMAGE_PUMPKIN:
				iconSprite.spriteName = "TrainingPumpkin";
				break;
			case TRAING_IMAGE_FOAM_FIX:
				iconSprite.spriteName = "CubeFoam_Fix_3";
				break;
			case TRAING_IMAGE_CANDY_POT:
				iconSprite.spriteName = "CubeCandyPot_1_3";
				break;
			case TRAING_IMAGE_WASHER:
				iconSprite.spriteName = "CubeWasher";
				break;
			case TRAING_IMAGE_DIAMOND:
				iconSprite.spriteName = "CubeDiamondGather";
				break;
			case TRAING_IMAGE_FOAM_NORMAL:
				iconSprite.spriteName = "CubeFoam_normal_1";
				break;
			case TRAING_IMAGE_CHAIN:
				iconSprite.spriteName = "ChainTraining1";
				break;
			case TRAING_IMAGE_FOAM_1:
				iconSprite.spriteName = "CubeFoam_1_1";
				break;
			case TRAING_IMAGE_WINDMILL:
				iconSprite.spriteName = "CubeWindmill-full";
				break;
			case TRAING_IMAGE_UFO:
				iconSprite.spriteName = "CubeUFOGather";
				break;
			case TRAING_IMAGE_MUSHROOM:
				iconSprite.spriteName = "CubeMushroom1";
				break;
			case TRAING_IMAGE_EGGY_POT:
				iconSprite.spriteName = "CubeEggyPotTotal";
				break;
			case TRAING_IMAGE_MUD:
				iconSprite.spriteName = "CubeMud1";
				break;
			case TRAING_IMAGE_ICE_HEART:
				iconSprite.spriteName = "CubeIceHeart3";
				break;
			case TRAING_IMAGE_DRIFTING_BOTTLE_2:
				iconSprite.spriteName = "TrainingDriftingBottle_2";
				break;
			case TRAING_IMAGE_CARRIAGE:
				iconSprite.spriteName = "CubeCarriageFull";
				break;
			case TRAING_IMAGE_BLACK_HOLE:
				iconSprite.spriteName = "blackHole";
				break;
			case TRAING_IMAGE_SNOW_MONSTER:
				iconSprite.spriteName = "CubeSnowMonster1";
				break;
			case TRAING_IMAGE_WOLF:
				iconSprite.spriteName = "CubePig";
				break;
			case TRAING_IMAGE_ICE_SOURCE:
				iconSprite.spriteName = "CubeSpreadIceSource";
				break;
		}
		
		// Resizes the sprite to the chosen image's own pixel size, so icons of different sizes are
		// not stretched to one frame.
		iconSprite.MakePixelPerfect();

		UILabel matchLabel = (UILabel)_trainingWindow.transform.Find("message").GetComponent(typeof(UILabel));
		matchLabel.text = text;

		_trainingWindow.transform.localPosition = new Vector3(targetX, targetY, MESSAGE_WINDOW_Z_ORDER_TRAINING);
	}



	/// <summary>
	/// Checks only the stage-target banner. An image window from ShowImageTrainingBannerEx is not
	/// reflected here; IsTrainingWindowOn covers both.
	/// </summary>
	public bool IsShowTrainingBanner()
	{
		return _stageTargetBanner !=null;
	}

	/// <summary>
	/// Slides a text banner to a y derived from targetP. For example, targetP 60, untimed, with an
	/// ad pending gives trainingTargetPos = 60 + 20 + 42 = 122; the banner starts at 1136, moves to
	/// 82, then settles at 122. Timed banners skip the ad offset and close themselves about 91
	/// frames after settling.
	/// </summary>
	public void ShowTrainingBanner(string text,bool timed ,int targetP)
	{
		if (_stageTargetBanner !=null)
		{
			Debug.Log("ShowTrainingBanner  _stageTargetBanner != null");
			return;
		}
		_trainingBannerShow = true;
		Hide();

		targetP += TRAINING_BANNER_Y_OFFSET;
		_timedFlag = timed;
		trainingTargetPos = targetP;
		if (timed==false && AdBannerManager.WillDisplayAD() )
		{
			trainingTargetPos += AD_BANNER_Y_OFFSET;
			targetP += AD_BANNER_Y_OFFSET;
		}



		_stageTargetBanner = Object.Instantiate(stageTargetBannerPrefab);
		_stageTargetBanner.transform.parent = transform;
		_stageTargetBanner.transform.localScale = new Vector3(1, 1, 1);
		_stageTargetBanner.transform.localPosition = new Vector3(0, 1136, MESSAGE_WINDOW_Z_ORDER_TRAINING);
		
		UILabel matchLabel = (UILabel)_stageTargetBanner.transform.Find("Label").GetComponent(typeof(UILabel));
		matchLabel.text = text;

		// The white background is hidden twice: its alpha is set to 0 and its object is
		// deactivated.
		UISprite bgSprite = (UISprite)_stageTargetBanner.transform.Find("SlicedSprite (whiteBg)").GetComponent(typeof(UISprite));
		bgSprite.alpha = 0;
		bgSprite.gameObject.SetActive(false);



		// The tween aims at trainingTargetPos, not targetP, so the rest point is the same field
		// both close paths read.
		iTween.MoveTo(_stageTargetBanner, iTween.Hash("position", new Vector3(0, trainingTargetPos-boundValue, MESSAGE_WINDOW_Z_ORDER_TRAINING), "time", tweenTime, "islocal", true, "onComplete", "OnTrainingInComplete1"
		                                  , "onCompleteTarget", gameObject));
	}
	
	private void OnTrainingInComplete1()
	{
		iTween.MoveTo(_stageTargetBanner, iTween.Hash("position", new Vector3(0, trainingTargetPos, MESSAGE_WINDOW_Z_ORDER_TRAINING), "time", tweenTime, "islocal", true, "onComplete", "OnTrainingInComplete2"
		                                   , "onCompleteTarget", gameObject));
	}
	
	private void OnTrainingInComplete2()
	{
		// The countdown starts only once the banner has settled, so its display time does not
		// include the 0.4 seconds of motion.
		if(_timedFlag)
		{
			_showBanner = true;
			_bannerIndex = 0;
		}
	}
	
	/// <summary>
	/// Immediate variant: destroys the banner with no animation and stops the countdown, so Update
	/// won't later try to close a banner that is gone. Unlike CloseTrainingBanner, it never reaches
	/// CheckTrainingPending.
	/// </summary>
	public void CloseTrainingBannerIM()
	{
		if (_stageTargetBanner != null)
		{
			Object.Destroy(_stageTargetBanner);
			_stageTargetBanner = null;
		}
		_trainingBannerShow = false;
		_showBanner = false;
		CloseDialog();
		GameEngine.GetInstance().UnCoverAllCubes();
	}


	/// <summary>
	/// Returns early unless a training show is active. The image window is destroyed at once. The
	/// text banner, if any, slides to 40 below its rest y and then to 1400. Cubes are uncovered
	/// immediately, not after the slide.
	/// </summary>
	public void CloseTrainingBanner()
	{
		if (!_trainingBannerShow)
		{
			return;
		}

		if (_trainingWindow !=null)
		{
			Object.Destroy(_trainingWindow);
			_trainingWindow = null;
		}


		_trainingBannerShow = false;
		if (_stageTargetBanner == null)
		{
			return;
		}

		iTween.MoveTo(_stageTargetBanner, iTween.Hash("position", new Vector3(0, trainingTargetPos-boundValue, MESSAGE_WINDOW_Z_ORDER_TRAINING), "time", tweenTime, "islocal", true, "onComplete", "OnCloseTrainingComplete1"
		                                              , "onCompleteTarget", gameObject));
		GameEngine.GetInstance().UnCoverAllCubes();
	}
	
	private void OnCloseTrainingComplete1()
	{
		iTween.MoveTo(_stageTargetBanner, iTween.Hash("position", new Vector3(0, 1400, MESSAGE_WINDOW_Z_ORDER_TRAINING), "time", tweenTime, "islocal", true, "onComplete", "OnCloseTrainingComplete2"
		              , "onCompleteTarget", gameObject));
	}
	
	/// <summary>
	/// CheckTrainingPending runs only after the banner is destroyed and _stageTargetBanner is null,
	/// so a banner it requests is not refused by ShowTrainingBanner's guard.
	/// </summary>
	private void OnCloseTrainingComplete2()
	{

		if (_stageTargetBanner != null)
		{
			Object.Destroy(_stageTargetBanner);
			_stageTargetBanner = null;
		}
		CloseDialog();


		GameEngine.GetInstance().CheckTrainingPending();
	}
	public void CheckNextTrainingStepForStage4()
	{
	}
	public void CheckNextTrainingStepForStage3()
	{
	}

	/// <summary>
	/// Advances multi-step tutorials. The branch is chosen by the current stage and magicStepIndex,
	/// and each branch moves the index on, so repeated calls never replay a step. A stage with no
	/// branch, or whose index is past its last step, is left unchanged. ShowTrainingBanner refuses
	/// while a banner is still up, so a step's text appears only once the previous banner is gone.
	/// </summary>
	public void CheckNextTrainingStep()
	{

		//1  , 11,  21 ,  71  , 325, 561 , 605 ,621 
		if (UserManager.GetInstance().Stage ==1 && magicStepIndex==1)
		{
			magicStepIndex = 2;
			// Stage 1, step 2: a timed banner with targetP 0 (rest y 20) closes itself after about
			// 91 frames, and the whole board is uncovered.
			ShowTrainingBanner("Great! Make all grid golden before time up to finish this level!",true, 0);
			GameEngine.GetInstance().UnCoverAllCubes();
		}
		else if (UserManager.GetInstance().Stage ==2 && magicStepIndex==1)
		{
			magicStepIndex = 2;
			ShowTrainingBanner("Jewels can be moved to empty grid!",false, -60);
			// Untimed steps restrict play to the positions given and show a hint; timed steps
			// uncover everything instead.
			GameEngine.GetInstance().CoverCubesExceptPos(new int[]{2,
				1,
				2,
				3});
			GameHint.GetInstance().Show(new int[]{2,1,2,2});
		}
		else if (UserManager.GetInstance().Stage ==2 && magicStepIndex==2)
		{
			magicStepIndex = 3;
			ShowTrainingBanner("Great! Make all grid golden to finish this level!",true,0);
			GameEngine.GetInstance().UnCoverAllCubes();
		}
		//added for stage 11 and stage 21
		else if ((UserManager.GetInstance().Stage ==11  || UserManager.GetInstance().Stage ==21) && magicStepIndex==1)
		{
			ShowTrainingBanner("Great! Destory rocks and make all grid golden to finish this level!",true,0);
			magicStepIndex = 2;
			GameEngine.GetInstance().UnCoverAllCubes();
		}
		//added for stage 61
		else if (UserManager.GetInstance().Stage ==61 && magicStepIndex==1)
		{
			// The current banner is destroyed without animation first, so ShowTrainingBanner's
			// guard doesn't refuse the new one.
			if (_stageTargetBanner != null)
			{
				Object.Destroy(_stageTargetBanner);
				_stageTargetBanner = null;
			}
			ShowTrainingBanner("Great! Full all cases and make all grid golden to finish this level!",true,0);
			magicStepIndex = 2;
			GameEngine.GetInstance().UnCoverAllCubes();
		}
		//added for stage 71
		else if (UserManager.GetInstance().Stage ==71 && magicStepIndex==1)
		{
			ShowTrainingBanner("Great! Destory rocks and make all grid golden to finish this level!",true,0);
			magicStepIndex = 2;
			GameEngine.GetInstance().UnCoverAllCubes();
		}		
		//added for stage 325
		else if (UserManager.GetInstance().Stage ==325 && magicStepIndex==1)
		{
			magicStepIndex = 2;
			// The image variant sets no countdown, so this window stays until CloseTrainingBanner
			// runs, even though timed is true.
			ShowImageTrainingBannerEx("Match same colored jewels nearby again to collect the bottle!",true,0,0, TRAING_IMAGE_DRIFTING_BOTTLE_2);
			GameEngine.GetInstance().UnCoverAllCubes();
		}
		//added for stage 561
		else if (UserManager.GetInstance().Stage ==561 && magicStepIndex==1)
		{
			magicStepIndex = 2;
			ShowTrainingBanner("Match red jewels nearby it to color one of it's leaves with red color!",false,0);
			GameEngine.GetInstance().CoverCubesExceptPos(new int[]{2,3,2,4,2,5,3,4,1,4});
			GameHint.GetInstance().Show(new int[]{2,4,3,4});
		}
		else if (UserManager.GetInstance().Stage ==561 && magicStepIndex==2)
		{	
			ShowTrainingBanner("Great! Go on and color all it's leaves to destroy it!",true,0);
			magicStepIndex = 3;
			GameEngine.GetInstance().UnCoverAllCubes();
			// Stage 561 is marked trained only at its final step, so leaving during step 1 makes
			// ShowStageTargetBanner show the tutorial again on the next visit.
			SetStageTrained(561);
		}
		//added for stage 605
		else if (UserManager.GetInstance().Stage ==605 && magicStepIndex==1)
		{	
			ShowTrainingBanner("Great! Go on and make all grid golden to finish this level!",true,0);
			magicStepIndex = 2;
			GameEngine.GetInstance().UnCoverAllCubes();
			SetStageTrained(605);
		}
		//added for stage 621
		else if (UserManager.GetInstance().Stage ==621 && magicStepIndex==1)
		{	
			ShowTrainingBanner("Great! Go on and make all grid golden to finish this level!",true,0);
			magicStepIndex = 2;
			GameEngine.GetInstance().UnCoverAllCubes();
			SetStageTrained(621);
		}
	}

	/// <summary>
	/// Slide-out used by the countdown in Update. It moves to the absolute y -40 rather than
	/// trainingTargetPos - 40 and uncovers cubes at once. Once the banner is destroyed, it asks
	/// GameEngine to start the startup view move.
	/// </summary>
	public void CloseStageTargetBanner()
	{
		if (_stageTargetBanner == null)
		{
			return;
		}
		iTween.MoveTo(_stageTargetBanner, iTween.Hash("position", new Vector3(0, -boundValue, -11), "time", tweenTime, "islocal", true, "onComplete", "OnCloseBannerComplete1"
		                                              , "onCompleteTarget", gameObject));

		GameEngine.GetInstance().UnCoverAllCubes();
	}
	
	private void OnCloseBannerComplete1()
	{
		iTween.MoveTo(_stageTargetBanner, iTween.Hash("position", new Vector3(0, 1400, -11), "time", tweenTime, "islocal", true, "onComplete", "OnCloseBannerComplete2"
		                                        , "onCompleteTarget", gameObject));
	}
	
	private void OnCloseBannerComplete2()
	{
		if (_stageTargetBanner != null)
		{
			Object.Destroy(_stageTargetBanner);
			_stageTargetBanner = null;
		}
		CloseDialog();
		GameEngine.GetInstance().StartupViewWindowMove();
	}

	private const string STAGE_TRAINED_RECORD_PREFIX = "StageTrainedRecordPrefix";
	/// <summary>
	/// The key is the prefix plus the stage number, such as StageTrainedRecordPrefix561. A missing
	/// key reads as 0, so untrained is the default and only a stored 1 counts. Within this class,
	/// only stages 561, 605 and 621 are ever marked.
	/// </summary>
	public bool IsStageTrained(int t)
	{
		int value = PlayerPrefs.GetInt(STAGE_TRAINED_RECORD_PREFIX+t.ToString(),0);
		return (value == 1);
	}
	
	public void SetStageTrained(int t)
	{
		// Saved at once, so the flag survives an abnormal exit before PlayerPrefs would otherwise
		// be written on quit.
		PlayerPrefs.SetInt(STAGE_TRAINED_RECORD_PREFIX+t.ToString(), 1);
		PlayerPrefs.Save();
	}
	public void ResetStageTrainFlag()
	{
		// Writes 0 to a fixed list of stage keys and saves once. Keys for stages not listed, such
		// as 561, keep their values.
		PlayerPrefs.SetInt(STAGE_TRAINED_RECORD_PREFIX +"1",0);
		PlayerPrefs.SetInt(STAGE_TRAINED_RECORD_PREFIX +"2",0);
		PlayerPrefs.SetInt(STAGE_TRAINED_RECORD_PREFIX +"3",0);
		PlayerPrefs.SetInt(STAGE_TRAINED_RECORD_PREFIX +"4",0);
		PlayerPrefs.SetInt(STAGE_TRAINED_RECORD_PREFIX +"5",0);
		PlayerPrefs.SetInt(STAGE_TRAINED_RECORD_PREFIX +"6",0);
		PlayerPrefs.SetInt(STAGE_TRAINED_RECORD_PREFIX +"7",0);
        PlayerPrefs.SetInt(STAGE_TRAINED_RECORD_PREFIX + "10", 0);//编辑关10,13,14,21,27,34,42,43,202
        PlayerPrefs.SetInt(STAGE_TRAINED_RECORD_PREFIX + "13", 0);
        PlayerPrefs.SetInt(STAGE_TRAINED_RECORD_PREFIX + "14", 0);
        PlayerPrefs.SetInt(STAGE_TRAINED_RECORD_PREFIX + "21", 0);
        PlayerPrefs.SetInt(STAGE_TRAINED_RECORD_PREFIX + "27", 0);
        PlayerPrefs.SetInt(STAGE_TRAINED_RECORD_PREFIX + "34", 0);
        PlayerPrefs.SetInt(STAGE_TRAINED_RECORD_PREFIX + "42", 0);
        PlayerPrefs.SetInt(STAGE_TRAINED_RECORD_PREFIX + "43", 0);
        PlayerPrefs.SetInt(STAGE_TRAINED_RECORD_PREFIX + "202", 0);
        PlayerPrefs.Save();
	}
	/// <summary>
	/// Starts the entry tutorial for the current stage. The first branch whose stage matches and
	/// whose flag is unset wins, and stages with no branch show nothing. The untimed text banners
	/// set magicStepIndex to 1 so CheckNextTrainingStep can continue them; the image banners are
	/// single-step and uncover the whole board.
	/// </summary>
	public void ShowStageTargetBanner()
	{
		
		if (UserManager.GetInstance().Stage == 1 && !IsStageTrained(1))
		{
			magicStepIndex = 1;
			ShowTrainingBanner("Swap jewels to match three! Tile background will turn golden after match.",false, 20);
			// Stages 1 and 2 cover the same positions and show the same hint; only the text
			// differs.
			GameEngine.GetInstance().CoverCubesExceptPos(new int[]{2,2,
				2,
				3,2,
				4,3,
				3});
			GameHint.GetInstance().Show(new int[]{3,3,
		    2,	
				3});

		}
		else if (UserManager.GetInstance().Stage == 2 && !IsStageTrained(2))
		{
			magicStepIndex = 1;
			ShowTrainingBanner("Match jewels under a hole! There will be an empty grid.",false,20);
			GameEngine.GetInstance().CoverCubesExceptPos(new int[]{2,2,
				2,
				3,2,
				4,3,
				3});
			GameHint.GetInstance().Show(new int[]{3,3,
				2,	
				3});
		}
		else if (UserManager.GetInstance().Stage == 191 && !IsStageTrained(191))
		{	
			ShowImageTrainingBannerEx("Match nearby 3 times to clear the \"Iced Heart\". Or it will spread out!",true,0,0,TRAING_IMAGE_ICE_HEART );
			GameEngine.GetInstance().UnCoverAllCubes();
		}
		else if (UserManager.GetInstance().Stage == 206 && !IsStageTrained(206))
		{	
			ShowImageTrainingBannerEx("Match the jewel in bubble and make it's number to 0!",true,0,0,6);
			GameEngine.GetInstance().UnCoverAllCubes();
		}

		else if (UserManager.GetInstance().Stage == 225 && !IsStageTrained(225))
		{	
			ShowImageTrainingBannerEx("Match jewel embeded in a rock to get a red jewel!",true,0,0,2);
			GameEngine.GetInstance().UnCoverAllCubes();
		}


		else if (UserManager.GetInstance().Stage == 245 && !IsStageTrained(245))
		{	
			ShowImageTrainingBannerEx("Bring the pipe to the bottom line to collect!",true,0,0,TRAING_IMAGE_DIAMOND);
			GameEngine.GetInstance().UnCoverAllCubes();
		}		
		else if (UserManager.GetInstance().Stage == 265 && !IsStageTrained(265))
		{	
			ShowImageTrainingBannerEx("Match nearby to clear this rock or it will spread out!",true,0,0,5);
			GameEngine.GetInstance().UnCoverAllCubes();
		}
		else if (UserManager.GetInstance().Stage == 290 && !IsStageTrained(290))
		{	
			ShowImageTrainingBannerEx("Match nearby \"snowman\" you will get 3 snowball. Match snowball to collect!",true,0,0,TRAING_IMAGE_PUMPKIN);
			GameEngine.GetInstance().UnCoverAllCubes();
		}
	
		else if (UserManager.GetInstance().Stage == 325 && !IsStageTrained(325))
		{	
			magicStepIndex = 1;
			ShowTrainingBanner("Match blue jewels nearby will make empty bottle blue!",false,60);
			GameEngine.GetInstance().CoverCubesExceptPos(new int[]{3,3,
				3,
				4,3,
				5,4,
				4});
			GameHint.GetInstance().Show(new int[]{3,4,
				4,	
				4});
		}
		else if (UserManager.GetInstance().Stage == 365 && !IsStageTrained(365))
		{	
			ShowImageTrainingBannerEx("Continuous match twice nearby a \"UFO\" and you will collect it!",true,0,0,TRAING_IMAGE_UFO);
			GameEngine.GetInstance().UnCoverAllCubes();
		}
		else if (UserManager.GetInstance().Stage == 405 && !IsStageTrained(405))
		{	
			ShowImageTrainingBannerEx("Match nearby an ice will clear it. Or it will spread out!",true,0,0,TRAING_IMAGE_SPREAD_ICE);
			GameEngine.GetInstance().UnCoverAllCubes();
		}
		else if (UserManager.GetInstance().Stage == 425 && !IsStageTrained(425))
		{	
			ShowImageTrainingBannerEx("You can move unused jewels to this hole untile it's number goes to 0!",true,0,0,TRAING_IMAGE_BLACK_HOLE);
			GameEngine.GetInstance().UnCoverAllCubes();
		}

		else if (UserManager.GetInstance().Stage == 445 && !IsStageTrained(445))
		{	
			ShowImageTrainingBannerEx("Match nearby an carriage to help you clear a row or colum!",true,0,0,TRAING_IMAGE_CARRIAGE);
			GameEngine.GetInstance().UnCoverAllCubes();
		}
		else if (UserManager.GetInstance().Stage == 505 && !IsStageTrained(505))
		{	
			ShowImageTrainingBannerEx("If you match nearby this snow monster it will attack you with spread ice.",true,0,0,TRAING_IMAGE_SNOW_MONSTER);
			GameEngine.GetInstance().UnCoverAllCubes();
		}
		else if (UserManager.GetInstance().Stage == 561 && !IsStageTrained(561))
		{	
			magicStepIndex = 1;
			ShowTrainingBanner("Match green jewels nearby a windmill to color one of it's leaves with green color!",false,0);
			GameEngine.GetInstance().CoverCubesExceptPos(new int[]{2,3,2,4,2,5,3,4,1,4});
			GameHint.GetInstance().Show(new int[]{2,4,3,4});
		}
		else if (UserManager.GetInstance().Stage == 605 && !IsStageTrained(605))
		{	
			magicStepIndex = 1;
			ShowTrainingBanner("Match green jewels nearby a green flower to destroy it!",false,60);
			GameEngine.GetInstance().CoverCubesExceptPos(new int[]{4,3,4,4,4,5,5,4,3,3,3,4,3,5});
			GameHint.GetInstance().Show(new int[]{5,4,4,4});
		}
		else if (UserManager.GetInstance().Stage == 621 && !IsStageTrained(621))
		{	
			magicStepIndex = 1;
			ShowTrainingBanner("Match blue jewels nearby a blue flower to destroy it!",false,60);
			GameEngine.GetInstance().CoverCubesExceptPos(new int[]{3,3,3,4,3,5,4,4,2,3,2,4,2,5});
			GameHint.GetInstance().Show(new int[]{4,4,3,4});
		}
		else if (UserManager.GetInstance().Stage == 661 && !IsStageTrained(661))
		{	
			ShowImageTrainingBannerEx("Match nearby a wolf to beat it!",true,0,0,TRAING_IMAGE_WOLF);
			GameEngine.GetInstance().UnCoverAllCubes();
		}
		else if (UserManager.GetInstance().Stage == 761 && !IsStageTrained(761))
		{	
			ShowImageTrainingBannerEx("Attention: ice will come out from the ice well!",true,0,0,TRAING_IMAGE_ICE_SOURCE);
			GameEngine.GetInstance().UnCoverAllCubes();
		}

	}
	
	/// <summary>
	/// Settles the stage-target banner at y 0, z -10. OnBannerInComplete2 then starts the countdown
	/// with no _timedFlag check, unlike OnTrainingInComplete2.
	/// </summary>
	private void OnBannerInComplete1()
	{
		iTween.MoveTo(_stageTargetBanner, iTween.Hash("position", new Vector3(0, 0, -10), "time", tweenTime, "islocal", true, "onComplete", "OnBannerInComplete2"
		                                   , "onCompleteTarget", gameObject));
	}
	
	private void OnBannerInComplete2()
	{
		_showBanner = true;
		_bannerIndex = 0;
	}
	
	private int _crossPromotionIndex = 0;
	/// <summary>
	/// Plain storage for the promotion index. ShowCrossPromotionWindow sets it and builds the
	/// snapshot sprite name from it.
	/// </summary>
	public int CrossPromotionIndex
	{
		set
		{
			_crossPromotionIndex = value;
		}
		get
		{
			return _crossPromotionIndex;
		}
	}
	
	
	/// <summary>
	/// Destroys at once with no slide-out, then runs CloseDialog. The limit offer, house ad,
	/// setting, VIP, package, booster description, Facebook, stage-failed, purchase and free-coins
	/// windows close the same way.
	/// </summary>
	public void CloseCrossPromotionWindow()
	{
		if (_crossPromotionWindow != null)
		{
			Object.Destroy(_crossPromotionWindow);
			_crossPromotionWindow = null;
		}
		CloseDialog();
	}
	
	public void ShowCrossPromotionWindow(int cIndex)
	{
		
		if (_crossPromotionWindow != null)
		{
			return;
		}
		Hide();
		CrossPromotionIndex = cIndex;
		
		_crossPromotionWindow = Object.Instantiate(crossPromitionWindowPrefab);
		_crossPromotionWindow.transform.parent = transform;
		_crossPromotionWindow.transform.localScale = new Vector3(1, 1, 1);
		_crossPromotionWindow.transform.localPosition = new Vector3(0, 1136, -10);
		
		UISprite snapshotSprite = (UISprite)_crossPromotionWindow.transform.Find("snapshot").GetComponent(typeof(UISprite));
		// For example, index 3 selects the sprite named CP_3.
		snapshotSprite.spriteName = "CP_" + CrossPromotionIndex;
		
		iTween.MoveTo(_crossPromotionWindow, iTween.Hash("position", new Vector3(0, -boundValue, -10), "time", tweenTime, "islocal", true, "onComplete", "OnCrossPromotionWindowInComplete1"
		                                  , "onCompleteTarget", gameObject));
	}
	
	private void OnCrossPromotionWindowInComplete1()
	{
		Debug.Log("OnOutComplete1 enter");
		iTween.MoveTo(_crossPromotionWindow, iTween.Hash("position", new Vector3(0, 0, -10), "time", tweenTime, "islocal", true, "onComplete", "OnCrossPromotionWindowInComplete2"
		                                   , "onCompleteTarget", gameObject));
	}
	
	private void OnCrossPromotionWindowInComplete2()
	{
	}
	
	public void CloseLimitOfferWindow()
	{
		if (_limitOfferWindow != null)
		{
			Object.Destroy(_limitOfferWindow);
			_limitOfferWindow = null;
		}
		CloseDialog();
	}
	
	/// <summary>
	/// Both legs keep z at -(7 + 65) = -72, so only y changes during the slide.
	/// </summary>
	public void ShowLimitOfferWindow()
	{
		
		if (_limitOfferWindow != null)
		{
			return;
		}
		Hide();
		
		_limitOfferWindow = Object.Instantiate(limitOfferWindowPrefab);
		_limitOfferWindow.transform.parent = transform;
		_limitOfferWindow.transform.localScale = new Vector3(1, 1, 1);
		_limitOfferWindow.transform.localPosition = new Vector3(0, 1136, MESSAGE_WINDOW_Z_ORDER_LIMIT_OFFER_WINDOW);
		
		iTween.MoveTo(_limitOfferWindow, iTween.Hash("position", new Vector3(0, -boundValue, MESSAGE_WINDOW_Z_ORDER_LIMIT_OFFER_WINDOW), "time", tweenTime, "islocal", true, "onComplete", "OnLimitOfferWindowInComplete1"
		                                  , "onCompleteTarget", gameObject));
	}
	
	private void OnLimitOfferWindowInComplete1()
	{
		Debug.Log("OnOutComplete1 enter");
		iTween.MoveTo(_limitOfferWindow, iTween.Hash("position", new Vector3(0, 0, MESSAGE_WINDOW_Z_ORDER_LIMIT_OFFER_WINDOW), "time", tweenTime, "islocal", true, "onComplete", "OnLimitOfferWindowInComplete2"
		                                   , "onCompleteTarget", gameObject));
	}
	
	private void OnLimitOfferWindowInComplete2()
	{
	}

	public void CloseHouseAdWindow()
	{
		if (_houseAdWindow != null)
		{
			Object.Destroy(_houseAdWindow);
			_houseAdWindow = null;
		}
		CloseDialog();
	}
	
	public void ShowHouseAdWindow()
	{
		
		if (_houseAdWindow != null)
		{
			return;
		}
		Hide();
		
		_houseAdWindow = Object.Instantiate(houseAdWindowPrefab);
		_houseAdWindow.transform.parent = transform;
		_houseAdWindow.transform.localScale = new Vector3(1, 1, 1);
		_houseAdWindow.transform.localPosition = new Vector3(0, 1136, MESSAGE_WINDOW_Z_HOUSEAD_WINDOW);
		
		// A sound effect starts as the window begins to slide in; the arguments go to MusicManager
		// as given.
		MusicManager.GetInstance().PlaySE(46, 100, 4);
		
		iTween.MoveTo(_houseAdWindow, iTween.Hash("position", new Vector3(0, -boundValue, MESSAGE_WINDOW_Z_HOUSEAD_WINDOW), "time", tweenTime, "islocal", true, "onComplete", "OnHouseAdWindowInComplete1"
		                                          , "onCompleteTarget", gameObject));
	}
	
	private void OnHouseAdWindowInComplete1()
	{
		Debug.Log("OnOutComplete1 enter");
		iTween.MoveTo(_houseAdWindow, iTween.Hash("position", new Vector3(0, 0, MESSAGE_WINDOW_Z_HOUSEAD_WINDOW), "time", tweenTime, "islocal", true, "onComplete", "OnHouseAdWindowInComplete2"
		                                          , "onCompleteTarget", gameObject));
	}
	
	private void OnHouseAdWindowInComplete2()
	{
	}

	public void CloseSettingWindow()
	{
		if (_settingWindow != null)
		{
			Object.Destroy(_settingWindow);
			_settingWindow = null;
		}
		CloseDialog();
	}
	
	/// <summary>
	/// Refuses a second copy while the first still exists, including while it is sliding in.
	/// </summary>
	public void ShowSettingWindow()
	{
		
		if (_settingWindow != null)
		{
			return;
		}
		Hide();
		
		_settingWindow = Object.Instantiate(settingWindowPrefab);
		_settingWindow.transform.parent = transform;
		_settingWindow.transform.localScale = new Vector3(1, 1, 1);
		_settingWindow.transform.localPosition = new Vector3(0, 1136, MESSAGE_WINDOW_Z_ORDER_SETTING_WINDOW);
		
		iTween.MoveTo(_settingWindow, iTween.Hash("position", new Vector3(0, -boundValue, MESSAGE_WINDOW_Z_ORDER_SETTING_WINDOW), "time", tweenTime, "islocal", true, "onComplete", "OnSettingWindowInComplete1"
		                                          , "onCompleteTarget", gameObject));
	}
	
	private void OnSettingWindowInComplete1()
	{
		Debug.Log("OnOutComplete1 enter");
		iTween.MoveTo(_settingWindow, iTween.Hash("position", new Vector3(0, 0, MESSAGE_WINDOW_Z_ORDER_SETTING_WINDOW), "time", tweenTime, "islocal", true, "onComplete", "OnSettingWindowInComplete2"
		                                          , "onCompleteTarget", gameObject));
	}
	
	private void OnSettingWindowInComplete2()
	{
	}

	public void CloseVIPWindow()
	{
		if (_vipWindow != null)
		{
			Object.Destroy(_vipWindow);
			_vipWindow = null;
		}
		CloseDialog();
	}
	
	public void ShowVIPWindow()
	{
		
		if (_vipWindow != null)
		{
			return;
		}
		Hide();
		
		_vipWindow = Object.Instantiate(vipWindowPrefab);
		_vipWindow.transform.parent = transform;
		_vipWindow.transform.localScale = new Vector3(1, 1, 1);
		_vipWindow.transform.localPosition = new Vector3(0, 1136, MESSAGE_WINDOW_Z_ORDER_VIP_WINDOW);
		
		iTween.MoveTo(_vipWindow, iTween.Hash("position", new Vector3(0, -boundValue, MESSAGE_WINDOW_Z_ORDER_VIP_WINDOW), "time", tweenTime, "islocal", true, "onComplete", "OnVipWindowInComplete1"
		                                          , "onCompleteTarget", gameObject));
	}
	
	private void OnVipWindowInComplete1()
	{
		Debug.Log("OnOutComplete1 enter");
		iTween.MoveTo(_vipWindow, iTween.Hash("position", new Vector3(0, 0, MESSAGE_WINDOW_Z_ORDER_VIP_WINDOW), "time", tweenTime, "islocal", true, "onComplete", "OnVipWindowInComplete2"
		                                          , "onCompleteTarget", gameObject));
	}
	
	private void OnVipWindowInComplete2()
	{
	}
	
	public void ClosePackageWindow()
	{
		if (_packageWindow != null)
		{
			Object.Destroy(_packageWindow);
			_packageWindow = null;
		}
		CloseDialog();
	}
	
	/// <summary>
	/// Shares z -72 with the Facebook and limit offer windows.
	/// </summary>
	public void ShowPakcageWindow()
	{
		
		if (_packageWindow != null)
		{
			return;
		}
		Hide();
		
		_packageWindow = Object.Instantiate(packageWindowPrefab);
		_packageWindow.transform.parent = transform;
		_packageWindow.transform.localScale = new Vector3(1, 1, 1);
		_packageWindow.transform.localPosition = new Vector3(0, 1136, MESSAGE_WINDOW_Z_ORDER_PACKAGE_WINDOW);
		
		iTween.MoveTo(_packageWindow, iTween.Hash("position", new Vector3(0, -boundValue, MESSAGE_WINDOW_Z_ORDER_PACKAGE_WINDOW), "time", tweenTime, "islocal", true, "onComplete", "OnPackageWindowInComplete1"
		                                          , "onCompleteTarget", gameObject));
	}
	
	private void OnPackageWindowInComplete1()
	{
		Debug.Log("OnOutComplete1 enter");
		iTween.MoveTo(_packageWindow, iTween.Hash("position", new Vector3(0, 0, MESSAGE_WINDOW_Z_ORDER_PACKAGE_WINDOW), "time", tweenTime, "islocal", true, "onComplete", "OnPackageWindowInComplete2"
		                                          , "onCompleteTarget", gameObject));
	}
	
	private void OnPackageWindowInComplete2()
	{
	}
	
	public void CloseBoosterDescWindow()
	{
		if (_boosterDescWindow != null)
		{
			Object.Destroy(_boosterDescWindow);
			_boosterDescWindow = null;
		}
		CloseDialog();
	}
	
	public void ShowBoosterDescWindow(int bIndex)
	{
		
		if (_boosterDescWindow != null)
		{
			return;
		}
		Hide();
		
		_boosterDescWindow = Object.Instantiate(boosterDescWindowPrefab);
		_boosterDescWindow.transform.parent = transform;
		_boosterDescWindow.transform.localScale = new Vector3(1, 1, 1);
		_boosterDescWindow.transform.localPosition = new Vector3(0, 1136, MESSAGE_WINDOW_Z_ORDER_BOOSTER_DESC_WINDOW);

		// BoosterType is set in the same frame as the clone, before the slide-in starts.
		BoosterDescWindow component = (BoosterDescWindow)_boosterDescWindow.GetComponent (typeof(BoosterDescWindow));
		component.BoosterType = bIndex;
		
		iTween.MoveTo(_boosterDescWindow, iTween.Hash("position", new Vector3(0, -boundValue, MESSAGE_WINDOW_Z_ORDER_BOOSTER_DESC_WINDOW), "time", tweenTime, "islocal", true, "onComplete", "OnBoosterDescWindowInComplete1"
		                                              , "onCompleteTarget", gameObject));
	}
	
	private void OnBoosterDescWindowInComplete1()
	{
		Debug.Log("OnOutComplete1 enter");
		iTween.MoveTo(_boosterDescWindow, iTween.Hash("position", new Vector3(0, 0, MESSAGE_WINDOW_Z_ORDER_BOOSTER_DESC_WINDOW), "time", tweenTime, "islocal", true, "onComplete", "OnBoosterDescWindowInComplete2"
		                                              , "onCompleteTarget", gameObject));
	}
	
	private void OnBoosterDescWindowInComplete2()
	{
	}
	
	public void CloseFacebookWindow()
	{
		if (_facebookWindow != null)
		{
			Object.Destroy(_facebookWindow);
			_facebookWindow = null;
		}
		CloseDialog();
	}
	
	public void ShowFacebookWindow()
	{
		
		if (_facebookWindow != null)
		{
			return;
		}
		Hide();
		
		_facebookWindow = Object.Instantiate(facebookWindowPrefab);
		_facebookWindow.transform.parent = transform;
		_facebookWindow.transform.localScale = new Vector3(1, 1, 1);
		_facebookWindow.transform.localPosition = new Vector3(0, 1136, MESSAGE_WINDOW_Z_ORDER_FACEBOOK_WINDOW);
		
		iTween.MoveTo(_facebookWindow, iTween.Hash("position", new Vector3(0, -boundValue, MESSAGE_WINDOW_Z_ORDER_FACEBOOK_WINDOW), "time", tweenTime, "islocal", true, "onComplete", "OnFacebookWindowInComplete1"
		                                           , "onCompleteTarget", gameObject));
	}
	
	private void OnFacebookWindowInComplete1()
	{
		Debug.Log("OnOutComplete1 enter");
		iTween.MoveTo(_facebookWindow, iTween.Hash("position", new Vector3(0, 0, MESSAGE_WINDOW_Z_ORDER_FACEBOOK_WINDOW), "time", tweenTime, "islocal", true, "onComplete", "OnFacebookWindowInComplete2"
		                                           , "onCompleteTarget", gameObject));
	}
	
	private void OnFacebookWindowInComplete2()
	{
	}

	public void StageFailedClose()
	{
		if (_stageFailedWindow != null)
		{
			Object.Destroy(_stageFailedWindow);
			_stageFailedWindow = null;
		}
		CloseDialog();
	}
	
	/// <summary>
	/// Uses z -7 for both legs and sets Type to MESSAGE_WINDOW_PRUCHASE_CORNS (4), the same id the
	/// purchase and free-coins windows store.
	/// </summary>
	public void StageFailed()
	{
		Debug.Log("StageFailed  enter");
		if (_stageFailedWindow != null)
		{
			return;
		}
		Hide();
		
		_stageFailedWindow = Object.Instantiate(stageFailedWindowPrefab);
		_stageFailedWindow.transform.parent = transform;
		_stageFailedWindow.transform.localScale = new Vector3(1, 1, 1);
		_stageFailedWindow.transform.localPosition = new Vector3(0, 1136, -7);
		
		_type = MESSAGE_WINDOW_PRUCHASE_CORNS;
		
		iTween.MoveTo(_stageFailedWindow, iTween.Hash("position", new Vector3(0, -boundValue, -7), "time", tweenTime, "islocal", true, "onComplete", "OnStageFailedInComplete"
		                                              , "onCompleteTarget", gameObject));
	}
	
	private void OnStageFailedInComplete()
	{
		Debug.Log("OnOutComplete1 enter");
		iTween.MoveTo(_stageFailedWindow, iTween.Hash("position", new Vector3(0, 0, -7), "time", tweenTime, "islocal", true, "onComplete", "OnStageFailedOutComplete"
		                                              , "onCompleteTarget", gameObject));
	}
	
	private void OnStageFailedOutComplete()
	{
	}

	public void PurchaseClose()
	{
		if (_coinsPurchaseWindow != null)
		{
			Object.Destroy(_coinsPurchaseWindow);
			_coinsPurchaseWindow = null;
		}
		CloseDialog();
	}

	/// <summary>
	/// tIndex defaults to 1 and becomes the store's starting tab before the slide-in. A call while
	/// the store is open is ignored, so the tab of an open store never changes here.
	/// </summary>
	public void PurchaseGoldCorns(int tIndex = 1)
	{
		if (_coinsPurchaseWindow != null)
		{
			return;
		}
		Hide();
		
		_coinsPurchaseWindow = Object.Instantiate(goldCornsPurchaseWindowPrefab);
		_coinsPurchaseWindow.transform.parent = transform;
		_coinsPurchaseWindow.transform.localScale = new Vector3(1, 1, 1);
		_coinsPurchaseWindow.transform.localPosition = new Vector3(0, 1136, MESSAGE_WINDOW_Z_ORDER_PURCHASE_COINS);
		
		StoreWindow component = (StoreWindow)_coinsPurchaseWindow.GetComponent (typeof(StoreWindow));
		component.CurrentTabIndex = tIndex;
		
		_type = MESSAGE_WINDOW_PRUCHASE_CORNS;
		
		iTween.MoveTo(_coinsPurchaseWindow, iTween.Hash("position", new Vector3(0, -boundValue, MESSAGE_WINDOW_Z_ORDER_PURCHASE_COINS), "time", tweenTime, "islocal", true, "onComplete", "OnPurchaseInComplete"
		                                                , "onCompleteTarget", gameObject));
	}
	
	private void OnPurchaseInComplete()
	{
		Debug.Log("OnOutComplete1 enter");
		iTween.MoveTo(_coinsPurchaseWindow, iTween.Hash("position", new Vector3(0, 0, MESSAGE_WINDOW_Z_ORDER_PURCHASE_COINS), "time", tweenTime, "islocal", true, "onComplete", "OnPurchaseOutComplete2"
		                                                , "onCompleteTarget", gameObject));
	}
	
	private void OnPurchaseOutComplete2()
	{
	}

	public void CloseFreeCoinsWindow()
	{
		if (_freeCoinsWindow != null)
		{
			Object.Destroy(_freeCoinsWindow);
			_freeCoinsWindow = null;
		}
		CloseDialog();
	}

	/// <summary>
	/// Slides in at z -10 and sets Type to 4, like PurchaseGoldCorns.
	/// </summary>
	public void ShowFreeCoinsWindow()
	{
		if (_freeCoinsWindow != null)
		{
			return;
		}
		Hide();
		
		_freeCoinsWindow = Object.Instantiate(freeCoinsWindowPrefab);
		_freeCoinsWindow.transform.parent = transform;
		_freeCoinsWindow.transform.localScale = new Vector3(1, 1, 1);
		_freeCoinsWindow.transform.localPosition = new Vector3(0, 1136, -10);
		
		_type = MESSAGE_WINDOW_PRUCHASE_CORNS;
		
		iTween.MoveTo(_freeCoinsWindow, iTween.Hash("position", new Vector3(0, -boundValue, -10), "time", tweenTime, "islocal", true, "onComplete", "OnShowFCInComplete"
		                                            , "onCompleteTarget", gameObject));
	}
	
	private void OnShowFCInComplete()
	{
		Debug.Log("OnOutComplete1 enter");
		iTween.MoveTo(_freeCoinsWindow, iTween.Hash("position", new Vector3(0, 0, -10), "time", tweenTime, "islocal", true, "onComplete", "OnShowFCOutComplete"
		                                            , "onCompleteTarget", gameObject));
	}
	
	private void OnShowFCOutComplete()
	{
	}

	/// <summary>
	/// Clears only the message or warning window in _window; other windows and banners are left
	/// alone, so a Show method can call it first without closing the pause or training windows.
	/// </summary>
	public void Hide()
	{
		if (_window != null)
		{
			Object.Destroy(_window);
			_window = null;
		}
	}
	
	private int _type = 0;
	/// <summary>
	/// Read-only view of the last id stored by ShowMessage, ShowWarning, StageFailed,
	/// PurchaseGoldCorns or ShowFreeCoinsWindow. Closing a window does not reset it.
	/// </summary>
	public int Type
	{
		get
		{
			return _type;
		}
	}
	
	/// <summary>
	/// True while _dialog exists, including during CloseDialog's slide-out.
	/// </summary>
	public bool DialogOn
	{
		get
		{
			return _dialog != null;
		}
	}
	
	/// <summary>
	/// Returns _trainingBannerShow, which covers both banner kinds. The countdown in Update and the
	/// close methods clear it before their animations end.
	/// </summary>
	public bool IsTrainingWindowOn()
	{
		return _trainingBannerShow;
	}
	
	/// <summary>
	/// True only while the message or warning window in _window exists.
	/// </summary>
	public bool IsMessageWindowOn()
	{
		if (_window != null)
		{
			return true;
		}
		return false;
	}
}
