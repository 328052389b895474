/*
 * The player's marker on the map. SetToStagePosIm puts it on a stage button at once: it joins
 * that stage's chapter, so it scrolls with the chapter, and takes the stage's position in it.
 */
using UnityEngine;

public class FacebookPlayer : MonoBehaviour {
	private static FacebookPlayer _instance;

	public static FacebookPlayer GetInstance(){
		return _instance;
	}

	// Use this for initialization
	void Start () {
		_instance = this;
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void SetToStagePosIm(int stage)
	{
		if(stage > MapPanel.STAGE_NUM){
			stage = MapPanel.STAGE_NUM;
		}
		GameObject chapterObj = MapPanel.GetInstance().GetChapterObj(stage);
		if(chapterObj == null){
			return;
		}
		Vector3 stagePos = MapPanel.GetInstance().GetStagePosition(stage);
		transform.parent = chapterObj.transform;
		transform.localPosition = new Vector3(stagePos.x, stagePos.y, transform.localPosition.z);
	}
}
