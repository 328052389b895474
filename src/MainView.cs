/*
 * Controls the main screen layout and the slide-in stage view. Start registers the singleton,
 * records the rest positions of the top and bottom groups and places them for the screen height.
 * ShowStageView and HideStageView slide the panel and toggle the dimming background together with
 * the stageViewShow flag.
 */
using UnityEngine;

public class MainView : MonoBehaviour{
	private static MainView _instance;

	public UISprite blackBg;

	public GameObject stageViewObj;
	GameObject wrapperObj;
	public GameObject topObjs;
	public GameObject bottomObjs;
	public const float STAGE_VIEW_TWEEN_TIME = 0.6f;

	const int HIDE_OFFSET_X = 800;

	Vector3 origPosTop;
	Vector3 origPosBottom;
	
	bool stageViewShow;
	float tweenTime = 0.66f;

	public static MainView GetInstance(){
		return _instance;
	}
	void Start () {
		_instance = this;
		
		HideBlackBg();
		
		// The rest positions are stored before ResetPos so that repeated calls start from these
		// values and do not add up.
		origPosTop = topObjs.transform.localPosition;
		origPosBottom = bottomObjs.transform.localPosition;
		
		ResetPos();
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void ResetPos () {
		//use MyUIRoot.getInstace()
		float diff = (Screen.height * MyUIRoot.GetInstance().UICameraSize()) - 960;
		diff = diff * 0.5f;
		
		topObjs.transform.localPosition = new Vector3(topObjs.transform.localPosition.x, origPosTop.y + diff, topObjs.transform.localPosition.z);
		// The bottom group is also raised by 85 when an ad banner will show.
		bottomObjs.transform.localPosition = new Vector3(bottomObjs.transform.localPosition.x, origPosBottom.y - diff + ((AdBannerManager.WillDisplayAD())?85:0), bottomObjs.transform.localPosition.z);
	}

	public void ShowStageView()
	{
		stageViewShow = true;
		ShowBlackBg(0.6f);
		// The panel starts 800 units to the left and slides to the centre in 0.6 seconds.
		stageViewObj.transform.localPosition = new Vector3(-HIDE_OFFSET_X,0, stageViewObj.transform.localPosition.z);
		
		iTween.MoveTo(stageViewObj.gameObject, iTween.Hash("position",new Vector3(0,0,stageViewObj.transform.localPosition.z), "time",STAGE_VIEW_TWEEN_TIME,"islocal",true,"onComplete","ShowStageViewTweenComplete","onCompleteTarget",gameObject));
	}
	void ShowStageViewTweenComplete()
	{
	}
	public void HideStageViewIM()
	{
		Debug.Log("HideStageViewIM  goes here?");
		stageViewShow = false;
		// The panel is parked far off screen at once, with no tween.
		stageViewObj.transform.localPosition = new Vector3(1136, -1136, stageViewObj.transform.localPosition.z);
		HideBlackBg();
		
	}
	public void HideStageView()
	{
		stageViewShow = false;
		HideBlackBg();
		// The panel slides out to the right, and the completion callback then parks it off screen.
		iTween.MoveTo(stageViewObj.gameObject, iTween.Hash("position",new Vector3(HIDE_OFFSET_X,0,stageViewObj.transform.localPosition.z), "time",STAGE_VIEW_TWEEN_TIME,"islocal",true,"onComplete","HideStageViewTweenComplete","onCompleteTarget",gameObject));
	}
	void HideStageViewTweenComplete()
	{
		stageViewObj.transform.localPosition = new Vector3(1136, -1136, stageViewObj.transform.localPosition.z);
	}

	public bool IsStageViewShow()
	{
		return stageViewShow;
	}

	public void ShowBlackBg(float start)
	{
		blackBg.gameObject.SetActive(true);
		blackBg.alpha = start;
	}
	
	public void HideBlackBg()
	{
		blackBg.gameObject.SetActive(false);
	}
}
