/*
 * Cycles the sprite through images named CubeLine1 to CubeLine8, switching on every fourth
 * rendered frame and wrapping back to 1.
 */
using UnityEngine;

public class CubeLineAnimScript : MonoBehaviour {
	private const int MAX_AMIN_CLIPS = 8;
	
	private UISprite _sprite;

	private int frameIndex = 0;
	private const int ANIM_FRAME_PER_CLIP = 4;

	private int clipIndex = 1;
	
	// Use this for initialization
	void Start () {
		_sprite = GetComponent( typeof(UISprite) ) as UISprite;
	}
	
	// Update is called once per frame
	void Update () {
		frameIndex++;
		
		// Pacing is per rendered frame, not per second: at 60 fps each image shows for about 1/15
		// s and a full loop of 32 frames takes about 0.53 s.
		if (frameIndex % ANIM_FRAME_PER_CLIP != 0) {
			return;
		}
		
		_sprite.spriteName = "CubeLine" + clipIndex;
		clipIndex++;
		
		if (clipIndex > MAX_AMIN_CLIPS) {
			clipIndex = 1;
		}
	}
}
