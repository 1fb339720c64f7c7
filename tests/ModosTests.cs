/*
 * Two-dice and team rules are checked on resumed matches. DosDados sets up yellow, a player,
 * against blue, the CPU, with Super Parchís on and yellow in turn, while the team tests choose
 * their own seats. With two dice a token holds three destination steps, which Destinos reads in
 * the order first die, second die, sum; 0 marks a choice that is not open.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Two dice ("Super Parchís") and team play; yellow's step r is square r + 4.
/// </summary>
public class ModosTests
{
	static int[] Destinos(int t)
	{
		Ficha ficha = Juego.Ficha(2, t);
		// For a token on square 10 (step 6) after throws of 3 and 4, this reads 9, 10, 13.
		return new string[] {"CasillaDeDestino", "CasillaDeDestino2", "CasillaDeDestino3"}.Select(c => Juego.Campo<int>(ficha, c)).ToArray();
	}

	static Juego DosDados(params int[][] casillas)
	{
		Juego juego = new Juego();
		Juego.GuardarOpciones(new int[] {2, 2, 0, 1}, new int[4], superParchis: 1);
		juego.Reanudar(2, casillas);
		return juego;
	}

	[Fact]
	public void LosCompanyerosNoSeMatan()
	{
		using (Juego juego = new Juego())
		{
			Juego.GuardarOpciones(new int[] {1, 1, 0, 1}, new int[4], equipos: 1);
			juego.Reanudar(2, new int[] {14}, new int[] {60}, new int[] {10}, new int[] {30});
			juego.Tirar(4);
			juego.EsperarA(() => Juego.Movible(2, 0));
			juego.Mover(2, 0, 14);
			juego.EsperarA(() => Juego.Turno == 3);
			// Red and yellow are partners, so the red token on 14 stays, and the turn passes to
			// blue with no 20 earned.
			Assert.Equal(14, Juego.Casilla(Juego.Ficha(0, 0)));
			Assert.Equal(14, Juego.Casilla(Juego.Ficha(2, 0)));
		}
	}

	[Fact]
	public void ConDosDadosSeMueveUnoUOtroOLaSuma()
	{
		using (Juego juego = DosDados(Juego.Nada, Juego.Nada, new int[] {10}, Juego.Nada))
		{
			juego.Tirar(3, 4);
			juego.EsperarA(() => Juego.Movible(2, 0));
			Assert.Equal(new int[] {6 + 3, 6 + 4, 6 + 7}, Destinos(0));
			juego.Ejecutar("down FichaAmarilla(Clone)#1");
			Assert.Equal(3, GameObject.FindGameObjectsWithTag("Estrellita").Length);
			// Square 13 is step 9, the first die's slot, so only the second die stays open, now
			// counted from step 9.
			juego.Ejecutar("move Casilla13");
			juego.Ejecutar("up");
			juego.EsperarA(() => Juego.Movible(2, 0));
			Assert.Equal(new int[] {0, 9 + 4, 0}, Destinos(0));
			juego.Mover(2, 0, 17);
			juego.EsperarA(() => Juego.Turno == 3);
			Assert.Equal(17, Juego.Casilla(Juego.Ficha(2, 0)));
		}
	}

	[Fact]
	public void SinEleccionSeVaAlSeguroDelSegundoDado()
	{
		using (Juego juego = DosDados(Juego.Nada, Juego.Nada, new int[] {10}, Juego.Nada))
		{
			juego.Tirar(3, 2);
			juego.EsperarA(() => Juego.Movible(2, 0));
			// Called directly, as when no choice is made, the token takes the second die to square
			// 12, a safe square, rather than square 13.
			Juego.Ficha(2, 0).MoverACasillaDeDestinoDosDados();
			// The second slot turning 0 marks that move as done.
			juego.EsperarA(() => Destinos(0)[1] == 0);
			Assert.Equal(12, Juego.Casilla(Juego.Ficha(2, 0)));
			Assert.Equal(new int[] {8 + 3, 0, 0}, Destinos(0));
		}
	}

	[Fact]
	public void DosCincosSacanDosFichasYLosDoblesRepiten()
	{
		using (Juego juego = DosDados(Juego.Nada, Juego.Nada, Juego.Nada, Juego.Nada))
		{
			juego.Tirar(5, 5);
			juego.EsperarA(() => Juego.Control.state == ControlGame.State.TirarDado);
			// Doubles keep the turn: both 5s take out two tokens, and yellow throws again.
			Assert.Equal(2, Juego.Turno);
			Assert.Equal(new int[] {5, 5, 0, 0}, Enumerable.Range(0, 4).Select(t => Juego.Casilla(Juego.Ficha(2, t))));
		}
	}

	[Fact]
	public void TrasDoblesSinFichasEnCasaCuentanLasCarasDeAbajo()
	{
		using (Juego juego = DosDados(Juego.Nada, Juego.Nada, new int[] {10, 20, 30, 40}, Juego.Nada))
		{
			juego.Tirar(2, 2);
			juego.EsperarA(() => Juego.Movible(2, 0));
			juego.Mover(2, 0, 12);
			juego.EsperarA(() => Juego.Movible(2, 0));
			juego.Mover(2, 0, 14);
			juego.EsperarA(() => Juego.Movible(2, 0));
			// Once both 2s are spent with no token home, the bottom faces count: a 2's opposite
			// face is 5, so 5, 5 and 10 are open from step 10.
			Assert.Equal(new int[] {10 + 5, 10 + 5, 10 + 10}, Destinos(0));
			Assert.Equal(2, Juego.Turno);
		}
	}

	[Fact]
	public void LosTercerosDoblesMandanACasaLaUltimaMovida()
	{
		using (Juego juego = DosDados(Juego.Nada, Juego.Nada, new int[] {10, 30}, Juego.Nada))
		{
			for (int i = 0; i < 2; i++)
			{
				juego.Tirar(1, 1);
				juego.EsperarA(() => Juego.Movible(2, 0));
				// Each double of 1s moves token 0 by 2: to square 12, then to 14.
				juego.Mover(2, 0, 12 + 2 * i);
			}
			juego.Tirar(1, 1);
			juego.EsperarA(() => Juego.Turno == 3);
			// The third doubles send the last moved token home, leave the other token on 30 and
			// end the turn.
			Assert.Null(Juego.Ficha(2, 0).DevuelveCasilla());
			Assert.Equal(30, Juego.Casilla(Juego.Ficha(2, 1)));
		}
	}

	[Fact]
	public void ElPremioOcupaElHuecoDeUnDado()
	{
		using (Juego juego = DosDados(Juego.Nada, Juego.Nada, new int[] {10, 30}, new int[] {14}))
		{
			juego.Tirar(4, 3);
			juego.EsperarA(() => Juego.Movible(2, 0));
			juego.Mover(2, 0, 14);
			juego.EsperarA(() => Juego.Movible(2, 1));
			// The capture's 20 fills the second slot, counted from step 26, while the 3 waits.
			Assert.Equal(new int[] {0, 26 + 20, 0}, Destinos(1));
			juego.Mover(2, 1, 50);
			juego.EsperarA(() => Juego.Movible(2, 1));
			// Square 50 is step 46, and the unused 3 then takes the same second slot.
			Assert.Equal(new int[] {0, 46 + 3, 0}, Destinos(1));
		}
	}

	[Fact]
	public void QuienAcabaJuegaConLasFichasDeSuCompanyero()
	{
		using (Juego juego = new Juego())
		{
			Juego.GuardarOpciones(new int[] {1, 1, 0, 1}, new int[4], equipos: 1);
			juego.Reanudar(2, new int[] {40}, new int[] {60}, new int[] {76, 76, 76, 74}, new int[] {30});
			juego.Tirar(2);
			juego.EsperarA(() => Juego.Movible(2, 3));
			juego.Mover(2, 3, 76);
			// Yellow's last token reaches 76, and yellow's turn carries on with partner red's
			// tokens.
			juego.EsperarA(() => Juego.Movible(0, 0));
			Assert.Equal(2, Juego.Turno);
			// Red's step is its square minus 38, so square 40 is step 2, plus the 10 earned for
			// reaching the goal.
			Assert.Equal(2 + 10, Juego.Campo<int>(Juego.Ficha(0, 0), "CasillaDeDestino"));
		}
	}

	[Fact]
	public void GanaElEquipoCuandoAcabanLosDos()
	{
		using (Juego juego = new Juego())
		{
			Juego.GuardarOpciones(new int[] {1, 1, 1, 1}, new int[4], equipos: 1);
			juego.Reanudar(0, new int[] {84, 84, 84, 82}, new int[] {60}, new int[] {76, 76, 76, 76}, new int[] {30});
			juego.Tirar(2);
			juego.EsperarA(() => EtceteraAndroid.OpenAlert != null);
			// Red finishing while yellow is already home wins for the team and clears the saved
			// match flag; answering Ok goes back to Title.
			Assert.Equal(new string[] {"Yellow-Red team wins!", "Press 'Ok' to go back to title", "Ok"}, EtceteraAndroid.OpenAlert);
			Assert.False(EasySave.loadBool("PartidaGuardada"));
			juego.Ejecutar("answer Ok");
			juego.Esperar(0.1f);
			Assert.Equal("Title", Engine.CurrentScene);
		}
	}
}
