/*
 * Turns presses on the map area into drag reports for MapPanel. The press position is kept as the
 * drag origin, each GUI event reports origin and current pointer, and release reports the stop.
 */
using UnityEngine;

public class MapSecScript : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}

	Vector3 _touchStartPosition;
	bool _press = false;

	void OnPress(bool press)
	{
		if(press){
			_press = true;
			_touchStartPosition = CurrentPointerPosition();
		}
		else{
			_press = false;
			MapPanel.GetInstance().NotifyMapDragStop(_touchStartPosition);
		}
	}

	void OnGUI()
	{
		// OnGUI can run several times per frame, so the drag may be reported more than once per
		// frame.
		if(_press){
			MapPanel.GetInstance().NotifyMapDragged(_touchStartPosition, CurrentPointerPosition());
		}
	}

	private Vector3 CurrentPointerPosition()
	{
		// The first touch wins; without touches the mouse position is used.
		return Input.touchCount > 0 ? (Vector3)Input.GetTouch(0).position : Input.mousePosition;
	}
}
