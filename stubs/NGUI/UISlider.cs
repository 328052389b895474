// Stand-in for NGUI's UISlider: the game only fetches it by type and uses none of its members.
using UnityEngine;

public class UISlider : MonoBehaviour
{
}
