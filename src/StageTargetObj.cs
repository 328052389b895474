/*
 * The stage's targets inside the stage view. UpdateTarget shows, for a gather stage, the icon and
 * the count of each thing to collect (the icons are the top banner's), and otherwise the score
 * to reach. It reads the stage StageManager has just prepared.
 */
using UnityEngine;

public class StageTargetObj : MonoBehaviour {
	private static StageTargetObj _instance;

	public GameObject targetScoreObj;
	public UILabel _scoreLabel;

	public GameObject targetGatherObj;
	public GameObject _gatherObj1;
	public GameObject _gatherObj2;
	public GameObject _gatherObj3;
	public GameObject _gatherObj4;
	public UISprite _gatherSprite1;
	public UISprite _gatherSprite2;
	public UISprite _gatherSprite3;
	public UISprite _gatherSprite4;
	public UILabel _gatherLabel1;
	public UILabel _gatherLabel2;
	public UILabel _gatherLabel3;
	public UILabel _gatherLabel4;

	public static StageTargetObj GetInstance(){
		return _instance;
	}

	// Use this for initialization
	void Start () {
		_instance = this;
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void UpdateTarget()
	{
		if(StageManager.GetInstance().StageMode == StageMode.GATHER){
			targetScoreObj.SetActive(false);
			targetGatherObj.SetActive(true);
			UpdateGatherItem(1, _gatherObj1, _gatherSprite1, _gatherLabel1);
			UpdateGatherItem(2, _gatherObj2, _gatherSprite2, _gatherLabel2);
			UpdateGatherItem(3, _gatherObj3, _gatherSprite3, _gatherLabel3);
			UpdateGatherItem(4, _gatherObj4, _gatherSprite4, _gatherLabel4);
		}else{
			targetGatherObj.SetActive(false);
			targetScoreObj.SetActive(true);
			_scoreLabel.text = StageManager.GetInstance().TargetScore.ToString();
		}
	}

	void UpdateGatherItem(int slot, GameObject itemObj, UISprite itemSprite, UILabel itemLabel)
	{
		itemObj.SetActive(StageManager.GetInstance().GatherTargetEnable(slot));
		itemSprite.spriteName = GameTopBannerView.GetInstance().GetGatherSprite(StageManager.GetInstance().GetGatherType(slot));
		itemLabel.text = StageManager.GetInstance().GetGatherTarget(slot).ToString();
	}
}
