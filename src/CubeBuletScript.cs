/*
 * Raises a coin object briefly, then homes it toward a fixed local point while spinning it. After
 * 100 frames it adds its ScoreBulet score to the player's coins through UserManager, plays a sound
 * and destroys itself.
 */
using System;
using UnityEngine;

public class CubeBuletScript : MonoBehaviour
{
	int _frames = 0;
	float _targetX;
	float _targetY;
	Vector3 _targetPos;
	const int FLY_FRAMES = 100;
	const int SE_VOLUME = 100;
	float _speedFacter = 0;
	int _aiIndex = 0;
	int WAIT_FRAMES = 30;

	// Use this for initialization
	void Start ()
	{
		_frames = 0;
		_targetY = 431;
		_targetX = -275;
		// Random.Range with ints excludes the upper bound, so the rise lasts 10 to 19 frames; this
		// replaces the initial value of 30.
		WAIT_FRAMES = UnityEngine.Random.Range (10, 20);
		_targetPos = new Vector3 (_targetX, _targetY, this.transform.localPosition.z);
	}
	
	// Update is called once per frame
	void Update ()
	{
		_frames++;	
		if (_frames < WAIT_FRAMES) {
			this.transform.localPosition = new Vector3 (this.transform.localPosition.x, this.transform.localPosition.y + 2.0f, this.transform.localPosition.z);
		} else if (_frames < FLY_FRAMES) {
			// Each frame covers a growing share of the remaining distance: 1% on the first homing
			// frame, 2% on the next and so on, so the coin closes in ever faster.
			_speedFacter += 0.01f;
			float xVelocity = _targetPos.x - this.transform.localPosition.x;
			xVelocity = xVelocity * _speedFacter;
			float yVelocity = (_targetPos.y - this.transform.localPosition.y) * _speedFacter;
			this.transform.localPosition = new Vector3 (this.transform.localPosition.x + xVelocity, this.transform.localPosition.y + yVelocity, this.transform.localPosition.z);
			if (_frames > WAIT_FRAMES + 10) {
				this.transform.Rotate (new Vector3 (0, 1, 0), 26);
			}
		} else {
			// Requires a ScoreBulet component on the same object.
			ScoreBulet bulet = (this.GetComponent (typeof(ScoreBulet)) as ScoreBulet);
			UserManager.GetInstance().AddCorns(bulet.GetScore());
			MusicManager.GetInstance().PlaySE(MusicManager.FAIRY_GET_COINS,SE_VOLUME,2);

			Destroy (this.gameObject);

		}
	}
}
