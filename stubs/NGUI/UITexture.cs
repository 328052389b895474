// Stand-in for NGUI's UITexture: a widget showing a whole texture. Holds the texture.
using UnityEngine;

public class UITexture : UIWidget
{
	private Texture mTexture;

	public Texture mainTexture
	{
		get { return mTexture; }
		set { mTexture = value; MarkAsChanged(); }
	}
}
