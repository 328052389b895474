using UnityEngine;

public class ChapterIcon : MonoBehaviour {
	UISprite _sprite;

	// Use this for initialization
	void Start () {
		_sprite = GetComponent(typeof(UISprite)) as UISprite;
	}
	
	// Update is called once per frame
	void Update () {
		int chapter = (UserManager.GetInstance().Stage + 2) / 8;
		_sprite.spriteName = "city" + chapter.ToString();
	}
}
