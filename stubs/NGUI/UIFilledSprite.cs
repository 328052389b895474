// Stand-in for NGUI's UIFilledSprite: a sprite drawn filled (fillAmount of UISprite).
public class UIFilledSprite : UISprite
{
	public UIFilledSprite()
	{
		type = Type.Filled;
	}
}
