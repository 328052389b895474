/*
 * Copies the player's Corns value from UserManager into this UILabel every frame.
 */
using UnityEngine;

public class CornsLabel : MonoBehaviour {
	private UILabel _label;

	// Use this for initialization
	void Start () {
		_label = GetComponent( typeof(UILabel) ) as UILabel;
	}
	
	// Update is called once per frame
	void Update () {
		_label.text = UserManager.GetInstance().Corns.ToString();
	}
}
