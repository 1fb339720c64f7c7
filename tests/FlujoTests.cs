/*
 * Plays whole matches through the Juego harness and checks the state around the turns. A test
 * either starts a match or resumes one from given token positions, then throws fixed dice, moves
 * tokens, taps buttons, presses keys and answers alerts with Tirar, Mover and Ejecutar. It waits
 * with EsperarA or Esperar before each check, and then checks saved values, the turn, the scene,
 * alert texts and on-screen labels. Each Juego sits in a using block, so it is disposed when its
 * test ends.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Around the turns: saving and resuming, the end of a match, pause and the notices.
/// </summary>
public class FlujoTests
{
	[Fact]
	public void CadaTurnoPasadoSeGuardaYSeReanuda()
	{
		using (Juego juego = Juego.Partida(new int[] {10}, new int[] {30}))
		{
			juego.Tirar(3);
			juego.EsperarA(() => Juego.Movible(2, 0));
			juego.Mover(2, 0, 13);
			// Player 2's move of its token to 13 passes the turn to 3, and both the turn and that
			// square must already be saved by then.
			juego.EsperarA(() => Juego.Turno == 3);
			Assert.Equal(3, EasySave.loadInt("TurnoJugador"));
			Assert.Equal(13, EasySave.loadIntArray("PosicionesCasillas")[2]);
			
			// Reloading the scene must restore the saved state: turn 3, the moved token on 13 and
			// the other token still on 30.
			juego.Cargar("TestDice");
			juego.EsperarA(() => Juego.Control.state == ControlGame.State.TirarDado);
			Assert.Equal(3, Juego.Turno);
			Assert.Equal(13, Juego.Casilla(Juego.Ficha(2, 0)));
			Assert.Equal(30, Juego.Casilla(Juego.Ficha(3, 0)));
		}
	}

	[Fact]
	public void UnJugadorQueAcaboNoVuelveAJugarAlReanudar()
	{
		using (Juego juego = new Juego())
		{
			Juego.GuardarOpciones(new int[] {1, 2, 0, 1}, new int[4]);
			// One colour has all four tokens on 76, and after two throws the turn must be back at
			// 3, waiting for a throw.
			juego.Reanudar(3, new int[] {40}, Juego.Nada, new int[] {76, 76, 76, 76}, new int[] {30});
			juego.Tirar(3);
			juego.Tirar(3);
			juego.EsperarA(() => Juego.Control.state == ControlGame.State.TirarDado);
			Assert.Equal(3, Juego.Turno);
		}
	}

	[Theory]
	[InlineData(0, "All-in", "Yes", "TestDice")]
	[InlineData(0, "All-in", "No", "Title")]
	[InlineData(2, "Good game!", "Ok", "Title")]
	public void AlAcabarUnJugadorSePreguntaOSeTermina(int rojo, string titulo, string respuesta, string escena)
	{
		using (Juego juego = new Juego())
		{
			Juego.GuardarOpciones(new int[] {rojo, 2, 0, 1}, new int[4]);
			juego.Reanudar(2, new int[] {40}, Juego.Nada, new int[] {76, 76, 76, 74}, new int[] {30});
			juego.Tirar(2);
			juego.EsperarA(() => Juego.Movible(2, 3));
			// Moving the last token from 74 to 76 finishes the player, and the first value given
			// to GuardarOpciones decides, in the data rows, whether the alert asks "All-in" or
			// only says "Good game!".
			juego.Mover(2, 3, 76);
			juego.EsperarA(() => EtceteraAndroid.OpenAlert != null);
			Vector3 meta = Juego.Ficha(2, 0).transform.position;
			Assert.Equal(titulo, EtceteraAndroid.OpenAlert[0]);
			// By then the victory sound must have been written twice to the captured output.
			Assert.Equal(2, juego.salida.ToString().Split('\n').Count(l => l.StartsWith("sound: 11-victoria")));
			juego.Esperar(2.3f);
			// 2.3 seconds on, the finished token must have moved from where it stood when the
			// alert opened.
			Assert.NotEqual(meta, Juego.Ficha(2, 0).transform.position);
			juego.Ejecutar("answer " + respuesta);
			juego.Esperar(0.1f);
			Assert.Equal(escena, Engine.CurrentScene);
			if (escena == "TestDice")
				juego.EsperarA(() => Juego.Turno == 3 && Juego.Control.state == ControlGame.State.TirarDado);
		}
	}

	[Theory]
	[InlineData("en_US.UTF-8", "Back to title?", "Yes")]
	[InlineData("es_ES.UTF-8", "Volver al menu principal?", "Si")]
	public void LaTeclaAtrasPreguntaSiVolverAlTitulo(string idioma, string pregunta, string si)
	{
		using (Juego juego = Juego.Partida(new int[] {10}, Juego.Nada, idioma: idioma))
		{
			juego.Ejecutar("key Escape");
			// The second entry is compared with itself, so only the question and the two answers
			// are checked, in the locale's language.
			Assert.Equal(new string[] {pregunta, EtceteraAndroid.OpenAlert[1], si, "No"}, EtceteraAndroid.OpenAlert);
			juego.Ejecutar("answer No");
			juego.Tirar(3);
			juego.EsperarA(() => Juego.Movible(2, 0));
			juego.Ejecutar("key Escape");
			juego.Ejecutar("answer " + si);
			juego.Esperar(0.1f);
			Assert.Equal("Title", Engine.CurrentScene);
		}
	}

	[Fact]
	public void ElPanelDePausaSaleYSeEsconde()
	{
		using (Juego juego = Juego.Partida(new int[] {10}, Juego.Nada))
		{
			SpriteText texto = Juego.Buscar("TextoSuperior").GetComponent<SpriteText>();
			juego.Ejecutar("tap PauseButton");
			juego.Esperar(2);
			Assert.Equal("Salir?", texto.Text);
			juego.Ejecutar("tap No");
			juego.Esperar(2);
			// Once the panel is hidden, no camera may still see its Si button.
			Assert.Null(Camera.allCameras.FirstOrDefault(c => c.Sees(Juego.Buscar("Si").transform.position)));
			juego.Ejecutar("tap PauseButton");
			juego.Esperar(2);
			juego.Ejecutar("tap Si");
			Assert.Equal("Loading", texto.Text);
			Assert.Equal("Title", Engine.CurrentScene);
		}
	}

	[Theory]
	[InlineData("es_ES.UTF-8", "Sale ficha")]
	[InlineData("ca_ES.UTF-8", "Surt fitxa")]
	[InlineData("en_US.UTF-8", "Token out")]
	public void LosAvisosSalenEnLaEsquinaDeCadaJugador(string idioma, string aviso)
	{
		using (Juego juego = Juego.Partida(new int[] {10}, Juego.Nada, idioma: idioma))
		{
			juego.Tirar(5);
			SpriteText[] avisos = UnityEngine.Object.FindObjectsOfType(typeof(SpriteText)).Cast<SpriteText>().Where(t => t.name == "RootLabel(Clone)").ToArray();
			Assert.Equal(new string[] {aviso}, avisos.Select(a => a.Text));
			// Each locale's text must show as one notice, yellow, at that corner, and the notice
			// must be gone 2.1 seconds later.
			Assert.Equal(new Vector3(13.34f, -10f, 0f), avisos[0].transform.position);
			Assert.Equal(Color.yellow, avisos[0].color);
			juego.Esperar(2.1f);
			Assert.Null(Juego.Buscar("RootLabel(Clone)"));
		}
	}
}
