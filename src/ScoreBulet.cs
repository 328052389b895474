/*
 * The coin value carried by the coin bullet; CubeBuletScript adds it to the player's coins when the
 * bullet reaches the banner. The value is set on the prefab.
 */
using UnityEngine;

public class ScoreBulet : MonoBehaviour
{
	public int score = 1;

	public int GetScore()
	{
		return score;
	}
}
