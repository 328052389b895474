/*
 * Plays an occasional fish-jump animation. While idle, the sprite stays hidden, and each frame has
 * a 1-in-99 chance to start a jump. A jump shows one sprite frame per two game frames and then
 * hides again.
 */
using UnityEngine;

public class FishJumpScript : MonoBehaviour {

	private UISprite _sprite;
	private bool jumping = false;
	private const int MAX_FRAMES = 33;
	private int fishFrameIndex;
	private const int FISH_JUMP_RATE = 100;
	private const int JUMP_FRAME_GAP = 2;
	// Use this for initialization
	void Start () {
		_sprite = transform.Find("fishSprite").GetComponent(typeof(UISprite)) as UISprite;
		_sprite.alpha = 0;
	}
	
	// Update is called once per frame
	void Update () {
        if (jumping)
        {

            fishFrameIndex++;
            // The last named frame is fish0033, at index 66; index 67 ends the jump.
            if (fishFrameIndex > MAX_FRAMES * JUMP_FRAME_GAP)
            {
                jumping = false;
                _sprite.alpha = 0;
                return;
            }
            else
            {
                if (fishFrameIndex % JUMP_FRAME_GAP == 0)
                {
                    _sprite.spriteName = "fish" + (fishFrameIndex / JUMP_FRAME_GAP).ToString("0000");
                }

            }

        }
		else {
			// Random.Range(1,100) returns 1 to 99, so only a 1 starts the jump.
			int ranNum = Random.Range(1,FISH_JUMP_RATE);
            if (ranNum <= 1){
				jumping = true;
				fishFrameIndex = 0;
                _sprite.alpha = 1;
                _sprite.spriteName = "fish0001";
            }
		}
	}
}
