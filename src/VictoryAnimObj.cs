/*
 * Plays a one-shot victory burst of a background and four wings, then removes it. Start finds the
 * five child sprites, hides them and swings the wings into place with overshooting one-second
 * rotations. Update counts frames to fade everything in, hold it, fade it out, and finally
 * destroys the object.
 */
using UnityEngine;

public class VictoryAnimObj : MonoBehaviour {

	UISprite _bgSprite;
	UISprite _wingSprite1;
	UISprite _wingSprite2;
	UISprite _wingSprite3;
	UISprite _wingSprite4;
	
	public const float BG_ALPHA_SPEED = 2.0f;
	public const float WING_ALPHA_SPEED = 1.5f;
	
	public const float WING1_ROTATE_SPEED = 14.0f;
	public const float WING2_ROTATE_SPEED = 10.0f;
	
	/// <summary>
	/// Timing counts frames, not seconds, so the total length depends on frame rate.
	/// </summary>
	int frameIndex = 0;
	
	/// <summary>
	/// Frames 1 to 140 fade in, frames 141 to 200 fade out, and frame 201 destroys the object.
	/// </summary>
	const int FRAME_ALPHA = 40;
	const int FRAME_ROTATE = 140;
	const int FRAME_DESTROY = 200;	
	const float WING_TWEEN_TIME = 1.0f;


	// Use this for initialization
	void Start () {
		_bgSprite = transform.Find("bg").GetComponent(typeof(UISprite)) as UISprite;
		_wingSprite1 = transform.Find("wing1").GetComponent(typeof(UISprite)) as UISprite;
		_wingSprite2 = transform.Find("wing2").GetComponent(typeof(UISprite)) as UISprite;
		_wingSprite3 = transform.Find("wing3").GetComponent(typeof(UISprite)) as UISprite;
		_wingSprite4 = transform.Find("wing4").GetComponent(typeof(UISprite)) as UISprite;
		
		//hide
		_bgSprite.alpha = 0.0f;
		_wingSprite1.alpha = 0.0f;
		_wingSprite2.alpha = 0.0f;
		_wingSprite3.alpha = 0.0f;
		_wingSprite4.alpha = 0.0f;
		
		iTween.RotateTo(_wingSprite1.gameObject, iTween.Hash("rotation", new Vector3(0,0,-45),
		"time",WING_TWEEN_TIME,
		"islocal",true,
		"easetype",iTween.EaseType.easeOutBack
		));
		iTween.RotateTo(_wingSprite2.gameObject, iTween.Hash("rotation", new Vector3(0,0,-25),
		"time",WING_TWEEN_TIME,
		"islocal",true,
		"easetype",iTween.EaseType.easeOutBack
		));
		// Wings 3 and 4 turn 180 degrees about y, mirroring wings 1 and 2.
		iTween.RotateTo(_wingSprite3.gameObject, iTween.Hash("rotation", new Vector3(0,180,-45),
		"time",WING_TWEEN_TIME,
		"islocal",true,
		"easetype",iTween.EaseType.easeOutBack
		));
		iTween.RotateTo(_wingSprite4.gameObject, iTween.Hash("rotation", new Vector3(0,180,-25),
		"time",WING_TWEEN_TIME,
		"islocal",true,
		"easetype",iTween.EaseType.easeOutBack
		));
	}
	
	// Update is called once per frame
	void Update () {
		
		frameIndex++;
		
		if(frameIndex > FRAME_DESTROY){
			Destroy(gameObject);
		}else if(frameIndex > FRAME_ROTATE){
			// At 60 frames per second, the 60 fade-out frames remove 2.0 alpha from the background
			// and 1.5 from each wing.
			_bgSprite.alpha -= BG_ALPHA_SPEED * Time.deltaTime;
			
			_wingSprite1.alpha -= WING_ALPHA_SPEED * Time.deltaTime;
			_wingSprite2.alpha -= WING_ALPHA_SPEED * Time.deltaTime;
			_wingSprite3.alpha -= WING_ALPHA_SPEED * Time.deltaTime;
			_wingSprite4.alpha -= WING_ALPHA_SPEED * Time.deltaTime;
			
		}else if(frameIndex > FRAME_ALPHA){
			// Frames 41 to 140 keep adding alpha with the same clamp, so the sprites stay fully
			// visible.
			_bgSprite.alpha += BG_ALPHA_SPEED * Time.deltaTime;
			_wingSprite1.alpha += WING_ALPHA_SPEED * Time.deltaTime;
			_wingSprite2.alpha += WING_ALPHA_SPEED * Time.deltaTime;
			_wingSprite3.alpha += WING_ALPHA_SPEED * Time.deltaTime;
			_wingSprite4.alpha += WING_ALPHA_SPEED * Time.deltaTime;
			
			if(_bgSprite.alpha > 1.0f){
				_bgSprite.alpha = 1.0f;
			}
			
			if(_wingSprite1.alpha > 1.0f){
				_wingSprite1.alpha = 1.0f;
			}
			if(_wingSprite2.alpha > 1.0f){
				_wingSprite2.alpha = 1.0f;
			}
			if(_wingSprite3.alpha > 1.0f){
				_wingSprite3.alpha = 1.0f;
			}
			if(_wingSprite4.alpha > 1.0f){
				_wingSprite4.alpha = 1.0f;
			}
			
		}else{
			// At 60 frames per second, the background reaches 1 after about 30 frames and the
			// wings after about 40, then hold at 1.
			_bgSprite.alpha += BG_ALPHA_SPEED * Time.deltaTime;
			_wingSprite1.alpha += WING_ALPHA_SPEED * Time.deltaTime;
			_wingSprite2.alpha += WING_ALPHA_SPEED * Time.deltaTime;
			_wingSprite3.alpha += WING_ALPHA_SPEED * Time.deltaTime;
			_wingSprite4.alpha += WING_ALPHA_SPEED * Time.deltaTime;
			
			if(_bgSprite.alpha > 1.0f){
				_bgSprite.alpha = 1.0f;
			}
			
			if(_wingSprite1.alpha > 1.0f){
				_wingSprite1.alpha = 1.0f;
			}
			if(_wingSprite2.alpha > 1.0f){
				_wingSprite2.alpha = 1.0f;
			}
			if(_wingSprite3.alpha > 1.0f){
				_wingSprite3.alpha = 1.0f;
			}
			if(_wingSprite4.alpha > 1.0f){
				_wingSprite4.alpha = 1.0f;
			}
		}
	}
}
