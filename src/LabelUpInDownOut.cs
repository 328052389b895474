/*
 * A label text (combo words, stage texts) that comes up in, stays and goes down out as
 * SpriteUpInDownOut1 does. The caller sets LabelText in place of SpriteName.
 */
using UnityEngine;

public class LabelUpInDownOut : SpriteUpInDownOut1
{
	private string _labelText = string.Empty;

	public string LabelText {
		set {
			_labelText = value;
		}
	}

	protected override UIWidget ShowWidget ()
	{
		UILabel label = GetComponent(typeof(UILabel)) as UILabel;
		label.text = _labelText;
		return label;
	}
}
