using UnityEngine;

public class DailyShareButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnClick()
	{
		MusicManager.GetInstance().PlayButtonClickSound();
	}
}
