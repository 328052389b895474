/*
 * Builds lookup tables of chapter and stage objects from the child hierarchy, then lays chapters
 * side by side one screen width apart. The first movement of a drag locks it to one axis: sideways
 * drags scroll the shared wrapper, and vertical drags scroll only the current chapter's column,
 * each kept within clamped bounds. On release, a sideways drag picks a chapter, and Update then
 * eases the wrapper onto it over REVERTING_FRAMES frames. The static instance is set in Start, so
 * GetInstance returns null before that.
 */
using UnityEngine;

public class MapPanel : MonoBehaviour {

	/// <summary>
	/// 26 chapters of 30 slots give 780 slots but only 770 stages, so chapter 26 holds 20.
	/// </summary>
	public static int CHAPTER_NUM = 26;
	public static int LEVEL_PER_CHAPTER = 30;
	public static int STAGE_NUM = 770;
	
	private static MapPanel _instance;
	private const int MAP_BORDER_WIDTH = 10;
	
	private UnityEngine.GameObject playerObj;

	public const int CAMERA_Z_BASE_DEPTH = 835; 
	private UIPanel mapPanel;
	public GameObject contentWrapperObj;

	public UILabel chapterLabel;

	private float xOffMin;
	private float xOffMax;
	/// <summary>
	/// Placeholders; Start recomputes both from the screen size.
	/// </summary>
	private float yOffMin = 60.00f;
	private float yOffMax = 9798.00f;
	
	private GameObject[] stages;
	private GameObject[] chapters;
	
	private UISprite[] chatperMapSecs;
	private UISprite[] chapterWhiteBorder;

	private float mapSecWidth;
	private float mapSecHeight;

	private UIPanel _dragPannel;
	
	
	/// <summary>
	/// One-based; every array access subtracts one.
	/// </summary>
	private int currentChapterIndex = 1;
	
	public const int DRAGGING_DIRECTION_LEFTRIGHT = 1;
	public const int DRAGGING_DIRECTION_UPDOWN = 2;

	private int _draggingDirection = DRAGGING_DIRECTION_LEFTRIGHT;
	int magicMapYOffset;
	private bool _dragging = false;
	private Vector3 _lastDragPosition;

	private bool _revertingLeftRight = false;
	private const int REVERTING_FRAMES = 14;
	private int _revertingFrameIndex;
	private float xTargetPosition;

	// Use this for initialization
	void Start () {
		stages = new GameObject[STAGE_NUM];
		chapters = new GameObject[CHAPTER_NUM];
		chatperMapSecs = new UISprite[CHAPTER_NUM];
		chapterWhiteBorder = new UISprite[CHAPTER_NUM];
		_instance = this;

		// Screen pixels times the camera's orthographic size; a 640-pixel width and size 1.5 give
		// 960. Each chapter is twice as tall as it is wide.
		mapSecWidth = Screen.width*MyUIRoot.GetInstance().UICameraSize();
		mapSecHeight = mapSecWidth * 2;

		for(int i = 0 ; i < CHAPTER_NUM ; i++) {
			chapters[i] = transform.Find("AAATempO").Find("chapter"+(i+1)).gameObject;
			
			for(int j = 0 ; j < LEVEL_PER_CHAPTER ; j++) {
				if(i*LEVEL_PER_CHAPTER+j < STAGE_NUM) {
					stages[i*LEVEL_PER_CHAPTER+j] = chapters[i].transform.Find("Stage"+(j+1)).gameObject;
				}
			}
			
			chatperMapSecs[i] = chapters[i].transform.Find("mapSec").GetComponent(typeof(UISprite)) as UISprite;
			// Insets the map 10 units on each side so the border sprite shows around it, e.g. 960
			// becomes 940.
			chatperMapSecs[i].transform.localScale = new Vector3(mapSecWidth-MAP_BORDER_WIDTH*2,mapSecHeight-MAP_BORDER_WIDTH*2,1);

			chapterWhiteBorder[i] = chapters[i].transform.Find("mapBorder").GetComponent(typeof(UISprite)) as UISprite;
			chapterWhiteBorder[i].transform.localScale = new Vector3(mapSecWidth,mapSecHeight,1);
						
			chapters[i].transform.localPosition = new Vector3 (i*mapSecWidth, chapters[i].transform.localPosition.y,chapters[i].transform.localPosition.z);
		}
		
		_dragPannel = GetComponent(typeof(UIPanel)) as UIPanel;
		
		playerObj = transform.Find("AAATempO").Find("Player-Obj").gameObject;
		
		mapPanel = GetComponent(typeof(UIPanel)) as UIPanel;

		xOffMax = 0;
		// The wrapper x runs from 0 for chapter 1 down to -25 widths for chapter 26, e.g. -24000
		// when the width is 960.
		xOffMin = -(CHAPTER_NUM-1)*mapSecWidth;
		float screenHeight = 1136;
		screenHeight = Screen.height*MyUIRoot.GetInstance().UICameraSize();
		// Vertical travel is half the overflow of the chapter height over the screen height: 1920
		// and 1136 give ±392.
		yOffMin = -(mapSecHeight - screenHeight ) / 2;
		yOffMax = (mapSecHeight - screenHeight ) / 2;
		
		// Opens on the stage after StageManager.HighestStage; GoStage clamps it to 770.
		GoStage(StageManager.HighestStage+1);
	}
	
	/// <summary>
	/// Called repeatedly during one drag. A call with identical points is ignored until the drag
	/// starts. Deltas are measured from the previous call's end point.
	/// </summary>
	public void NotifyMapDragged(Vector3 touchStart, Vector3 touchEnd) {
		if(!_dragging) {
			if(touchStart.x == touchEnd.x && touchStart.y == touchEnd.y) {
				return;
			}

			_dragging = true;
			
			// Equal horizontal and vertical movement counts as vertical.
			if(Mathf.Abs(touchStart.x - touchEnd.x) > Mathf.Abs(touchStart.y - touchEnd.y)) {
				_draggingDirection = DRAGGING_DIRECTION_LEFTRIGHT;
			} else {
				_draggingDirection = DRAGGING_DIRECTION_UPDOWN;
			}

			_lastDragPosition = touchStart;
		}

		if(_draggingDirection == DRAGGING_DIRECTION_LEFTRIGHT) {
			float deltaX = touchEnd.x - _lastDragPosition.x;
			float nextLocalX =  contentWrapperObj.transform.localPosition.x + deltaX;
			if(nextLocalX < xOffMin) nextLocalX = xOffMin;
			if(nextLocalX > xOffMax) nextLocalX = xOffMax;
			
			contentWrapperObj.transform.localPosition = new Vector3 (nextLocalX, contentWrapperObj.transform.localPosition.y, contentWrapperObj.transform.localPosition.z);		
		} else {
			float deltaY = touchEnd.y - _lastDragPosition.y;
			float nextLocalY = chapters[currentChapterIndex-1].transform.localPosition.y + deltaY;
			if(nextLocalY < yOffMin) nextLocalY = yOffMin;
			if(nextLocalY > yOffMax) nextLocalY = yOffMax;
			
			chapters[currentChapterIndex-1].transform.localPosition = new Vector3 (chapters[currentChapterIndex-1].transform.localPosition.x, nextLocalY, chapters[currentChapterIndex-1].transform.localPosition.z);
		}

		_lastDragPosition = touchEnd;
	}

	/// <summary>
	/// Only sideways drags snap. A drag longer than 16 units moves one chapter: dragging right goes
	/// back, dragging left goes forward. Shorter drags round to the nearest chapter.
	/// </summary>
	public void NotifyMapDragStop(Vector3 touchStart) {
		_dragging = false;
		if(_draggingDirection == DRAGGING_DIRECTION_LEFTRIGHT) {
			_revertingLeftRight = true;
			_revertingFrameIndex = 0;

			if(Mathf.Abs(_lastDragPosition.x - touchStart.x) > 16) {
				if(_lastDragPosition.x > touchStart.x) {
					currentChapterIndex--;
					if(currentChapterIndex < 1) currentChapterIndex = 1;
				} else {
					currentChapterIndex++;
					if(currentChapterIndex > CHAPTER_NUM) currentChapterIndex = CHAPTER_NUM;
				}
			} else {
				// A wrapper x of -1500 with width 960 gives 1.5625, which rounds to 2, so chapter
				// 3.
				currentChapterIndex = Mathf.RoundToInt(-contentWrapperObj.transform.localPosition.x/mapSecWidth) + 1;
			}
			xTargetPosition = -(currentChapterIndex - 1)*mapSecWidth;
		}
	}

	/// <summary>
	/// Each frame moves 1/(14 - frame) of the remaining gap. A gap of 130 moves 10 on frame 1,
	/// reaches the target on frame 13, and frame 14 snaps to it and stops.
	/// </summary>
	public void UpdateMapLeftRightReverting() {
		if(_revertingLeftRight) {
			_revertingFrameIndex++;

			if(_revertingFrameIndex >= REVERTING_FRAMES) {
				_revertingLeftRight = false;
				contentWrapperObj.transform.localPosition = new Vector3 (xTargetPosition, contentWrapperObj.transform.localPosition.y, contentWrapperObj.transform.localPosition.z);		
				return;
			}

			float detalX = (xTargetPosition - contentWrapperObj.transform.localPosition.x) / (REVERTING_FRAMES - _revertingFrameIndex);
			contentWrapperObj.transform.localPosition = new Vector3 (contentWrapperObj.transform.localPosition.x + detalX, contentWrapperObj.transform.localPosition.y, contentWrapperObj.transform.localPosition.z);	
		}
	}
	
	// Update is called once per frame
	void Update () {
		UpdateMapLeftRightReverting();
		chapterLabel.text = "Chapter " + currentChapterIndex;
	}
	
	public static MapPanel GetInstance() {
		return _instance;
	}
	
	/// <summary>
	/// Out-of-range input returns stage 1's object here, null from GetChapterObj and a zero vector
	/// from GetStagePosition.
	/// </summary>
	public GameObject GetStageObject(int targetStage) {
		if(targetStage < 1 || targetStage > STAGE_NUM) {
			Debug.Log("MapPanel   GetStageObject  000");
			return stages[0];
		}
		
		return stages[targetStage-1];
	}
	
	public GameObject GetChapterObj(int targetStage) {
		if(targetStage < 1 || targetStage > STAGE_NUM) {
			Debug.Log("MapPanel   GetChapterObj  000");
			return null;
		}
		
		// Stage 31 gives (30)/30 = 1, which is the second chapter.
		return chapters[(targetStage-1)/LEVEL_PER_CHAPTER].gameObject;
	}

	public Vector3 GetStagePosition(int targetStage) {
		if(targetStage < 1 || targetStage > STAGE_NUM) {
			Debug.Log("MapPanel   GetStagePosition  000");
			return new Vector3(0,0,0);
		}
		
		return stages[targetStage-1].transform.localPosition;		
	}
	
	/// <summary>
	/// Jumps with no easing. Stages above 770 go to 770, and values below 1 change nothing.
	/// </summary>
	public void GoStage(int targetStage) {
		if(targetStage > STAGE_NUM) targetStage = STAGE_NUM;
		if(targetStage < 1) return;

		currentChapterIndex = (targetStage-1)/LEVEL_PER_CHAPTER + 1;
		contentWrapperObj.transform.localPosition = new Vector3 (-(currentChapterIndex-1)*mapSecWidth, contentWrapperObj.transform.localPosition.y,contentWrapperObj.transform.localPosition.z);
		// Negating the stage's scaled y brings it toward the screen centre before clamping.
		float nextLocalY = -stages[targetStage-1].transform.localPosition.y*contentWrapperObj.transform.localScale.y;
		
		if(nextLocalY < yOffMin) nextLocalY = yOffMin;
		if(nextLocalY > yOffMax) nextLocalY = yOffMax;
	
		chapters[currentChapterIndex-1].transform.localPosition = new Vector3 (chapters[currentChapterIndex-1].transform.localPosition.x,nextLocalY,chapters[currentChapterIndex-1].transform.localPosition.z);
	}
	
	public void UpdateAllStageStatus() {
		// Index 0 fails UpdateStageStatus's range check, so stages 1 to 770 are each refreshed
		// once.
		for(int i = 0 ; i <= STAGE_NUM ; i++) {
			UpdateStageStatus(i);
		}
	}
	
	public void UpdateStageStatus(int stage) {
		if(stage < 1 || stage > STAGE_NUM) return;
		
		// Each stage object needs a StageClickScript.
		StageClickScript tempScript = stages[stage-1].GetComponent(typeof(StageClickScript)) as StageClickScript;	
		tempScript.UpdateStatus();
	}
}
