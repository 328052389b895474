/*
 * Click handler that sets GameEngine's BombPressed flag and then disables the engine's button with
 * index 1.
 */
using UnityEngine;

public class BombButton : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnClick() {
		GameEngine.GetInstance().BombPressed = true;
		GameEngine.GetInstance().EnableButton(1, false);
	}
}
