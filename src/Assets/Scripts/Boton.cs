/*
 * Moves this object to a fixed point and swaps which of two buttons is shown, then six seconds
 * later restores both buttons and the position that Ayuda saved.
 */
using UnityEngine;
using System.Collections;

public class Boton : MonoBehaviour
{
	Vector3 posicionInicial;
	public GameObject player;
	public GameObject boton;
	public GameObject botonSalida;

	public void Ayuda()
	{
		posicionInicial = transform.position;
		StartCoroutine (MostrarAyuda());

	}

	IEnumerator MostrarAyuda()
	{
		transform.position = new Vector3 (63f, 68f, 119f); 
		botonSalida.SetActive (true);
		boton.SetActive (false);
		yield return new WaitForSeconds (6f);
		boton.SetActive (true);
		botonSalida.SetActive (false);
		transform.position = posicionInicial;
	}
}
