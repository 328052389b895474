/*
 * Places banner ads and rotates interstitial ads across the Facebook Audience Network, AdMob and
 * Unity Ads, with the choice of networks driven by persisted settings. Start reads PlayerPrefs,
 * creates the first interstitial and reward requests, picks a banner network when the screen has
 * room, and then starts a coroutine that fetches a remote interstitial configuration and stores
 * it. ShowInterstitialAD walks the interstitial types in a ring starting at interstitialNextType,
 * shows the first cached ad it finds, and requests replacements for the others. The "AdDisabled"
 * record is read both here and by the static helpers, so callers can ask about it without an
 * instance.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Facebook.Unity;
using UnityEngine.Networking;
using AudienceNetwork;
using GoogleMobileAds.Api;
using UnityEngine.Advertisements;

public class AdBannerManager : MonoBehaviour {
    private const string MY_AD_LOG = "MyAdLog ";
    /// <summary>
    /// Loaded from PlayerPrefs in Start, where a missing record counts as false. It selects the
    /// Facebook banner over AdMob and gates every Facebook interstitial request and display.
    /// </summary>
    private bool facebookAdsAllowedFlag = false;
    private const string FACEBOOK_ADS_ALLOWED_RECORD = "FacebookAdsAllowedRecord";

    private const string INTERSTITIAL_CONFIG_RECORD = "InterstitialConfigRecordname";
    /// <summary>
    /// Codes for interstitialConfig, both as stored in PlayerPrefs and as returned by the remote
    /// config: 0 lets GetNextInterstitialType keep the caller's rotation, 4 turns interstitials
    /// off, and the others pin one network.
    /// </summary>
    private const int INTERSTITIAL_ALL = 0;
    private const int INTERSTITIAL_CHARTBOOST = 1;
    private const int INTERSTITIAL_ADMOB = 2;
    private const int INTERSTITIAL_UNITYADS = 3;
    private const int INTERSTITIAL_NONE = 4;
    private const int INTERSTITIAL_FACEBOOK = 5;
    /// <summary>
    /// Start replaces this value with the stored record, or with INTERSTITIAL_UNITYADS when no
    /// record exists.
    /// </summary>
    private int interstitialConfig = 2;

    // Facebook banner
    private AdView adBannerView;
    private string facebookBannerId = "YOUR_FACEBOOK_BANNER_PLACEMENT_ID";

    //Facebook interstitial
    AudienceNetwork.InterstitialAd interstitialFacebookAd;
    private string facebookInterstitialId = "YOUR_FACEBOOK_INTERSTITIAL_PLACEMENT_ID";
    /// <summary>
    /// Only the Facebook load delegate sets this to true, and ShowInterstitialAD clears it after
    /// showing. A failed load leaves it unchanged.
    /// </summary>
    private bool isFacebookInterstitialLoaded = false;
    
    //Admob banner ID
    private GoogleMobileAds.Api.BannerView bannerView;
    private string admobBannerId = "YOUR_ADMOB_BANNER_UNIT_ID";
    //Admob interstitial ID
    private GoogleMobileAds.Api.InterstitialAd interstitial;
    private string admobInterstitialId = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID";
    //Admob reward ID
    private string admobRewardId = "YOUR_ADMOB_REWARD_UNIT_ID";
    
    //unity ADS
    private const string gameId = "YOUR_UNITY_ADS_GAME_ID";
    private const bool enableTestMode = false;

    /// <summary>
    /// Set in Start. GetInstance returns null until then.
    /// </summary>
    private static AdBannerManager _instance;
    /// <summary>
    /// A stored value of 1 means ads are disabled. A missing record reads as 0, so ads are enabled.
    /// </summary>
    private const string RECORD_NAME = "AdDisabled";
    private int adDisabled = 0;
    private bool requesting = false;

    /// <summary>
    /// Starts far in the past so that the first IsTimeControlAllowed check passes the gap test.
    /// </summary>
    private DateTime lastInterstitialTime = new DateTime(2000,1,1);
    private const int INTERSTITIAL_TIME_GAP = 1; // in seconds

    /// <summary>
    /// The rotation type number where the next ShowInterstitialAD pass starts searching.
    /// </summary>
    private int interstitialNextType = 1;

    private const int INTERSTITIAL_LEVEL_START = 0;
    private int testY = 620;
    public const int DEFINE_BANNER_HEIGHT = 85;

    /// <summary>
    /// Rotation numbers are separate from the config codes above. For example, config ADMOB (2)
    /// maps to type ADMOB (3). The ring used by ShowInterstitialAD runs from 1 to 4, and MAX marks
    /// the wrap point.
    /// </summary>
    private const int INTERSTITIAL_TYPE_NONE = 0;
    private const int INTERSTITIAL_TYPE_CB = 1;
    private const int INTERSTITIAL_TYPE_FACEBOOK = 2;
    private const int INTERSTITIAL_TYPE_ADMOB = 3;
    private const int INTERSTITIAL_TYPE_UNITYADS = 4;
    private const int INTERSTITIAL_TYPE_MAX = 5;

    /// <summary>
    /// Once set, later RequestAdmobBanner calls return at once, so at most one AdMob banner is
    /// requested per instance.
    /// </summary>
    private bool _admobRequestFlag = false;


    private int _facebookBannerHeight = 50;

    // Use this for initialization
    void Start () {
        // Must come first, because RequestAdmobRewardVideo reads the reward ID through
        // GetInstance().
        _instance = this;
        
        int facebookAdsAllowedRecord = PlayerPrefs.GetInt(FACEBOOK_ADS_ALLOWED_RECORD, 0);
        if (facebookAdsAllowedRecord == 1) {
            facebookAdsAllowedFlag = true;
        } else {
            facebookAdsAllowedFlag = false;
        }

        // The stored value is used until CheckCountry finishes, and the fallback is Unity Ads.
        interstitialConfig = PlayerPrefs.GetInt(INTERSTITIAL_CONFIG_RECORD, INTERSTITIAL_UNITYADS);

        adDisabled = PlayerPrefs.GetInt(RECORD_NAME);
        // Interstitial requests and interstitialNextType are set up here, before CheckCountry can
        // change interstitialConfig. A config change therefore affects the rotation only after the
        // next shown ad or the next launch.
        InterstitialADInit ();
        RequestAdmobRewardVideo();

        //banner
        if (WillDisplayAD()) {
            // Facebook is tried first when allowed. Its failure delegate falls back to
            // RequestAdmobBanner.
            if (facebookAdsAllowedFlag) {
                RequestFacebookBanner();
            } else { // admob can't load right size banner
                RequestAdmobBanner();
            }
        }

        // Runs asynchronously, so Start returns before any remote setting arrives.
        StartCoroutine("CheckCountry");
    }

    /// <summary>
    /// Makes three requests in sequence. The first two resolve a country and query a per-country
    /// Facebook setting. The third reads the interstitial config digit. A network error on any
    /// request skips only that request's handling.
    /// </summary>
    IEnumerator CheckCountry() {
        UnityWebRequest wwwData1 = UnityWebRequest.Get("http://api.wipmania.com/");
        yield return wwwData1.Send();
        if(wwwData1.isNetworkError) {
        } else {
            string fullData = wwwData1.downloadHandler.text;
            int postionFIndex = fullData.IndexOf("<br>");
            // The country ID is the text after the first "<br>" in the response, or an empty
            // string when the marker is absent.
            string countryID = postionFIndex < 0 ? "" : fullData.Substring(postionFIndex+4);

            UnityWebRequest wwwData2 =
                UnityWebRequest.Get("https://prinotec.example/GartaroAdsConfig/FacebookAdsConfig.php?game=JewelOne&country=" + countryID);
            yield return wwwData2.Send ();
            if(wwwData2.isNetworkError) {
            } else {
                string num = wwwData2.downloadHandler.text.Trim();
                if (num.Equals("true")) {
                }
            }
            wwwData2.Dispose();
        }
        wwwData1.Dispose();
        
        //Interstitial config: 0:all, 1:Chartboost, 2:AdMob, 3:Unity Ads, 4:none, 5:Facebook

        string interstitialConfigURL = "https://prinotec.example/GartaroAdsConfig/InterstitialConfig.php?game=JewelOne&platform=Google";
        UnityWebRequest wwwDataInterstitial = UnityWebRequest.Get(interstitialConfigURL);
        yield return wwwDataInterstitial.Send ();
        if(wwwDataInterstitial.isNetworkError) {
        } else {
            string num = wwwDataInterstitial.downloadHandler.text.Trim();
            // Only the exact trimmed strings "0" to "5" change the config. Each one is stored and
            // saved at once, so the next launch starts with it. Any other body leaves both the
            // field and the record as they were.
            if (num.Equals("1")) {
                interstitialConfig = INTERSTITIAL_CHARTBOOST; // chartboost
                PlayerPrefs.SetInt(INTERSTITIAL_CONFIG_RECORD, interstitialConfig);
                PlayerPrefs.Save();
            } else if (num.Equals("2")) {
                interstitialConfig = INTERSTITIAL_ADMOB; // admob
                PlayerPrefs.SetInt(INTERSTITIAL_CONFIG_RECORD, interstitialConfig);
                PlayerPrefs.Save();
            } else if (num.Equals("3")) {
                interstitialConfig = INTERSTITIAL_UNITYADS; // unity
                PlayerPrefs.SetInt(INTERSTITIAL_CONFIG_RECORD, interstitialConfig);
                PlayerPrefs.Save();
            } else if (num.Equals("4")) {
                interstitialConfig = INTERSTITIAL_NONE; // none
                PlayerPrefs.SetInt(INTERSTITIAL_CONFIG_RECORD, interstitialConfig);
                PlayerPrefs.Save();
            } else if (num.Equals("5")) {
                interstitialConfig = INTERSTITIAL_FACEBOOK; // facebook
                PlayerPrefs.SetInt(INTERSTITIAL_CONFIG_RECORD, interstitialConfig);
                PlayerPrefs.Save();
            } else if (num.Equals("0")) {
                interstitialConfig = INTERSTITIAL_ALL; // all possible
                PlayerPrefs.SetInt(INTERSTITIAL_CONFIG_RECORD, interstitialConfig);
                PlayerPrefs.Save();
            }
        }
        wwwDataInterstitial.Dispose();
    }

    void OnEnable() {
    }

    void OnDisable() {
    }

    // START checking ad existing condition
    public static bool WillDisplayAD() {
        // Returns false when ads are disabled. Otherwise it returns true only if the screen,
        // scaled to a width of 640, is tall enough that half its height beyond 960 can hold
        // DEFINE_BANNER_HEIGHT.
        int r = PlayerPrefs.GetInt(RECORD_NAME);
        if (r == 1) {
            return false;
        }
        // For a 1080×1920 screen, 1920×640/1080 = 1137.8, minus 960 gives 177.8, and halving gives
        // 88.9. That is at least 85, so the banner is shown. For 1080×1800 the result is 53.3, so
        // no banner is shown.
        if ( (((float)Screen.height * 640.0f/(float)Screen.width) - 960.0f)/2.0f >= DEFINE_BANNER_HEIGHT ) {
            return true;
        } else {
            return false;
        }
    }

    public static AdBannerManager GetInstance() {
        return _instance;
    }

    // for shops to check ad enable/disable flag
    public static bool IsAdDisabled()
    {
        // A missing record yields 0, so ads count as enabled.
        int result = 0;
        result = PlayerPrefs.GetInt(RECORD_NAME);

        if (result == 1)
        {
            return true;
        } else
        {
            return false;
        }
    }

    /// <summary>
    /// Persists the disabled flag first. The AdMob banner is only hidden and keeps its object,
    /// while the Facebook banner is disposed and nulled, so EnableAd cannot bring it back.
    /// </summary>
    public void DisableAd() {
        adDisabled = 1;
        PlayerPrefs.SetInt(RECORD_NAME, adDisabled);
        PlayerPrefs.Save();
        if (bannerView != null) {
            bannerView.Hide();
        }
        if (adBannerView != null) {
            adBannerView.Dispose ();
            adBannerView = null;
        }
    }

    /// <summary>
    /// Shows only the banner objects that still exist. The Facebook banner is placed at half the
    /// screen height minus its 50-unit height.
    /// </summary>
    public void EnableAd() {
        adDisabled = 0;
        PlayerPrefs.SetInt(RECORD_NAME, adDisabled);
        PlayerPrefs.Save();
        if (bannerView != null) {
            bannerView.Show();
        }
        if (adBannerView != null) {
            adBannerView.Show (Screen.height/2 - 50);
        }
    }
    // END

    // START Interstitial feature 

    // start session and request
    private void InterstitialADInit() {
        // The AdMob and Facebook requests are skipped when UserManager reports ads disabled. Unity
        // Ads is initialised regardless, on supported platforms.
        if (!UserManager.GetInstance().AdDisabled)
        {
            RequestInterstitial();
            RequestFacebookInterstitial ();
        }
        
        // unity ADs initialisation
        if (Advertisement.isSupported) {
            Advertisement.Initialize(gameId,enableTestMode);
        }

        // With config ALL, the rotation starts at type 1. Any other config pins the matching type.
        interstitialNextType = GetNextInterstitialType(INTERSTITIAL_TYPE_CB);
    }
    
    /// <summary>
    /// Requires HighestStage to be at least INTERSTITIAL_LEVEL_START and at least
    /// INTERSTITIAL_TIME_GAP seconds since the last UpdateTimeControl.
    /// </summary>
    public bool IsTimeControlAllowed() {
        if (StageManager.HighestStage < INTERSTITIAL_LEVEL_START) {
            return false;
        } else {
            // With a 1-second gap, a call 0.5 s after an ad was shown returns false, and a call
            // 1.2 s after returns true.
            if ( DateTime.Now.Subtract(lastInterstitialTime).TotalSeconds < INTERSTITIAL_TIME_GAP) {
                return false;
            } else {
                return true;
            }
        }
    }
    public void UpdateTimeControl() {
        lastInterstitialTime = DateTime.Now;
    }

    /// <summary>
    /// Returns early when interstitials are configured off, when shown too soon, or when ads are
    /// disabled. Only the Facebook and Unity Ads branches call UpdateTimeControl, so an AdMob
    /// display does not restart the gap.
    /// </summary>
    public void ShowInterstitialAD() {
        if (interstitialConfig == INTERSTITIAL_NONE) {
            return;
        }

        if (!IsTimeControlAllowed()) {
            return;
        }
        
        if (!UserManager.GetInstance().AdDisabled) {
            Debug.Log("MyAdLog   MMMMMMMMMMM  Facebook cache =" + isFacebookInterstitialLoaded);
            Debug.Log("MyAdLog MMMMMMMMMMM  Admob cache = " + interstitial.IsLoaded());
            if (Advertisement.isSupported)
            {
                Debug.Log("MyAdLog MMMMMMMMMMM  Unity ads cache = " + Advertisement.IsReady());
            }

            // Tries at most four consecutive type numbers from interstitialNextType, and type 1
            // has no branch. With config ALL and next type 1, it checks 1, then 2 (Facebook). If
            // Facebook shows, the next pass starts at 4 (Unity Ads). After that, it alternates
            // between 3 (AdMob) and 4.
            int i =  interstitialNextType;
            int displayTag = INTERSTITIAL_TYPE_NONE;

            for (int j = 0; j < INTERSTITIAL_TYPE_MAX - 1; j++ ) {
                switch (i) {
                    case INTERSTITIAL_TYPE_FACEBOOK:
                        if (facebookAdsAllowedFlag && isFacebookInterstitialLoaded) {
                            Debug.Log("MyAdLog   ShowInterstitialAD  enter  Displayed Facebook Interstitial ==== "); ;
                            // Setting j past the limit ends the loop after this pass. The i
                            // increment below still runs, but i is not read again.
                            j = 100;
                            interstitialNextType = GetNextInterstitialType(INTERSTITIAL_TYPE_UNITYADS);
                            interstitialFacebookAd.Show ();
                            isFacebookInterstitialLoaded = false;

                            Debug.Log("MyAdLog Has cached facebook ads. Display it");
                            displayTag = INTERSTITIAL_TYPE_FACEBOOK;
                            UpdateTimeControl();
                        }
                        break;
                    case INTERSTITIAL_TYPE_ADMOB:
                        if (interstitial.IsLoaded()) {
                            Debug.Log("MyAdLog   ShowInterstitialAD  enter  Displayed AdMob ==== "); ;
                            j = 100;
                            interstitialNextType = GetNextInterstitialType(INTERSTITIAL_TYPE_UNITYADS);
                            interstitial.Show();

                            displayTag = INTERSTITIAL_TYPE_ADMOB;
                        }
                        break;
                    case INTERSTITIAL_TYPE_UNITYADS:
                        if (Advertisement.IsReady())
                        {
                            Debug.Log("MyAdLog   ShowInterstitialAD  enter  Displayed unity ads ==== "); ;
                            j = 100;
                            // Under config ALL, a Unity Ads display hands the next turn to AdMob,
                            // and AdMob and Facebook hand it to Unity Ads.
                            interstitialNextType = GetNextInterstitialType(INTERSTITIAL_TYPE_ADMOB);
                            Advertisement.Show();

                            displayTag = INTERSTITIAL_TYPE_UNITYADS;
                            UpdateTimeControl();
                        }
                        break;

                }
                // Wraps from 5 back to 1, so a start at 3 checks 3, 4, 1 and 2.
                i ++;
                if (i >= INTERSTITIAL_TYPE_MAX) {
                    i = INTERSTITIAL_TYPE_CB;
                }
            }

            // Requests replacements for the networks not just shown. When nothing was shown, both
            // AdMob and Facebook are requested. RequestFacebookInterstitial replaces any cached
            // Facebook ad, even one already loaded. A shown AdMob ad is reloaded by
            // HandleInterstitialClosed instead.
            switch (displayTag) {
            case INTERSTITIAL_TYPE_NONE:
                // no ad is cached, request all
                Debug.Log("MyAdLog   _+_+_+_+_+_+_+_+  start cache all ADS");
                RequestInterstitial();
                RequestFacebookInterstitial();
                break;
            case INTERSTITIAL_TYPE_CB:
                Debug.Log("MyAdLog   MMMMMMMMMMM  start cache CB and unity and Admob");
                if (!interstitial.IsLoaded()) {
                    Debug.Log("MyAdLog _+_+_+_+_+_+_+_+  start cache Admob");
                    RequestInterstitial();
                }
                RequestFacebookInterstitial ();
                break;
            case INTERSTITIAL_TYPE_FACEBOOK:
                Debug.Log("MyAdLog MMMMMMMMMMM  start cache CB and Admob");
                if (!interstitial.IsLoaded()) {
                    Debug.Log("MyAdLog _+_+_+_+_+_+_+_+  start cache ADmob");
                    RequestInterstitial();
                }
                break;
            case INTERSTITIAL_TYPE_ADMOB:
                Debug.Log("MyAdLog MMMMMMMMMMM  start cache CB and Upsight");
                RequestFacebookInterstitial();
                break;
            case INTERSTITIAL_TYPE_UNITYADS:
                if (!interstitial.IsLoaded()) {
                    Debug.Log("MyAdLog _+_+_+_+_+_+_+_+  start cache Admob");
                    RequestInterstitial();
                }
                RequestFacebookInterstitial ();
                break;
            } 
        }
    }

    /// <summary>
    /// Maps a pinned config code to its rotation type. Only config ALL, or an unknown code, returns
    /// ccType unchanged.
    /// </summary>
    private int GetNextInterstitialType(int ccType) {
        if ((interstitialConfig == INTERSTITIAL_CHARTBOOST)) {
            return INTERSTITIAL_TYPE_CB;
        } else if ((interstitialConfig == INTERSTITIAL_ADMOB)) {
            return INTERSTITIAL_TYPE_ADMOB;
        } else if ((interstitialConfig == INTERSTITIAL_UNITYADS)) {
            return INTERSTITIAL_TYPE_UNITYADS;
        } else if ((interstitialConfig == INTERSTITIAL_FACEBOOK)) {
            return INTERSTITIAL_TYPE_FACEBOOK;
        } else if ((interstitialConfig == INTERSTITIAL_NONE)) {
            return INTERSTITIAL_TYPE_NONE;
        } else {
            return ccType;
        }
    }

    /// <summary>
    /// Moves the Facebook banner 10 units lower in y per call from its starting value of 620, then
    /// logs the value and asks the UI root to display test text. TestBannerDown below does the
    /// reverse.
    /// </summary>
    public void TestBannerUp() {
        if (adBannerView != null) {
            testY = testY - 10;
            adBannerView.Show (testY);
        }
        Debug.Log("testY="+testY);
        MyUIRoot.GetInstance().DisplayTestText();
    }

    public void TestBannerDown() {
        if (adBannerView != null) {
            testY = testY + 10;
            adBannerView.Show (testY);
        }
        Debug.Log("testY="+testY);
        MyUIRoot.GetInstance().DisplayTestText();
    }
    // END

    // BANNER
    void RequestFacebookBanner() {
        Debug.Log("MyAdLog   RequestFacebookBanner enter---");

        // Disposes any previous Facebook banner before creating a new one, so only one view is
        // ever registered.
        if (adBannerView != null) {
            adBannerView.Dispose ();
            adBannerView = null;
        }

        adBannerView = new AdView(facebookBannerId, AudienceNetwork.AdSize.BANNER_HEIGHT_50);
        // Delegates are attached before LoadAd so that the load and failure callbacks are not
        // missed.
        adBannerView.Register (this.gameObject);

        // Set delegates to get notified on changes or when the user interacts with the ad.
        adBannerView.AdViewDidLoad = (delegate() {
            Debug.Log("MyAdLog Ad view loaded. Show y pos="+(Screen.height/2 - 50));
            Debug.Log("MyAdLog Ad view loaded. Show Density="+DisplayMetricsAndroid.Density);
            Debug.Log("MyAdLog Ad view loaded. Show DensityDPI="+DisplayMetricsAndroid.DensityDPI);
            Debug.Log("MyAdLog Ad view loaded. Show WidthPixels="+DisplayMetricsAndroid.WidthPixels);
            Debug.Log("MyAdLog Ad view loaded. Show HeightPixels="+DisplayMetricsAndroid.HeightPixels);
            Debug.Log("MyAdLog Ad view loaded. Show ScaledDensity="+DisplayMetricsAndroid.ScaledDensity);
            Debug.Log("MyAdLog Ad view loaded. Show XDPI="+DisplayMetricsAndroid.XDPI);
            Debug.Log("MyAdLog Ad view loaded. Show YDPI="+DisplayMetricsAndroid.YDPI);

            // Converts the pixel height by ScaledDensity and subtracts the 50-unit banner height
            // to place the banner at the bottom. For example, 1920 / 3 − 50 = 590.
            adBannerView.Show ((float)Screen.height/ DisplayMetricsAndroid.ScaledDensity - 50);    
        });

        adBannerView.AdViewDidFailWithError = (delegate(string error) {
            Debug.Log("MyAdLog Ad view failed to load with error: " + error);
            // A failed Facebook banner falls back to AdMob. The request flag keeps this to one
            // AdMob banner.
            RequestAdmobBanner();
        });

        adBannerView.AdViewWillLogImpression = (delegate() {
            Debug.Log("MyAdLog Ad view logged impression.");
        });

        adBannerView.AdViewDidClick = (delegate() {
            Debug.Log("MyAdLog Ad view clicked.");
        });

        adBannerView.LoadAd ();
    }

    public void RequestAdmobRewardVideo() {
        Debug.Log("MyAdLog   RequestAdmobRewardVideo enter---");
        // Loaded once from Start. Nothing shown here reloads it after it plays.
        AdRequest request = new AdRequest.Builder().Build();
        RewardBasedVideoAd.Instance.LoadAd(request, GetInstance().admobRewardId);
    }

    void RequestAdmobBanner() {
        if (_admobRequestFlag) {
            return;
        }
        _admobRequestFlag = true;


        Debug.Log("MyAdLog   RequestAdmobBanner enter---");

        if (bannerView != null) {
            bannerView.Destroy ();
            bannerView = null;
        }

        // Creates a smart-size AdMob banner anchored at the bottom. It becomes visible only in
        // HandleAdLoaded.
        bannerView = new GoogleMobileAds.Api.BannerView (admobBannerId, GoogleMobileAds.Api.AdSize.SmartBanner, AdPosition.Bottom);

        // Register for ad events.
        bannerView.OnAdLoaded += this.HandleAdLoaded;
        bannerView.OnAdFailedToLoad += this.HandleAdFailedToLoad;
        bannerView.OnAdOpening += this.HandleAdOpened;
        bannerView.OnAdClosed += this.HandleAdClosed;
        bannerView.OnAdLeavingApplication += this.HandleAdLeftApplication;

        bannerView.LoadAd (createAdRequest());
    }

    void RequestFacebookInterstitial() {
        // When Facebook ads are not allowed, this is a no-op, so the Facebook rotation branch
        // never finds a cached ad.
        if (!facebookAdsAllowedFlag) {
            return;
        }
        Debug.Log("MyAdLog   RequestFacebookInterstitial  enter  facebookAdsAllowedFlag=" + facebookAdsAllowedFlag);
        if (interstitialFacebookAd != null) {
            interstitialFacebookAd.Dispose();
            interstitialFacebookAd = null;
        }
        interstitialFacebookAd = new AudienceNetwork.InterstitialAd(facebookInterstitialId);
        interstitialFacebookAd.Register (this.gameObject);

        // Set delegates to get notified on changes or when the user interacts with the ad.
        interstitialFacebookAd.InterstitialAdDidLoad = (delegate() {
            Debug.Log("MyAdLog Facebook Interstitial ad loaded.");
            isFacebookInterstitialLoaded = true;
        });
        interstitialFacebookAd.InterstitialAdDidFailWithError = (delegate(string error) {
            Debug.Log("MyAdLog Facebook Interstitial ad failed to load with error: " + error);
        });
        interstitialFacebookAd.InterstitialAdWillLogImpression = (delegate() {
            Debug.Log("MyAdLog Facebook Interstitial ad logged impression.");
        });
        interstitialFacebookAd.InterstitialAdDidClick = (delegate() {
            Debug.Log("MyAdLog Facebook Interstitial ad clicked.");
        });

        // Initiate the request to load the ad.
        interstitialFacebookAd.LoadAd();
    }

    void RequestInterstitial() {
        Debug.Log("MyAdLog   RequestInterstitial  enter");
        // Destroys the previous AdMob interstitial before replacing it, so only the newest object
        // receives events.
        if (interstitial != null) {
            interstitial.Destroy();
            interstitial = null;
        }
        interstitial = new GoogleMobileAds.Api.InterstitialAd(admobInterstitialId);
        // Register for ad events.
        interstitial.OnAdLoaded += this.HandleInterstitialLoaded;
        interstitial.OnAdFailedToLoad += this.HandleInterstitialFailedToLoad;
        interstitial.OnAdOpening += this.HandleInterstitialOpened;
        interstitial.OnAdClosed += this.HandleInterstitialClosed;
        interstitial.OnAdLeavingApplication += this.HandleInterstitialLeftApplication;

        interstitial.LoadAd(createAdRequest());
    }

    AdRequest createAdRequest()
        {
                // Every AdMob banner and interstitial request carries these same fixed targeting
                // values.
                return new AdRequest.Builder()
                        .AddKeyword("game")
                        .SetGender(Gender.Male)
                        .SetBirthday(new DateTime(1985, 1, 1))
                        .TagForChildDirectedTreatment(false)
                        .AddExtra("color_bg", "9B30FF")
                        .Build();
        }

    private void ShowInterstitial()
    {
        if (interstitial.IsLoaded()) {
            interstitial.Show();
        } else {
            print("Interstitial is not ready yet.");
        }
    }

    #region Banner callback handlers

    public void HandleAdLoaded(object sender, EventArgs args)
    {
        print("MyAdLog Admob banner HandleAdLoaded event received.");
        // Rechecks the stored flag, so a banner that finishes loading after DisableAd stays
        // hidden.
        if (!IsAdDisabled())
        {
            bannerView.Show();
        }
    }

    public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        print("MyAdLog Admob banner HandleFailedToReceiveAd event received with message: " + args.Message);
    }

    public void HandleAdOpened(object sender, EventArgs args)
    {
        print("MyAdLog Admob banner HandleAdOpened event received");
    }

    void HandleAdClosing(object sender, EventArgs args)
    {
        print("MyAdLog Admob banner HandleAdClosing event received");
    }

    public void HandleAdClosed(object sender, EventArgs args)
    {
        print("MyAdLog Admob banner HandleAdClosed event received");
    }

    public void HandleAdLeftApplication(object sender, EventArgs args)
    {
        print("MyAdLog Admob banner HandleAdLeftApplication event received");
    }

    #endregion
  

    #region Interstitial callback handlers

    public void HandleInterstitialLoaded(object sender, EventArgs args)
    {
        Debug.Log("MyAdLog   HandleInterstitialLoaded event received.");
        print("HandleInterstitialLoaded event received.");
    }

    public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        Debug.Log("MyAdLog   HandleInterstitialFailedToLoad event received with message: " + args.Message);
        print("HandleInterstitialFailedToLoad event received with message: " + args.Message);
    }

    public void HandleInterstitialOpened(object sender, EventArgs args)
    {
        print("HandleInterstitialOpened event received");
    }

    void HandleInterstitialClosing(object sender, EventArgs args)
    {
        print("HandleInterstitialClosing event received");
    }

    public void HandleInterstitialClosed(object sender, EventArgs args)
    {
        print("HandleInterstitialClosed event received");
        // Re-requests after each closed AdMob interstitial, so one is usually cached for the next
        // rotation pass.
        RequestInterstitial();
    }

    public void HandleInterstitialLeftApplication(object sender, EventArgs args)
    {
        print("HandleInterstitialLeftApplication event received");
    }

    #endregion

}
