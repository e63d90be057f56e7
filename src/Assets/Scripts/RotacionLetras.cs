/*
 * Spins the object about its local y axis at minus 45 degrees per second, independent of frame
 * rate.
 */
using UnityEngine;

public class RotacionLetras : MonoBehaviour
{

	void Update()
	{
		transform.Rotate(new Vector3(0, -45, 0) * Time.deltaTime);
	}
}
