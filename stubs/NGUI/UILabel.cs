// Stand-in for NGUI's UILabel: a text widget. Holds its text and effect style.
public class UILabel : UIWidget
{
	public enum Effect
	{
		None,
		Shadow,
	}

	private string mText = "";
	private Effect mEffectStyle = Effect.None;

	public string text
	{
		get { return mText; }
		set { mText = value; MarkAsChanged(); }
	}

	public Effect effectStyle
	{
		get { return mEffectStyle; }
		set { mEffectStyle = value; MarkAsChanged(); }
	}
}
