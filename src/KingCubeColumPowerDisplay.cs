/*
 * Loops a pair of fading arrows that slide apart symmetrically from the display's center. Start
 * finds the arrow1 and arrow2 children, which must exist. A powerType of 3 turns the whole display
 * a quarter turn, so the arrows move along the other axis.
 */
using UnityEngine;

public class KingCubeColumPowerDisplay : MonoBehaviour
{
	private UISprite _arrow1;
	private UISprite _arrow2;
	private int frameIndex;
	private const int TOTOAL_FRAMES = 40;
	private const int POS_START = 16;
	private const int POS_END = 30;
	private const float ALPHA_START = 1f;
	private const float ALPHA_STEP = 0.01f;
	private int powerType;

	public int PowerType
	{
		get
		{
			return this.powerType;
		}
		set
		{
			this.powerType = value;
		}
	}

	private void Start()
	{
		this._arrow1 = ((base.transform.Find("arrow1").GetComponent(typeof(UISprite)) as UISprite));
		this._arrow2 = ((base.transform.Find("arrow2").GetComponent(typeof(UISprite)) as UISprite));
		this.frameIndex = 0;
		this._arrow1.depth = 100;
		this._arrow2.depth = 100;
		this._arrow1.alpha = ALPHA_START;
		this._arrow2.alpha = ALPHA_START;
		if (this.powerType == 3)
		{
			base.transform.Rotate(new Vector3(0f, 0f, -1f), 90f);
		}
	}

	private void Update()
	{
		// arrow1 moves from x 16 to 30 as frameIndex goes from 0 to 40, and arrow2 mirrors it at
		// -x.
		this._arrow1.transform.localPosition = new Vector3(POS_START + (float)((POS_END - POS_START) * this.frameIndex) * 1f / TOTOAL_FRAMES, this._arrow1.transform.localPosition.y, this._arrow1.transform.localPosition.z);
		this._arrow2.transform.localPosition = new Vector3(-this._arrow1.transform.localPosition.x, this._arrow2.transform.localPosition.y, this._arrow2.transform.localPosition.z);
		this.frameIndex++;
		this._arrow1.alpha -= ALPHA_STEP;
		this._arrow2.alpha -= ALPHA_STEP;
		// Frame index 40 is drawn at x 30 before the reset, so one loop lasts 41 frames and alpha
		// falls from 1 to about 0.59 before returning to 1.
		if (this.frameIndex > TOTOAL_FRAMES)
		{
			this.frameIndex = 0;
			this._arrow1.alpha = ALPHA_START;
			this._arrow2.alpha = ALPHA_START;
		}
	}
}
