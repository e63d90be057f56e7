/*
 * Each test gets a fresh Juego, since xUnit builds a new class instance per test and the
 * constructor resets the shared engine; it drives the game only through Orden, as the console
 * does, then checks positions, velocities and the end of the Pantalla line. Frames(n) runs n
 * frames of 0.02 s, so 50 frames are one second of game time. Toca puts the player on the single
 * in-play object with a tag, runs one frame and expects that object to have left play.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Un test por tarea del juego, por la escena del ejemplo y los fotogramas del sustituto.
public class JuegoTests
{
	Juego juego = new Juego ();
	Player jugador => juego.player.GetComponent<Player> ();
	Rigidbody rb => juego.player.GetComponent<Rigidbody> ();

	void Frames (int n) => juego.Orden (n.ToString ());
	/// <summary>
	/// Only the end of the line is checked, so time and position never matter.
	/// </summary>
	void Pantalla (string fin) => Assert.EndsWith (fin, juego.Pantalla ());

	void Toca (string tag)
	{
		// Moving the player onto the object's centre makes the boxes overlap, so the next physics
		// step reports the trigger.
		rb.position = Juego.EnJuego (tag).Single ().transform.position;
		Frames (1);
		Assert.Empty (Juego.EnJuego (tag));
	}

	[Fact]
	public void LevelRaisesPlatformsLettersAndFlag ()
	{
		Frames (1);
		var plataformas = Juego.EnJuego ("plataforma").Select (o => o.transform.position).ToList ();
		// Six heights 12.8 apart, from 17 up to 81.
		Assert.Equal (new[] { 17, 29.8, 42.6, 55.4, 68.2, 81 }, plataformas.Select (p => System.Math.Round (p.y, 1)).Distinct ());
		Assert.All (plataformas.Where (p => p.y < 80), p => Assert.InRange (p.z, 17, 52));
		Assert.Contains (new Vector3 (7, 81, 30), plataformas);
		var f = Juego.EnJuego ("F").Single ().transform.position;
		Assert.Contains (plataformas, p => p.y == 17 && p.z == f.z && f.y == 24.5f);
		Assert.Equal (new Vector3 (2, 81.34f, 30), Juego.EnJuego ("bandera").Single ().transform.position);
	}

	[Fact]
	public void MovePushesAlongZFlipsAndKeepsUnderMaxSpeed ()
	{
		Frames (5);
		juego.Orden ("right");
		juego.Orden ("right");
		juego.Orden ("right");
		Frames (1);
		Assert.Equal (jugador.maxSpeed, rb.velocity.z);
		Assert.True (jugador.facingRight);
		juego.Orden ("left");
		Frames (1);
		Assert.Equal (3, rb.velocity.z, 3);
		Assert.False (jugador.facingRight);
	}

	[Fact]
	public void JumpLiftsOnlyWhenGrounded ()
	{
		Frames (5);
		juego.Orden ("jump");
		Frames (1);
		Assert.True (rb.velocity.y > 8);
		Frames (10);
		var v = rb.velocity.y;
		juego.Orden ("jump");
		Frames (1);
		// Ten frames later the player is airborne, so the second jump adds nothing and only one
		// frame of gravity, 9.81 × 0.02 = 0.1962, comes off.
		Assert.Equal (v - 9.81f * 0.02f, rb.velocity.y, 3);
	}

	[Fact]
	public void JumpingUpThroughAPlatformLeavesThePlayerStandingOnIt ()
	{
		Frames (1);
		var plataformas = Juego.EnJuego ("plataforma").Where (o => o.transform.position.y == 17).Select (o => o.GetComponent<Collider> ()).ToList ();
		plataformas.ForEach (c => c.isTrigger = false);
		rb.position = new Vector3 (10.3f, 7, plataformas [0].transform.position.z);
		for (int i = 0; i < 500 && !(rb.position.y > 19 && !plataformas [0].isTrigger); i++) {
			juego.Orden ("jump");
			Frames (1);
		}
		Frames (100);
		// Platform top 17 + 0.5 plus half the player's height 2 gives 19.5.
		Assert.Equal (19.5f, rb.position.y, 1);
		Assert.All (plataformas, c => Assert.False (c.isTrigger));
	}

	[Fact]
	public void GoodLetterIsCountedShownAndHeard ()
	{
		Frames (1);
		Toca ("F");
		Assert.Equal (1, jugador.count);
		Pantalla ("LETRAS: F     shown: intro sound: letra");
	}

	[Fact]
	public void WrongLetterWarnsForThreeSecondsAndPickUpOnlyHides ()
	{
		Frames (1);
		Toca ("Pick Up");
		Pantalla ("LETRAS: shown: intro sound: -");
		Toca ("A");
		Pantalla ("LETRAS: shown: intro fallo sound: ups");
		// Toca's frame plus 148 makes 2.98 s and the warning still shows; two more frames pass 3 s
		// and it is gone.
		Frames (148);
		Pantalla ("fallo sound: -");
		Frames (2);
		Pantalla ("shown: intro sound: -");
		Assert.Equal (0, jugador.count);
	}

	[Fact]
	public void WinOnTheTopPlatformWithTheFiveLetters ()
	{
		Frames (301);
		foreach (var letra in new[] { "V", "F", "H", "L", "T" })
			Toca (letra);
		// The top platform's surface is 81.5, so a centre at 83.6 is 0.1 above resting height 83.5
		// and the player lands there.
		rb.position = new Vector3 (10.3f, 83.6f, 30);
		rb.velocity = new Vector3 ();
		Frames (2);
		Pantalla ("shown: win sound: victory");
		Frames (300);
		Pantalla ("shown: win sound: -");
		Assert.Equal (new Vector3 (10, 87, 42), rb.position);
		Assert.False (juego.terminado);
		Frames (30);
		Assert.True (juego.terminado);
	}

	[Fact]
	public void CameraFollowsAndIntroGivesWayToHelp ()
	{
		Frames (1);
		var offset = juego.camara.transform.position - rb.position;
		rb.position += new Vector3 (0, 0, 20);
		Frames (1);
		Assert.Equal (offset, juego.camara.transform.position - rb.position);
		rb.position = new Vector3 (10.3f, 7, 90);
		Frames (1);
		rb.position = new Vector3 (10.3f, 7, 95);
		Frames (296);
		Assert.Equal (90, juego.camara.transform.position.z);
		Pantalla ("shown: intro sound: -");
		Frames (2);
		Pantalla ("shown: help sound: -");
	}

	[Fact]
	public void HelpShowsTheHelpViewForSixSeconds ()
	{
		Frames (301);
		var vista = juego.camara.transform.position;
		juego.Orden ("help");
		Frames (1);
		Assert.Equal (new Vector3 (63, 68, 119), juego.camara.transform.position);
		Frames (298);
		Pantalla ("shown: exit sound: -");
		Frames (2);
		Assert.Equal (vista, juego.camara.transform.position);
		Pantalla ("shown: help sound: -");
	}

	[Fact]
	public void ExitButtonQuits ()
	{
		Frames (301);
		juego.Orden ("help");
		// No frame runs between the two orders, so the exit button is expected to be active right
		// after help.
		juego.Orden ("exit");
		Assert.True (juego.terminado);
	}

	[Fact]
	public void LettersTurnAndPulseAndPickUpTurns ()
	{
		Frames (1);
		var letra = Juego.EnJuego ("F").Single ().transform;
		Frames (39);
		Assert.Equal (1.1f, letra.localScale.x, 3);
		Frames (40);
		Assert.Equal (1, letra.localScale.x, 3);
		// F is created during the first frame and joins the next one, so it turns for 79 frames;
		// Pick Up exists from the start and turns for 80.
		Assert.Equal (-45 * 79 * 0.02f, letra.rotation.eulerAngles.y, 2);
		Assert.Equal (45 * 80 * 0.02f, Juego.EnJuego ("Pick Up").Single ().transform.rotation.eulerAngles.z, 2);
	}
}
