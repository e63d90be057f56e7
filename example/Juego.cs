// Hace la parte de Unity: monta la escena, rellena los campos de los scripts, corre los fotogramas
// y convierte las órdenes escritas en las llamadas de los botones.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Juego
{
	/// <summary>
	/// These are the objects Pantalla reports on and Orden checks; ayuda, salida, fallo and winText
	/// start inactive through Oculto, so they count as shown only after a script activates them.
	/// </summary>
	public GameObject player, camara, ini, ayuda, salida, fallo, winText;
	public Text countText;
	/// <summary>
	/// Set by Application.quitting; once it is true, Orden stops running frames and Main stops
	/// reading lines.
	/// </summary>
	public bool terminado;

	public Juego ()
	{
		// Engine keeps one static scene, so without this reset a second Juego, such as the one the
		// next test builds, would also run the old objects.
		Engine.Reset ();
		Application.quitting += () => terminado = true;
		// Solid 1×4×1 box: centre y 7 minus half height 2 puts its bottom at 5, exactly the top of
		// Suelo (4.5 + 0.5), so the player starts standing.
		player = Caja ("Player", new Vector3 (10.3f, 7, 5), new Vector3 (1, 4, 1), false);
		player.AddComponent<Rigidbody> ();
		player.AddComponent<AudioSource> ();
		var p = player.AddComponent<Player> ();
		// Offsets of −2 and +2 put these children at the player's bottom and top faces, and they
		// follow it because Transform.position adds the parent's position.
		p.groundCheck = Hijo ("groundCheck", -2);
		p.cabeza = Hijo ("cabeza", 2);
		// Bit 8 matches layer 8 given to Suelo and plataforma; OverlapSphere keeps a box only if
		// the bit of its layer is set.
		p.groundLayer = 1 << 8;
		p.countText = countText = new GameObject ("countText").AddComponent<Text> ();
		countText.text = "LETRAS:";
		p.winText = winText = Oculto ("win");
		p.fallo = fallo = Oculto ("fallo");
		p.boton = ayuda = Oculto ("help");
		p.letra = new AudioClip { name = "letra" };
		p.victory = new AudioClip { name = "victory" };
		p.ups = new AudioClip { name = "ups" };
		Caja ("Suelo", new Vector3 (10.3f, 4.5f, 27), new Vector3 (20, 1, 70), false, 8);

		// Los prefabs son recursos en Unity: aquí esperan fuera del juego, muy abajo.
		var nivel = new GameObject ("Nivel").AddComponent<CreaPlataformas> ();
		nivel.transform.position = new Vector3 (10.3f, 5, 0);
		// Prefabs wait at y −1000, below the −100 cut of EnJuego; plataforma is a trigger on layer
		// 8.
		nivel.plataformanormal = Caja ("plataforma", new Vector3 (0, -1000, 0), new Vector3 (10, 1, 40), true, 8);
		nivel.bandera = Caja ("bandera", new Vector3 (0, -1000, 0), new Vector3 (1, 1, 1));
		nivel.A = Letra ("A");
		nivel.I = Letra ("I");
		nivel.O = Letra ("O");
		nivel.F = Letra ("F");
		nivel.H = Letra ("H");
		nivel.L = Letra ("L");
		nivel.T = Letra ("T");
		nivel.V = Letra ("V");
		Caja ("Pick Up", new Vector3 (10.3f, 5.5f, 10), new Vector3 (1, 1, 1)).AddComponent<Rotacion> ();

		camara = new GameObject ("Camara");
		camara.transform.position = new Vector3 (-20, 12, 5);
		var control = camara.AddComponent<CameraControl> ();
		control.player = player;
		control.ini = ini = new GameObject ("intro");
		control.ayuda = ayuda;
		var boton = camara.AddComponent<Boton> ();
		boton.player = player;
		boton.boton = ayuda;
		boton.botonSalida = salida = Oculto ("exit");
		salida.AddComponent<Salir> ();
	}

	/// <summary>
	/// The tag also serves as the object's name; by default the box is a trigger on layer 0.
	/// </summary>
	static GameObject Caja (string tag, Vector3 posicion, Vector3 tamaño, bool disparador = true, int capa = 0)
	{
		var o = new GameObject (tag) { tag = tag, layer = capa };
		o.transform.position = posicion;
		var c = o.AddComponent<BoxCollider> ();
		c.size = tamaño;
		c.isTrigger = disparador;
		return o;
	}

	static GameObject Letra (string tag)
	{
		var o = Caja (tag, new Vector3 (0, -1000, 0), new Vector3 (2, 4, 3));
		o.AddComponent<RotacionLetras> ();
		o.AddComponent<CambioTamaño> ();
		return o;
	}

	static GameObject Oculto (string nombre)
	{
		var o = new GameObject (nombre);
		o.SetActive (false);
		return o;
	}

	/// <summary>
	/// Uses the player field, so it must run after player is created.
	/// </summary>
	Transform Hijo (string nombre, float y)
	{
		var t = new GameObject (nombre).transform;
		t.parent = player.transform;
		t.localPosition = new Vector3 (0, y, 0);
		return t;
	}

	// Un número corre esos fotogramas; lo demás, lo que haría un botón.
	public void Orden (string orden)
	{
		switch (orden) {
		case "left": player.SendMessage ("Left"); break;
		case "right": player.SendMessage ("Right"); break;
		case "jump": player.SendMessage ("Salto"); break;
		case "help": if (ayuda.activeSelf) camara.GetComponent<Boton> ().Ayuda (); break;
		case "exit": if (salida.activeSelf) salida.GetComponent<Salir> ().Chao (); break;
		default:
			// A word that is not a number leaves n at 0 and runs nothing; each frame is 0.02 s, so
			// 50 is one second of game time.
			int.TryParse (orden, out int n);
			for (int i = 0; i < n && !terminado; i++)
				Engine.Frame (0.02f);
			break;
		}
	}

	// Los objetos en juego con esa etiqueta: no los prefabs de abajo.
	public static GameObject[] EnJuego (string tag) => GameObject.FindGameObjectsWithTag (tag).Where (o => o.transform.position.y > -100).ToArray ();

	/// <summary>
	/// One line per in-play object, as tag and position, grouped in this tag order; inactive
	/// objects drop out because FindGameObjectsWithTag skips them.
	/// </summary>
	public string Nivel () => string.Join ("\n", new[] { "plataforma", "F", "H", "L", "T", "V", "A", "I", "O", "Pick Up", "bandera" }
		.SelectMany (EnJuego).Select (o => o.tag + " " + o.transform.position));

	// Una línea de pantalla; el sonido es el que sonó desde la anterior.
	public string Pantalla ()
	{
		var fuente = player.GetComponent<AudioSource> ();
		var sonido = fuente.isPlaying ? fuente.clip.name : "-";
		// Stopping after the read makes the next line report only sounds started since this one.
		fuente.Stop ();
		var vistos = new[] { ini, ayuda, salida, fallo, winText }.Where (o => o.activeSelf).Select (o => o.name);
		return $"t={Time.time:0.00} player={player.transform.position} {countText.text} shown: {string.Join (" ", vistos)} sound: {sonido}";
	}

	static void Main ()
	{
		var juego = new Juego ();
		// One frame first, so the scripts' Awake and Start run and the level exists before Nivel
		// prints it.
		juego.Orden ("1");
		Console.WriteLine (juego.Nivel ());
		// Ends at end of input or once the game has quit; each word of a line is an order, and one
		// screen line follows.
		for (string linea; !juego.terminado && (linea = Console.ReadLine ()) != null;) {
			foreach (var orden in linea.Split (' ', StringSplitOptions.RemoveEmptyEntries))
				juego.Orden (orden);
			Console.WriteLine (juego.Pantalla ());
		}
	}
}
