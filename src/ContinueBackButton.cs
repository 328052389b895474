using UnityEngine;

public class ContinueBackButton : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnClick()
	{
		UIManager.GetInstance().ShowView(UIManager.MAP_PANEL_VIEW);
	}
}
