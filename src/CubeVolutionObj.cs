/*
 * Spawns a circle prefab as a child every 60 frames and gives it the inward or outward circle
 * behaviour depending on volutionInFlag.
 */
using UnityEngine;

public class CubeVolutionObj : MonoBehaviour
{
	public const int CIRCLE_BIRTH_FRAME_GAP = 60;
	public const float Y_SPEED = 3.0f;
	public const float ALPHA_SPEED = 0.5f;
	public const int SPRITE_DEPTH = 16;
	
	public const int VOLUTION_IN_START_SIZE = 100;
	public const int VOLUTION_IN_SCALE_SPEED = 25;
	
	public const int VOLUTION_OUT_SCALE_SPEED = 25;

	public bool volutionInFlag = true;
	public Color inColor = new Color(0,0,1,1);
	public Color outColor = new Color(0,1,0,1);
	int _frameIndex = 0;
	
	// Use this for initialization
	void Start ()
	{		
	}
	
	// Update is called once per frame
	void Update ()
	{
		// The first circle appears on the first Update (frame 0), then at frames 60, 120 and so
		// on.
		if (_frameIndex % CIRCLE_BIRTH_FRAME_GAP == 0) {	
			GameObject circle = GameObject.Instantiate (GameEngine.GetInstance().volutionCirclePrefab);
			circle.transform.parent = this.transform;
			circle.transform.localPosition = new Vector3 (0, 0, 0);
			// The flag is read at each spawn, so changing it affects only circles created
			// afterwards.
			if(volutionInFlag){
				VolutionInCircleScript script = circle.AddComponent<VolutionInCircleScript>();	
			}else{
				VolutionOutCircleScript script = circle.AddComponent<VolutionOutCircleScript>();	
			}
		}
		_frameIndex++;
	}
}
