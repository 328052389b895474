// Stand-in for NGUI's UIWidget (the base of every drawn widget): holds depth, colour, alpha and
// pivot. Nothing is drawn; the size of a widget is its transform's localScale.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public enum Pivot
	{
		Center,
		Bottom,
	}

	private int mDepth;
	private Color mColor = new Color(1f, 1f, 1f, 1f);
	private Pivot mPivot = Pivot.Center;
	private int mChanges;
	private bool mHasNativeSize;
	private Vector3 mNativeSize;

	public int depth
	{
		get { return mDepth; }
		set { mDepth = value; MarkAsChanged(); }
	}

	public Color color
	{
		get { return mColor; }
		set { mColor = value; MarkAsChanged(); }
	}

	// The colour's alpha; not clamped (callers step it past 1 and test for that).
	public float alpha
	{
		get { return mColor.a; }
		set { Color c = mColor; c.a = value; color = c; }
	}

	public Pivot pivot
	{
		get { return mPivot; }
		set { mPivot = value; MarkAsChanged(); }
	}

	// Counts the changes the widget has seen (the renderer stand-in could redraw on it).
	public void MarkAsChanged()
	{
		mChanges++;
	}

	// Sets the widget back to its native size. There is no atlas art, so the native size is the
	// size the widget had when it was first made pixel perfect.
	public virtual void MakePixelPerfect()
	{
		if (!mHasNativeSize)
		{
			mNativeSize = transform.localScale;
			mHasNativeSize = true;
		}
		else
		{
			transform.localScale = mNativeSize;
		}
		MarkAsChanged();
	}
}
