// Sustituto del motor Unity, no Unity: los miembros que llaman los scripts, el bucle de fotogramas
// (Engine.Frame), corrutinas y física sencilla de cajas alineadas con los ejes (sin rotación ni escala).
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator * (Vector3 a, float f) => new Vector3 (a.x * f, a.y * f, a.z * f);
		public override string ToString () => $"({x:0.0}, {y:0.0}, {z:0.0})";
		internal float[] Ejes => new[] { x, y, z };
	}

	public struct Quaternion
	{
		public Vector3 eulerAngles;
		public static Quaternion identity => new Quaternion ();
	}

	public struct LayerMask
	{
		public int value;
		public static implicit operator LayerMask (int valor) => new LayerMask { value = valor };
	}

	public class HideInInspector : System.Attribute { }
	public enum RigidbodyConstraints { None, FreezeAll }
	public class AudioClip { public string name; }
	public class WaitForSeconds { internal float segundos; public WaitForSeconds (float s) { segundos = s; } }

	public static class Time { public static float time, deltaTime; }

	public static class Random
	{
		static System.Random azar = new System.Random ();
		/// <summary>
		/// Never returns max here, while Unity's float Range includes it.
		/// </summary>
		public static float Range (float min, float max) => min + (float)azar.NextDouble () * (max - min);
	}

	public static class Application
	{
		public static event System.Action quitting;
		public static void Quit () => quitting?.Invoke ();
	}

	public class GameObject
	{
		public string name, tag = "Untagged";
		public int layer;
		public bool activeSelf { get; private set; } = true;
		internal List<Component> componentes = new ();
		public Transform transform => (Transform)componentes [0];

		public GameObject (string nombre)
		{
			name = nombre;
			AddComponent<Transform> ();
			Engine.objetos.Add (this);
		}

		public void SetActive (bool valor) => activeSelf = valor;
		public bool CompareTag (string t) => tag == t;
		public T GetComponent<T> () => componentes.OfType<T> ().FirstOrDefault ();
		public T AddComponent<T> () where T : Component, new ()
		{
			var c = new T { gameObject = this };
			componentes.Add (c);
			return c;
		}
		// Llama al método de ese nombre de cada script del objeto, aunque sea privado.
		public void SendMessage (string metodo, object valor = null)
		{
			// Scripts without that method are skipped silently here; Unity's SendMessage by
			// default logs an error when no script has it.
			foreach (var s in componentes.OfType<MonoBehaviour> ().ToList ())
				Engine.Llama (s, metodo, valor == null ? null : new[] { valor });
		}
		/// <summary>
		/// An undefined tag just gives an empty array here, where Unity throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag (string t) => Engine.objetos.Where (o => o.activeSelf && o.tag == t).ToArray ();
	}

	public class Component
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public bool CompareTag (string t) => gameObject.CompareTag (t);
		public T GetComponent<T> () => gameObject.GetComponent<T> ();
		internal Component Copia (GameObject destino)
		{
			var c = (Component)MemberwiseClone ();
			c.gameObject = destino;
			return c;
		}
	}

	public class Transform : Component
	{
		public Transform parent;
		public Vector3 localPosition, localScale = new Vector3 (1, 1, 1);
		public Quaternion rotation;
		public Vector3 position {
			get => parent == null ? localPosition : parent.position + localPosition;
			set => localPosition = parent == null ? value : value - parent.position;
		}
		/// <summary>
		/// Sums Euler angles with no wrapping, so values go below 0 or past 360; Unity composes the
		/// rotation and reports angles from 0 to 360.
		/// </summary>
		public void Rotate (Vector3 angulos) => rotation.eulerAngles += angulos;
		public void Rotate (float x, float y, float z) => Rotate (new Vector3 (x, y, z));
	}

	public class MonoBehaviour : Component
	{
		public void StartCoroutine (IEnumerator rutina) => Engine.Avanza (this, rutina);

		// Copia el objeto y cada componente (sus campos), como Unity copia un prefab.
		public static GameObject Instantiate (GameObject original, Vector3 posicion, Quaternion rotacion)
		{
			// Keeps the original name and copies no children; Unity adds a (Clone) suffix to the
			// name and copies the hierarchy.
			var copia = new GameObject (original.name) { tag = original.tag, layer = original.layer };
			copia.SetActive (original.activeSelf);
			copia.componentes = original.componentes.Select (c => c.Copia (copia)).ToList ();
			copia.transform.position = posicion;
			copia.transform.rotation = rotacion;
			return copia;
		}
	}

	public class Collider : Component { public bool isTrigger; }
	public class BoxCollider : Collider { public Vector3 size = new Vector3 (1, 1, 1); }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1;
		public RigidbodyConstraints constraints;
		internal Vector3 fuerza;
		internal HashSet<Collider> tocando = new ();
		public Vector3 position { get => transform.position; set => transform.position = value; }
		public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }
		public void AddForce (Vector3 f) => fuerza += f;
	}

	public class AudioSource : Component
	{
		public AudioClip clip;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// isPlaying stays true until Stop; in Unity it turns false once the clip ends.
		/// </summary>
		public void Play () => isPlaying = true;
		public void Stop () => isPlaying = false;
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3 (0, -9.81f, 0);

		public static Collider[] OverlapSphere (Vector3 punto, float radio, LayerMask capas) =>
			Cajas (Engine.objetos).Where (c => (capas.value >> c.gameObject.layer & 1) == 1
				&& Hueco (punto, c.transform.position, c.size * 0.5f).Sum (h => h > 0 ? h * h : 0) <= radio * radio).ToArray ();

		static IEnumerable<BoxCollider> Cajas (List<GameObject> escena) => escena.Where (o => o.activeSelf).SelectMany (o => o.componentes.OfType<BoxCollider> ());

		// Por eje, lo que separa dos cajas (o un punto de una caja); negativo si se meten.
		static float[] Hueco (Vector3 a, Vector3 b, Vector3 medio)
		{
			float[] p = a.Ejes, q = b.Ejes, m = medio.Ejes;
			return new[] { 0, 1, 2 }.Select (i => System.Math.Abs (p [i] - q [i]) - m [i]).ToArray ();
		}

		// Mueve cada cuerpo; una caja sólida lo saca por el camino más corto y lo frena en ese eje;
		// al empezar a tocar un disparador, sus scripts reciben OnTriggerEnter.
		internal static void Paso (List<GameObject> escena, float dt)
		{
			var cajas = Cajas (escena).ToList ();
			foreach (var propia in cajas.Where (c => c.GetComponent<Rigidbody> () != null).ToList ()) {
				var rb = propia.GetComponent<Rigidbody> ();
				if (rb.constraints != RigidbodyConstraints.FreezeAll) {
					rb.velocity += (gravity + rb.fuerza * (1 / rb.mass)) * dt;
					rb.position += rb.velocity * dt;
				}
				rb.fuerza = new Vector3 ();
				foreach (var c in cajas.Where (c => c != propia && c.gameObject.activeSelf)) {
					var hueco = Hueco (rb.position, c.transform.position, (propia.size + c.size) * 0.5f);
					int e = System.Array.IndexOf (hueco, hueco.Max ());
					if (hueco [e] >= 0)
						rb.tocando.Remove (c);
					else if (c.isTrigger || propia.isTrigger) {
						if (rb.tocando.Add (c))
							propia.gameObject.SendMessage ("OnTriggerEnter", c);
					} else {
						float[] a = rb.position.Ejes, v = rb.velocity.Ejes;
						a [e] += a [e] < c.transform.position.Ejes [e] ? hueco [e] : -hueco [e];
						v [e] = 0;
						rb.position = new Vector3 (a [0], a [1], a [2]);
						rb.velocity = new Vector3 (v [0], v [1], v [2]);
					}
				}
			}
		}
	}

	// El bucle de Unity: lo que el motor haría cada fotograma.
	public static class Engine
	{
		internal static List<GameObject> objetos = new ();
		static List<(MonoBehaviour dueño, IEnumerator rutina, float despierta)> corrutinas = new ();
		static HashSet<MonoBehaviour> iniciados = new ();

		// Vacía la escena, como al cargar otra, y pone el reloj a cero.
		public static void Reset ()
		{
			objetos.Clear ();
			corrutinas.Clear ();
			iniciados.Clear ();
			Time.time = 0;
		}

		// Un fotograma: Awake y Start de los scripts nuevos, física, Update, corrutinas, LateUpdate.
		// Los objetos creados durante el fotograma entran en el siguiente.
		public static void Frame (float dt)
		{
			Time.deltaTime = dt;
			Time.time += dt;
			var escena = objetos.ToList ();
			// Awake runs here in the frame after the script is added, just before Start; Unity
			// calls Awake as the script is created.
			var nuevos = Scripts (escena).Where (iniciados.Add).ToList ();
			foreach (var s in nuevos)
				Llama (s, "Awake");
			foreach (var s in nuevos)
				Llama (s, "Start");
			Physics.Paso (escena, dt);
			foreach (var s in Scripts (escena))
				Llama (s, "Update");
			// Coroutines of an inactive object just wait here; Unity stops them when the object is
			// deactivated.
			var listas = corrutinas.Where (c => c.dueño.gameObject.activeSelf && Time.time >= c.despierta - 0.001f).ToList ();
			corrutinas.RemoveAll (listas.Contains);
			foreach (var c in listas)
				Avanza (c.dueño, c.rutina);
			foreach (var s in Scripts (escena))
				Llama (s, "LateUpdate");
		}

		static IEnumerable<MonoBehaviour> Scripts (List<GameObject> escena) =>
			escena.Where (o => o.activeSelf).SelectMany (o => o.componentes.OfType<MonoBehaviour> ());

		// Sigue la corrutina hasta su siguiente yield; WaitForSeconds cuenta tiempo de juego.
		internal static void Avanza (MonoBehaviour dueño, IEnumerator rutina)
		{
			if (rutina.MoveNext ())
				corrutinas.Add ((dueño, rutina, Time.time + ((rutina.Current as WaitForSeconds)?.segundos ?? 0)));
		}

		// Unity busca Awake, Start, Update... por su nombre, también los privados.
		internal static void Llama (MonoBehaviour s, string metodo, object[] args = null) =>
			s.GetType ().GetMethod (metodo, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke (s, args);
	}
}

namespace UnityEngine.UI
{
	public class Text : Component { public string text; }
}
