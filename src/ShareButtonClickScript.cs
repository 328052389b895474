/*
 * Drives a share button from ShareManager's state. Each frame it refreshes the countdown label and
 * greys the sprite while sharing is not ready; clicks play the click sound and start the daily
 * share only when ready.
 */
using UnityEngine;

public class ShareButtonClickScript : MonoBehaviour {

    public UILabel shareTimeLabel;
    private UILabel _buttonLabel;
    private bool _shareEnabled;
    private UISprite _sprite;

    void Start () {
        _sprite = this.GetComponent(typeof(UISprite)) as UISprite;
        _buttonLabel = this.transform.parent.Find("Label").GetComponent(typeof(UILabel)) as UILabel;
    }

    void Update () {
        if(shareTimeLabel != null)
        {
			shareTimeLabel.text = ShareManager.GetInstance().GetLeftTimeString();
        }
        // White is restored only on the frame sharing becomes ready, so the pressed tint from
        // OnPress isn't overwritten every frame.
        bool wasEnabled = _shareEnabled;
        _shareEnabled = ShareManager.GetInstance().IsShareReady;
        if(!_shareEnabled)
        {
            _sprite.color = new Color(0.7f, 0.7f, 0.7f, 1);
            _sprite.color = new Color(0.7f, 0.7f, 0.7f, 1);
        }
        else if(!wasEnabled)
        {
            _sprite.color = new Color(1, 1, 1, 1);
        }
    }

    void OnClick()
    {
        if (!_shareEnabled)
        {
            return;
        }
        MusicManager.GetInstance().PlayButtonClickSound();
		ShareManager.GetInstance().ShareDailyLife();
    }

    void OnPress(bool pressed)
    {
        // While sharing is not ready, the grey set in Update stays and presses change nothing.
        if (!_shareEnabled)
        {
            return;
        }
        if (pressed)
        {
            _sprite.color = new Color(0.7f, 0.7f, 0.7f, 1);
        }
        else
        {
            _sprite.color = new Color(1, 1, 1, 1);
        }
    }
}
