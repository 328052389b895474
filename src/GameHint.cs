/*
 * Loops a hint sprite along a path of board cells to show a suggested move. Show copies a flat
 * array of coordinate pairs, needing at least two, places the sprite on the first cell and starts
 * iTween moves whose completion callback steps to the next pair; Hide stops the loop by making the
 * callback and TweenToNext return.
 */
using UnityEngine;

public class GameHint : MonoBehaviour {
	private static GameHint _instance;
	private UISprite _sprite;
	private Quaternion _origRotation;
	private bool display = false;
	private int[] points;
	private float tweenTime = 0.9f;
	private int displayIndex = 1;
	// Use this for initialization
	void Start () {
		_instance = this;
		_sprite = this.GetComponent(typeof(UISprite)) as UISprite;
		_origRotation = transform.localRotation;
		_sprite.alpha = 0;
		_sprite.depth = 100;
		display = false;
	}
	
	// Update is called once per frame
	void Update () {
	}


	public static GameHint GetInstance() {
		return _instance;
	}

	public void Show(int[] pointsArray) {
		display = true;
		displayIndex = 1;
		_sprite.alpha = 1;
		points = new int[pointsArray.Length];
		for(int ii=0; ii<points.Length; ii++) {
			points[ii] = pointsArray[ii];
		}
		this.transform.localPosition = GameEngine.GetInstance().GetCubePosition(points[0], points[1]);
		TweenToNext();
	}

	public void Hide() {
		display = false;
		_sprite.alpha = 0;
	}

	void TweenToNext() {
		
		if(!display) {
			return;
		}
		iTween.MoveTo(gameObject, iTween.Hash("position", GameEngine.GetInstance().GetCubePosition(points[displayIndex * 2], points[displayIndex * 2 + 1]), "time", tweenTime,"easetype", iTween.EaseType.linear, "islocal", true, "onComplete", "tweenCompleteHandle", "onCompleteTarget", gameObject));
	
	}

	void tweenCompleteHandle() {
		if(!display) {
			return;
		}
		displayIndex++;
		// Wraps once the next pair would run past the array, snapping back to the first cell.
		// Example: six entries tween to cells 1 and 2, then restart from cell 0.
		if(displayIndex * 2 + 2 > points.Length) {
			displayIndex = 1;
			this.transform.localPosition = GameEngine.GetInstance().GetCubePosition(points[0], points[1]);
		}
		TweenToNext();
	}

}
