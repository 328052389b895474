/*
 * Flies a spinning piece straight across the board, asking the engine each frame to clear the tile
 * beneath it, until that call says stop or the piece passes an edge. Start sets the facing from
 * direction only once and calls PowerBirth, so SetDirection must come before Start. Update spins,
 * accelerates and moves the piece, then checks the bounds and the tile.
 */
using UnityEngine;

public class CarriagePowerPiece : MonoBehaviour
{
    public const int DIRECT_UP = 1;
    public const int DIRECT_DOWN = 2;
    public const int DIRECT_LFET = 3;
    public const int DIRECT_RIGHT = 4;

    private const int SPEED_ALPHA = 360;
    private const int ROTATE_SPEED = 700;
    private const float scaleStep = 2.5f;
    private const float alphaStep = 0.012f;

    /// <summary>
    /// Margin in board units past the edges before the piece is removed; with tileWidth 60 and
    /// colum 9 the right limit is 540 + 50 = 590.
    /// </summary>
    private const int OFFSCREEN_MARGIN = 50;

    private UISprite _sprite;
    private UISprite _sprite2;

    private int direction = DIRECT_UP;

    private int frameIndex;

    private Vector3 origBodyScale;

    private int SPEED = 200;
    // Use this for initialization
    void Start()
    {
        _sprite = transform.Find("CubePowerPiece").GetComponent(typeof(UISprite)) as UISprite;
        _sprite2 = transform.Find("CubePowerPiece2").GetComponent(typeof(UISprite)) as UISprite;
        origBodyScale = _sprite.transform.localScale;
        // The spinning sprite gets the higher NGUI depth so it draws above the second sprite.
        _sprite.depth = 162;
        _sprite2.depth = 161;
        // The art faces right when unrotated, so left turns 180 degrees, down 270, and up or any
        // unknown value 90.
        if (direction == DIRECT_RIGHT)
        {

        }
        else if (direction == DIRECT_LFET)
        {
            transform.Rotate(new Vector3(0, 0, 1), 180);
        }
        else if (direction == DIRECT_DOWN)
        {
            transform.Rotate(new Vector3(0, 0, 1), 270);
        }
        else
        {
            transform.Rotate(new Vector3(0, 0, 1), 90);
        }
        GameEngine.GetInstance().PowerBirth();
    }

    // Update is called once per frame
    void Update()
    {
        _sprite.transform.Rotate(new Vector3(0, 0, -1), -ROTATE_SPEED * Time.deltaTime);
        // Acceleration is scaled by frame time and then truncated: at 60 fps it adds 6 per frame,
        // and a frame shorter than 1/360 s adds nothing.
        SPEED += (int)(SPEED_ALPHA * Time.deltaTime);
        switch (direction)
        {
            case DIRECT_UP:
                transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + SPEED * Time.deltaTime, transform.localPosition.z);
                break;
            case DIRECT_DOWN:
                transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y - SPEED * Time.deltaTime, transform.localPosition.z);
                break;
            case DIRECT_LFET:
                transform.localPosition = new Vector3(transform.localPosition.x - SPEED * Time.deltaTime, transform.localPosition.y, transform.localPosition.z);
                break;
            case DIRECT_RIGHT:
                transform.localPosition = new Vector3(transform.localPosition.x + SPEED * Time.deltaTime, transform.localPosition.y, transform.localPosition.z);
                break;
        }
        frameIndex++;




        if (transform.localPosition.x < -OFFSCREEN_MARGIN)
        {
            Destroy(gameObject);
            GameEngine.GetInstance().PowerDestroy();
        }
        if (transform.localPosition.x > GameEngine.GetInstance().tileWidth * GameEngine.GetInstance().colum + OFFSCREEN_MARGIN)
        {
            Destroy(gameObject);
            GameEngine.GetInstance().PowerDestroy();
        }
        // The lower limit follows CurrentWindowStartRow, so rows below the visible window count as
        // off the board.
        if (transform.localPosition.y < GameEngine.GetInstance().tileHeight * GameEngine.GetInstance().CurrentWindowStartRow - OFFSCREEN_MARGIN)
        {
            Destroy(gameObject);
            GameEngine.GetInstance().PowerDestroy();
        }
        if (transform.localPosition.y > GameEngine.GetInstance().tileHeight * GameEngine.GetInstance().row + OFFSCREEN_MARGIN)
        {
            Destroy(gameObject);
            GameEngine.GetInstance().PowerDestroy();
        }
        // The cell comes from truncating division, e.g. x 130 with tileWidth 60 gives column 2;
        // positions just below zero also map to row or column 0.
        if (GameEngine.GetInstance().DestroyCubeWithLastPosPowerDisappear((int)(transform.localPosition.y / GameEngine.GetInstance().tileHeight), (int)(transform.localPosition.x / GameEngine.GetInstance().tileWidth)))
        {
            Destroy(gameObject);
            GameEngine.GetInstance().PowerDestroy();
        }
    }

    public void SetDirection(int direct)
    {
        direction = direct;
    }
}
