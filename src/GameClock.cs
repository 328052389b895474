/*
 * Singleton countdown clock driven from outside. Each UpdateTime or UpdateTimeEx call takes the
 * elapsed milliseconds and the total seconds, sets the fill sprite to the elapsed fraction, turns
 * the pointer by the same fraction of a full turn, and shows the remaining time as mm:ss.
 * UpdateTime also plays a tick sound and spawns a flashing light on each even second of the last
 * 30.
 */
using UnityEngine;

public class GameClock : MonoBehaviour {
	private static GameClock _instance;
	
	public UIFilledSprite _fillSprite;
	public UISprite _clockPointer;
	public GameObject _clockLight;
	
	private Quaternion pointerOrigRotation;
	
	private UISlider _slider;
	private UILabel _timeLabel;
	
	private int _lastSecond;
	
	// Use this for initialization
	void Start () {
		_instance = this;
		
		pointerOrigRotation = _clockPointer.transform.localRotation;
		
		_timeLabel = transform.Find("Label").GetComponent( typeof(UILabel) ) as UILabel;
		_timeLabel.text = "0";
		
		_slider = GetComponent( typeof(UISlider) ) as UISlider;
		
		// This starts above 30, so the first remaining second at or below 30 always counts as new.
		_lastSecond = 60;
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public static GameClock GetInstance() {
		return _instance;
	}
	
	
	public void UpdateTime(double mSecs, int totalTime) {
		// The fill is the elapsed fraction: 45000 ms of a 60 s total gives 45000 / 60000 = 0.75.
		_fillSprite.fillAmount = (float)(mSecs / (totalTime * 1000));
		
		// Partial seconds round up: 45500 ms of 60 s gives 60 - floor(45.5) = 15 remaining, shown
		// as 00:15.
		int remainingSecond = (int)(totalTime - Mathf.Floor((float)(mSecs/1000)));
		_timeLabel.text = (remainingSecond/60).ToString("00") + ":" + (remainingSecond%60).ToString("00");
		
		int newRemainingSecond = (int)(totalTime - Mathf.Floor((float)(mSecs/1000)));
		// Comparing with _lastSecond makes each second trigger once, however often this is called;
		// even seconds from 30 down to 2 flash, and 0 does not.
		if (newRemainingSecond <= 30 && newRemainingSecond != _lastSecond) {
			_lastSecond = newRemainingSecond;
			
			if ((newRemainingSecond % 2 == 0) && newRemainingSecond != 0) {
				MusicManager.GetInstance().PlaySE(17, 100, 2);
				
				GameObject _clockLineLight = Instantiate(_clockLight);	
				// The light is parented to the clock at its centre, and GameClockLight destroys it
				// once it has faded.
				_clockLineLight.transform.parent = transform;
				_clockLineLight.transform.localPosition = new Vector3(0, 0, 0);
			}
		}
		
		// Rotation is reset before turning, so the angle is absolute: a fill of 0.75 turns the
		// pointer 270 degrees about the negative z axis.
		_clockPointer.transform.localRotation = pointerOrigRotation;
		_clockPointer.transform.Rotate(new Vector3(0, 0, -1), 360 * _fillSprite.fillAmount);
	}
	
	/// <summary>
	/// Shows the same display as UpdateTime, but without the ticks and flashes of the last 30
	/// seconds.
	/// </summary>
	public void UpdateTimeEx(double mSecs, int totalTime) {
		_fillSprite.fillAmount = (float)(mSecs / (totalTime * 1000));
		
		int remainingSecond = (int)(totalTime - Mathf.Floor((float)(mSecs/1000)));
		_timeLabel.text = (remainingSecond/60).ToString("00") + ":" + (remainingSecond%60).ToString("00");
		
		_clockPointer.transform.localRotation = pointerOrigRotation;
		_clockPointer.transform.Rotate(new Vector3(0, 0, -1), 360 * _fillSprite.fillAmount);
	}
}
