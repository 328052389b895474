using UnityEngine;

public class MoreAppButton : MonoBehaviour {
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnClick()
	{
		UIManager.GetInstance().ShowView(UIManager.MORE_APPS_VIEW);
	}
}
