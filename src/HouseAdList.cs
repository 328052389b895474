/*
 * Shows a vertical list of promoted-game slots. Start clones the first sprite and texture into
 * houseAdListCount slots. Every HOUSE_AD_LOOP_FRAME_GAP frames, UpdateHouseAd asks HouseAdManager
 * for pictures not yet picked in that pass and cross-fades each slot to its new picture. adIndex
 * records which picture each slot shows, with -1 meaning none. Clicking a slot opens the store
 * page of its package.
 */
using UnityEngine;
using System.Collections;

public class HouseAdList : MonoBehaviour {
    public int houseAdListCount = 2;
    public int HOUSE_AD_LIST_ITEM_WIDTH = 400;
    public int HOUSE_AD_LIST_ITEM_HEIGHT = 200;
    public int HOUSE_AD_LIST_ITEM_YGAP = 20;
    public string[] houseAdDefaultSpriteName;

    public UISprite firstListItemSprite;
    public UITexture firstListItemTexture;
    
    /// <summary>
    /// Update checks the frame counter against this value. Because the counter starts at 0, the
    /// first refresh happens on the very first frame.
    /// </summary>
    public const int HOUSE_AD_LOOP_FRAME_GAP = 600; // loops every 600 frames
    private int _frameIndex = 0;
    public const float HOUSE_AD_TWEEN_TIME = 0.300f;

    /// <summary>
    /// One entry per slot, holding the HouseAdManager picture index shown there, or -1.
    /// </summary>
    private int[] adIndex;

    private UISprite[] adSprites;
    private UITexture[] adTextures;
    private HouseAdListItem[] adItemScript;

    private static HouseAdList _instance;
    private bool _loopStartFlag = false;

    // Use this for initialization
    void Start () {
        _instance = this;
        adIndex = new int[houseAdListCount];
        adSprites = new UISprite[houseAdListCount];
        adTextures = new UITexture[houseAdListCount];
        adItemScript = new HouseAdListItem[houseAdListCount];

        for (int i = 0; i < houseAdListCount; i++) {
            adIndex[i] = -1;
        }

        adSprites[0] = firstListItemSprite;
        adTextures[0] = firstListItemTexture;

        // Clone items 
        for (int i = 1; i < houseAdListCount; i++) {
            GameObject tempObj;

            // Clones are parented under the same parent as the originals, so all slots share one
            // coordinate space. Each texture clone carries the HouseAdListItem component that is
            // read below.
            tempObj = GameObject.Instantiate(firstListItemSprite.gameObject);
            tempObj.transform.parent = firstListItemSprite.transform.parent;
            adSprites[i] = tempObj.GetComponent(typeof(UISprite)) as UISprite;

            tempObj = GameObject.Instantiate(firstListItemTexture.gameObject);
            tempObj.transform.parent = firstListItemTexture.transform.parent;
            adTextures[i] = tempObj.GetComponent(typeof(UITexture)) as UITexture;
        }

        // initialize
        for (int i = 0; i < houseAdListCount; i++) {
            adSprites[i].transform.localScale = new Vector3(HOUSE_AD_LIST_ITEM_WIDTH, HOUSE_AD_LIST_ITEM_HEIGHT, 1);
            // Scale sets the slot size, and each slot sits one height plus gap lower. With the
            // defaults, slot 1 is at y = −220.
            adSprites[i].transform.localPosition = new Vector3(0, -i*(HOUSE_AD_LIST_ITEM_HEIGHT + HOUSE_AD_LIST_ITEM_YGAP), 0);
            // Temp fix to use first list item default sprite name
            // assume have the same number as config.
            adSprites[i].spriteName = houseAdDefaultSpriteName[i];

            adTextures[i].transform.localScale = new Vector3(HOUSE_AD_LIST_ITEM_WIDTH, HOUSE_AD_LIST_ITEM_HEIGHT, 1);
            // The texture sits at z = −1, in front of its sprite, and stays inactive until a
            // downloaded picture is assigned. Until then, the default sprite is what shows.
            adTextures[i].transform.localPosition = new Vector3(0, -i*(HOUSE_AD_LIST_ITEM_HEIGHT + HOUSE_AD_LIST_ITEM_YGAP), -1);
            adTextures[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < houseAdListCount; i++) {
            adItemScript[i] = adTextures[i].GetComponent(typeof(HouseAdListItem)) as HouseAdListItem;
        }
    }

    public static HouseAdList GetInstance() {
        return _instance;
    }

    // Update is called once per frame
    void Update () {
        if (_frameIndex % HOUSE_AD_LOOP_FRAME_GAP == 0) {
            Debug.Log("Loop   update house ads" );
            UpdateHouseAd();
        }

        _frameIndex ++;
    }

    public void NotifyAdClicked(int clickedAdIndex) {
        string targetPackage = HouseAdManager.GetInstance().GetHouseAdAndroidPackageId(clickedAdIndex);
        string targetITunes = HouseAdManager.GetInstance().GetHouseAdiTunesId(clickedAdIndex);

        string openURL = "market://details?id="+targetPackage;
        Application.OpenURL(openURL);
    }

    public void UpdateHouseAd() {
        int houseAdTextureCount = HouseAdManager.GetInstance().GetHouseAdPicNumber();

        // Runs only when there are at least as many pictures as slots, so each slot can receive a
        // distinct picture.
        if (houseAdTextureCount >= houseAdListCount) {
            for (int i = 0; i < houseAdListCount; i++) {
                // Clearing all slots first means the exclusion list for this pass starts empty. A
                // slot may therefore get back the picture it already shows.
                adIndex[i] = -1;
                adItemScript[i].AdIndex = -1;
            }

            for (int i = 0; i < houseAdListCount; i++) {
                int itemOutNewPicIndex;
                // Passing adIndex excludes the pictures already picked earlier in this loop.
                // Writing the new index right away keeps the next slot from receiving the same
                // picture. A null texture leaves that slot at −1 with its old picture.
                Texture2D newTex = HouseAdManager.GetInstance().GetHouseAdTextureExcept(adIndex, out itemOutNewPicIndex);
                if (newTex !=null) {
                    adIndex[i] = itemOutNewPicIndex;
                    Debug.Log("Loop a new house adIndex="+itemOutNewPicIndex+", tex.width="+newTex.width+",tex.height="+newTex.height);
                    StartCoroutine(ChangeAdPicCo(itemOutNewPicIndex, newTex, i));
                }
            }
        }
    }

    private IEnumerator ChangeAdPicCo(int newIndex, Texture2D newTex, int arrayIndex) {
        // While the default sprite is still visible it is faded out. Otherwise the slot's current
        // texture is faded out.
        if (adSprites[arrayIndex].alpha > 0) {
            iTween.FadeTo(adSprites[arrayIndex].gameObject, iTween.Hash("alpha", 0, "time", HOUSE_AD_TWEEN_TIME, "easetype", iTween.EaseType.linear));
        } else {
            iTween.FadeTo(adTextures[arrayIndex].gameObject, iTween.Hash("alpha", 0, "time", HOUSE_AD_TWEEN_TIME, "easetype", iTween.EaseType.linear,"onComplete", "AdFadeOutComplete", "onCompleteTarget", this.gameObject));    
        }

        // Waits the tween time plus 0.05 s so that the fade-out has finished before the texture is
        // swapped.
        yield return new WaitForSeconds(HOUSE_AD_TWEEN_TIME+0.05f); // wait for fade out complete

        adIndex[arrayIndex] = newIndex;
        adItemScript[arrayIndex].AdIndex = newIndex;
        // Keeps the default sprite hidden from now on, so later refreshes take the texture fade
        // path.
        adSprites[arrayIndex].alpha = 0;
        adTextures[arrayIndex].mainTexture = newTex;
        adTextures[arrayIndex].alpha = 0;
        adTextures[arrayIndex].gameObject.SetActive(true);

        iTween.FadeTo(adTextures[arrayIndex].gameObject, iTween.Hash("alpha", 1, "time", HOUSE_AD_TWEEN_TIME, "easetype", iTween.EaseType.linear, "onComplete", "AdFadeOutComplete", "onCompleteTarget", this.gameObject));
    }
}
