// Stand-in for NGUI's UISprite: a widget showing a named sprite of an atlas, optionally filled.
// Holds the sprite name, the sprite type and the fill amount (0..1).
using UnityEngine;

public class UISprite : UIWidget
{
	public enum Type
	{
		Simple,
		Filled,
	}

	private string mSpriteName = "";
	private Type mType = Type.Simple;
	private float mFillAmount = 1f;

	public string spriteName
	{
		get { return mSpriteName; }
		set { mSpriteName = value; MarkAsChanged(); }
	}

	public Type type
	{
		get { return mType; }
		set { mType = value; MarkAsChanged(); }
	}

	public float fillAmount
	{
		get { return mFillAmount; }
		set { mFillAmount = value < 0f ? 0f : (value > 1f ? 1f : value); MarkAsChanged(); }
	}
}
