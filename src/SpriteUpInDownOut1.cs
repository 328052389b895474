/*
 * A sprite text (combo words, "no match") that comes up in, stays and goes down out. The caller
 * creates the object at scale 0 and sets SpriteName, Depth, InYOffsetPos, InTime and LastTime
 * before Start. It grows to its full size while rising InYOffsetPos to its place over InTime, holds
 * for LastTime, then sinks and fades out over OUT_TIME and removes itself.
 */
using UnityEngine;

public class SpriteUpInDownOut1 : MonoBehaviour
{
	public const float OUT_TIME = 0.3f;
	public const float OUT_Y_OFFSET = 40f;

	private UIWidget _widget;
	private string _spriteName = string.Empty;
	private int _depth;
	private int _inYOffsetPos;
	private float _inTime = 0.3f;
	private float _lastTime;

	private Vector3 _fullScale;
	private Vector3 _origPos;
	private float _time;

	public string SpriteName {
		set {
			_spriteName = value;
		}
	}

	public int Depth {
		set {
			_depth = value;
		}
	}

	public int InYOffsetPos {
		set {
			_inYOffsetPos = value;
		}
	}

	public float InTime {
		set {
			_inTime = value;
		}
	}

	public float LastTime {
		set {
			_lastTime = value;
		}
	}

	// the widget that comes and goes, showing what the caller set
	protected virtual UIWidget ShowWidget ()
	{
		UISprite sprite = GetComponent(typeof(UISprite)) as UISprite;
		sprite.spriteName = _spriteName;
		return sprite;
	}

	void Start ()
	{
		_widget = ShowWidget();
		_widget.depth = _depth;
		_widget.MakePixelPerfect();

		_fullScale = transform.localScale;
		_origPos = transform.localPosition;
		transform.localScale = new Vector3(0, 0, 0);
		transform.localPosition = new Vector3(_origPos.x, _origPos.y - _inYOffsetPos, _origPos.z);
		_time = 0;
	}

	void Update ()
	{
		_time += Time.deltaTime;

		if (_time < _inTime) {
			float f = _time / _inTime;
			transform.localScale = _fullScale * f;
			transform.localPosition = new Vector3(_origPos.x, _origPos.y - _inYOffsetPos * (1 - f), _origPos.z);
		} else if (_time < _inTime + _lastTime) {
			transform.localScale = _fullScale;
			transform.localPosition = _origPos;
		} else if (_time < _inTime + _lastTime + OUT_TIME) {
			float f = (_time - _inTime - _lastTime) / OUT_TIME;
			transform.localPosition = new Vector3(_origPos.x, _origPos.y - OUT_Y_OFFSET * f, _origPos.z);
			_widget.alpha = 1 - f;
		} else {
			Destroy(gameObject);
		}
	}
}
