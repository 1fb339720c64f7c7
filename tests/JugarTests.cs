/*
 * Each test builds a Juego, which gives it a fresh save folder, a fixed seed and a captured
 * console. It then saves the menu options and loads TestDice or resumes a saved match. Throws are
 * forced with Tirar, and EsperarA polls the game's state, the seat in turn or a token's enabled
 * collider, which marks that token as movable. Casilla reads 0 for a token at home, while Destino
 * reads a step, not a square.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// A match played: throwing, taking tokens out, moving them, and the CPU. Seats 0 red, 1 green,
/// 2 yellow, 3 blue; player types 0 player, 1 CPU, 2 empty. Yellow's step r is square r + 4.
/// </summary>
public class JugarTests
{
	[Fact]
	public void LaPrimeraFichaSaleSola()
	{
		using (Juego juego = new Juego())
		{
			Juego.GuardarOpciones(new int[] {1, 0, 1, 2}, new int[4], primeraFuera: 1);
			juego.Cargar("TestDice");
			juego.EsperarA(() => Juego.Control.state == ControlGame.State.TirarDado);
			// Each occupied seat has one token out on its start square (red 39, green 56, yellow
			// 5), and empty blue has none. The array 2, 1, 0, 3 picks, per seat, the token index
			// that is checked.
			Assert.Equal(new int[] {39, 56, 5, 0}, new int[] {0, 1, 2, 3}.Select(j => Juego.Casilla(Juego.Ficha(j, new int[] {2, 1, 0, 3}[j]))));
			Assert.Equal(3, UnityEngine.Object.FindObjectsOfType(typeof(Ficha)).Cast<Ficha>().Count(f => f.DevuelveCasilla() != null));
		}
	}

	[Fact]
	public void UnJugadorArrastraSuCasaYTiraElDado()
	{
		using (Juego juego = Juego.Partida(new int[] {10}, Juego.Nada))
		{
			// A player's house collider is on while the throw waits for its drag, which is why
			// Tirar drags it.
			Assert.True(Juego.Buscar("2").collider.enabled);
			juego.Tirar(4);
			Assert.Contains("sound: dado", juego.salida.ToString());
			juego.EsperarA(() => Juego.Movible(2, 0));
			// Destino is a step: square 10 is yellow's step 6, and 4 more gives step 10, that is
			// square 14.
			Assert.Equal(6 + 4, Juego.Destino(2, 0));
			Assert.False(Juego.Buscar("2").collider.enabled);
		}
	}

	[Theory]
	[InlineData(1, 0)]
	[InlineData(0, 1)]
	public void LaCPUYElTiroAutomaticoTiranSolos(int amarillo, int autoTirar)
	{
		using (Juego juego = new Juego())
		{
			Juego.GuardarOpciones(new int[] {2, 2, amarillo, 1}, new int[4], autoTirar: autoTirar);
			juego.Reanudar(2, Juego.Nada, Juego.Nada, new int[] {10}, Juego.Nada);
			// Neither a CPU seat nor autoTirar waits for a drag, so the house stays off and Tirar
			// throws without one.
			Assert.False(Juego.Buscar("2").collider.enabled);
			juego.Tirar(3);
			// A player ends with a movable token, but the CPU may already have moved its token to
			// 13, which is 10 plus 3.
			juego.EsperarA(() => Juego.Movible(2, 0) || Juego.Casilla(Juego.Ficha(2, 0)) == 13);
		}
	}

	[Fact]
	public void UnDadoQueNoSePuedeLeerSeVuelveATirar()
	{
		using (Juego juego = Juego.Partida(new int[] {10}, Juego.Nada))
		{
			juego.Ejecutar("drag 2 0,0");
			GameObject dado = Juego.Campo<ControlGame.Dado[]>(Juego.Control, "dados")[2].dado;
			// Putting the die to sleep tilted 45 degrees leaves no face readable, and 0.6 s later
			// it must be moving again.
			dado.rigidbody.Sleep();
			dado.transform.rotation = Quaternion.Euler(45, 0, 0);
			juego.Esperar(0.6f);
			Assert.False(dado.rigidbody.IsSleeping());
			juego.EsperarA(() => Juego.Movible(2, 0));
			// The step gained by the second throw is 7 minus the value Die_d6 reports.
			Assert.Equal(7 - dado.GetComponent<Die_d6>().value, Juego.Destino(2, 0) - 6);
		}
	}

	[Fact]
	public void UnCincoSacaFicha()
	{
		using (Juego juego = Juego.Partida(new int[] {10}, Juego.Nada))
		{
			juego.Tirar(5);
			juego.EsperarA(() => Juego.Turno == 3);
			// The 5 takes token 1 out to start square 5 instead of moving the token on 10, and the
			// turn passes with no drag.
			Assert.Equal(5, Juego.Casilla(Juego.Ficha(2, 1)));
			Assert.Equal(10, Juego.Casilla(Juego.Ficha(2, 0)));
		}
	}

	[Fact]
	public void ElCincoNoSacaSobreElPuentePropioYMueve()
	{
		using (Juego juego = Juego.Partida(new int[] {5, 5}, Juego.Nada))
		{
			juego.Tirar(5);
			juego.EsperarA(() => Juego.Movible(2, 0));
			Assert.True(Juego.Movible(2, 1));
			// With two tokens bridged on start square 5, the third stays home and the 5 may move
			// either bridged token.
			Assert.Null(Juego.Ficha(2, 2).DevuelveCasilla());
		}
	}

	[Fact]
	public void TodasEnCasaSinCincoPasaElTurno()
	{
		using (Juego juego = Juego.Partida(Juego.Nada, new int[] {30}))
		{
			juego.Tirar(3);
			// With no 5 and every token home, nothing can move and blue gets the turn within 3
			// seconds.
			juego.EsperarA(() => Juego.Turno == 3, 3);
			Assert.True(Enumerable.Range(0, 4).All(t => Juego.Ficha(2, t).DevuelveCasilla() == null));
		}
	}

	[Fact]
	public void UnJugadorArrastraSuFichaALaEstrella()
	{
		using (Juego juego = Juego.Partida(new int[] {10}, Juego.Nada))
		{
			juego.Tirar(4);
			juego.EsperarA(() => Juego.Movible(2, 0));
			Vector3 casilla10 = Juego.Buscar("Casilla10").transform.position;
			
			juego.Ejecutar("down FichaAmarilla(Clone)#1");
			GameObject[] estrellas = GameObject.FindGameObjectsWithTag("Estrellita");
			// Pressing the token shows one star, on its only destination, square 14.
			Assert.Equal(new Vector3[] {Juego.Buscar("Casilla14").transform.position}, estrellas.Select(e => e.transform.position));
			juego.Ejecutar("move Casilla20");
			juego.Ejecutar("up");
			juego.Esperar(1);
			// Releasing over square 20, which is no destination, puts the token back on square 10
			// and removes the stars.
			Assert.Equal(10, Juego.Casilla(Juego.Ficha(2, 0)));
			Assert.True(Vector3.Distance(casilla10, Juego.Ficha(2, 0).transform.position) < 0.01f);
			Assert.Empty(GameObject.FindGameObjectsWithTag("Estrellita"));
			
			juego.Mover(2, 0, 14);
			Assert.Equal(14, Juego.Casilla(Juego.Ficha(2, 0)));
			juego.EsperarA(() => Juego.Turno == 3);
		}
	}

	/// <summary>
	/// Red's step r is square r + 38: 40 to 44 captures yellow, 42 to 46 lands on a safe square,
	/// 41 to 45 and 43 to 47 on nothing.
	/// </summary>
	[Theory]
	[InlineData(40, 42, 44)]
	[InlineData(41, 42, 46)]
	[InlineData(41, 43, 45)]
	public void LaCPUPrefiereMatarYLuegoElSeguro(int roja1, int roja2, int esperada)
	{
		using (Juego juego = new Juego())
		{
			Juego.GuardarOpciones(new int[] {1, 2, 0, 2}, new int[4]);
			juego.Reanudar(0, new int[] {roja1, roja2}, Juego.Nada, new int[] {44}, Juego.Nada);
			juego.Tirar(4);
			juego.EsperarA(() => Juego.Turno == 2);
			// A capture is followed by the 20 it earns.
			Assert.Equal(esperada == 44, Juego.Ficha(2, 0).DevuelveCasilla() == null);
			// Without a capture, one of red's two tokens must stand on the expected square; the
			// third case expects 45 even though 47 is also a plain square.
			if (esperada != 44)
				Assert.Contains(esperada, new int[] {Juego.Casilla(Juego.Ficha(0, 0)), Juego.Casilla(Juego.Ficha(0, 1))});
		}
	}

	[Fact]
	public void CadaPasoSuenaUnaVozYLaRuletaSenyalaAQuienTira()
	{
		using (Juego juego = new Juego())
		{
			Juego.GuardarOpciones(new int[] {1, 2, 1, 1}, new int[4]);
			juego.Reanudar(0, new int[] {40}, Juego.Nada, new int[] {10}, new int[] {30});
			Vector3[] angulos = {new Vector3(0, 45, 0), new Vector3(0, -45, 0), new Vector3(0, -135, 0), new Vector3(0, -225, 0)};
			Transform ruleta = Juego.Buscar("Rodaoret").transform;
			juego.salida.GetStringBuilder().Clear();
			foreach (int siguiente in new int[] {2, 3, 0})
			{
				juego.Tirar(3);
				// Green is empty, so turns go 0, 2, 3, 0, and the loop expects 2, 3 and then 0.
				juego.EsperarA(() => Juego.Turno == siguiente);
				juego.Esperar(1.1f);
				Assert.True(Quaternion.Angle(ruleta.rotation, Quaternion.Euler(angulos[siguiente])) < 1);
			}
			string[] sonidos = juego.salida.ToString().Split('\n').Where(l => l.StartsWith("sound: ") && !l.StartsWith("sound: dado")).ToArray();
			// One of these voice lines at 0.5 is expected for each of the three moves.
			Assert.Equal(3, sonidos.Count(l => l.StartsWith("sound: 01-voz 0.5") || l.StartsWith("sound: 12-voz 0.5") || l.StartsWith("sound: 13-voz 0.5")));
		}
	}

	[Fact]
	public void UnaPartidaEntreCPUsLlegaAlFinal()
	{
		using (Juego juego = new Juego())
		{
			Juego.GuardarOpciones(new int[] {1, 1, 1, 1}, new int[4]);
			juego.Cargar("TestDice");
			// EsperarA steps 1/60 s at a time, so 3000 s allows up to 180000 steps for four CPUs
			// to finish.
			juego.EsperarA(() => EtceteraAndroid.OpenAlert != null, 3000);
			Assert.Equal("Good game!", EtceteraAndroid.OpenAlert[0]);
			int[] metas = {84, 92, 76, 100};
			// At least one seat has all four tokens on its goal square: red 84, green 92, yellow
			// 76 or blue 100.
			Assert.Contains(Enumerable.Range(0, 4), j => Enumerable.Range(0, 4).All(t => Juego.Casilla(Juego.Ficha(j, t)) == metas[j]));
			Assert.Equal(0, Engine.Errors);
		}
	}
}
