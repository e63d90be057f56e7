using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Player : MonoBehaviour
{
	Rigidbody rb;
	[HideInInspector]
	public bool facingRight = true;
	[HideInInspector]
	public bool jump = true;
	public float moveAcceleration = 100f;
	public float maxSpeed = 5f;
	float groundCheckRadius = 0.2f;
	public float jumpAcceleration = 450;
	public Quaternion rotar = Quaternion.identity;

	public GameObject boton;
	public GameObject fallo;


	public float maxJump = 15.3f;

	public bool rotado;

	bool grounded;
	Collider[] groundCollisions;
	Collider[] cabezaCollisions;
	public LayerMask groundLayer;
	public Transform groundCheck;
	public Transform cabeza;

	public int count;
	public Text countText;
	public GameObject winText;
	Text texto;

	string F = string.Empty;
	string H = string.Empty;
	string L = string.Empty;
	string T = string.Empty;
	string V = string.Empty;

	public AudioClip letra;
	public AudioClip victory;
	public AudioClip ups;

	AudioSource fuenteAudio;

	bool sonidoFinal = true;

	void Awake ()
	{
		rb = GetComponent<Rigidbody> ();
		fuenteAudio = GetComponent<AudioSource> ();
	}

	void Update ()
	{
		// Only colliders on groundLayer are hit. Any hit counts as grounded, and a platform whose
		// centre lies more than 2 below the player is made solid so it can be stood on.
		groundCollisions = Physics.OverlapSphere (groundCheck.position, groundCheckRadius, groundLayer);
		if (groundCollisions.Length > 0) {
			grounded = true;
			for (int j = 0; j < groundCollisions.Length; j++) {
				if (groundCollisions [j].CompareTag ("plataforma")) {
					if (transform.position.y > groundCollisions [j].transform.position.y + 2) {
						groundCollisions [j].GetComponent<Collider> ().isTrigger = false;
					}

				}
			}
		} else 
			{
			grounded = false;

			}
		// The head probe does the opposite: a platform touched from below becomes a trigger so the
		// player can jump through it.
		cabezaCollisions = Physics.OverlapSphere (cabeza.position, groundCheckRadius, groundLayer);
		if (cabezaCollisions.Length > 0) 
		{
			for (int k = 0; k < cabezaCollisions.Length; k++) 
			{
				if (cabezaCollisions [k].CompareTag ("plataforma")) 
				{
					if (cabeza.position.y > cabezaCollisions [k].transform.position.y + 1) //Miro que no estoy POR ENCIMA de una plataforma de trigger
					{
						continue;
  					}
					cabezaCollisions [k].GetComponent<Collider> ().isTrigger = true;

				}
			}
		}
		// sonidoFinal lets the victory clip play only once. LateUpdate repeats this check, and
		// whichever method runs first plays the clip.
		if (count == 5) 
		{
			if (transform.position.y > 80.5 && grounded && sonidoFinal) 
			{
				sonidoFinal = false;
				fuenteAudio.clip = victory;
				fuenteAudio.Play();
			}
		}
	}

	void Left ()
	{
		if (facingRight) {
			Flip ();
		}
		// Movement is along z only. The force is scaled by mass, so the resulting acceleration
		// equals moveAcceleration whatever the mass.
		rb.AddForce (new Vector3 (0, 0, -rb.mass * moveAcceleration));
	}

	void Right ()
	{
		if (!facingRight) {
			Flip ();
		}
		rb.AddForce (new Vector3 (0, 0, rb.mass * moveAcceleration));
	}

	void Salto ()
	{
		// grounded is cleared at once so repeated calls before the next Update add the jump force
		// only once. Update then sets it again from the ground probe.
		if (grounded == true) 
		{
			grounded = false;
			rb.AddForce (new Vector3 (0, rb.mass * jumpAcceleration, 0));
		}
	}

	void Flip ()
	{
		facingRight = !facingRight;
		// Facing is shown by turning 180 degrees about x.
		transform.Rotate (new Vector3 (180f, 0f, 0f));
	}

	void LateUpdate ()
	{
		// The z clamp also zeroes x velocity, and the y clamp below zeroes z. For example, a
		// velocity of (0, 20, 3) becomes (0, 15.3, 0).
		float differenceZ = rb.velocity.z;

		//Miro la velocidad en z y analizo
		if (rb.velocity.z > maxSpeed) 
		{
			differenceZ = maxSpeed;
			rb.velocity = new Vector3 (0, rb.velocity.y, differenceZ);
		} 
		else if (rb.velocity.z < -maxSpeed) 
		{
			differenceZ = -maxSpeed;
			rb.velocity = new Vector3 (0, rb.velocity.y, differenceZ);
		}
		//Miro la velocidad en y y analizo
		float differenceY = rb.velocity.y;
		if (rb.velocity.y > maxJump) 
		{
			differenceY = maxJump;
			rb.velocity = new Vector3 (rb.velocity.x, differenceY, 0);
		}

		if (count == 5) 
		{
			if (transform.position.y > 80.5 && grounded) 
			{
				if (sonidoFinal)
				{
					sonidoFinal = false;
					fuenteAudio.clip = victory;
					fuenteAudio.Play();
				}
				// rotado limits the quarter turn to once, and its direction follows the way the
				// player faced.
				if (facingRight == true && rotado == false) {
					transform.Rotate (0, 90f, 0);
					rotado = true;
				} 
				else 
					if (facingRight == false && rotado == false) {
						transform.Rotate (0, -90f, 0);
						rotado = true;
					}
				// A new final coroutine starts on every LateUpdate while these conditions hold.
				StartCoroutine (final ());
			}
		}
	}

	void OnTriggerEnter (Collider other) 
	{
		// Each correct tag disables the pickup, fills its slot in the HUD text and adds one to
		// count.
		if (other.gameObject.CompareTag ("F") == true)
		{
			other.gameObject.SetActive (false);
			F = "F";
			count = count + 1; 
			SetCountText ();
			fuenteAudio.clip = letra;
			fuenteAudio.Play();
		}

		if (other.gameObject.CompareTag ("H"))
		{
			other.gameObject.SetActive (false);
			H = "H";
			count = count + 1; 
			SetCountText ();
			fuenteAudio.clip = letra;
			fuenteAudio.Play();
		}
		if (other.gameObject.CompareTag ("L"))
		{
			other.gameObject.SetActive (false);
			L = "L";
			count = count + 1; 
			SetCountText ();
			fuenteAudio.clip = letra;
			fuenteAudio.Play();
		}
		if (other.gameObject.CompareTag ("T"))
		{
			other.gameObject.SetActive (false);
			T = "T";
			count = count + 1; 
			SetCountText ();
			fuenteAudio.clip = letra;
			fuenteAudio.Play();
		}
		if (other.gameObject.CompareTag ("V"))
		{
			other.gameObject.SetActive (false);
			V = "V";
			count = count + 1; 
			SetCountText ();
			fuenteAudio.clip = letra;
			fuenteAudio.Play();
		}

		// Wrong letters leave count unchanged; they only flash fallo through error and play the
		// ups clip.
		if (other.gameObject.CompareTag ("A"))
		{
			other.gameObject.SetActive (false);
			StartCoroutine (error ());
			fuenteAudio.clip = ups;
			fuenteAudio.Play();
		}
		if (other.gameObject.CompareTag ("I"))
		{
			other.gameObject.SetActive (false);
			StartCoroutine (error ());
			fuenteAudio.clip = ups;
			fuenteAudio.Play();
		}
		if (other.gameObject.CompareTag ("O"))
		{
			other.gameObject.SetActive (false);
			StartCoroutine (error ());
			fuenteAudio.clip = ups;
			fuenteAudio.Play();
		}
		// Pick Up objects simply disappear, with no score or sound.
		if (other.gameObject.CompareTag("Pick Up") == true)
		{
			other.gameObject.SetActive (false);
		}
	}

	void SetCountText()
	{
		// Each slot fills in when its letter is collected, so the letters always appear in the
		// order F H L T V, whatever order they were picked up in.
		countText.text = "LETRAS: " + F + " "+ H + " "+ L + " " + T + " " + V;
	}

	/// <summary>
	/// Overlapping calls each hide fallo after their own three seconds, so the first one to finish
	/// hides it.
	/// </summary>
	IEnumerator error()
	{
		fallo.SetActive(true);
		yield return new WaitForSeconds (3);
		fallo.SetActive(false);
	}

	/// <summary>
	/// FreezeAll plus zero velocity pins the body at (10, 87, 42) with a fixed rotation. The two
	/// waits add up to 6.5 seconds before Application.Quit, which does nothing in the editor.
	/// </summary>
	IEnumerator final()
	{
		boton.SetActive(false);
		winText.SetActive(true);
		rb.velocity = new Vector3 (0, 0, 0);
		rotar.eulerAngles = new Vector3(0, 140f, 90f);
		rb.rotation = rotar;
		rb.constraints = RigidbodyConstraints.FreezeAll;
		rb.position = new Vector3 (10, 87, 42);
		yield return new WaitForSeconds (0.5f);
		yield return new WaitForSeconds (6);
		Application.Quit ();
	}

}
