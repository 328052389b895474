/*
 * Fires a bolt that first turns toward a target tile, then flies to it and destroys it with a fire
 * burst. SetTargetCube and SetThisXY must be called before Start, which reads both to compute the
 * angle and starts the turn tween. The turn's completion starts the flight tween, and the flight's
 * completion strikes the target. Every removal calls PowerDestroy to match PowerBirth.
 */
using UnityEngine;

public class CrossBowBulletScript : MonoBehaviour
{
    public const int FLAY_FRAMES = 20;

    private GameCube targetScript;
    private int _frameIndex;
    private UISprite _sprite;

    private int _thisX;
    private int _thisY;


    private const float ROTATE_TWEEN_TIME = 0.6f;
    private const float FLY_TWEEN_TIME = 0.18f;

    /// <summary>
    /// Stays true while turning, so Update does not remove the bolt before the flight starts.
    /// </summary>
    private bool _initRotatingFlag = true;

    // Use this for initialization
    void Start()
    {
        _frameIndex = 0;
        GameEngine.GetInstance().PowerBirth();
        _sprite = this.transform.Find("CubePowerPiece").GetComponent(typeof(UISprite)) as UISprite;
        _sprite.transform.Rotate(new Vector3(0, 0, -1), 45);

        // 计算角度
        float r; //旋转后角度
        // The angle is measured from the y axis toward x: dx 1, dy 1 gives 45; dx 1, dy -1 gives
        // -45 + 180 = 135; dx -1, dy -1 gives 45 - 180 = -135.
        float oldX = targetScript.GetCOX() - _thisX;
        float oldY = targetScript.GetCOY() - _thisY;
        // A target in the same row points straight sideways: 90 to the right, 270 to the left.
        if (oldY == 0)
        {
            if (oldX >= 0)
            {
                r = 90f;
            }
            else
            {
                r = 270f;
            }
        }
        else
        {
            r = Mathf.Atan(oldX / oldY);
            r = (float)r * 180f / Mathf.PI;
            if (oldY < 0 && oldX >= 0)
            {
                r += 180;
            }
            else if (oldX < 0 && oldY < 0)
            {
                r -= 180;
            }
        }



        iTween.RotateTo(_sprite.gameObject, iTween.Hash("rotation", new Vector3(0, 0, r),
            "time", ROTATE_TWEEN_TIME,
            "islocal", true,
            "onComplete", "TweenCompleteHandle",
            "onCompleteTarget", this.gameObject));
    }

    private void TweenCompleteHandle()
    {
        // 转完方向，射出去
        _initRotatingFlag = false;
        // A target destroyed during the turn compares equal to null under Unity's overload, so the
        // bolt removes itself instead of flying.
        if (targetScript == null)
        {
            Destroy(this.gameObject);
            GameEngine.GetInstance().PowerDestroy();
            return;
        }
        // Flight time grows with the squared world distance: d 4 gives 0.18 × 4 = 0.72 s.
        float d = (targetScript.transform.position - transform.position).sqrMagnitude;

        iTween.MoveTo(this.gameObject, iTween.Hash("position", targetScript.transform.localPosition,
            "time", FLY_TWEEN_TIME * d,
            "easetype", iTween.EaseType.linear,
            "islocal", true,
            "onComplete", "FlyCompleteHandle",
            "onCompleteTarget", this.gameObject));
    }

    private void FlyCompleteHandle()
    {
        if (targetScript != null)
        {
            GameEngine.GetInstance().DisplayFireBurst(targetScript.GetCOX(), targetScript.GetCOY());
            targetScript.DestroyMeByPower(false);
        }
        Destroy(gameObject);
        GameEngine.GetInstance().PowerDestroy();
    }

    // Update is called once per frame
    void Update()
    {
        // Once flying, this catches a target destroyed mid-flight and removes the bolt.
        if (_initRotatingFlag)
        {
            return;
        }
        _frameIndex++;
        if (targetScript == null)
        {
            Destroy(gameObject);
            GameEngine.GetInstance().PowerDestroy();
            return;
        }
    }

    private void FlyDownTweenCompleteHandle()
    {

    }

    public void SetTargetCube(GameCube tCube)
    {
        targetScript = tCube;
    }

    public void SetThisXY(int xCo, int yCo)
    {
        _thisX = xCo;
        _thisY = yCo;
    }
}
