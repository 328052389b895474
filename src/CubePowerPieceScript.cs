/*
 * Flies a piece straight across the board, and DestroyFlag picks its effect: it either clears
 * tiles it reaches until the engine says stop, or raises fruit output on every cell it passes.
 * Start caches the sprite, sets its depth and calls PowerBirth. Update accelerates and moves the
 * piece, checks the bounds, then applies the chosen effect to the cell under it.
 */
using UnityEngine;

public class CubePowerPieceScript : MonoBehaviour
{
    public const int DIRECT_UP = 1;
    public const int DIRECT_DOWN = 2;
    public const int DIRECT_LFET = 3;
    public const int DIRECT_RIGHT = 4;
    private const float scaleStep = 2.5f;
    private const float alphaStep = 0.012f;

    /// <summary>
    /// Margin beyond the board edges, e.g. tileWidth 60 and colum 9 put the right limit at 540 +
    /// 500 = 1040.
    /// </summary>
    private const int OFFSCREEN_MARGIN = 500;

    private UISprite _sprite;
    private UISprite _sprite1;
    
    private int direction = DIRECT_UP;
    
    private int frameIndex;
    private const int FRAME_GAP = 4;

    private const float SCALE_STEP = 1.8f;

    private Vector3 origBodyScale;

    private int SPEED = 600;

    /// <summary>
    /// Read every frame in Update, so changing it mid-flight switches the effect from the next
    /// frame on.
    /// </summary>
    private bool destroyFlag = true;
    
    public bool DestroyFlag
    {
        get { return destroyFlag; }
        set { destroyFlag = value; }
    }


    // Use this for initialization
    void Start()
    {
        _sprite = this.transform.Find("CubePowerPiece").GetComponent(typeof(UISprite)) as UISprite;
        origBodyScale = _sprite.transform.localScale;
        _sprite.depth = 162;
        GameEngine.GetInstance().PowerBirth();
    }

    // Update is called once per frame
    void Update()
    {
        // Grows by 10 per frame whatever the frame duration: after 30 frames the speed is 900.
        SPEED += 10;
        switch(direction)
        {
            // Up lowers y and down raises it; unmatched values leave the piece still.
            case DIRECT_UP:
                transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y - SPEED * Time.deltaTime, transform.localPosition.z);
                break;
            case DIRECT_DOWN:
                transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + SPEED * Time.deltaTime, transform.localPosition.z);
                break;
            case DIRECT_LFET:
                transform.localPosition = new Vector3(transform.localPosition.x - SPEED * Time.deltaTime, transform.localPosition.y, transform.localPosition.z);
                break;
            case DIRECT_RIGHT:
                transform.localPosition = new Vector3(transform.localPosition.x + SPEED * Time.deltaTime, transform.localPosition.y, transform.localPosition.z);
                break;
        }
        frameIndex++;
        if (frameIndex % FRAME_GAP == 0)
        {
            switch (frameIndex / FRAME_GAP % 4)
            {
                case 0:
                    break;
                case 1:
                    break;
                case 2:
                    break;
                case 3:
                    break;
            }
        }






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
        // The bottom limit follows CurrentWindowStartRow: with tileHeight 60 and start row 3 the
        // piece is removed below y 180 - 500 = -320.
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
        if (DestroyFlag)
        {
            // The piece stops only when this returns true; the cell is row y / tileHeight and
            // column x / tileWidth, truncated, e.g. y 250 with tileHeight 60 gives row 4.
            if (GameEngine.GetInstance().DestroyCubeWithLastPosPowerDisappear((int)(transform.localPosition.y / GameEngine.GetInstance().tileHeight), (int)(transform.localPosition.x / GameEngine.GetInstance().tileWidth)))
            {
                Destroy(gameObject);
                GameEngine.GetInstance().PowerDestroy();
            }
        }
        else
        {
            // In this mode the piece never stops on a tile and leaves only through the bounds
            // checks.
            GameEngine.GetInstance().IncreaseFruitsOutputWithTargetByTarget((int)(transform.localPosition.y / GameEngine.GetInstance().tileHeight), (int)(transform.localPosition.x / GameEngine.GetInstance().tileWidth));
        }
    }

    public void SetDirection(int direct)
    {
        direction = direct;
    }
}
