/*
 * Click handler that plays the button sound and then asks the ShareManager singleton to run its
 * ShareDailyLife share.
 */
using UnityEngine;

public class FacebookShareButtonClickScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnClick() {
		MusicManager.GetInstance().PlayButtonClickSound();

		ShareManager.GetInstance().ShareDailyLife();
	} 
}
