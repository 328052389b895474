/*
 * Shows a tile's coordinates, type and reflection test result on a label, rebuilt every frame from
 * the engine so it tracks changes.
 */
using UnityEngine;

public class CubeTestScript : MonoBehaviour
{
    private int xCo;

    private int yCo;

    private UILabel _label;

    // Use this for initialization
    void Start()
    {
        _label = this.GetComponent(typeof(UILabel)) as UILabel;
    }

    // Update is called once per frame
    void Update()
    {
        // Scale and alpha are forced every frame, overriding any change made elsewhere.
        _label.transform.localScale = new Vector3(18, 18, 1);
        _label.text = "(" + xCo + "," + yCo + ")" + GameEngine.GetInstance().GetCubeType(xCo, yCo) + ":" + GameEngine.GetInstance().CubeReflectionTest(xCo, yCo);
        _label.alpha = 1;
    }

    public void SetCoordinates(int x,int y)
    {
        xCo = x;
        yCo = y;
    }
}
