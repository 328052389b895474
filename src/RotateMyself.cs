/*
 * Spins its object about the z axis by speed degrees a second; speed 0 stops it.
 */
using UnityEngine;

public class RotateMyself : MonoBehaviour
{
	public float speed = 180f;

	void Update ()
	{
		transform.Rotate(new Vector3(0, 0, 1), speed * Time.deltaTime);
	}
}
