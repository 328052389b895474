// Stand-in for NGUI's UIRoot: the top of the interface, scaled to a fixed height in pixels.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
	// The game's layouts are made for a 960-pixel-high screen.
	public int manualHeight = 960;
}
