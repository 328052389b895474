/*
 * Fits the UIRoot and its camera to the current screen, then scales and places the GameEngine
 * object and its Anchor child. Start sets the static instance and runs ResetGameEnginePos, so
 * UICameraSize and GetInstance work only after Start. When AdBannerManager.WillDisplayAD is true,
 * the game area sits 85 units higher, and GetMagicHeight subtracts the same 85.
 */
using UnityEngine;

public class MyUIRoot : MonoBehaviour {

    private UIRoot _uiRoot;
    private Camera _uiCamera;
    private UIPanel _fixViewPanel;

    public const int EDITOR_TEST_SCREEN_WIDTH = 768;
    public const int EDITOR_TEST_SCREEN_HEIGHT = 1024;
    public const float GAME_ENGINE_Y_OFFSET = -740;
    private float pixelDist;
    float GAME_PANEL_SCALE = 0.95f;

    public float PixelDist {
        get {
            return pixelDist;
        }
    }

    private static MyUIRoot _instance;
    private GameObject gameEngine;
    private GameObject gameAnchor;
    public static MyUIRoot GetInstance() {
        return _instance;
    }

    /// <summary>
    /// Integer math. A 640x1136 screen gives 176, minus 85 with an ad and minus 20, giving 71, then
    /// 35 after halving. A 768x1024 screen gives -107, which is clamped to 0.
    /// </summary>
    public int GetMagicHeight() {
        int magicMapYOffset;
        magicMapYOffset = (Screen.height*640/Screen.width-960);
        if(AdBannerManager.WillDisplayAD())
        {
            magicMapYOffset -= 85;
        }
        magicMapYOffset -= 20;
        if (magicMapYOffset <= 0) {
            magicMapYOffset = 0;
        }
        return magicMapYOffset / 2;
    }

    public void ResetGameEnginePos() {
        SetAutoScreenParams();
        gameAnchor.transform.localScale = new Vector3(GAME_PANEL_SCALE, GAME_PANEL_SCALE, 1);
        // Shifts the scaled panel by half the space it frees: 640*0.05/2 = 16 and 720*0.05/2 = 18.
        gameAnchor.transform.localPosition = new Vector3(640 * (1 - GAME_PANEL_SCALE) / 2, 720 * (1 - GAME_PANEL_SCALE) / 2, 0);
    }
    void Start() {
        _instance = this;
        _uiRoot = GetComponent(typeof(UIRoot)) as UIRoot;
        _uiCamera = _uiRoot.transform.Find("Camera").GetComponent(typeof(Camera)) as Camera;
        // SetAutoScreenParams recomputes this after manualHeight is reset.
        pixelDist = 2f / _uiRoot.manualHeight;
        gameEngine = GameObject.Find("GameEngine").gameObject;
        gameAnchor = gameEngine.transform.Find("Anchor").gameObject;

        ResetGameEnginePos();
    }

    public void DisplayTestText() {
        Debug.Log("screen.height=" + Screen.height + ",uiroot height=" + _uiRoot.manualHeight + ", camera size=" + _uiCamera.orthographicSize);
    }

    void SetAutoScreenParams() {

        _uiRoot.manualHeight = Screen.height;
        pixelDist = 2f / _uiRoot.manualHeight;

        // Takes the larger of the two sizes so a 640x960 area fits both ways; 768x1024 gives 0.833
        // and 0.9375, so 0.9375 is used.
        float heightCameraSize = (float)640 / Screen.width;
        float widthCameraSize = (float)960 / Screen.height;

        if (heightCameraSize > widthCameraSize) {
            _uiCamera.orthographicSize = heightCameraSize;
        } else {
            _uiCamera.orthographicSize = widthCameraSize;
        }

        // Scales the engine by 2/screen height so its units match pixels under this root.
        gameEngine.transform.localScale = new Vector3(2f / _uiRoot.manualHeight, 2f / _uiRoot.manualHeight, 2f / _uiRoot.manualHeight);

        if(AdBannerManager.WillDisplayAD()) {
            gameEngine.transform.localPosition = new Vector3(-640f / _uiRoot.manualHeight, -655f / _uiRoot.manualHeight, gameEngine.transform.localPosition.z);
        } else {
            gameEngine.transform.localPosition = new Vector3(-640f / _uiRoot.manualHeight, GAME_ENGINE_Y_OFFSET / _uiRoot.manualHeight, gameEngine.transform.localPosition.z);
        }
    }

    public float UICameraSize() {
        return _uiCamera.orthographicSize;
    }

    // Update is called once per frame
    void Update() {

    }
}
