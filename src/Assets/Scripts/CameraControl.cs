/*
 * Keeps the camera at its starting offset from the player until the camera passes z 87, and six
 * seconds after start hides ini and shows ayuda.
 */
using UnityEngine;
using System.Collections;

public class CameraControl : MonoBehaviour
{
	public GameObject player;
	private Vector3 offset;
	Vector3 posicionInicial;
	public GameObject ini;
	public GameObject ayuda;

	// Use this for initialization
	void Start ()
	{
		offset = transform.position - player.transform.position;
		StartCoroutine (inicio ());
	}

	void LateUpdate ()
	{
		// Once the camera reaches z 87 it stops following and stays put.
		if (transform.position.z < 87) {
			transform.position =  player.transform.position + offset;
		} 
	}

	IEnumerator inicio()
	{
		yield return new WaitForSeconds (6);
		ini.SetActive (false);
		ayuda.SetActive (true);
	}
}
