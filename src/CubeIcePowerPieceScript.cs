/*
 * Flies a piece straight across the board, turning every tile it passes into ice, and removes
 * itself only after passing an edge. Start just calls PowerBirth. Update accelerates and moves the
 * piece, checks the four bounds, then asks the engine to freeze the cell under it.
 */
using UnityEngine;

public class CubeIcePowerPieceScript : MonoBehaviour
{
    public const int DIRECT_UP = 1;
    public const int DIRECT_DOWN = 2;
    public const int DIRECT_LFET = 3;
    public const int DIRECT_RIGHT = 4;
    private const float scaleStep = 2.5f;
    private const float alphaStep = 0.012f;

    /// <summary>
    /// Margin past the board edges before removal; 500 lets the piece travel well beyond the outer
    /// tiles.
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


    // Use this for initialization
    void Start()
    {
        GameEngine.GetInstance().PowerBirth();
    }

    // Update is called once per frame
    void Update()
    {
        // Speed grows by a fixed 10 per frame, not per second, so after 60 frames it is 1200
        // whatever the frame rate.
        SPEED += 10;
        switch (direction)
        {
            // Up lowers y and down raises it; any other value leaves the piece still.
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
        // The lower limit uses CurrentWindowStartRow, so leaving the visible window downward
        // removes the piece.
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
        // Called every frame, so the same cell can be passed over several times; the row is y /
        // tileHeight and the column x / tileWidth, both truncated.
        GameEngine.GetInstance().ChangeCubeToIceWithLastPox((int)(transform.localPosition.y / GameEngine.GetInstance().tileHeight), (int)(transform.localPosition.x / GameEngine.GetInstance().tileWidth));
    }

    public void SetDirection(int direct)
    {
        direction = direct;
    }
}
