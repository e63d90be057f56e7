/*
 * Quits the application when Chao is called; in the Unity editor the call does nothing.
 */
using UnityEngine;

public class Salir : MonoBehaviour {

	public void Chao()
	{
		Application.Quit();
	}

}
