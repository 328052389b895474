// Stand-in for NGUI's UISlicedSprite: a nine-sliced sprite; only fetched by type and coloured.
public class UISlicedSprite : UISprite
{
}
