using UnityEngine;

/// <summary>
/// The scenes that the scripts load by name, built as code: the objects, names, tags and fields
/// that the scripts look up, the plainest that let them run.
/// </summary>
public static partial class Escenas
{
	public static void Registrar()
	{
		Engine.Build(Prefabs.Registrar);
		Engine.RegisterScene("Title", Titulo);
		Engine.RegisterScene("TestDice", Partida);
		Engine.RegisterScene("NewTitle", NuevoTitulo);
	}

	public static GameObject Objeto(string nombre, float x, float y, float z, Transform padre)
	{
		GameObject go = new GameObject(nombre);
		go.transform.parent = padre;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	public static Collider Caja(GameObject go, float ancho, float alto, bool trigger)
	{
		Collider caja = go.AddComponent<Collider>();
		caja.size = new Vector2(ancho, alto);
		caja.isTrigger = trigger;
		return caja;
	}

	public static GameObject Texto(string nombre, string texto, float x, float y, float z, Transform padre)
	{
		GameObject go = Objeto(nombre, x, y, z, padre);
		go.AddComponent<SpriteText>().Text = texto;
		go.AddComponent<Renderer>();
		return go;
	}

	static Camera Camara(string nombre, string tag, float x, float y, float z, float tamanyo, Transform padre)
	{
		GameObject go = Objeto(nombre, x, y, z, padre);
		go.tag = tag;
		Camera camara = go.AddComponent<Camera>();
		camara.orthographicSize = tamanyo;
		return camara;
	}

	// The board: arms of three lanes and eight rows, 1.2 a row from 3.6 out; lanes 2.4 apart.
	const float fila = 1.2f;
	const float carril = 2.4f;

	static float Fila(int numero)
	{
		return 3.6f + (numero - 0.5f) * fila;
	}

	/// <summary>
	/// Where square n lies. The ring of 68 runs counterclockwise, seventeen squares a quarter: in
	/// along an arm's left lane, out along the next arm's right lane, across its end (17, 34, 51,
	/// 68). Each arm's middle lane is a corridor ending in a goal by the centre. The squares of the
	/// north and south arms lie across them, horizontal.
	/// </summary>
	static Vector3 PosicionCasilla(int n, out bool horizontal)
	{
		// Arms south, east, north, west, by the direction that leads out of the centre.
		int[] ejeX = {0, 1, 0, -1};
		int[] ejeY = {-1, 0, 1, 0};
		int brazo;
		float lado = 0;
		float distancia;
		if (n <= 68)
		{
			int k = (n - 1) % 17;
			brazo = (n - 1) / 17;
			if (k < 8)
			{
				lado = carril;
				distancia = Fila(8 - k);
			}
			else
			{
				brazo = (brazo + 1) % 4;
				lado = k < 16 ? -carril : 0;
				distancia = Fila(k < 16 ? k - 7 : 8);
			}
		}
		else
		{
			// Corridors 69-76 south, 77-84 north, 85-92 west, 93-100 east.
			int[] brazos = {0, 2, 3, 1};
			int k = (n - 69) % 8;
			brazo = brazos[(n - 69) / 8];
			distancia = k < 7 ? Fila(7 - k) : carril;
		}
		horizontal = ejeX[brazo] == 0;
		// lado is measured to the left of the outward direction.
		return new Vector3(ejeX[brazo] * distancia - ejeY[brazo] * lado, ejeY[brazo] * distancia + ejeX[brazo] * lado, 0);
	}

	/// <summary>
	/// "TestDice": the match. Houses 0 red top left, 1 green bottom left, 2 yellow bottom right and
	/// 3 blue top right; squares named Casilla1 to Casilla100.
	/// </summary>
	public static void Partida()
	{
		Camera principal = Camara("Main Camera", "MainCamera", 0, 0, -100, 15, null);
		Objeto("Fondo", 0, 0, 100, principal.transform);
		Camara("SecondCamera", "SecondCamera", 0, 0, -100, 15, null);
		
		GameObject audio = Objeto("AudioManager", 0, 0, 0, null);
		audio.tag = "AudioManager";
		audio.AddComponent<AudioSource>();
		audio.AddComponent<MyAudioManager>();
		
		GameObject rodaoret = Objeto("Rodaoret", 0, 0, -1, null);
		rodaoret.tag = "Rodaoret";
		rodaoret.AddComponent<Renderer>();
		rodaoret.AddComponent<RodaoretScript>();
		
		GameObject avisos = Objeto("GestorAvisos", 0, 0, 0, null);
		avisos.AddComponent<AvisosScript>();
		GameObject control = Objeto("ControlGame", 0, 0, 0, null);
		control.tag = "Script";
		ControlGame controlGame = control.AddComponent<ControlGame>();
		controlGame.colores = new Color[] {Color.red, Color.green, Color.yellow, Color.blue};
		controlGame.GestorAvisos = avisos;
		
		// The pause panel lies apart, seen only by its own camera: the pause button at the
		// right edge; "superior" (its text and yes and no buttons) slides in from the right.
		Camara("CamaraPausa", "Untagged", 14.6f, 0, -1000, 9.6f, null).farClipPlane = 200;
		GameObject superior = Objeto("PanelSuperior", 27.2f, 0, -900, null);
		GameObject texto = Texto("TextoSuperior", "", 1, 3, 0, superior.transform);
		GameObject si = Boton("Si", 1, 0, superior.transform);
		GameObject no = Boton("No", 1, -3, superior.transform);
		si.AddComponent<UIButton>().Text = "Si";
		no.AddComponent<UIButton>().Text = "No";
		GameObject inferior = Objeto("PanelInferior", 2, 0, -900, null);
		inferior.AddComponent<Renderer>();
		GameObject botonPausa = Boton("PauseButton", 25.5f, 8, null);
		botonPausa.transform.position = new Vector3(25.5f, 8, -900);
		UIButton pausa = botonPausa.AddComponent<UIButton>();
		pausa.Text = "II";
		PauseButtonScript pauseButtonScript = Objeto("Pausa", 0, 0, 0, null).AddComponent<PauseButtonScript>();
		pauseButtonScript.superior = superior;
		pauseButtonScript.inferior = inferior;
		pauseButtonScript.PauseButton = botonPausa;
		pauseButtonScript.TextoSuperiorContenedor = texto;
		pauseButtonScript.botonSiContenedor = si;
		pauseButtonScript.botonNoContenedor = no;
		pauseButtonScript.ControlGameOb = control;
		pausa.methodToInvoke = "PauseMenu";
		pausa.scriptWithMethodToInvoke = pauseButtonScript;
		
		float[] casaX = {-10, -10, 10, 10};
		float[] casaY = {9, -9, -9, 9};
		for (int i = 0; i < 4; i++)
		{
			GameObject casa = Objeto(i.ToString(), casaX[i], casaY[i], 0, null);
			casa.tag = "Casa";
			casa.AddComponent<Renderer>();
			casa.AddComponent<CasaScript>();
			Caja(casa, 9, 8, false).enabled = false;
		}
		
		for (int n = 1; n <= 100; n++)
		{
			bool horizontal;
			Vector3 posicion = PosicionCasilla(n, out horizontal);
			GameObject casilla = Objeto("Casilla" + n, posicion.x, posicion.y, 0, null);
			casilla.tag = "Casilla";
			CasillaScript script = casilla.AddComponent<CasillaScript>();
			script.numero = n;
			script.horizontal = horizontal;
			script.meta = n == 76 || n == 84 || n == 92 || n == 100;
			script.seguro = n <= 68 && (n % 17 == 0 || n % 17 == 5 || n % 17 == 12);
			Caja(casilla, horizontal ? 2 * fila : fila, horizontal ? fila : 2 * fila, true);
		}
	}
}
