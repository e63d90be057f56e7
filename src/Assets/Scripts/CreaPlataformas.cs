/*
 * Builds the level once at start. Each of the maxPlatforms iterations places a platform at a fixed
 * x and a random z, higher than the previous one, and drops letter objects at chosen heights
 * beside it. Each platform's position becomes the origin for the next, so the platforms climb like
 * a staircase. Index 5 instead places a final platform and a flag at fixed coordinates.
 */
using UnityEngine;

public class CreaPlataformas : MonoBehaviour
{
	public GameObject plataformanormal;
	public GameObject bandera;

	public GameObject A;
	public GameObject I;
	public GameObject O;
	public GameObject F;
	public GameObject H;
	public GameObject L;
	public GameObject T;
	public GameObject V;


	Vector3 originPosition;
	Vector3 inestablePosition;
	public int maxPlatforms = 6;
	public float horizontalMin = 17f;
	public float horizontalMax = 52f;

	public float horizontalMin2 = -6f;
	public float horizontalMax2 = 9f;

	bool izda = true;

	public Quaternion rotar = Quaternion.identity;
	public Quaternion rotarV = Quaternion.identity;
	public Quaternion rotarBandera = Quaternion.identity;

	void Start ()
	{
		originPosition = transform.position;
		SpawnNormal ();
	}

	void SpawnNormal ()
	{
		// The angles are set here, so they replace whatever values the public quaternions held in
		// the inspector.
		rotar.eulerAngles = new Vector3 (-90, 0, -90);
		rotarV.eulerAngles = new Vector3 (-180, 0, 0);
		rotarBandera.eulerAngles = new Vector3 (0, 180, 0);

		for (int i = 0; i < maxPlatforms; i++)
		{
			// Random.Range with floats includes both ends, so z falls between horizontalMin and
			// horizontalMax, which is 17 to 52 by default.
			Vector3 randomPosition = new Vector3 (10.3f, 0, Random.Range (horizontalMin, horizontalMax));
			randomPosition.y = originPosition.y + 12.8f;

			// Index 5 skips the random platform because case 5 places its own at a fixed spot.
			// Index 0 sits 12 above the spawner instead of 12.8.
			if (i != 5) {

				if (i == 0) {
					randomPosition.y = originPosition.y + 12;
				}
				Instantiate (plataformanormal, randomPosition, rotar); // Normal es la plataforma que queremos generar.

			}
			switch (i) {
			case 0:
				Instantiate (plataformanormal, randomPosition, rotar);
				Instantiate (F, new Vector3 (randomPosition.x, randomPosition.y + 7.5f, randomPosition.z), Quaternion.identity);
				break;
			case 1:
				Instantiate (H, new Vector3 (randomPosition.x, randomPosition.y + 7.3f, randomPosition.z), Quaternion.identity);
				Instantiate (A, new Vector3 (randomPosition.x, randomPosition.y + 7.4f, randomPosition.z - 8), Quaternion.identity);
				break;
			case 2:
				Instantiate (L, new Vector3 (randomPosition.x, randomPosition.y + 7.2f, randomPosition.z), Quaternion.identity);
				break;
			case 3:
				Instantiate (T, new Vector3 (randomPosition.x, randomPosition.y + 7.2f, randomPosition.z), Quaternion.identity);
				Instantiate (I, new Vector3 (randomPosition.x, randomPosition.y + 6f, randomPosition.z + 15), Quaternion.identity);
				break;
			case 4:
				Instantiate (V, new Vector3 (randomPosition.x, randomPosition.y + 14.1f, randomPosition.z), rotarV);
				Instantiate (O, new Vector3 (randomPosition.x, randomPosition.y + 10.7f, randomPosition.z - 9), rotar);
				break;
			case 5:
				Instantiate (plataformanormal, new Vector3 (7, 81, 30), rotar);
				Instantiate (bandera, new Vector3 (2, 81.34f, 30), rotarBandera);
				break;
			}

			// Heights stack on this origin. With the spawner at y 0 the platforms sit at 12, 24.8,
			// 37.6, 50.4 and 63.2, then the fixed one at 81.
			originPosition = randomPosition;
		}
	}
}
