using UnityEngine;

/// <summary>
/// Match options read back from the menu's saved ints, the player and dice types of each seat, the
/// drag flag, and the language and screen factors.
/// </summary>
public static class Global
{
	static bool puentesMulticolor;
	static bool dosDados;
	static bool primeraFichaFuera;
	static bool juegoPorEquipos;
	static bool autoTirar;
	static bool sieteVale12;
	static int[] tipoDeJugador = new int[4];
	static int[] tipoDeDado = new int[4];
	static bool moviendoFicha;

	// Each option is saved by the menu as the toggle's state; any state but 0 turns it on.
	public static void SetPuentesmulticolor(int valor)
	{
		puentesMulticolor = valor != 0;
	}

	public static bool GetPuentesmulticolor()
	{
		return puentesMulticolor;
	}

	public static void SetDosDados(int valor)
	{
		dosDados = valor != 0;
	}

	public static bool GetDosDados()
	{
		return dosDados;
	}

	public static void SetPrimeraFichaFuera(int valor)
	{
		primeraFichaFuera = valor != 0;
	}

	public static bool GetPrimeraFichaFuera()
	{
		return primeraFichaFuera;
	}

	public static void SetJuegoPorEquipos(int valor)
	{
		juegoPorEquipos = valor != 0;
	}

	public static bool GetJuegoPorEquipos()
	{
		return juegoPorEquipos;
	}

	public static void SetAutoTirar(int valor)
	{
		autoTirar = valor != 0;
	}

	public static bool GetAutoTirar()
	{
		return autoTirar;
	}

	public static void SetSieteVale12(int valor)
	{
		sieteVale12 = valor != 0;
	}

	public static bool GetSieteVale12()
	{
		return sieteVale12;
	}

	/// <summary>
	/// tipo 0 player, 1 CPU, 2 empty seat; jugador is the seat, 0 to 3.
	/// </summary>
	public static void SetTipoDeJugador(int tipo, int jugador)
	{
		tipoDeJugador[jugador] = tipo;
	}

	public static int GetTipoDeJugador(int jugador)
	{
		return tipoDeJugador[jugador];
	}

	public static void SetTipoDeDado(int tipo, int jugador)
	{
		tipoDeDado[jugador] = tipo;
	}

	public static int GetTipoDeDado(int jugador)
	{
		return tipoDeDado[jugador];
	}

	/// <summary>
	/// Set while a token is dragged, so that only one moves at a time.
	/// </summary>
	public static void SetMoviendoFicha(bool valor)
	{
		moviendoFicha = valor;
	}

	public static bool GetMoviendoFicha()
	{
		return moviendoFicha;
	}

	public static string GetIdioma()
	{
		if (Application.systemLanguage == SystemLanguage.Spanish)
		{
			return "es";
		}
		if (Application.systemLanguage == SystemLanguage.Catalan)
		{
			return "ca";
		}
		return "en";
	}

	/// <summary>
	/// How much taller the screen is for its width than the 4:3 design: 1024x1024 gives 1.33. A
	/// wider screen gives 1.
	/// </summary>
	public static float GetScaleHeight()
	{
		return Mathf.Max(1f, (float)Screen.height / Screen.width / 0.75f);
	}

	/// <summary>
	/// The seconds a tween or wait of that base time lasts; the game has no speed setting.
	/// </summary>
	public static float CalcularTiempoReal(float tiempo)
	{
		return tiempo;
	}
}
