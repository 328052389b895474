/*
 * The +time booster. GameBottomBannerView places it on booster slot 4 when the player taps that
 * slot (the booster is spent there). It flies to the round's clock over FLAY_FRAMES frames and there
 * gives the round ADD_SECONDS more (AddTime). GameEngine.FlyingPropsNum goes up in Start and down
 * when it lands, so it counts boosters under way.
 */
using UnityEngine;

public class TimePropBulletScript : MonoBehaviour {

	public const int FLAY_FRAMES = 24;
	public const float ADD_SECONDS = 60f;

	private int _frameIndex;

	// Use this for initialization
	void Start () {
		_frameIndex = 0;
		GameEngine.GetInstance().FlyingPropsNum += 1;
	}

	// Update is called once per frame
	void Update () {
		_frameIndex++;

		if (_frameIndex >= FLAY_FRAMES) {
			Destroy(gameObject);
			GameEngine.GetInstance().AddTime(ADD_SECONDS);
			GameEngine.GetInstance().FlyingPropsNum -= 1;
		} else {
			Vector3 m = (GameClock.GetInstance().transform.position - transform.position) / (FLAY_FRAMES - _frameIndex);
			transform.position = new Vector3(transform.position.x + m.x, transform.position.y + m.y, transform.position.z);
		}
	}
}
