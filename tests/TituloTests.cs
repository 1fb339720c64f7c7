/*
 * Tests for the title scenes load Title or NewTitle, tap or drag named objects through Ejecutar,
 * and check several results: the camera position, saved options, alerts, localized texts, and the
 * scene change that start leads to. The language comes from the LANG value that Juego sets.
 * NuevaPartida loads Title, taps NewGame and waits 3 seconds for the camera to move. Interruptor
 * reads a toggle, and Item turns a scroll list's position into an item index.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TituloTests
{
	static UIStateToggleBtn Interruptor(string nombre) { return Juego.Buscar(nombre).GetComponent<UIStateToggleBtn>(); }

	static int Item(string lista)
	{
		UIScrollList scroll = Juego.Buscar(lista).GetComponent<UIScrollList>();
		// ScrollPosition from 0 to 1 spans Count - 1 steps: with 4 items, 0.66 gives round(1.98) =
		// 2.
		return (int)Mathf.Round(scroll.ScrollPosition * (scroll.Count - 1));
	}

	static void NuevaPartida(Juego juego)
	{
		juego.Cargar("Title");
		juego.Ejecutar("tap NewGame");
		juego.Esperar(3);
	}

	[Fact]
	public void LosPanelesSeRecorrenConSusSonidos()
	{
		using (Juego juego = new Juego())
		{
			NuevaPartida(juego);
			// The last argument is a precision of 0 decimal places, so the camera's x only has to
			// round to the same whole number.
			Assert.Equal(-388.26, Camera.main.transform.position.x, 0);
			juego.Ejecutar("tap BackToTitleButton");
			juego.Esperar(3);
			Assert.Equal(-175.64, Camera.main.transform.position.x, 0);
			juego.Ejecutar("tap Info");
			juego.Esperar(3);
			Assert.Equal(39.63, Camera.main.transform.position.x, 0);
			juego.Ejecutar("tap BackToTitleButton2");
			juego.Esperar(3);
			Assert.Equal(-175.64, Camera.main.transform.position.x, 0);
			string[] sonidos = juego.salida.ToString().Split('\n').Where(l => l.StartsWith("sound")).ToArray();
			// Exactly one sound is expected per tap, in tap order.
			Assert.Equal(new string[] {"sound: 2 0.8", "sound: 3 0.8", "sound: 1 0.6", "sound: 3 0.8"}, sonidos);
		}
	}

	[Fact]
	public void LasOpcionesSeGuardanAlEmpezarYSeRecuperan()
	{
		using (Juego juego = new Juego())
		{
			NuevaPartida(juego);
			// By default red, green and blue are CPU and yellow is a player, and blue's die list
			// is on item 1.
			Assert.Equal(new int[] {1, 1, 0, 1}, new string[] {"ToogleRed", "ToogleGreen", "ToogleYellow", "ToogleBlue"}.Select(n => Interruptor(n).StateNum));
			Assert.Equal(1, Item("ScrollBlue"));
			
			juego.Ejecutar("tap PuentesMulticolor");
			juego.Ejecutar("tap superParchis");
			juego.Ejecutar("tap ToogleGreen");
			Vector3 lista = Juego.Buscar("ScrollRed").transform.position;
			// The command is formatted invariantly so the coordinates use '.' whatever the
			// language; dragging 4 units up moves red's die list to item 3.
			juego.Ejecutar(string.Format(System.Globalization.CultureInfo.InvariantCulture, "drag ScrollRed {0},{1}", lista.x, lista.y + 4));
			Assert.True(Juego.Buscar("X").activeSelf);
			Assert.Contains("sound: dado-old1 0.4", juego.salida.ToString());
			juego.Ejecutar("tap start");
			
			Assert.Equal(new int[] {1, 2, 0, 1}, EasySave.loadIntArray("TipoDeJugador"));
			// Red's die type follows its list item, 3, while the others keep 1.
			Assert.Equal(new int[] {3, 1, 1, 1}, EasySave.loadIntArray("TipoDeDado"));
			Assert.Equal(1, EasySave.loadInt("PuentesMulticolor"));
			Assert.Equal(1, EasySave.loadInt("SuperParchis"));
			Assert.Equal(0, EasySave.loadInt("JuegoPorEquipos"));
			
			juego.Cargar("Title");
			juego.Esperar(0.1f);
			Assert.Equal(1, Interruptor("PuentesMulticolor").StateNum);
			Assert.Equal(1, Interruptor("superParchis").StateNum);
			Assert.Equal(0, Interruptor("Autotirar").StateNum);
			// Reloading Title reads the saved options back: green's toggle, tapped once from 1,
			// shows 2.
			Assert.Equal(2, Interruptor("ToogleGreen").StateNum);
			Assert.Equal(3, Item("ScrollRed"));
		}
	}

	[Fact]
	public void LasComprobacionesAvisanYNoGuardanNada()
	{
		using (Juego juego = new Juego())
		{
			NuevaPartida(juego);
			juego.Ejecutar("tap ToogleYellow");
			juego.Ejecutar("tap start");
			// One tap moves yellow off player, which leaves no player, so start is refused.
			Assert.Equal("Min. 1 human player.", EtceteraAndroid.OpenAlert[1]);
			juego.Ejecutar("answer Ok");
			
			foreach (string toque in new string[] {"ToogleYellow", "ToogleYellow", "ToogleRed", "ToogleGreen", "ToogleBlue", "start"})
				juego.Ejecutar("tap " + toque);
			Assert.Equal("Min. 2 players required", EtceteraAndroid.OpenAlert[1]);
			juego.Ejecutar("answer Ok");
			
			foreach (string toque in new string[] {"ToogleGreen", "ToogleBlue", "JuegoPorEquipos", "start"})
				juego.Ejecutar("tap " + toque);
			Assert.Equal("Team mode requires 4 players", EtceteraAndroid.OpenAlert[1]);
			// None of the refused starts saved any options, and 26 s later the scene is still
			// Title, unlike after an accepted start.
			Assert.False(EasySave.fileExists("TipoDeJugador"));
			juego.Esperar(26);
			Assert.Equal("Title", Engine.CurrentScene);
		}
	}

	[Theory]
	[InlineData("es_ES.UTF-8", "Esperando publicidad", "Sin conexion?")]
	[InlineData("en_GB.UTF-8", "Waiting for advertisement", "No internet conexion?")]
	public void EmpezarBorraLaPartidaGuardadaYEsperaLaPublicidad(string idioma, string espera, string sinConexion)
	{
		using (Juego juego = new Juego(idioma))
		{
			EasySave.saveBool(true, "PartidaGuardada");
			NuevaPartida(juego);
			juego.Ejecutar("tap start");
			// Start clears the saved match flag at once, before the countdown.
			Assert.False(EasySave.loadBool("PartidaGuardada"));
			juego.Esperar(1);
			SpriteText cuenta = Juego.Buscar("Countdown").GetComponent<SpriteText>();
			// The countdown text is localized and shows 24 s left after one second.
			Assert.Equal(espera + " \n 24s", cuenta.Text);
			Assert.True(Camera.main.Sees(cuenta.transform.position));
			juego.Esperar(20.5f);
			Assert.EndsWith("s \n\n " + sinConexion, cuenta.Text);
			juego.Esperar(3.6f);
			// The countdown ends in TestDice about 25 seconds after start.
			Assert.Equal("TestDice", Engine.CurrentScene);
		}
	}

	[Fact]
	public void ContinuarSoloConUnaPartidaGuardada()
	{
		using (Juego juego = new Juego())
		{
			juego.Cargar("Title");
			// Continue exists only when the saved match flag is set.
			Assert.Null(Juego.Buscar("Continue"));
			
			Juego.GuardarOpciones(new int[] {0, 1, 1, 1}, new int[] {0, 0, 0, 0});
			EasySave.save(new int[16], "PosicionesCasillas");
			EasySave.save(new int[16], "NumeroJugador");
			EasySave.saveInt(3, "TurnoJugador");
			EasySave.saveBool(true, "PartidaGuardada");
			juego.Cargar("Title");
			juego.Ejecutar("tap Continue");
			juego.Esperar(26);
			Assert.Equal("TestDice", Engine.CurrentScene);
			juego.Esperar(1);
			// The turn comes from the saved TurnoJugador, 3.
			Assert.Equal(3, Juego.Campo<int>(Juego.Control, "TurnoJugador"));
		}
	}

	[Theory]
	[InlineData("es_ES.UTF-8", "http://es.wikipedia.org/wiki/Parchis", "Reglas Superparchis")]
	[InlineData("ca_ES.UTF-8", "http://es.wikipedia.org/wiki/Parchis", null)]
	[InlineData("en_US.UTF-8", "http://en.wikipedia.org/wiki/Parchis", "American Edition Rules")]
	public void WikipediaYReglasSegunElIdioma(string idioma, string direccion, string reglas)
	{
		using (Juego juego = new Juego(idioma))
		{
			NuevaPartida(juego);
			juego.Ejecutar("tap InfoSuperParchis");
			// Catalan shows no rules alert, while Spanish and English each show their own.
			Assert.Equal(reglas, EtceteraAndroid.OpenAlert == null ? null : EtceteraAndroid.OpenAlert[0]);
			juego.Ejecutar("tap BackToTitleButton");
			juego.Esperar(2);
			juego.Ejecutar("tap Info");
			juego.Esperar(2);
			juego.Ejecutar("tap Wikipedia");
			Assert.Contains("OpenURL: " + direccion, juego.salida.ToString());
		}
	}

	[Fact]
	public void LaTeclaAtrasSale()
	{
		using (Juego juego = new Juego())
		{
			juego.Cargar("Title");
			juego.Ejecutar("key Escape");
			// Escape on Title asks the engine to quit.
			Assert.True(Engine.QuitRequested);
		}
	}

	[Theory]
	[InlineData("en_US.UTF-8", new int[] {7, 8, 5, 4}, "Player")]
	[InlineData("es_ES.UTF-8", new int[] {2, 3, 1, 0}, "Jugador")]
	public void EnInglesCambianLosSpritesYLasEtiquetas(string idioma, int[] sprites, string jugador)
	{
		using (Juego juego = new Juego(idioma))
		{
			juego.Cargar("Title");
			TraductorScript traductor = Juego.Buscar("Traductor").GetComponent<TraductorScript>();
			// Each language picks its own sprite ids for the title backgrounds and buttons.
			Assert.Equal(sprites, new tk2dSprite[] {traductor.fondoNewGame, traductor.fondoInfo, traductor.buttonNewGame, traductor.buttomContinue}.Select(s => s.spriteId));
			Assert.Equal(jugador, Interruptor("ToogleBlue").stateLabels[0]);
		}
	}

	[Fact]
	public void LaEstrellaGira()
	{
		using (Juego juego = new Juego())
		{
			juego.Cargar("Title");
			Transform estrella = Juego.Buscar("Star").transform;
			float antes = estrella.eulerAngles.z;
			juego.Esperar(2);
			// The star turns 5 to 15 degrees in 2 seconds.
			Assert.InRange(estrella.eulerAngles.z - antes, 5, 15);
		}
	}

	[Fact]
	public void NewTitleMuestraCuatroCuadrosConSuTexto()
	{
		using (Juego juego = new Juego())
		{
			juego.Cargar("NewTitle");
			PackedSprite[] cuadros = UnityEngine.Object.FindObjectsOfType(typeof(PackedSprite)).Cast<PackedSprite>().ToArray();
			// The three comparisons rely on the four squares coming back in the same order each
			// time.
			Assert.Equal(new Color[] {Color.red, Color.grey, Color.blue, Color.green}, cuadros.Select(c => c.color));
			Assert.Equal(new Vector3[] {new Vector3(-13, 6, 0), new Vector3(-6.5f, 6, 0), new Vector3(-13, 0.5f, 0), new Vector3(-6.5f, 0.5f, 0)}, cuadros.Select(c => c.transform.position));
			Assert.Equal(new string[] {"New game", "Continue", "Credits", "Rankigs"}, cuadros.Select(c => c.transform.GetChild(0).GetComponent<SpriteText>().Text));
			Assert.NotNull(Juego.Buscar("TitleRetina(Clone)"));
		}
	}
}
