/*
 * Each test resumes a match with Juego.Partida in yellow's turn and throws chosen faces. It then
 * checks squares, which tokens may move, Destino steps (yellow's square minus 4) and sounds.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules a single-die match rests on; yellow (a player) against blue (the CPU).
/// </summary>
public class ReglasTests
{
	[Fact]
	public void MatarMandaLaVictimaACasaYCuenta20()
	{
		using (Juego juego = Juego.Partida(new int[] {10, 30}, new int[] {14}))
		{
			juego.Tirar(4);
			juego.EsperarA(() => Juego.Movible(2, 0));
			juego.Mover(2, 0, 14);
			juego.EsperarA(() => Juego.Movible(2, 1));
			Assert.Null(Juego.Ficha(3, 0).DevuelveCasilla());
			Assert.True(Vector3.Distance(Juego.Ficha(3, 0).transform.position, Juego.Buscar("3").transform.position) < 3);
			// The captured blue token goes back near its house, and the 20 it earns puts token 1
			// at step 26 plus 20.
			Assert.Equal(26 + 20, Juego.Destino(2, 1));
			Assert.Contains("sound: 03-captura", juego.salida.ToString());
		}
	}

	[Fact]
	public void EnUnSeguroNoSeMata()
	{
		using (Juego juego = Juego.Partida(new int[] {8}, new int[] {12}))
		{
			juego.Tirar(4);
			juego.EsperarA(() => Juego.Movible(2, 0));
			juego.Mover(2, 0, 12);
			juego.EsperarA(() => Juego.Turno == 3);
			// Square 12 is safe: both tokens share it, and the turn passes with no 20 earned.
			Assert.Equal(12, Juego.Casilla(Juego.Ficha(3, 0)));
			Assert.Equal(12, Juego.Casilla(Juego.Ficha(2, 0)));
		}
	}

	[Fact]
	public void AlSalirSeMataALaUltimaQueLlegoALaSalida()
	{
		using (Juego juego = new Juego())
		{
			Juego.GuardarOpciones(new int[] {1, 2, 0, 1}, new int[4]);
			juego.Reanudar(2, new int[] {5}, Juego.Nada, new int[] {30}, new int[] {5});
			juego.Tirar(5);
			juego.EsperarA(() => Juego.Movible(2, 0));
			// The 5 takes token 1 out onto square 5, sending blue home but not red. The 20 goes to
			// the token on 30, which is step 26.
			Assert.Equal(26 + 20, Juego.Destino(2, 0));
			Assert.Equal(5, Juego.Casilla(Juego.Ficha(2, 1)));
			Assert.Equal(5, Juego.Casilla(Juego.Ficha(0, 0)));
			Assert.Null(Juego.Ficha(3, 0).DevuelveCasilla());
		}
	}

	[Fact]
	public void UnPuenteNoSeCruza()
	{
		using (Juego juego = Juego.Partida(new int[] {5}, new int[] {8, 8}))
		{
			juego.Tirar(4);
			// Blue's bridge on 8 blocks a 4 from square 5, so nothing moves and blue gets the
			// turn.
			juego.EsperarA(() => Juego.Turno == 3, 3);
			Assert.Equal(5, Juego.Casilla(Juego.Ficha(2, 0)));
		}
	}

	[Fact]
	public void ConUnSeisHayQueAbrirElPuente()
	{
		using (Juego juego = Juego.Partida(new int[] {10, 10, 20}, Juego.Nada))
		{
			juego.Tirar(6);
			juego.EsperarA(() => Juego.Movible(2, 0));
			Assert.True(Juego.Movible(2, 1));
			// A 6 with a bridge standing forces a move of one of the bridged tokens, from step 6
			// to step 12.
			Assert.False(Juego.Movible(2, 2));
			Assert.Equal(6 + 6, Juego.Destino(2, 0));
		}
	}

	[Theory]
	[InlineData(0, 7)]
	[InlineData(1, 12)]
	public void SinFichasEnCasaElSeisCuenta7O12(int seisCuenta7, int cuenta)
	{
		using (Juego juego = Juego.Partida(new int[] {10, 20, 30, 40}, Juego.Nada, seisCuenta7))
		{
			juego.Tirar(6);
			juego.EsperarA(() => Juego.Movible(2, 0));
			// With every token out, a 6 counts 7 when the option is 0 and 12 when it is 1.
			Assert.Equal(6 + cuenta, Juego.Destino(2, 0));
		}
	}

	[Theory]
	[InlineData(3, false)]
	public void ElPasilloSeAcabaJusto(int valor, bool llega)
	{
		using (Juego juego = Juego.Partida(new int[] {74, 10}, Juego.Nada))
		{
			juego.Tirar(valor);
			juego.EsperarA(() => Juego.Movible(2, 1));
			// From 74, a 3 would pass the goal at 76, so only token 1 may move.
			Assert.Equal(llega, Juego.Movible(2, 0));
		}
	}

	[Fact]
	public void LaMetaCuenta10()
	{
		using (Juego juego = Juego.Partida(new int[] {74, 10}, Juego.Nada))
		{
			juego.Tirar(2);
			juego.EsperarA(() => Juego.Movible(2, 0));
			juego.Mover(2, 0, 76);
			juego.EsperarA(() => Juego.Movible(2, 1));
			Assert.Equal(76, Juego.Casilla(Juego.Ficha(2, 0)));
			// Reaching the goal earns 10, which token 1 plays from step 6.
			Assert.Equal(6 + 10, Juego.Destino(2, 1));
			Assert.Contains("sound: 09-meta", juego.salida.ToString());
		}
	}

	[Fact]
	public void ElTercerSeisMandaACasaLaUltimaMovida()
	{
		using (Juego juego = Juego.Partida(new int[] {10, 30}, Juego.Nada))
		{
			juego.Tirar(6);
			juego.EsperarA(() => Juego.Movible(2, 0));
			juego.Mover(2, 0, 16);
			juego.Tirar(6);
			juego.EsperarA(() => Juego.Movible(2, 0));
			juego.Mover(2, 0, 22);
			juego.Tirar(6);
			// On the third 6 in a row, the token last moved, now on 22, goes home, and the one on
			// 30 stays.
			juego.EsperarA(() => Juego.Turno == 3);
			Assert.Null(Juego.Ficha(2, 0).DevuelveCasilla());
			Assert.Equal(30, Juego.Casilla(Juego.Ficha(2, 1)));
		}
	}
}
