using UnityEngine;

public class DestroyMe2S : MonoBehaviour
{
	int _frames = 0;
	const int LIFE_TIME_BY_FRAME_COUNT = 50;//2S
	
	// Use this for initialization
	void Start ()
	{
		_frames = 0;
	}
	
	// Update is called once per frame
	void Update ()
	{
		_frames ++;
		if (_frames > LIFE_TIME_BY_FRAME_COUNT) {
			Destroy(this.gameObject);
		}
	}
}
