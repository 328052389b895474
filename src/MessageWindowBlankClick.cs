/*
 * Responds to an NGUI click on the message window's blank area; the only effect is a debug log
 * line.
 */
using UnityEngine;

public class MessageWindowBlankClick : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnClick() {
		Debug.Log("MessageWindowBlankClick  enter");
	}
}
