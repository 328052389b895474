using UnityEngine;

public class HouseAdListDefaultSpriteItem : MonoBehaviour {
    public string packageId = "com.example.GemQuestSuperHero";
    public string iTunesId = "YOUR_ITUNES_APP_ID";

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void OnClick() {
        string openURL = "market://details?id="+packageId;
        Application.OpenURL(openURL);
    }
}
