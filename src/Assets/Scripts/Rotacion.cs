/*
 * Spins the object about its local z axis at 45 degrees per second, independent of frame rate.
 */
using UnityEngine;

public class Rotacion : MonoBehaviour
{

	void Update()
	{
		transform.Rotate(new Vector3(0, 0, 45) * Time.deltaTime);
	}
}
