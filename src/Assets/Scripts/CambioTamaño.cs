/*
 * Makes the object pulse in size: each frame a counter runs from 1 up to 40 and back down to 0,
 * and every fourth step grows or shrinks the scale by Incremento.
 */
using UnityEngine;

public class CambioTamaño : MonoBehaviour
{
	public float Incremento = 0.01f;
	public int Contador = 1;
	public bool Aumento = true;

	void Update()
	{
		if (Aumento == true)
		{
			Contador++;
			// With the defaults there are ten growth steps on the way up (4 to 40) and ten shrink
			// steps on the way down (36 to 0), so each cycle the scale returns to where it
			// started.
			if (Contador % 4 == 0) 
			{
				transform.localScale = transform.localScale + new Vector3 (Incremento, Incremento, Incremento);
			}
			if (Contador == 40)
			{
				Aumento = false;
			}
		}

		if (Aumento == false)
		{
			Contador--;
			if (Contador % 4 == 0) 
			{
				transform.localScale = transform.localScale + new Vector3 (-Incremento, -Incremento, -Incremento);
			}
			if (Contador == 0)
			{
				Aumento = true;
			}
		}

	}

}
