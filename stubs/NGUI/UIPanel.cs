// Stand-in for NGUI's UIPanel: the panel that draws its widgets, clipped to clipRange
// (centre x, centre y, width, height). Holds the clip range.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	private Vector4 mClipRange;

	public Vector4 clipRange
	{
		get { return mClipRange; }
		set { mClipRange = value; }
	}
}
