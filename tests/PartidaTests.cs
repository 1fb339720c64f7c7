/*
 * Loads TestDice from saved options with no saved match and checks the starting board. All 16
 * tokens must sit at their houses, each seat's die must be in its place, a non-empty seat must be
 * about to throw, and the CPU labels must stand at two fixed spots.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PartidaTests
{
	[Fact]
	public void LaPartidaSeMontaConLasOpcionesGuardadas()
	{
		using (Juego juego = new Juego())
		{
			Juego.GuardarOpciones(new int[] {1, 2, 0, 1}, new int[] {1, 3, 5, 6});
			juego.Cargar("TestDice");
			
			Ficha[] fichas = UnityEngine.Object.FindObjectsOfType(typeof(Ficha)).Cast<Ficha>().ToArray();
			Assert.Equal(16, fichas.Length);
			string[] casas = {"0", "1", "2", "3"};
			foreach (Ficha ficha in fichas)
			{
				Assert.Null(ficha.DevuelveCasilla());
				Vector3 casa = Juego.Buscar(casas[ficha.GetJugador()]).transform.position;
				Assert.True(Vector3.Distance(ficha.transform.position, casa) < 3);
				// Green is empty, so its tokens exist but are not drawn.
				Assert.Equal(ficha.GetJugador() != 1, ficha.renderer.enabled);
			}
			string[] dados = {"PuntosRojo", "NumerosVerde", "NumerosNegro", "PuntosLove"};
			for (int i = 0; i < 4; i++)
				Assert.Equal(Juego.Control.CrearPosicionDentroDeCasaParaDado(i), Juego.Buscar(dados[i] + "(Clone)").transform.position);
			
			juego.Esperar(4.2f);
			int turno = Juego.Campo<int>(Juego.Control, "TurnoJugador");
			// Any seat but empty green may start.
			Assert.Contains(turno, new int[] {0, 2, 3});
			Assert.Equal(ControlGame.State.TirarDado, Juego.Control.state);
			Vector3[] carteles = UnityEngine.Object.FindObjectsOfType(typeof(SpriteText)).Cast<SpriteText>().Where(t => t.Text == "CPU").Select(t => t.transform.position).ToArray();
			// Two labels appear, one for each of the two CPU seats, red and blue.
			Assert.Equal(new Vector3[] {new Vector3(-13.34f, 10f, 0f), new Vector3(13.34f, 10f, 0f)}, carteles);
			Assert.Equal(0, Engine.Errors);
		}
	}
}
