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

	static readonly string[] fichas = {"FichaRoja", "FichaVerde", "FichaAmarilla", "FichaAzul"};

	/// <summary>
	/// Token t (0 to 3) of a seat.
	/// </summary>
	public static Ficha Ficha(int jugador, int t)
	{
		return Buscar(fichas[jugador] + "(Clone)#" + (t + 1)).GetComponent<Ficha>();
	}

	public static readonly int[] Nada = new int[0];

	/// <summary>
	/// Yellow a player against blue the CPU, red and green empty.
	/// </summary>
	public static readonly int[] AmarilloContraAzul = {2, 2, 0, 1};

	/// <summary>
	/// A match of yellow against blue, resumed with their tokens on the squares given.
	/// </summary>
	public static Juego Partida(int[] amarillas, int[] azules, int seisCuenta7 = 0, string idioma = "en_US.UTF-8")
	{
		Juego juego = new Juego(idioma);
		GuardarOpciones(AmarilloContraAzul, new int[4], seisCuenta7: seisCuenta7);
		juego.Reanudar(2, Nada, Nada, amarillas, azules);
		return juego;
	}

	public static bool Movible(int jugador, int t) { return Ficha(jugador, t).collider.enabled; }

	public static int Destino(int jugador, int t) { return Campo<int>(Ficha(jugador, t), "CasillaDeDestino"); }

	public static int Turno { get { return Campo<int>(Control, "TurnoJugador"); } }

	public static int Casilla(Ficha ficha) { return ficha.DevuelveCasilla() == null ? 0 : ficha.DevuelveCasilla().numero; }

	/// <summary>
	/// Saves a match as GuardarPartida does, each seat's tokens on the squares given (0 at home),
	/// and resumes it until the seat in turn is to throw.
	/// </summary>
	public void Reanudar(int turno, params int[][] casillas)
	{
		int[] posiciones = new int[16];
		int[] duenyos = new int[16];
		for (int i = 0; i < 16; i++)
		{
			duenyos[i] = i % 4;
			posiciones[i] = i / 4 < casillas[i % 4].Length ? casillas[i % 4][i / 4] : 0;
		}
		EasySave.save(posiciones, "PosicionesCasillas");
		EasySave.save(duenyos, "NumeroJugador");
		EasySave.saveInt(turno, "TurnoJugador");
		EasySave.saveBool(true, "PartidaGuardada");
		Cargar("TestDice");
		EsperarA(() => Control.state == ControlGame.State.TirarDado);
	}

	public void EsperarA(Func<bool> condicion, float maximo = 30)
	{
		for (int i = 0; i < maximo * 60 && !condicion(); i++)
			Esperar(1 / 60f);
		Assert.True(condicion());
	}

	// The die's rotation that leaves each face, 1 to 6, toward the camera.
	static readonly Vector3[] caras = {Vector3.zero, new Vector3(0, 90, 0), new Vector3(-90, 0, 0), new Vector3(180, 0, 0), Vector3.zero, new Vector3(90, 0, 0), new Vector3(0, -90, 0)};

	/// <summary>
	/// Lets the seat in turn throw, dragging its house when a player's is to be dragged, and has
	/// the dice land showing the faces given; returns once they are read.
	/// </summary>
	public void Tirar(params int[] valores)
	{
		EsperarA(() => Control.state == ControlGame.State.TirarDado);
		int turno = Turno;
		if (Buscar(turno.ToString()).collider.enabled)
			Ejecutar("drag " + turno + " 0,0");
		Func<ControlGame.Dado> dado = () => Campo<ControlGame.Dado[]>(Control, "dados")[turno];
		EsperarA(() => !dado().dado.rigidbody.isKinematic && !dado().dado.rigidbody.IsSleeping());
		GameObject[] lanzados = {dado().dado, dado().dado2};
		for (int i = 0; i < valores.Length; i++)
		{
			lanzados[i].transform.rotation = Quaternion.Euler(caras[valores[i]]);
			lanzados[i].rigidbody.angularVelocity = Vector3.zero;
		}
		EsperarA(() => lanzados[0].rigidbody.isKinematic);
	}

	/// <summary>
	/// Drags token t of a seat onto a square.
	/// </summary>
	public void Mover(int jugador, int t, int casilla)
	{
		Ejecutar("drag " + fichas[jugador] + "(Clone)#" + (t + 1) + " Casilla" + casilla);
	}

	public static ControlGame Control { get { return Buscar("ControlGame").GetComponent<ControlGame>(); } }

	public void Dispose()
	{
		Console.SetOut(consola);
		if (Directory.Exists(carpeta))
			Directory.Delete(carpeta, true);
	}
}
