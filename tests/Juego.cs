using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Sets a test up as a new player's machine: its own save folder, a language, a fixed random seed
/// and the console captured; then drives the scenes through the example's commands.
/// </summary>
public class Juego : IDisposable
{
	static bool registrado;
	readonly string carpeta = Path.Combine(Path.GetTempPath(), "parchis-" + Guid.NewGuid());
	readonly TextWriter consola = Console.Out;
	public readonly StringWriter salida = new StringWriter();
	public readonly Mando mando = new Mando();

	public Juego(string idioma = "en_US.UTF-8")
	{
		if (!registrado)
		{
			Escenas.Registrar();
			registrado = true;
		}
		Application.persistentDataPath = carpeta;
		Environment.SetEnvironmentVariable("LC_ALL", null);
		Environment.SetEnvironmentVariable("LANG", idioma);
		UnityEngine.Random.seed = 7;
		EtceteraAndroid.OpenAlert = null;
		Global.SetMoviendoFicha(false);
		Engine.Errors = 0;
		Engine.QuitRequested = false;
		Console.SetOut(salida);
	}

	/// <summary>
	/// Saves the options as the menu's start button does: player types 0 player, 1 CPU, 2 empty,
	/// and dice types, red, green, yellow, blue.
	/// </summary>
	public static void GuardarOpciones(int[] jugadores, int[] dados, int superParchis = 0, int equipos = 0, int primeraFuera = 0, int autoTirar = 0, int seisCuenta7 = 0, int puentes = 0)
	{
		EasySave.save(jugadores, "TipoDeJugador");
		EasySave.save(dados, "TipoDeDado");
		EasySave.saveInt(puentes, "PuentesMulticolor");
		EasySave.saveInt(primeraFuera, "PrimeraFichaFuera");
		EasySave.saveInt(superParchis, "SuperParchis");
		EasySave.saveInt(equipos, "JuegoPorEquipos");
		EasySave.saveInt(autoTirar, "Autotirar");
		EasySave.saveInt(seisCuenta7, "seisCuenta7");
		EasySave.saveBool(false, "PartidaGuardada");
	}

	public void Cargar(string escena)
	{
		Engine.LoadScene(escena);
		mando.Esperar(0.05f);
	}

	public void Esperar(float segundos) { mando.Esperar(segundos); }

	public void Ejecutar(string comando) { mando.Ejecutar(comando); }

	public static GameObject Buscar(string nombre) { return Mando.Buscar(nombre); }

	public static T Campo<T>(object objeto, string nombre)
	{
		return (T)objeto.GetType().GetField(nombre, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(objeto);
	}

	public static ControlGame Control { get { return Buscar("ControlGame").GetComponent<ControlGame>(); } }

	public void Dispose()
	{
		Console.SetOut(consola);
		if (Directory.Exists(carpeta))
			Directory.Delete(carpeta, true);
	}
}
