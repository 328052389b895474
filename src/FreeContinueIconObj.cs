/*
 * Each frame, this mirrors PackageManager's free-continue state on an icon. Unlimited shows
 * "Unlimited", a timed pass shows the remaining-time string, and having neither hides the dash
 * sprite and the time object.
 */
using UnityEngine;

public class FreeContinueIconObj : MonoBehaviour {

    public UISprite _dashSprite;

    public GameObject _timeObj;
    public UILabel _timeLabel;

    void Start()
    {

    }

	// Update is called once per frame
	void Update () {

        // Checked first, so the unlimited text wins when both flags are set.
        if(PackageManager.GetInstance().IsFreeContinueUnlimited)
        {
            _dashSprite.alpha = 1;
            _timeObj.gameObject.SetActive(true);
            _timeLabel.text = "Unlimited";
        }
        else if(PackageManager.GetInstance().IsFreeContinue)
        {
            _dashSprite.alpha = 1;
            _timeObj.gameObject.SetActive(true);
            _timeLabel.text = PackageManager.GetInstance().GetFreeContinueTimeString();
        }
        else
        {
            _dashSprite.alpha = 0;
            _timeObj.gameObject.SetActive(false);
            _timeLabel.text = "Unlimited";
        }
    }
}
