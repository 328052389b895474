/*
 * Loops a water animation, showing a new frame every second game frame.
 */
using UnityEngine;

public class WaterFlowScript : MonoBehaviour {

	private UISprite _sprite;
	private bool jumping = false;
	private const int MAX_FRAMES = 30;
	private int frameIndex;
	private const int FISH_JUMP_RATE = 100;
	private const int FRAME_GAP = 2;
	// Use this for initialization
	void Start () {
		_sprite = transform.Find("waterFlow").GetComponent(typeof(UISprite)) as UISprite;
		_sprite.alpha = 1;
	}
	
	// Update is called once per frame
	void Update () {
		frameIndex++;
		// Frame 60 shows waterflow0030, and frame 61 restarts the count from 0.
		if(frameIndex > MAX_FRAMES * FRAME_GAP) {
			frameIndex = 0;
			_sprite.spriteName = "waterflow0001";
			return;
		}
		if(frameIndex % FRAME_GAP == 0) {
			_sprite.spriteName = "waterflow" + (frameIndex/FRAME_GAP).ToString("0000");
		}
	}
}
