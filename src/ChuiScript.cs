/*
 * The hammer marker on the board. The board moves it onto the tapped cell while the hammer mode
 * is on and parks it off the board when the mode ends; it has no logic of its own.
 */
using UnityEngine;

public class ChuiScript : MonoBehaviour {
	private static ChuiScript _instance;

	public static ChuiScript GetInstance(){
		return _instance;
	}

	// Use this for initialization
	void Start () {
		_instance = this;
	}
	
	// Update is called once per frame
	void Update () {
	}
}
