/*
 * Holds at most one copy of the pause prefab. Show destroys any copy it is tracking before
 * creating a new one. Hide destroys it, and calling Hide with nothing shown does nothing.
 */
using UnityEngine;

public class PauseWindow : MonoBehaviour {
	
    public GameObject pauseWindowPrefab;

    private GameObject _currentWindow;
	
	// Use this for initialization
	void Start () {
		_instance = this;
	}

	static PauseWindow _instance;
	public static PauseWindow GetInstance() {
		return _instance;
	}
	
    public void Show() {
        if(_currentWindow != null) {
            Destroy(_currentWindow);
            _currentWindow = null;
        }

        _currentWindow = GameObject.Instantiate(pauseWindowPrefab);
    }

    public void Hide() {
        if(_currentWindow != null) {
            Destroy(_currentWindow);
            _currentWindow = null;
        }
    }
}
