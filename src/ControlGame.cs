/*
 * Runs a four-seat parchís-style board game: it builds the board paths, pieces and dice at
 * startup, then drives every turn through a chain of coroutine states. NextState starts the
 * coroutine whose name is the current State plus "State". Each state coroutine sets the next
 * state, either directly or through SiguienteTurno, and then calls NextState again, so control
 * cycles through CargarPartida, TirarDado, ComprobarCinco, CalcularPosiciones, MoverFicha and
 * SiguienteTurno. Other components report back through public methods such as Empezar,
 * RecibirNumeroDeDado, RecibirMovimientoExterno and SetDadoAlternatiu. These write shared fields
 * (state, TurnoJugador, the dice values, dadoAlternatiu, the win markers) that the running
 * coroutine polls frame by frame. One-die and two-dice modes, team play, CPU seats and saving or
 * restoring piece positions through EasySave all branch off this same loop.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Reflection;

public class ControlGame : MonoBehaviour
{
	/// <summary>
	/// Per-seat state. In team play two indices of jugadores can point at the same instance, so a
	/// change made through one seat shows through the other.
	/// </summary>
	private class Jugador
	{
		/// <summary>
		/// Exit square of this seat, which is step 1 of its colour path; every piece of the seat
		/// leaves home onto it.
		/// </summary>
		public CasillaScript casillaDeSalida;
		public int numero;
		public bool activado;
		public GameObject[] fichas;
		public Ficha[] fichasScripts;
		/// <summary>
		/// Starts at 4. It drops when a piece leaves home through sacarFichaDeCasa or
		/// MoverCasillaGuardada and rises again through SumarFichasEnCasa. ComprobarCincoState and
		/// ComprobarDestinosCasillas branch on it.
		/// </summary>
		public int fichasEnCasa;
		public int fichasEnMeta;
		/// <summary>
		/// Current value of die 1, and of die 2 in the field below. 0 means the die is used up or
		/// was never rolled; SiguienteTurno and SiguienteTurnoState treat two zeros as the end of
		/// the roll.
		/// </summary>
		public int ultimoNumeroSacado;
		public int ultimoNumeroSacado2;
		/// <summary>
		/// Consecutive repeat turns earned by a 6 or by doubles. When it is already 2, one more 6
		/// or double triggers the penalty in RecibirNumeroDeDado or RecibirNumeroDeDadoDosDados. It
		/// is reset when the seat changes.
		/// </summary>
		public int numeroDeSeisesSacados;
		/// <summary>
		/// Set through AsignarUltimaFichaMovida and cleared on a seat change; it is the piece the
		/// three-repeats penalty sends home.
		/// </summary>
		public Ficha ultimaFichaMovida;
		public bool onlinePlayer;
	}

	/// <summary>
	/// Dice objects of one seat; dado2 is filled only in two-dice mode, and casa holds the resting
	/// position computed for that seat.
	/// </summary>
	public struct Dado
	{
		public GameObject dado;
		public GameObject dado2;
		public int jugador;
		public Vector3 casa;
	}

	/// <summary>
	/// Tells alertButtonClicked which dialog is open, because each dialog maps its buttons to
	/// different outcomes.
	/// </summary>
	public enum EstadoAlerts
	{
		EsperandoPause,
		EsperandoContinuar,
		EsperandoFinalizado
	}

	/// <summary>
	/// Each name must match a private instance coroutine called name + "State", because NextState
	/// looks the method up by reflection; renaming a member without renaming its method breaks the
	/// loop at run time.
	/// </summary>
	public enum State
	{
		CargarPartida,
		SiguienteTurno,
		TirarDado,
		ComprobarCinco,
		CalcularPosiciones,
		MoverFicha
	}

	/// <summary>
	/// Index 0..3 of the seat whose turn it is: 0 red, 1 green, 2 yellow, 3 blue, matching the
	/// piece prefabs and exit squares.
	/// </summary>
	private int TurnoJugador = 1;

	/// <summary>
	/// -1 means no pending individual winner; HaGanado sets it and SiguienteTurnoState consumes it.
	/// </summary>
	private int aGanadoUnJugador = -1;

	/// <summary>
	/// -1 means no team has won; 0 is seats 0 and 2 (yellow-red) and 1 is seats 1 and 3
	/// (green-blue), set in JugarConLasFichasDelCompanero.
	/// </summary>
	private int aGanadoUnEquipo = -1;

	/// <summary>
	/// Seats of the team still playing; JugarConLasFichasDelCompanero decrements the counter per
	/// finished seat and the team wins when it reaches 0.
	/// </summary>
	private int yellowRedTeam = 2;

	private int greenBlueTeam = 2;

	private int jugadoresJugando = 4;

	/// <summary>
	/// Per-seat flag set to 1 by CambioConCompanyero; SiguienteTurno clears it and hands the seat
	/// over at the next turn boundary.
	/// </summary>
	private int[] jugadorParaCambiarPorCompanyero = new int[4];

	private ControlGame.Jugador[] jugadores;

	/// <summary>
	/// Indexed by seat and applied to each piece through Colorizar in RellenarJugadores, so it
	/// needs at least four entries.
	/// </summary>
	public Color[] colores;

	private GameObject[] casillasTemporal;

	/// <summary>
	/// Every board square indexed by its CasillaScript.numero; sized 101 so indices up to 100 fit,
	/// including the four home stretches at 69..100.
	/// </summary>
	private GameObject[] casillas;

	/// <summary>
	/// Colour paths indexed by relative step 1..72: steps 1..64 lie on the shared ring and 65..72
	/// on the colour's own stretch. Index 0 stays null.
	/// </summary>
	private GameObject[] casillasAzul;

	private GameObject[] casillasRojo;

	private GameObject[] casillasVerde;

	private GameObject[] casillasAmarillo;

	private GameObject[] casas;

	private CasaScript[] casasScripts;

	private Vector3[] posicionesDados;

	public ControlGame.State state;

	private RodaoretScript rodaoret;

	/// <summary>
	/// Copy of the dice struct of the seat that rolled last, taken in EsperarAQueVuelvaElDado.
	/// SiguienteTurno fades and rotates the GameObjects it references.
	/// </summary>
	private ControlGame.Dado ultimoDado;

	private string connectToIP = "192.168.1.101";

	private NetworkView server;

	private int connectPort = 25001;

	public int yoSoyElJugador = 2;

	public bool onlineGame = true;

	/// <summary>
	/// Loaded from Global in Awake; when true, TirarDadoState rolls for human seats without waiting
	/// for a tap.
	/// </summary>
	private bool autoTirar;

	private bool moverAutoSiSoloHayUna = false;

	private bool fichaMovida;

	private MyAudioManager audioManager;

	private Ficha[] fichasScripts;

	private CamaraControl _camaraControl;

	public GameObject GestorAvisos;

	private AvisosScript _avisosScript;

	public bool onlinePlayer1;

	public bool onlinePlayer2;

	public bool onlinePlayer3;

	public bool onlinePlayer4;

	private int numeroDeJugadores;

	private int numeroDeJugadoresHumanos;

	/// <summary>
	/// Raised whenever a native alert is shown and cleared in alertButtonClicked;
	/// SiguienteTurnoState will not call NextState while it is set.
	/// </summary>
	private bool waitingForAlert = false;

	private Vector3 fingerMoverVector;

	private bool arrastrable;

	/// <summary>
	/// True for seats whose stored player type is 1; such seats are moved by the rules in
	/// ActivarFichas instead of by touch.
	/// </summary>
	private bool[] CPU;

	private ControlGame.Dado[] dados;

	/// <summary>
	/// Set when both dice of a two-dice roll match. While set, SiguienteTurno flips the dice for a
	/// second move and then grants a repeat turn before clearing it.
	/// </summary>
	private bool dadosDobles = false;

	/// <summary>
	/// Pieces barred from the next ActivarFichas pass; that pass removes them from the movable list
	/// and then empties the list.
	/// </summary>
	private List<Ficha> listaNegra;

	/// <summary>
	/// Raised while the dice flip animation runs; EsperandoRotacion clears it, and
	/// SiguienteTurnoState waits on it first.
	/// </summary>
	private bool waitingForTween = false;

	/// <summary>
	/// Makes the dice flip for doubles happen only once per roll; RecibirNumeroDeDadoDosDados
	/// resets it on each new roll.
	/// </summary>
	private bool chivato = false;

	private ControlGame.EstadoAlerts estadoAlerts;

	private GameObject Tablero;

	private int dedo;

	/// <summary>
	/// Pending bonus move set through SetDadoAlternatiu; 0 means none. It is consumed by
	/// ComprobarDestinosCasillas or swapped into a die slot by SiguienteTurno.
	/// </summary>
	private int dadoAlternatiu = 0;

	/// <summary>
	/// In two-dice mode, the die value displaced when the bonus took its slot. It is put back once
	/// the bonus move is used or cannot be played.
	/// </summary>
	private int intercanviDauAlternatiu = 0;

	/// <summary>
	/// Gate for CargarPartidaState on a new game; Empezar sets it once the starting seat is chosen.
	/// </summary>
	private bool EsperarRodaoret = false;

	/// <summary>
	/// Raw values of the last two-dice roll, kept so that SiguienteTurno can turn them into the
	/// opposite faces when the dice are flipped.
	/// </summary>
	private int lastNumbersA;

	private int lastNumbersB;

	/// <summary>
	/// Subscribes to native alert button presses while enabled. OnDisable removes a new delegate
	/// built from the same method, and delegate equality makes that removal match.
	/// </summary>
	private void OnEnable()
	{
		EtceteraAndroidManager.alertButtonClickedEvent += new Action<string>(this.alertButtonClicked);
	}

	private void OnDisable()
	{
		EtceteraAndroidManager.alertButtonClickedEvent -= new Action<string>(this.alertButtonClicked);
	}

	/// <summary>
	/// Pause dialog: only "Si" or "Yes" leaves to the menu. Continue dialog: only "No" leaves.
	/// Finished dialog: any button leaves. In every case the wait flag is cleared so
	/// SiguienteTurnoState can go on.
	/// </summary>
	private void alertButtonClicked(string buttonText)
	{
		if (this.estadoAlerts == ControlGame.EstadoAlerts.EsperandoPause)
		{
			if (buttonText == "Si" || buttonText == "Yes")
			{
				this.VolverAlMenu();
			}
		}
		else
		{
			if (this.estadoAlerts == ControlGame.EstadoAlerts.EsperandoContinuar)
			{
				if (buttonText == "No")
				{
					this.VolverAlMenu();
				}
			}
			else
			{
				if (this.estadoAlerts == ControlGame.EstadoAlerts.EsperandoFinalizado)
				{
					this.VolverAlMenu();
				}
			}
		}
		this.waitingForAlert = false;
	}

	/// <summary>
	/// Adds the active seats, and the human ones among them, to counters that start at 0. It is
	/// called once, at the end of CargarPartidaState, and SiguienteTurnoState later decrements
	/// those counters per winner.
	/// </summary>
	private void ContarJugadors()
	{
		for (int i = 0; i < 4; i++)
		{
			if (this.jugadores[i].activado)
			{
				this.numeroDeJugadores++;
				if (!this.CPU[i])
				{
					this.numeroDeJugadoresHumanos++;
				}
			}
		}
	}

	/// <summary>
	/// Shows a localized "back to title?" alert. The yes label is "Si" except for English, where it
	/// becomes "Yes"; alertButtonClicked accepts both.
	/// </summary>
	public void PauseMenu()
	{
		string idioma = Global.GetIdioma();
		string titulo = string.Empty;
		string cuerpo = string.Empty;
		string yesButton = "Si";
		if (idioma == "es")
		{
			titulo = "Volver al menu principal?";
		}
		else
		{
			if (idioma == "ca")
			{
				titulo = "Tornar al menu principal?";
			}
			else
			{
				titulo = "Back to title?";
			}
		}
		if (idioma == "es")
		{
			cuerpo = "Puedes continuar despues la partida";
		}
		else
		{
			if (idioma == "ca")
			{
				cuerpo = "Pots continuar la partida en qualsevol moment";
			}
			else
			{
				cuerpo = "The game will be saved";
				yesButton = "Yes";
			}
		}
		this.estadoAlerts = ControlGame.EstadoAlerts.EsperandoPause;
		EtceteraAndroid.showAlert(titulo, cuerpo, yesButton, "No");
		this.waitingForAlert = true;
	}

	/// <summary>
	/// Moves the main camera off the board and hides its first child and the second camera before
	/// loading the "Title" scene.
	/// </summary>
	private void VolverAlMenu()
	{
		UnityEngine.Camera.main.transform.position = new Vector3(100f, 100f, UnityEngine.Camera.main.transform.position.z);
		UnityEngine.Camera.main.transform.GetChild(0).gameObject.active = false;
		GameObject.FindGameObjectWithTag("SecondCamera").active = false;
		UnityEngine.Application.LoadLevel("Title");
	}

	/// <summary>
	/// Order matters here. The dados and CPU arrays must exist before RellenarJugadores writes into
	/// them, and SetGlobalValuesFromDisk must fill Global before the player and dice types are
	/// read. RellenarCasas and RellenarCasillas must also run first, because RellenarJugadores uses
	/// casasScripts and the colour paths.
	/// </summary>
	private void Awake()
	{
		UnityEngine.Debug.Log((UnityEngine.Screen.width + "Resolution"));
		this.dados = new ControlGame.Dado[4];
		this.CPU = new bool[4];
		this.SetGlobalValuesFromDisk();
		this.jugadorParaCambiarPorCompanyero[0] = 0;
		this.jugadorParaCambiarPorCompanyero[1] = 0;
		this.jugadorParaCambiarPorCompanyero[2] = 0;
		this.jugadorParaCambiarPorCompanyero[3] = 0;
		this.fichasScripts = new Ficha[16];
		this.listaNegra = new List<Ficha>();
		this.rodaoret = UnityEngine.GameObject.FindGameObjectWithTag("Rodaoret").GetComponent<RodaoretScript>();
		this.audioManager = UnityEngine.GameObject.FindGameObjectWithTag("AudioManager").GetComponent<MyAudioManager>();
		this.RellenarCasas();
		this.RellenarCasillas();
		this.RellenarJugadores();
		this.autoTirar = Global.GetAutoTirar();
		this._avisosScript = this.GestorAvisos.GetComponent<AvisosScript>();
		UnityEngine.Application.targetFrameRate = 60;
	}

	/// <summary>
	/// Scales the orthographic size and the second camera's depth by the same screen factor, shows
	/// the CPU labels, and then starts the state loop with the state's zero value, CargarPartida.
	/// </summary>
	private void Start()
	{
		UnityEngine.Camera.main.orthographicSize = UnityEngine.Camera.main.orthographicSize * Global.GetScaleHeight();
		GameObject segundaCamara = GameObject.FindGameObjectWithTag("SecondCamera");
		Vector3 position = segundaCamara.transform.position;
		position.z = position.z * Global.GetScaleHeight();
		segundaCamara.transform.position = position;
		this.MostrarCartelesCPU();
		this.NextState();
	}

	/// <summary>
	/// Copies the stored settings into Global. TipoDeJugador and TipoDeDado must each hold at least
	/// four entries, one per seat.
	/// </summary>
	private void SetGlobalValuesFromDisk()
	{
		int[] tipoDeJugador = EasySave.loadIntArray("TipoDeJugador");
		int[] tipoDeDado = EasySave.loadIntArray("TipoDeDado");

		Global.SetTipoDeJugador(tipoDeJugador[0], 0);
		Global.SetTipoDeJugador(tipoDeJugador[1], 1);
		Global.SetTipoDeJugador(tipoDeJugador[2], 2);
		Global.SetTipoDeJugador(tipoDeJugador[3], 3);
		Global.SetTipoDeDado(tipoDeDado[0], 0);
		Global.SetTipoDeDado(tipoDeDado[1], 1);
		Global.SetTipoDeDado(tipoDeDado[2], 2);
		Global.SetTipoDeDado(tipoDeDado[3], 3);
		Global.SetPuentesmulticolor(EasySave.loadInt("PuentesMulticolor"));
		Global.SetDosDados(EasySave.loadInt("SuperParchis"));
		Global.SetPrimeraFichaFuera(EasySave.loadInt("PrimeraFichaFuera"));
		Global.SetJuegoPorEquipos(EasySave.loadInt("JuegoPorEquipos"));
		Global.SetAutoTirar(EasySave.loadInt("Autotirar"));
		Global.SetSieteVale12(EasySave.loadInt("seisCuenta7"));
	}

	/// <summary>
	/// Houses are indexed by parsing their GameObject names, so the four tagged houses must be
	/// named "0" to "3". Any other name makes int.Parse throw or leaves a slot null before
	/// GetComponent is called on it.
	/// </summary>
	private void RellenarCasas()
	{
		this.casas = new GameObject[4];
		this.casasScripts = new CasaScript[4];
		this.posicionesDados = new Vector3[4];
		int x = 122;
		int y = 90;
		this.posicionesDados[0] = new Vector3(-x, y, -10f);
		this.posicionesDados[1] = new Vector3(-x, -y, -10f);
		this.posicionesDados[2] = new Vector3(x, -y, -10f);
		this.posicionesDados[3] = new Vector3(x, y, -10f);
		foreach (GameObject casa in UnityEngine.GameObject.FindGameObjectsWithTag("Casa"))
		{
			this.casas[int.Parse(casa.name)] = casa;
		}
		for (int j = 0; j < 4; j++)
		{
			this.casasScripts[j] = this.casas[j].GetComponent<CasaScript>();
		}
	}

	/// <summary>
	/// Builds each colour's relative path from absolute squares. Ring steps add a fixed offset and
	/// wrap past 68; for blue, step 1 is 22, step 47 is 68 and step 48 is 1. Home stretches take
	/// fixed ranges: yellow 69..76, red 77..84, green 85..92 and blue 93..100.
	/// </summary>
	private void RellenarCasillas()
	{
		this.casillasTemporal = UnityEngine.GameObject.FindGameObjectsWithTag("Casilla");
		this.casillas = new GameObject[101];
		this.casillasAmarillo = new GameObject[73];
		this.casillasRojo = new GameObject[73];
		this.casillasAzul = new GameObject[73];
		this.casillasVerde = new GameObject[73];
		foreach (GameObject casilla in this.casillasTemporal)
		{
			this.casillas[casilla.GetComponent<CasillaScript>().numero] = casilla;
		}
		for (int paso = 1; paso <= 64; paso++)
		{
			this.casillasAmarillo[paso] = this.casillas[paso + 4];
		}
		for (int paso = 65; paso <= 72; paso++)
		{
			this.casillasAmarillo[paso] = this.casillas[paso + 4];
		}
		for (int paso = 1; paso <= 64; paso++)
		{
			int numeroAbsoluto = paso + 21;
			if (numeroAbsoluto > 68)
			{
				numeroAbsoluto -= 68;
			}
			this.casillasAzul[paso] = this.casillas[numeroAbsoluto];
		}
		for (int paso = 65; paso <= 72; paso++)
		{
			this.casillasAzul[paso] = this.casillas[paso + 28];
		}
		for (int paso = 1; paso <= 64; paso++)
		{
			int numeroAbsoluto = paso + 38;
			if (numeroAbsoluto > 68)
			{
				numeroAbsoluto -= 68;
			}
			this.casillasRojo[paso] = this.casillas[numeroAbsoluto];
		}
		for (int paso = 65; paso <= 72; paso++)
		{
			this.casillasRojo[paso] = this.casillas[paso + 12];
		}
		for (int paso = 1; paso <= 64; paso++)
		{
			int numeroAbsoluto = paso + 55;
			if (numeroAbsoluto > 68)
			{
				numeroAbsoluto -= 68;
			}
			this.casillasVerde[paso] = this.casillas[numeroAbsoluto];
		}
		for (int paso = 65; paso <= 72; paso++)
		{
			this.casillasVerde[paso] = this.casillas[paso + 20];
		}
	}

	/// <summary>
	/// Player type 2 disables a seat and type 1 marks it CPU. Pieces are still created for disabled
	/// seats, only hidden, so all 16 exist for the readiness check and for saving.
	/// </summary>
	private void RellenarJugadores()
	{
		this.jugadores = new ControlGame.Jugador[4];
		this.jugadores[0] = new ControlGame.Jugador();
		this.jugadores[1] = new ControlGame.Jugador();
		this.jugadores[2] = new ControlGame.Jugador();
		this.jugadores[3] = new ControlGame.Jugador();
		for (int i = 0; i < 4; i++)
		{
			if (Global.GetTipoDeJugador(i) == 2)
			{
				this.jugadores[i].activado = false;
			}
			else
			{
				this.jugadores[i].activado = true;
			}
			if (Global.GetTipoDeJugador(i) == 1)
			{
				this.CPU[i] = true;
			}
			else
			{
				this.CPU[i] = false;
			}
			this.jugadores[i].numero = i;
			this.jugadores[i].numeroDeSeisesSacados = 0;
			this.jugadores[i].fichas = new GameObject[4];
			this.jugadores[i].fichasEnCasa = 4;
			this.jugadores[i].fichasEnMeta = 0;
			this.AsignarDados(i);
			// Two-dice mode creates and initializes the second die of each seat; otherwise the
			// house gets only the first.
			if (Global.GetDosDados())
			{
				this.AsignarDados2(i);
				this.casasScripts[i].InicializarCasa2(this.dados[i]);
			}
			else
			{
				UnityEngine.Debug.Log("Hola i adois");
				this.casasScripts[i].InicializarCasa(this.dados[i]);
			}
			this.jugadores[i].fichasScripts = new Ficha[4];
			for (int j = 0; j < 4; j++)
			{
				if (i == 0)
				{
					this.jugadores[i].fichas[j] = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("FichaRoja"), this.CrearPosicionDentroDeCasa(i), UnityEngine.Quaternion.identity);
				}
				else
				{
					if (i == 1)
					{
						this.jugadores[i].fichas[j] = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("FichaVerde"), this.CrearPosicionDentroDeCasa(i), UnityEngine.Quaternion.identity);
					}
					else
					{
						if (i == 2)
						{
							this.jugadores[i].fichas[j] = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("FichaAmarilla"), this.CrearPosicionDentroDeCasa(i), UnityEngine.Quaternion.identity);
						}
						else
						{
							if (i == 3)
							{
								this.jugadores[i].fichas[j] = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("FichaAzul"), this.CrearPosicionDentroDeCasa(i), UnityEngine.Quaternion.identity);
							}
						}
					}
				}
				this.jugadores[i].fichasScripts[j] = this.jugadores[i].fichas[j].GetComponent<Ficha>();
				this.jugadores[i].fichasScripts[j].Colorizar(this.colores[i]);
				this.jugadores[i].fichasScripts[j].AsignarNumeroDeCasilla(null);
				this.jugadores[i].fichasScripts[j].SetJugador(i);
				this.jugadores[i].fichasScripts[j].SetJugadorOriginal(i);
				this.AsignarCasillaDeSalida(i, this.jugadores[i].fichasScripts[j]);
				// The flat array interleaves seats: index j*4+i holds piece j of seat i, so
				// indices 0..3 are the first piece of each seat. GuardarPartida and the loader
				// rely on this order.
				this.fichasScripts[j * 4 + i] = this.jugadores[i].fichasScripts[j];
				if (!this.jugadores[i].activado)
				{
					this.jugadores[i].fichas[j].renderer.enabled = false;
				}
			}
		}
	}

	public void SumarFichaEnMeta(int _player)
	{
		this.jugadores[_player].fichasEnMeta++;
	}

	/// <summary>
	/// Picks the die prefab from the seat and the stored dice type 0..6. Only types 1 and 3 give a
	/// seat-coloured die; a type outside 0..6 leaves dado null. The die spawns at the seat's fixed
	/// spot with a random spin, and that spot is kept in casa.
	/// </summary>
	private void AsignarDados(int jugador)
	{
		switch (jugador) 
		{
		case 0:
			if (Global.GetTipoDeDado (jugador) == 0)
				this.dados [jugador].dado = (UnityEngine.GameObject)UnityEngine.Object.Instantiate (UnityEngine.Resources.Load ("PuntosBlanco"  ), this.CrearPosicionDentroDeCasaParaDado (jugador), this.CrearRotacionAleatoria2d ());
			else if (Global.GetTipoDeDado (jugador) == 1)
				this.dados [jugador].dado = (UnityEngine.GameObject)UnityEngine.Object.Instantiate (UnityEngine.Resources.Load ("PuntosRojo"    ), this.CrearPosicionDentroDeCasaParaDado (jugador), this.CrearRotacionAleatoria2d ());
			else if (Global.GetTipoDeDado (jugador) == 2)
				this.dados [jugador].dado = (UnityEngine.GameObject)UnityEngine.Object.Instantiate (UnityEngine.Resources.Load ("NumerosBlanco" ), this.CrearPosicionDentroDeCasaParaDado (jugador), this.CrearRotacionAleatoria2d ());
			else if (Global.GetTipoDeDado (jugador) == 3)
				this.dados [jugador].dado = (UnityEngine.GameObject)UnityEngine.Object.Instantiate (UnityEngine.Resources.Load ("NumerosRojo"  ), this.CrearPosicionDentroDeCasaParaDado (jugador), this.CrearRotacionAleatoria2d ());
			else if (Global.GetTipoDeDado (jugador) == 4)
				this.dados [jugador].dado = (UnityEngine.GameObject)UnityEngine.Object.Instantiate (UnityEngine.Resources.Load ("PuntosNegro"  ), this.CrearPosicionDentroDeCasaParaDado (jugador), this.CrearRotacionAleatoria2d ());
			else if (Global.GetTipoDeDado (jugador) == 5)
				this.dados [jugador].dado = (UnityEngine.GameObject)UnityEngine.Object.Instantiate (UnityEngine.Resources.Load ("NumerosNegro" ), this.CrearPosicionDentroDeCasaParaDado (jugador), this.CrearRotacionAleatoria2d ());
				else if (Global.GetTipoDeDado (jugador) == 6)
				this.dados [jugador].dado = (UnityEngine.GameObject)UnityEngine.Object.Instantiate (UnityEngine.Resources.Load ("PuntosLove" ), this.CrearPosicionDentroDeCasaParaDado (jugador), this.CrearRotacionAleatoria2d ());
			break;
		case 1:
			if (Global.GetTipoDeDado (jugador) == 0)
				this.dados [jugador].dado = (UnityEngine.GameObject)UnityEngine.Object.Instantiate (UnityEngine.Resources.Load ("PuntosBlanco"  ), this.CrearPosicionDentroDeCasaParaDado (jugador), this.CrearRotacionAleatoria2d ());
			else if (Global.GetTipoDeDado (jugador) == 1)
				this.dados [jugador].dado = (UnityEngine.GameObject)UnityEngine.Object.Instantiate (UnityEngine.Resources.Load ("PuntosVerde"   ), this.CrearPosicionDentroDeCasaParaDado (jugador), this.CrearRotacionAleatoria2d ());
			else if (Global.GetTipoDeDado (jugador) == 2)
				this.dados [jugador].dado = (UnityEngine.GameObject)UnityEngine.Object.Instantiate (UnityEngine.Resources.Load ("NumerosBlanco" ), this.CrearPosicionDentroDeCasaParaDado (jugador), this.CrearRotacionAleatoria2d ());
			else if (Global.GetTipoDeDado (jugador) == 3)
				this.dados [jugador].dado = (UnityEngine.GameObject)UnityEngine.Object.Instantiate (UnityEngine.Resources.Load ("NumerosVerde" ), this.CrearPosicionDentroDeCasaParaDado (jugador), this.CrearRotacionAleatoria2d ());
			else if (Global.GetTipoDeDado (jugador) == 4)
				this.dados [jugador].dado = (UnityEngine.GameObject)UnityEngine.Object.Instantiate (UnityEngine.Resources.Load ("PuntosNegro"  ), this.CrearPosicionDentroDeCasaParaDado (jugador), this.CrearRotacionAleatoria2d ());
			else if (Global.GetTipoDeDado (jugador) == 5)
				this.dados [jugador].dado = (UnityEngine.GameObject)UnityEngine.Object.Instantiate (UnityEngine.Resources.Load ("NumerosNegro" ), this.CrearPosicionDentroDeCasaParaDado (jugador), this.CrearRotacionAleatoria2d ());
			else if (Global.GetTipoDeDado (jugador) == 6)
				this.dados [jugador].dado = (UnityEngine.GameObject)UnityEngine.Object.Instantiate (UnityEngine.Resources.Load ("PuntosLove"   ), this.CrearPosicionDentroDeCasaParaDado (jugador), this.CrearRotacionAleatoria2d ());
			break;
		case 2:
			if (Global.GetTipoDeDado (jugador) == 0)
				this.dados [jugador].dado = (UnityEngine.GameObject)UnityEngine.Object.Instantiate (UnityEngine.Resources.Load ("PuntosBlanco"  ), this.CrearPosicionDentroDeCasaParaDado (jugador), this.CrearRotacionAleatoria2d ());
			else if (Global.GetTipoDeDado (jugador) == 1)
				this.dados [jugador].dado = (UnityEngine.GameObject)UnityEngine.Object.Instantiate (UnityEngine.Resources.Load ("PuntosAmarillo" ), this.CrearPosicionDentroDeCasaParaDado (jugador), this.CrearRotacionAleatoria2d ());
			else if (Global.GetTipoDeDado (jugador) == 2)
				this.dados [jugador].dado = (UnityEngine.GameObject)UnityEngine.Object.Instantiate (UnityEngine.Resources.Load ("NumerosBlanco" ), this.CrearPosicionDentroDeCasaParaDado (jugador), this.CrearRotacionAleatoria2d ());
			else if (Global.GetTipoDeDado (jugador) == 3)
				this.dados [jugador].dado = (UnityEngine.GameObject)UnityEngine.Object.Instantiate (UnityEngine.Resources.Load ("NumerosAmarillo"     ), this.CrearPosicionDentroDeCasaParaDado (jugador), this.CrearRotacionAleatoria2d ());
			else if (Global.GetTipoDeDado (jugador) == 4)
				this.dados [jugador].dado = (UnityEngine.GameObject)UnityEngine.Object.Instantiate (UnityEngine.Resources.Load ("PuntosNegro"  ), this.CrearPosicionDentroDeCasaParaDado (jugador), this.CrearRotacionAleatoria2d ());
			else if (Global.GetTipoDeDado (jugador) == 5)
				this.dados [jugador].dado = (UnityEngine.GameObject)UnityEngine.Object.Instantiate (UnityEngine.Resources.Load ("NumerosNegro" ), this.CrearPosicionDentroDeCasaParaDado (jugador), this.CrearRotacionAleatoria2d ());
			else if (Global.GetTipoDeDado (jugador) == 6)
				this.dados [jugador].dado = (UnityEngine.GameObject)UnityEngine.Object.Instantiate (UnityEngine.Resources.Load ("PuntosLove"   ), this.CrearPosicionDentroDeCasaParaDado (jugador), this.CrearRotacionAleatoria2d ());
			break;
		case 3:
			if (Global.GetTipoDeDado (jugador) == 0)
				this.dados [jugador].dado = (UnityEngine.GameObject)UnityEngine.Object.Instantiate (UnityEngine.Resources.Load ("PuntosBlanco"  ), this.CrearPosicionDentroDeCasaParaDado (jugador), this.CrearRotacionAleatoria2d ());
			else if (Global.GetTipoDeDado (jugador) == 1)
				this.dados [jugador].dado = (UnityEngine.GameObject)UnityEngine.Object.Instantiate (UnityEngine.Resources.Load ("PuntosAzul"  ), this.CrearPosicionDentroDeCasaParaDado (jugador), this.CrearRotacionAleatoria2d ());
			else if (Global.GetTipoDeDado (jugador) == 2)
				this.dados [jugador].dado = (UnityEngine.GameObject)UnityEngine.Object.Instantiate (UnityEngine.Resources.Load ("NumerosBlanco" ), this.CrearPosicionDentroDeCasaParaDado (jugador), this.CrearRotacionAleatoria2d ());
			else if (Global.GetTipoDeDado(jugador) == 3)
				this.dados[jugador].dado = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("NumerosAzul"     ), this.CrearPosicionDentroDeCasaParaDado(jugador), this.CrearRotacionAleatoria2d());
			else if (Global.GetTipoDeDado(jugador) == 4)
				this.dados[jugador].dado = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("PuntosNegro"  ), this.CrearPosicionDentroDeCasaParaDado(jugador), this.CrearRotacionAleatoria2d());
			else if (Global.GetTipoDeDado(jugador) == 5)
				this.dados[jugador].dado = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("NumerosNegro" ), this.CrearPosicionDentroDeCasaParaDado(jugador), this.CrearRotacionAleatoria2d());
			else if (Global.GetTipoDeDado(jugador) == 6)
				this.dados[jugador].dado = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("PuntosLove"   ), this.CrearPosicionDentroDeCasaParaDado(jugador), this.CrearRotacionAleatoria2d());
			break;
		}

		this.dados[jugador].casa = this.CrearPosicionDentroDeCasaParaDado(jugador);
        this.dados[jugador].jugador = jugador;
	}


	/// <summary>
	/// Same choice as AsignarDados, but it fills the second die of the seat and spawns it at the
	/// same spot.
	/// </summary>
	private void AsignarDados2(int jugador)
	{
		switch (jugador)
		{
		case 0:
			if (Global.GetTipoDeDado (jugador) == 0)
				this.dados [jugador].dado2 = (UnityEngine.GameObject)UnityEngine.Object.Instantiate (UnityEngine.Resources.Load ("PuntosBlanco"   ), this.CrearPosicionDentroDeCasaParaDado (jugador), this.CrearRotacionAleatoria2d ());
			else if (Global.GetTipoDeDado (jugador) == 1)
				this.dados [jugador].dado2 = (UnityEngine.GameObject)UnityEngine.Object.Instantiate (UnityEngine.Resources.Load ("PuntosRojo"     ), this.CrearPosicionDentroDeCasaParaDado (jugador), this.CrearRotacionAleatoria2d ());
			else if (Global.GetTipoDeDado (jugador) == 2)
				this.dados [jugador].dado2 = (UnityEngine.GameObject)UnityEngine.Object.Instantiate (UnityEngine.Resources.Load ("NumerosBlanco"  ), this.CrearPosicionDentroDeCasaParaDado (jugador), this.CrearRotacionAleatoria2d ());
			else if (Global.GetTipoDeDado (jugador) == 3)
				this.dados [jugador].dado2 = (UnityEngine.GameObject)UnityEngine.Object.Instantiate (UnityEngine.Resources.Load ("NumerosRojo"   ), this.CrearPosicionDentroDeCasaParaDado (jugador), this.CrearRotacionAleatoria2d ());
			else if (Global.GetTipoDeDado (jugador) == 4)
				this.dados [jugador].dado2 = (UnityEngine.GameObject)UnityEngine.Object.Instantiate (UnityEngine.Resources.Load ("PuntosNegro"   ), this.CrearPosicionDentroDeCasaParaDado (jugador), this.CrearRotacionAleatoria2d ());
			else if (Global.GetTipoDeDado (jugador) == 5)
				this.dados [jugador].dado2 = (UnityEngine.GameObject)UnityEngine.Object.Instantiate (UnityEngine.Resources.Load ("NumerosNegro"  ), this.CrearPosicionDentroDeCasaParaDado (jugador), this.CrearRotacionAleatoria2d ());
			else if (Global.GetTipoDeDado (jugador) == 6)
				this.dados [jugador].dado2 = (UnityEngine.GameObject)UnityEngine.Object.Instantiate (UnityEngine.Resources.Load ("PuntosLove"    ), this.CrearPosicionDentroDeCasaParaDado (jugador), this.CrearRotacionAleatoria2d ());
			break;
		case 1:
			if (Global.GetTipoDeDado (jugador) == 0)
				this.dados [jugador].dado2 = (UnityEngine.GameObject)UnityEngine.Object.Instantiate (UnityEngine.Resources.Load ("PuntosBlanco"   ), this.CrearPosicionDentroDeCasaParaDado (jugador), this.CrearRotacionAleatoria2d ());
			else if (Global.GetTipoDeDado (jugador) == 1)
				this.dados [jugador].dado2 = (UnityEngine.GameObject)UnityEngine.Object.Instantiate (UnityEngine.Resources.Load ("PuntosVerde"    ), this.CrearPosicionDentroDeCasaParaDado (jugador), this.CrearRotacionAleatoria2d ());
			else if (Global.GetTipoDeDado (jugador) == 2)
				this.dados [jugador].dado2 = (UnityEngine.GameObject)UnityEngine.Object.Instantiate (UnityEngine.Resources.Load ("NumerosBlanco"  ), this.CrearPosicionDentroDeCasaParaDado (jugador), this.CrearRotacionAleatoria2d ());
			else if (Global.GetTipoDeDado (jugador) == 3)
				this.dados [jugador].dado2 = (UnityEngine.GameObject)UnityEngine.Object.Instantiate (UnityEngine.Resources.Load ("NumerosVerde"  ), this.CrearPosicionDentroDeCasaParaDado (jugador), this.CrearRotacionAleatoria2d ());
			else if (Global.GetTipoDeDado (jugador) == 4)
				this.dados [jugador].dado2 = (UnityEngine.GameObject)UnityEngine.Object.Instantiate (UnityEngine.Resources.Load ("PuntosNegro"   ), this.CrearPosicionDentroDeCasaParaDado (jugador), this.CrearRotacionAleatoria2d ());
			else if (Global.GetTipoDeDado (jugador) == 5)
				this.dados [jugador].dado2 = (UnityEngine.GameObject)UnityEngine.Object.Instantiate (UnityEngine.Resources.Load ("NumerosNegro"  ), this.CrearPosicionDentroDeCasaParaDado (jugador), this.CrearRotacionAleatoria2d ());
			else if (Global.GetTipoDeDado (jugador) == 6)
				this.dados [jugador].dado2 = (UnityEngine.GameObject)UnityEngine.Object.Instantiate (UnityEngine.Resources.Load ("PuntosLove"    ), this.CrearPosicionDentroDeCasaParaDado (jugador), this.CrearRotacionAleatoria2d ());
			break;
		case 2:
			if (Global.GetTipoDeDado (jugador) == 0)
				this.dados [jugador].dado2 = (UnityEngine.GameObject)UnityEngine.Object.Instantiate (UnityEngine.Resources.Load ("PuntosBlanco"   ), this.CrearPosicionDentroDeCasaParaDado (jugador), this.CrearRotacionAleatoria2d ());
			else if (Global.GetTipoDeDado (jugador) == 1)
				this.dados [jugador].dado2 = (UnityEngine.GameObject)UnityEngine.Object.Instantiate (UnityEngine.Resources.Load ("PuntosAmarillo" ), this.CrearPosicionDentroDeCasaParaDado (jugador), this.CrearRotacionAleatoria2d ());
			else if (Global.GetTipoDeDado (jugador) == 2)
				this.dados [jugador].dado2 = (UnityEngine.GameObject)UnityEngine.Object.Instantiate (UnityEngine.Resources.Load ("NumerosBlanco"  ), this.CrearPosicionDentroDeCasaParaDado (jugador), this.CrearRotacionAleatoria2d ());
			else if (Global.GetTipoDeDado (jugador) == 3)
				this.dados [jugador].dado2 = (UnityEngine.GameObject)UnityEngine.Object.Instantiate (UnityEngine.Resources.Load ("NumerosAmarillo"), this.CrearPosicionDentroDeCasaParaDado (jugador), this.CrearRotacionAleatoria2d ());
			else if (Global.GetTipoDeDado (jugador) == 4)
				this.dados [jugador].dado2 = (UnityEngine.GameObject)UnityEngine.Object.Instantiate (UnityEngine.Resources.Load ("PuntosNegro"   ), this.CrearPosicionDentroDeCasaParaDado (jugador), this.CrearRotacionAleatoria2d ());
			else if (Global.GetTipoDeDado (jugador) == 5)
				this.dados [jugador].dado2 = (UnityEngine.GameObject)UnityEngine.Object.Instantiate (UnityEngine.Resources.Load ("NumerosNegro"  ), this.CrearPosicionDentroDeCasaParaDado (jugador), this.CrearRotacionAleatoria2d ());
			else if (Global.GetTipoDeDado (jugador) == 6)
				this.dados [jugador].dado2 = (UnityEngine.GameObject)UnityEngine.Object.Instantiate (UnityEngine.Resources.Load ("PuntosLove"    ), this.CrearPosicionDentroDeCasaParaDado (jugador), this.CrearRotacionAleatoria2d ());
			break;
		case 3:
			if (Global.GetTipoDeDado (jugador) == 0)
				this.dados [jugador].dado2 = (UnityEngine.GameObject)UnityEngine.Object.Instantiate (UnityEngine.Resources.Load ("PuntosBlanco"   ), this.CrearPosicionDentroDeCasaParaDado (jugador), this.CrearRotacionAleatoria2d ());
			else if (Global.GetTipoDeDado (jugador) == 1)
				this.dados [jugador].dado2 = (UnityEngine.GameObject)UnityEngine.Object.Instantiate (UnityEngine.Resources.Load ("PuntosAzul"    ), this.CrearPosicionDentroDeCasaParaDado (jugador), this.CrearRotacionAleatoria2d ());
			else if (Global.GetTipoDeDado (jugador) == 2)
				this.dados [jugador].dado2 = (UnityEngine.GameObject)UnityEngine.Object.Instantiate (UnityEngine.Resources.Load ("NumerosBlanco"  ), this.CrearPosicionDentroDeCasaParaDado (jugador), this.CrearRotacionAleatoria2d ());
			else if (Global.GetTipoDeDado (jugador) == 3)
				this.dados [jugador].dado2 = (UnityEngine.GameObject)UnityEngine.Object.Instantiate (UnityEngine.Resources.Load ("NumerosAzul"   ), this.CrearPosicionDentroDeCasaParaDado (jugador), this.CrearRotacionAleatoria2d ());
			else if (Global.GetTipoDeDado (jugador) == 4)
				this.dados [jugador].dado2 = (UnityEngine.GameObject)UnityEngine.Object.Instantiate (UnityEngine.Resources.Load ("PuntosNegro"   ), this.CrearPosicionDentroDeCasaParaDado (jugador), this.CrearRotacionAleatoria2d ());
			else if (Global.GetTipoDeDado (jugador) == 5)
				this.dados [jugador].dado2 = (UnityEngine.GameObject)UnityEngine.Object.Instantiate (UnityEngine.Resources.Load ("NumerosNegro"  ), this.CrearPosicionDentroDeCasaParaDado (jugador), this.CrearRotacionAleatoria2d ());
			else if (Global.GetTipoDeDado (jugador) == 6)
				this.dados [jugador].dado2 = (UnityEngine.GameObject)UnityEngine.Object.Instantiate (UnityEngine.Resources.Load ("PuntosLove"    ), this.CrearPosicionDentroDeCasaParaDado (jugador), this.CrearRotacionAleatoria2d ());
			break;
		}

		this.dados[jugador].casa = this.CrearPosicionDentroDeCasaParaDado(jugador);
		this.dados[jugador].jugador = jugador;
	}

	/// <summary>
	/// Random point within 2 units of the house centre in x and y, so pieces sent home do not stack
	/// exactly.
	/// </summary>
	public Vector3 CrearPosicionDentroDeCasa(int _jugador)
	{
		return this.casas[_jugador].transform.position + new Vector3(UnityEngine.Random.Range(-2f, 2f), UnityEngine.Random.Range(-2f, 2f), 0f);
	}

	/// <summary>
	/// Fixed die spot per seat, one per board corner: seat 0 (-14, 11), seat 1 (-14, -11), seat 2
	/// (14, -11), seat 3 (14, 11), all at z -9. Any other seat gets the origin.
	/// </summary>
	public Vector3 CrearPosicionDentroDeCasaParaDado(int _jugador)
	{
		int x = 14;
		int y = 11;
		int z = -9;
		switch (_jugador)
		{
		case 0:
			return new Vector3(-x, y, z);
		case 1:
			return new Vector3(-x, -y, z);
		case 2:
			return new Vector3(x, -y, z);
		case 3:
			return new Vector3(x, y, z);
		default:
			return Vector3.zero;
		}
	}

	/// <summary>
	/// Random rotation about the z axis only, between 0 and 360 degrees, so the die stays face-up
	/// in 2D.
	/// </summary>
	private Quaternion CrearRotacionAleatoria2d()
	{
		
		Vector3 euler = new Vector3 (0, 0, UnityEngine.Random.value * 360);
		
		return UnityEngine.Quaternion.Euler (euler);
	}

	/// <summary>
	/// Called for each of the seat's four pieces, so the seat's exit square is assigned four times
	/// with the same value; step 1 of the colour path is the exit.
	/// </summary>
	private void AsignarCasillaDeSalida(int jugador, Ficha _ficha)
	{
		switch (jugador)
		{
		case 0:
			this.jugadores[0].casillaDeSalida = this.casillasRojo[1].GetComponent<CasillaScript>();
			_ficha.AsignarNumeroDeCasillaDeSalida(this.casillasRojo[1].GetComponent<CasillaScript>());
			break;
		case 1:
			this.jugadores[1].casillaDeSalida = this.casillasVerde[1].GetComponent<CasillaScript>();
			_ficha.AsignarNumeroDeCasillaDeSalida(this.casillasVerde[1].GetComponent<CasillaScript>());
			break;
		case 2:
			this.jugadores[2].casillaDeSalida = this.casillasAmarillo[1].GetComponent<CasillaScript>();
			_ficha.AsignarNumeroDeCasillaDeSalida(this.casillasAmarillo[1].GetComponent<CasillaScript>());
			break;
		case 3:
			this.jugadores[3].casillaDeSalida = this.casillasAzul[1].GetComponent<CasillaScript>();
			_ficha.AsignarNumeroDeCasillaDeSalida(this.casillasAzul[1].GetComponent<CasillaScript>());
			break;
		}
	}

	/// <summary>
	/// Moves the first piece of the current seat that has no square (that is, still at home) onto
	/// the exit square, at most one per call. The home count is decremented on the piece's original
	/// owner, which can differ from the seat after a team handover.
	/// </summary>
	private void sacarFichaDeCasa()
	{
		foreach (Ficha ficha in this.jugadores[this.TurnoJugador].fichasScripts)
		{
			if (ficha.DevuelveCasilla() == null)
			{
				this.jugadores[ficha.GetJugadorOriginal()].fichasEnCasa--;
				ficha.NewMoverACasilla(this.jugadores[this.TurnoJugador].casillaDeSalida, 1);
				break;
			}
		}
	}

	public void SumarFichasEnCasa(int jugador)
	{
		this.jugadores[jugador].fichasEnCasa++;
	}

	/// <summary>
	/// Called by name through iTween's oncomplete, so its name must match the string in the
	/// rotation arguments in SiguienteTurno.
	/// </summary>
	private void EsperandoRotacion()
	{
		this.waitingForTween = false;
	}

	/// <summary>
	/// Ends a move and decides who plays next. It sets state to SiguienteTurno and updates the
	/// spinner, so the caller's NextState runs SiguienteTurnoState, which then picks between
	/// rolling and another move.
	/// </summary>
	private void SiguienteTurno()
	{
		if (Global.GetDosDados())
		{
		}
		else
		{
			if (this.ultimoDado.dado != null)
			{
				this.ultimoDado.dado.transform.GetChild(0).gameObject.FadeTo(0f, 1f, 0f);
				this.ultimoDado.dado.collider.enabled = false;
			}
		}
		// Team handovers requested through CambioConCompanyero run here, at the turn boundary, so
		// the seat switches to its partner's pieces between moves.
		if (Global.GetJuegoPorEquipos())
		{
			for (int i = 0; i < 4; i++)
			{
				if (this.jugadorParaCambiarPorCompanyero[i] != 0)
				{
					this.jugadorParaCambiarPorCompanyero[i] = 0;
					this.JugarConLasFichasDelCompanero(i);
				}
			}
		}
		// One die with a pending bonus: the seat is kept and SiguienteTurnoState routes to
		// CalcularPosiciones to play the bonus.
		if (this.dadoAlternatiu != 0 && !Global.GetDosDados())
		{
			this.state = ControlGame.State.SiguienteTurno;
		}
		else
		{
			if (Global.GetDosDados())
			{
				// Two dice with a pending bonus: the bonus takes the first non-zero die slot and
				// that die's value is parked in intercanviDauAlternatiu. For example, dice 3 and 0
				// with a bonus of 20 become 20 and 0, with 3 parked until the bonus move is
				// played.
				if (this.dadoAlternatiu != 0)
				{
					int dado1 = this.jugadores[this.TurnoJugador].ultimoNumeroSacado;
					int dado2 = this.jugadores[this.TurnoJugador].ultimoNumeroSacado2;

					if (dado1 != 0)
					{
						this.intercanviDauAlternatiu = dado1;
						dado1 = this.dadoAlternatiu;
						this.jugadores[this.TurnoJugador].ultimoNumeroSacado = this.dadoAlternatiu;
					}
					else
					{
						if (dado2 != 0)
						{
							this.intercanviDauAlternatiu = dado2;
							dado2 = this.dadoAlternatiu;
							this.jugadores[this.TurnoJugador].ultimoNumeroSacado2 = this.dadoAlternatiu;
						}
						else
						{
							if (dado1 == 0 && dado2 == 0)
							{
								dado1 = this.dadoAlternatiu;
								this.jugadores[this.TurnoJugador].ultimoNumeroSacado = this.dadoAlternatiu;
							}
						}
					}

					this.dadoAlternatiu = 0;
				}


				// Doubles whose two moves are both used, with no piece left at home, flip both
				// dice once per roll. The dice then take the opposite faces of the last roll; for
				// example, 2 and 2 become 5 and 5, giving a second pair of moves. waitingForTween
				// holds SiguienteTurnoState until the flip ends.
				if (this.jugadores[this.TurnoJugador].ultimoNumeroSacado == 0 && this.jugadores[this.TurnoJugador].ultimoNumeroSacado2 == 0 && this.dadosDobles && this.dadoAlternatiu == 0 && this.jugadores[this.TurnoJugador].fichasEnCasa == 0 && !this.chivato)
				{
					UnityEngine.Debug.Log("ROTANDO DADOS");
					this.chivato = true;
					this.waitingForTween = true;
					Hashtable args = iTween.Hash(new object[]
					{
						"amount",
						new Vector3(180f, 0f, 0f),
						"space",
						Space.World,
						"time",
						1.0f,
						"delay",
						0,
						"oncomplete",
						"EsperandoRotacion",
						"oncompletetarget",
						base.gameObject
					});
					iTween.RotateAdd(this.ultimoDado.dado, args);

					iTween.RotateAdd(this.ultimoDado.dado2, args);

					this.ultimoDado.dado.transform.GetChild(0).gameObject.FadeTo(1f, 0.5f, 0f);
					this.ultimoDado.dado2.transform.GetChild(0).gameObject.FadeTo(1f, 0.5f, 0f);
					
					this.jugadores[this.TurnoJugador].ultimoNumeroSacado = this.DadoAlReves(this.lastNumbersA);
					this.jugadores[this.TurnoJugador].ultimoNumeroSacado2 = this.DadoAlReves(this.lastNumbersB);
				}
				// A used-up die fades out and loses its collider, so it can no longer be tapped.
				if (this.jugadores[this.TurnoJugador].ultimoNumeroSacado == 0)
				{
					this.ultimoDado.dado.transform.GetChild(0).gameObject.FadeTo(0f, 1f, 0f);
					this.ultimoDado.dado.collider.enabled = false;
				}
				if (this.jugadores[this.TurnoJugador].ultimoNumeroSacado2 == 0)
				{
					this.ultimoDado.dado2.transform.GetChild(0).gameObject.FadeTo(0f, 1f, 0f);
					this.ultimoDado.dado2.collider.enabled = false;
				}
				// Both dice used: without doubles the turn passes, and with doubles the same seat
				// earns a repeat roll.
				if (this.jugadores[this.TurnoJugador].ultimoNumeroSacado == 0 && this.jugadores[this.TurnoJugador].ultimoNumeroSacado2 == 0)
				{
					if (!this.dadosDobles)
					{
						UnityEngine.Debug.Log("Cambiando de jugador");
						this.jugadores[this.TurnoJugador].numeroDeSeisesSacados = 0;
						this.jugadores[this.TurnoJugador].ultimaFichaMovida = null;
						this.intercanviDauAlternatiu = 0;

						// Advances to the next active seat, wrapping from 3 to 0.
						do
						{
							this.TurnoJugador++;
							if (this.TurnoJugador >= 4)
							{
								this.TurnoJugador = 0;
							}
						}
						while (!this.jugadores[this.TurnoJugador].activado);

						// Clears the dice values of every seat, so the new seat starts with no
						// leftover values.
						for (int j = 0; j < 4; j++)
						{
							this.jugadores[j].ultimoNumeroSacado = 0;
							this.jugadores[j].ultimoNumeroSacado2 = 0;
						}
						// The game is saved at each change of seat, which is what
						// CargarPartidaState restores.
						this.GuardarPartida();
					}
					else
					{
						// Doubles already played: the flag is cleared, every human seat is
						// notified, and the repeat counter rises; the seat stays and rolls again.
						this.dadosDobles = false;
						UnityEngine.Debug.Log("Dados dobles");
						this.MostrarAvisos(this.TurnoJugador, 0);
						this.jugadores[this.TurnoJugador].numeroDeSeisesSacados += 1;
					}

					this.state = ControlGame.State.SiguienteTurno;
					this.rodaoret.CambiarDeJugador(this.TurnoJugador);


				}
				else
				{
					this.state = ControlGame.State.SiguienteTurno;
					this.rodaoret.CambiarDeJugador(this.TurnoJugador);
				}
			}
			else
			{
				// One die: any value other than 6 passes the turn; a 6 keeps the seat and counts
				// towards the three-repeats penalty.
				if (this.jugadores[this.TurnoJugador].ultimoNumeroSacado != 6)
				{
					this.jugadores[this.TurnoJugador].numeroDeSeisesSacados = 0;
					this.jugadores[this.TurnoJugador].ultimaFichaMovida = null;
					do
					{
						this.TurnoJugador++;
						if (this.TurnoJugador >= 4)
						{
							this.TurnoJugador = 0;
						}
					}
					while (!this.jugadores[this.TurnoJugador].activado);
					this.GuardarPartida();
				}
				else
				{
					this.MostrarAvisos(this.TurnoJugador, 0);
					this.jugadores[this.TurnoJugador].numeroDeSeisesSacados += 1;
				}

				this.state = ControlGame.State.SiguienteTurno;
				this.rodaoret.CambiarDeJugador(this.TurnoJugador);
			}
		}
	}

	/// <summary>
	/// Shows notice idAviso about seat color to every active human seat; CPU and inactive seats get
	/// nothing.
	/// </summary>
	public void MostrarAvisos(int color, int idAviso)
	{
		for (int i = 0; i < 4; i++)
		{
			if (this.jugadores[i].activado)
			{
				if (!this.CPU[i])
				{
					this._avisosScript.MostrarAviso(i, idAviso, color);
				}
			}
		}
	}

	/// <summary>
	/// Works out the step count for single-die mode and asks each piece of the seat to compute its
	/// destination. A pending bonus replaces the die and is consumed. A 6 with no pieces at home
	/// counts as 7, or as 12 when the seven-counts-12 option is on; for example, a 6 with
	/// fichasEnCasa 0 and the option off moves 7.
	/// </summary>
	private void ComprobarDestinosCasillas()
	{
		int dado = this.jugadores[this.TurnoJugador].ultimoNumeroSacado;
		if (this.dadoAlternatiu != 0)
		{
			dado = this.dadoAlternatiu;
			this.dadoAlternatiu = 0;
		}
		if (dado == 6 && this.jugadores[this.TurnoJugador].fichasEnCasa == 0)
		{
			if (!Global.GetSieteVale12())
			{
				dado = 7;
			}
			else
			{
				dado = 12;
			}
		}
		foreach (Ficha ficha in this.jugadores[this.TurnoJugador].fichasScripts)
		{
			ficha.CalcularPosicionDeDestino(dado);
		}
	}

	/// <summary>
	/// Passes both dice and their sum to every piece. The sum is 0 unless both dice are still
	/// unused, so a combined move is offered only while both remain.
	/// </summary>
	private void ComprobarDestinosCasillasDosDados()
	{
		UnityEngine.Debug.Log("Comprobar destinos casillas dos dados - " + this.jugadores[this.TurnoJugador].ultimoNumeroSacado + " dado 2 " + this.jugadores[this.TurnoJugador].ultimoNumeroSacado2);
		int dado = this.jugadores[this.TurnoJugador].ultimoNumeroSacado;
		int dado2 = this.jugadores[this.TurnoJugador].ultimoNumeroSacado2;
		int suma = 0;
		if (dado != 0 && dado2 != 0)
		{
			suma = dado + dado2;
		}
		foreach (Ficha ficha in this.jugadores[this.TurnoJugador].fichasScripts)
		{
			ficha.CalcularPosicionDeDestinoDosDados(dado, dado2, suma);
		}
	}

	/// <summary>
	/// Collects the pieces that can move, applies the bridge rule, and then either lights them up
	/// for a human or picks one for the CPU.
	/// </summary>
	private void ActivarFichas()
	{
		List<Ficha> fichasMovibles = new List<Ficha>();
		List<Ficha> fichasConPuente = new List<Ficha>();
		List<int> casillasVetadas = new List<int>();
		foreach (Ficha ficha in this.jugadores[this.TurnoJugador].fichasScripts)
		{
			if (ficha.TieneMovimiento())
			{
				fichasMovibles.Add(ficha);
			}
		}
		// Pieces barred in the previous pass are removed from this one, and the list is emptied so
		// the bar lasts a single pass.
		if (this.listaNegra.Count > 0)
		{
			foreach (Ficha fichaVetada in this.listaNegra)
			{
				fichasMovibles.Remove(fichaVetada);
			}
			this.listaNegra = new List<Ficha>();
		}
		// With one die, a 6 forces a move from a bridge: if any movable piece stands on a bridge
		// square, only those pieces may move.
		if (!Global.GetDosDados())
		{
			if (this.jugadores[this.TurnoJugador].ultimoNumeroSacado == 6)
			{
				foreach (Ficha fichaEnPuente in fichasMovibles)
				{
					if (fichaEnPuente.DevuelveCasilla().TengoPuente())
					{
						fichasConPuente.Add(fichaEnPuente);
					}
				}
			}
		}
		else if (this.dadosDobles && this.jugadores[this.TurnoJugador].ultimoNumeroSacado == this.jugadores[this.TurnoJugador].ultimoNumeroSacado2)
		{
			foreach (Ficha fichaEnPuente in fichasMovibles)
			{
				if (fichaEnPuente.DevuelveCasilla().TengoPuente())
				{
					fichasConPuente.Add(fichaEnPuente);
				}
			}
			foreach (Ficha fichaA in fichasConPuente)
			{
				foreach (Ficha fichaB in fichasConPuente)
				{
					// Where two bridge pieces share a square, only the first one found is barred
					// per square (casillasVetadas stops the mirrored pair). That piece is dropped
					// from this pass and also excluded from the next one.
					if (fichaA != fichaB && fichaA.DevuelveCasilla().numero == fichaB.DevuelveCasilla().numero && !casillasVetadas.Contains(fichaA.DevuelveCasilla().numero))
					{
						this.listaNegra.Add(fichaA);
						casillasVetadas.Add(fichaA.DevuelveCasilla().numero);
					}
				}
			}
			for(int j = 0; j < this.listaNegra.Count; j++ )
			{
				fichasConPuente.Remove(this.listaNegra[j]);
			}
		}
		// When bridge pieces exist they replace the movable list, and notice 4 is shown.
		if (fichasConPuente.Count > 0)
		{
			fichasMovibles = fichasConPuente;
			this.MostrarAvisos(this.TurnoJugador, 4);
		}

		// Two dice with nothing movable: notice 3 is shown and both dice are zeroed, ending the
		// roll. A parked die value comes back into die 1 so it can still be played.
		if (Global.GetDosDados())
		{
			if (fichasMovibles.Count == 0)
			{
				this.MostrarAvisos(this.TurnoJugador, 3);
				this.jugadores[this.TurnoJugador].ultimoNumeroSacado = 0;
				this.jugadores[this.TurnoJugador].ultimoNumeroSacado2 = 0;

				if (this.intercanviDauAlternatiu != 0)
				{
					this.jugadores[this.TurnoJugador].ultimoNumeroSacado = this.intercanviDauAlternatiu;
					this.intercanviDauAlternatiu = 0;
				}
			}
		}
		else
		{
			if (fichasMovibles.Count == 0)
			{
				this.MostrarAvisos(this.TurnoJugador, 3);
			}
		}
		
		UnityEngine.Debug.Log("NUMERO DE FICHAS PARA CONTAR!!!!!!!" + fichasMovibles.Count);
		// Human seats only get their movable pieces highlighted; the move comes back through
		// RecibirMovimientoExterno or RecibirMovimientoExternoDosDados.
		if (!this.CPU[this.TurnoJugador])
		{
			foreach (Ficha fichaActivable in fichasMovibles)
			{
				fichaActivable.activarFichasParaMover();
			}
		}
		else if (Global.GetDosDados())
		{
			// CPU with two dice, first priority: for each piece in order, try die 1, then die 2,
			// then the sum, taking the first move that lands on an enemy not protected by a safe
			// square.
			bool movida = false;
			foreach (Ficha fichaCPU in fichasMovibles)
			{
				if (fichaCPU.HayEnemigoEnDestino() && !fichaCPU.HaySeguroEnDestino())
				{
					UnityEngine.Debug.Log("POLLA1");
					fichaCPU.seleccionarMovimiento(1);
					fichaCPU.MoverACasillaDeDestinoDosDados();
					movida = true;
					break;
				}
				if (fichaCPU.HayEnemigoEnDestino2() && !fichaCPU.HaySeguroEnDestino2())
				{
					UnityEngine.Debug.Log("POLLA2");
					fichaCPU.seleccionarMovimiento(2);
					fichaCPU.MoverACasillaDeDestinoDosDados();
					movida = true;
					break;
				}
				if (fichaCPU.HayEnemigoEnDestino3() && !fichaCPU.HaySeguroEnDestino3())
				{
					UnityEngine.Debug.Log("POLLA1000");
					fichaCPU.seleccionarMovimiento(3);
					fichaCPU.MoverACasillaDeDestinoDosDados();
					movida = true;
					break;
				}
			}
			if (!movida)
			{
				foreach (Ficha fichaCPU in fichasMovibles)
				{
					// Second priority: a safe destination, or a move that stays inside the home
					// stretch. For example, relative step 66 with a 5 reaches 71, under 73, and
					// qualifies; with a 7 it would reach 73 and would not.
					if (fichaCPU.HaySeguroEnDestino() || (fichaCPU.GetPosicionRelativa() > 63 && fichaCPU.GetPosicionRelativa() + this.jugadores[this.TurnoJugador].ultimoNumeroSacado < 73 && this.jugadores[this.TurnoJugador].ultimoNumeroSacado > 0))
					{
						UnityEngine.Debug.Log("POLLA3");
						fichaCPU.seleccionarMovimiento(1);
						fichaCPU.MoverACasillaDeDestinoDosDados();
						movida = true;
						break;
					}
					else if (fichaCPU.HaySeguroEnDestino2() || (fichaCPU.GetPosicionRelativa() > 63 && fichaCPU.GetPosicionRelativa() + this.jugadores[this.TurnoJugador].ultimoNumeroSacado2 < 73 && this.jugadores[this.TurnoJugador].ultimoNumeroSacado2 > 0))
					{
						UnityEngine.Debug.Log("POLLA4");
						if (!movida)
						{
							fichaCPU.seleccionarMovimiento(2);
							fichaCPU.MoverACasillaDeDestinoDosDados();
							movida = true;
							break;
						}
					}
					else if (fichaCPU.HaySeguroEnDestino3() || (fichaCPU.GetPosicionRelativa() > 63 && fichaCPU.GetPosicionRelativa() + this.jugadores[this.TurnoJugador].ultimoNumeroSacado2 + this.jugadores[this.TurnoJugador].ultimoNumeroSacado < 73 && this.jugadores[this.TurnoJugador].ultimoNumeroSacado2 > 0 && this.jugadores[this.TurnoJugador].ultimoNumeroSacado > 0))
					{
						UnityEngine.Debug.Log("POLLA4");
						if (!movida)
						{
							fichaCPU.seleccionarMovimiento(3);
							fichaCPU.MoverACasillaDeDestinoDosDados();
							movida = true;
							break;
						}
					}
				}
			}
			// Third priority: the first movable piece not on a safe square, moved without choosing
			// a die first. Failing that, a random movable piece moves.
			if (!movida)
			{
				foreach (Ficha fichaCPU in fichasMovibles)
				{
					if (!fichaCPU.EstoyEnSeguro())
					{
						fichaCPU.MoverACasillaDeDestinoDosDados();
						movida = true;
						break;
					}
				}
			}
			if (!movida && fichasMovibles.Count > 0)
			{
				fichasMovibles[UnityEngine.Random.Range(0, fichasMovibles.Count)].MoverACasillaDeDestinoDosDados();
			}
		}
		else
		{
			// CPU with one die, with the same order: capture, then a safe destination or a piece
			// already past step 63, then any piece not on a safe square, and finally a random
			// movable piece.
			bool movida = false;
			foreach (Ficha fichaCPU in fichasMovibles)
			{
				if (fichaCPU.HayEnemigoEnDestino() && !fichaCPU.HaySeguroEnDestino())
				{
					fichaCPU.MoverACasillaDeDestino();
					movida = true;
					break;
				}
			}
			if (!movida)
			{
				foreach (Ficha fichaCPU in fichasMovibles)
				{
					if (fichaCPU.HaySeguroEnDestino() || fichaCPU.GetPosicionRelativa() > 63)
					{
						fichaCPU.MoverACasillaDeDestino();
						movida = true;
						break;
					}
				}
			}
			if (!movida)
			{
				foreach (Ficha fichaCPU in fichasMovibles)
				{
					if (fichaCPU.EstoyEnSeguro())
					{
						continue;
					}
					fichaCPU.MoverACasillaDeDestino();
					movida = true;
					break;
				}
			}
			if (!movida && fichasMovibles.Count > 0)
			{
				fichasMovibles[UnityEngine.Random.Range(0, fichasMovibles.Count)].MoverACasillaDeDestino();
			}
		}
	}

	/// <summary>
	/// First state. For a new game it lets the spinner choose the starting seat among the active
	/// ones and waits until Empezar releases it; for a saved game it only waits briefly.
	/// </summary>
	private IEnumerator CargarPartidaState()
	{
		this.audioManager.PlaySoundEffect(8);
		bool partidaGuardada = false;
		if (EasySave.fileExists("PartidaGuardada"))
		{
			partidaGuardada = EasySave.loadBool("PartidaGuardada");
		}
		if (!partidaGuardada)
		{
			List<int> jugadoresActivos = new List<int>();
			for (int i = 0; i < 4; i++)
			{
				if (this.jugadores[i].activado)
				{
					jugadoresActivos.Add(i);
				}
			}
			this.rodaoret.EmpezarRodaoret(jugadoresActivos.ToArray());
			while (!this.EsperarRodaoret)
			{
				yield return 0;
			}
		}
		else
		{
			yield return new UnityEngine.WaitForSeconds(0.2f);
		}
		// The first-piece-out option puts one piece of each active seat on that seat's exit square
		// (5, 22, 39 and 56), pausing 0.2 s between them.
		if (!partidaGuardada && Global.GetPrimeraFichaFuera())
		{
			if (this.jugadores[2].activado)
			{
				this.MoverCasillaGuardada(5, 2, 0);
				yield return new UnityEngine.WaitForSeconds(0.2f);
			}
			if (this.jugadores[3].activado)
			{
				this.MoverCasillaGuardada(22, 3, 3);
				yield return new UnityEngine.WaitForSeconds(0.2f);
			}
			if (this.jugadores[0].activado)
			{
				this.MoverCasillaGuardada(39, 0, 2);
				yield return new UnityEngine.WaitForSeconds(0.2f);
			}
			if (this.jugadores[1].activado)
			{
				this.MoverCasillaGuardada(56, 1, 1);
				yield return new UnityEngine.WaitForSeconds(0.2f);
			}
		}
		else
		{
			if (partidaGuardada && EasySave.fileExists("PosicionesCasillas"))
			{
				// The saved arrays follow the interleaved fichasScripts order. The piece index
				// rises every four entries, the seat comes from NumeroJugador, and 0 means the
				// piece was at home, so nothing is moved. For example, entry 5 is piece 1 of the
				// seat stored at index 5.
				int[] posicionesFichas = EasySave.loadIntArray("PosicionesCasillas");
				int[] NumeroJugador = EasySave.loadIntArray("NumeroJugador");
				int contador = 0;
				int indiceFicha = 0;
				for (int i = 0; i < 16; i++)
				{
					if (contador >= 4)
					{
						indiceFicha++;
						contador = 0;
					}
					if (posicionesFichas [i] != 0) {
						this.MoverCasillaGuardada (posicionesFichas [i], NumeroJugador[i], indiceFicha);
						yield return new UnityEngine.WaitForSeconds (0.3f);
					}
					contador++;
				}
				this.TurnoJugador = EasySave.loadInt("TurnoJugador");
				this.rodaoret.CambiarDeJugador(this.TurnoJugador);
				// Seats whose goal count has reached 4 are handed to their partner in team play,
				// or switched off otherwise.
				for (int i = 0; i < 4; i++)
				{
					if (this.jugadores[i].fichasEnMeta >= 4)
					{
						if (Global.GetJuegoPorEquipos())
						{
							this.JugarConLasFichasDelCompanero(i);
						}
						else
						{
							this.jugadores[i].activado = false;
						}
					}
				}
			}
		}
		// Waits until all 16 pieces finish their placement before enabling notices, counting
		// players and moving to TirarDado.
		while (!this.ComprobarSiLasFichasEstanListas())
		{
			yield return 0;
		}
		this._avisosScript.Activar();
		this.ContarJugadors();
		this.state = ControlGame.State.TirarDado;
		this.NextState();
	}

	/// <summary>
	/// Places a CPU label at each CPU seat's corner, turned 90 degrees further for each seat so it
	/// faces that side of the board.
	/// </summary>
	private void MostrarCartelesCPU()
	{
		if (this.CPU[0])
		{
			UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("CPULabel"), new Vector3(-13.34f, 10f, 0f), Quaternion.Euler(new Vector3(0f, 0f, 0f)));
		}
		if (this.CPU[1])
		{
			UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("CPULabel"), new Vector3(-13.34f, -10f, 0f), Quaternion.Euler(new Vector3(0f, 0f, 90f)));
		}
		if (this.CPU[2])
		{
			UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("CPULabel"), new Vector3(13.34f, -10f, 0f), Quaternion.Euler(new Vector3(0f, 0f, 180f)));
		}
		if (this.CPU[3])
		{
			UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("CPULabel"), new Vector3(13.34f, 10f, 0f), Quaternion.Euler(new Vector3(0f, 0f, 270f)));
		}
	}

	/// <summary>
	/// Saves the absolute square number of each piece (0 at home), its original owner, a saved-game
	/// flag and the current seat. The loader turns the absolute numbers back into steps with
	/// TraductorDeCasillas.
	/// </summary>
	private void GuardarPartida()
	{
		int[] posicionesCasillas = new int[16];
		int[] numeroJugador = new int[16];
		for (int i = 0; i < this.fichasScripts.Length; i++)
		{
			if (this.fichasScripts[i].DevuelveCasilla() != null)
			{
				posicionesCasillas[i] = this.fichasScripts[i].DevuelveCasilla().numero;
			}
			else
			{
				posicionesCasillas[i] = 0;
			}
			numeroJugador[i] = this.fichasScripts[i].GetJugadorOriginal();
		}
		EasySave.save(posicionesCasillas, "PosicionesCasillas");
		EasySave.save(numeroJugador, "NumeroJugador");
		EasySave.saveBool(true, "PartidaGuardada");
		EasySave.saveInt(this.TurnoJugador, "TurnoJugador");
	}

	/// <summary>
	/// True only when all 16 pieces report their movement as done, including the hidden pieces of
	/// inactive seats.
	/// </summary>
	private bool ComprobarSiLasFichasEstanListas()
	{
		int fichasListas = 0;
		for (int i = 0; i < 4; i++)
		{
			foreach (Ficha ficha in this.jugadores[i].fichasScripts)
			{
				if (ficha.GetMovimientoHecho())
				{
					fichasListas++;
				}
			}
		}
		if (fichasListas == 16)
		{
			return true;
		}
		else 
		{
			return false;
		}
	}

	/// <summary>
	/// Places a piece at the step matching absolute square _casilla on the given seat's path,
	/// counts it as out of home, and clears that seat's die 1.
	/// </summary>
	private void MoverCasillaGuardada(int _casilla, int _jugador, int _ficha)
	{
		this.jugadores[_jugador].fichasEnCasa--;
		this.jugadores[_jugador].fichas[_ficha].GetComponent<Ficha>().MoverCasillaAPosicionGuardada(this.TraductorDeCasillas(_jugador, _casilla), _jugador);
		this.jugadores[_jugador].ultimoNumeroSacado = 0;
	}

	/// <summary>
	/// Waits the given whole number of seconds and then ends the move through SiguienteTurno.
	/// </summary>
	private IEnumerator SiguienteTurnoConDelay(int delay)
	{
		yield return new UnityEngine.WaitForSeconds(delay);

		this.SiguienteTurno();
	}

	/// <summary>
	/// Runs after each move. It waits for any dice flip, handles a team or individual win, picks
	/// the next state from the remaining dice or bonus, and waits for any open alert before
	/// continuing.
	/// </summary>
	private IEnumerator SiguienteTurnoState()
	{
		while (this.waitingForTween)
		{
			yield return 0;
		}
		// A team win clears the saved-game flag and shows the result. The loop below holds the
		// coroutine while the winner marker is set, and the alert's button leads to VolverAlMenu.
		if (this.aGanadoUnEquipo != -1 && Global.GetJuegoPorEquipos())
		{
			this.audioManager.PlaySoundEffect(11, 0.6f);
			string idioma = Global.GetIdioma();
			string bodyText = string.Empty;
			if (idioma == "es")
			{
				bodyText = "Pulsa 'Ok' para volver al menu principal";
			}
			else
			{
				if (idioma == "ca")
				{
					bodyText = "Polsa 'Ok' per a tornar al menu principal";
				}
				else
				{
					bodyText = "Press 'Ok' to go back to title";
				}
			}
			string titleText = "El equipo Amarillo-Rojo gana";
			if (this.aGanadoUnEquipo == 0)
			{
				if (idioma == "es")
				{
					titleText = "Gana el equipo Amarillo-Rojo!";
				}
				else
				{
					if (idioma == "ca")
					{
						titleText = "Guanya l'equip Groc-Roig!";
					}
					else
					{
						titleText = "Yellow-Red team wins!";
					}
				}
			}
			else
			{
				if (this.aGanadoUnEquipo == 1)
				{
					if (idioma == "es")
					{
						titleText = "Gana el equipo Verde-Azul!";
					}
					else
					{
						if (idioma == "ca")
						{
							titleText = "Guanya l'equip Verd-Blau!";
						}
						else
						{
							titleText = "Green-Blue team wins!";
						}
					}
				}
			}
			EasySave.saveBool(false, "PartidaGuardada");
			this.estadoAlerts = ControlGame.EstadoAlerts.EsperandoFinalizado;
			EtceteraAndroid.showAlert(titleText, bodyText, "Ok");
			this.waitingForAlert = true;
			while (this.aGanadoUnEquipo != -1)
			{
				yield return 0;
			}
		}
		// An individual win removes the winner from the player counts. The game ends when no human
		// seat is left or fewer than two seats remain; otherwise the player is asked whether to
		// continue.
		if (this.aGanadoUnJugador != -1 && !Global.GetJuegoPorEquipos())
		{
			this.audioManager.PlaySoundEffect(11, 0.6f);
			bool finish = false;
			this.numeroDeJugadores--;
			if (!this.CPU[this.aGanadoUnJugador])
			{
				this.numeroDeJugadoresHumanos--;
			}
			if (this.numeroDeJugadoresHumanos <= 0)
			{
				finish = true;
			}
			if (this.numeroDeJugadores < 2)
			{
				finish = true;
			}
			if (finish)
			{
				string idioma = Global.GetIdioma();
				string titleText = string.Empty;
				string bodyText = string.Empty;
				if (idioma == "es")
				{
					titleText = "Buena partida!";
				}
				else
				{
					if (idioma == "ca")
					{
						titleText = "Bona partida!";
					}
					else
					{
						titleText = "Good game!";
					}
				}
				if (idioma == "es")
				{
					bodyText = "Pulsa 'Ok' para volver al menu principal";
				}
				else
				{
					if (idioma == "ca")
					{
						bodyText = "Polsa 'Ok' per a tornar al menu principal";
					}
					else
					{
						bodyText = "Press 'Ok' to go back to title";
					}
				}
				EasySave.saveBool(false, "PartidaGuardada");
				this.estadoAlerts = ControlGame.EstadoAlerts.EsperandoFinalizado;
				EtceteraAndroid.showAlert(titleText, bodyText, "Ok");
				this.waitingForAlert = true;
			}
			else
			{
				string idioma = Global.GetIdioma();
				string titleText = string.Empty;
				string bodyText = string.Empty;
				string yesButton = "Si";
				if (idioma == "es")
				{
					titleText = "Un jugador ha terminado";
				}
				else
				{
					if (idioma == "ca")
					{
						titleText = "Un jugador te totes les fitxes dins.";
					}
					else
					{
						titleText = "All-in";
					}
				}
				if (idioma == "es")
				{
					bodyText = "Deseas continuar con la partida?";
				}
				else
				{
					if (idioma == "ca")
					{
						bodyText = "Vols continuar la partida?";
					}
					else
					{
						bodyText = "Continue?";
						yesButton = "Yes";
					}
				}
				this.estadoAlerts = ControlGame.EstadoAlerts.EsperandoContinuar;
				EtceteraAndroid.showAlert(titleText, bodyText, yesButton, "No");
				this.waitingForAlert = true;
			}
			// The winner's seat is switched off so the seat rotation skips it, and the marker is
			// cleared.
			this.jugadores[this.aGanadoUnJugador].activado = false;
			this.aGanadoUnJugador = -1;
			while (this.aGanadoUnJugador != -1)
			{
				yield return 0;
			}
		}
		// Two dice: any unused die sends the seat back to CalcularPosiciones; otherwise a new roll
		// follows. One die: only a pending bonus skips the roll.
		if (Global.GetDosDados())
		{
			if (this.jugadores[this.TurnoJugador].ultimoNumeroSacado != 0 || this.jugadores[this.TurnoJugador].ultimoNumeroSacado2 != 0)
			{
				this.state = ControlGame.State.CalcularPosiciones;
			}
			else
			{
				this.state = ControlGame.State.TirarDado;
			}
		}
		else
		{
			if (this.dadoAlternatiu != 0)
			{
				this.state = ControlGame.State.CalcularPosiciones;
			}
			else
			{
				this.state = ControlGame.State.TirarDado;
			}
		}
		while (this.waitingForAlert)
		{
			yield return 0;
		}
		this.NextState();
		yield return 0;
	}

	/// <summary>
	/// CPU seats, auto-roll and online seats roll at once through the house; human seats get the
	/// house collider enabled so they can tap it. The coroutine then waits until
	/// RecibirNumeroDeDado moves the state on.
	/// </summary>
	private IEnumerator TirarDadoState()
	{
		if (this.CPU[this.TurnoJugador] || this.autoTirar || this.jugadores[this.TurnoJugador].onlinePlayer)
		{
			this.casas[this.TurnoJugador].GetComponent<CasaScript>().OnMouseDownExterno(this.ultimoDado);
		}
		else
		{
			this.casas[this.TurnoJugador].GetComponent<Collider>().enabled = true;
		}
		
		while (this.state == ControlGame.State.TirarDado)
		{
			yield return 0;
		}
		
		this.NextState();
	}

	/// <summary>
	/// Handles a 5 that takes a piece out of home when the exit square accepts it. In single-die
	/// mode that uses the roll; in two-dice mode each die showing 5 can take a piece out and is
	/// zeroed.
	/// </summary>
	private IEnumerator ComprobarCincoState()
	{
		bool procesoFinalizado = false;
		bool movimientoHecho = false;
		if (this.jugadores[this.TurnoJugador].ultimoNumeroSacado == 5 && !Global.GetDosDados() && this.jugadores[this.TurnoJugador].casillaDeSalida.DevolverFichasQueAlbergoParaCasillaDeSalida(this.TurnoJugador, this.jugadores[this.TurnoJugador].fichasEnCasa))
		{
			procesoFinalizado = true;
			this.MostrarAvisos(this.TurnoJugador, 6);
			this.sacarFichaDeCasa();
		}
		if (Global.GetDosDados())
		{
			if (this.jugadores[this.TurnoJugador].ultimoNumeroSacado == 5 && this.jugadores[this.TurnoJugador].casillaDeSalida.DevolverFichasQueAlbergoParaCasillaDeSalida(this.TurnoJugador, this.jugadores[this.TurnoJugador].fichasEnCasa))
			{
				this.sacarFichaDeCasa();
				this.jugadores[this.TurnoJugador].ultimoNumeroSacado = 0;
				// Waits for the first piece to finish leaving before the second die is checked, so
				// the exit square's occupancy is current.
				while (!this.ComprobarSiLasFichasEstanListas())
				{
					yield return 0;
				}
			}
			if (this.jugadores[this.TurnoJugador].ultimoNumeroSacado2 == 5 && this.jugadores[this.TurnoJugador].casillaDeSalida.DevolverFichasQueAlbergoParaCasillaDeSalida(this.TurnoJugador, this.jugadores[this.TurnoJugador].fichasEnCasa))
			{
				this.sacarFichaDeCasa();
				this.jugadores[this.TurnoJugador].ultimoNumeroSacado2 = 0;
			}
			if (this.jugadores[this.TurnoJugador].ultimoNumeroSacado == 0 || this.jugadores[this.TurnoJugador].ultimoNumeroSacado2 == 0)
			{
				this.MostrarAvisos(this.TurnoJugador, 6);
			}
		}
		// With all four pieces still at home and no piece taken out, nothing can move: the dice
		// are cleared in two-dice mode and the move ends.
		if (!procesoFinalizado && this.jugadores[this.TurnoJugador].fichasEnCasa == 4)
		{
			if (Global.GetDosDados())
			{
				this.jugadores[this.TurnoJugador].ultimoNumeroSacado = 0;
				this.jugadores[this.TurnoJugador].ultimoNumeroSacado2 = 0;
			}
			procesoFinalizado = true;
		}
		while (!this.ComprobarSiLasFichasEstanListas())
		{
			yield return 0;
		}
		// Two-dice mode always goes through SiguienteTurno, which sends any die still unused to
		// CalcularPosiciones. In single-die mode, an unused roll goes straight to
		// CalcularPosiciones.
		if (Global.GetDosDados())
		{
			this.SiguienteTurno();
		}
		else
		{
			if (!procesoFinalizado)
			{
				this.state = ControlGame.State.CalcularPosiciones;
			}
			else
			{
				this.SiguienteTurno();
			}
		}
		this.NextState();
		yield return 0;
	}

	/// <summary>
	/// Computes the destinations for the current dice, activates the movable pieces, and hands over
	/// to MoverFicha.
	/// </summary>
	private IEnumerator CalcularPosicionesState()
	{
		if (Global.GetDosDados())
		{
			this.ComprobarDestinosCasillasDosDados();
		}
		else
		{
			this.ComprobarDestinosCasillas();
		}
		this.ActivarFichas();
		this.state = ControlGame.State.MoverFicha;
		this.NextState();
		yield return 0;
	}

	/// <summary>
	/// Waits until every piece reports its movement as done; RecibirMovimientoExterno sets that
	/// flag on all of them. It then ends the move.
	/// </summary>
	private IEnumerator MoverFichaState()
	{
		while (!this.ComprobarSiLasFichasEstanListas())
		{
			yield return 0;
		}
		this.SiguienteTurno();
		this.NextState();
	}

	/// <summary>
	/// Finds the coroutine by reflection. The method must be a private or protected instance method
	/// returning IEnumerator; if no method matches, GetMethod returns null and the Invoke call
	/// throws.
	/// </summary>
	private void NextState()
	{
		string methodToInvoke = this.state.ToString() + "State";
		MethodInfo method = base.GetType().GetMethod(methodToInvoke, BindingFlags.Instance | BindingFlags.NonPublic);
		base.StartCoroutine((IEnumerator)method.Invoke(this, null));
	}

	/// <summary>
	/// Sets the starting seat and releases the wait in CargarPartidaState.
	/// </summary>
	public void Empezar(int jugador)
	{
		this.TurnoJugador = jugador;
		this.jugadores[this.TurnoJugador] = this.jugadores[this.TurnoJugador];
		this.EsperarRodaoret = true;
	}

	/// <summary>
	/// A 6 when the seat already has two repeats is the third in a row. The seat's last-moved
	/// piece, if it is still its own and sits on the ring (relative step 1..63), goes home, and the
	/// roll is dropped and the turn ends.
	/// </summary>
	public void RecibirNumeroDeDado(int numeroDado)
	{
		bool continuar = true;
		if (this.jugadores[this.TurnoJugador].numeroDeSeisesSacados == 2 && numeroDado == 6)
		{
			if (this.jugadores[this.TurnoJugador].ultimaFichaMovida != null && this.jugadores[this.TurnoJugador].ultimaFichaMovida.GetPosicionRelativa() < 64 && this.jugadores[this.TurnoJugador].ultimaFichaMovida.GetPosicionRelativa() != 0 && this.jugadores[this.TurnoJugador].ultimaFichaMovida.GetJugador() == this.TurnoJugador)
			{
				this.jugadores[this.TurnoJugador].ultimaFichaMovida.MuertePorSeis(this.CrearPosicionDentroDeCasa(this.TurnoJugador));
			}
			continuar = false;
			this.jugadores[this.TurnoJugador].ultimoNumeroSacado = 0;
		}
		else
		{
			this.jugadores[this.TurnoJugador].ultimoNumeroSacado = numeroDado;
		}
		// Started by name so that the value of continuar reaches EsperarAQueVuelvaElDado.
		base.StartCoroutine("EsperarAQueVuelvaElDado", continuar);
	}


	/// <summary>
	/// Keeps the raw faces for a later flip and re-arms the flip. Doubles after two repeats trigger
	/// the same penalty as a third 6 and clear both dice; other doubles set dadosDobles.
	/// </summary>
	public void RecibirNumeroDeDadoDosDados(int numeroDado, int numeroDado2)
	{
		lastNumbersA = numeroDado;
		lastNumbersB = numeroDado2;
		this.chivato = false;
		bool continuar = true;
		if (this.jugadores[this.TurnoJugador].numeroDeSeisesSacados == 2 && numeroDado == numeroDado2)
		{
			if (this.jugadores[this.TurnoJugador].ultimaFichaMovida != null && this.jugadores[this.TurnoJugador].ultimaFichaMovida.GetPosicionRelativa() < 64 && this.jugadores[this.TurnoJugador].ultimaFichaMovida.GetPosicionRelativa() != 0 && this.jugadores[this.TurnoJugador].ultimaFichaMovida.GetJugador() == this.TurnoJugador)
			{
				this.jugadores[this.TurnoJugador].ultimaFichaMovida.MuertePorSeis(this.CrearPosicionDentroDeCasa(this.TurnoJugador));
			}
			continuar = false;
			this.jugadores[this.TurnoJugador].ultimoNumeroSacado = 0;
			this.jugadores[this.TurnoJugador].ultimoNumeroSacado2 = 0;
		}
		else
		{
			this.jugadores[this.TurnoJugador].ultimoNumeroSacado = numeroDado;
			this.jugadores[this.TurnoJugador].ultimoNumeroSacado2 = numeroDado2;
			if (numeroDado == numeroDado2)
			{
				this.dadosDobles = true;
			}
		}
		base.StartCoroutine("EsperarAQueVuelvaElDado", continuar);
	}

	/// <summary>
	/// Snaps each Euler angle to the nearest multiple of 90 between -360 and 360. Ties go to the
	/// entry listed first; for example, 315 is 45 from both 360 and 270 and becomes 360.
	/// </summary>
	private Vector3 BuscarRotacionMasProxima(Quaternion _rotation)
	{
		int[] angulosRectos = new int[]
		{
			360,
			-360,
			270,
			-270,
			180,
			-180,
			90,
			-90,
			0
		};
		float[] angulos = new float[3];
		float[] resultado = new float[3];
		angulos[0] = _rotation.eulerAngles.x;
		angulos[1] = _rotation.eulerAngles.y;
		angulos[2] = _rotation.eulerAngles.z;
		for (int i = 0; i < angulos.Length; i++)
		{
			float menorDiferencia = 10000000f;
			int masProximo = 0;
			for (int j = 0; j < angulosRectos.Length; j++)
			{
				float diferencia = Mathf.Abs(angulosRectos[j] - angulos[i]);
				if (diferencia < menorDiferencia)
				{
					menorDiferencia = diferencia;
					masProximo = j;
				}
			}
			resultado[i] = angulosRectos[masProximo];
		}
		return new Vector3(resultado[0], resultado[1], resultado[2]);
	}

	/// <summary>
	/// Records the rolling seat's dice for SiguienteTurno. A valid roll sets state to
	/// ComprobarCinco, which ends the wait in TirarDadoState; a penalized roll ends the turn
	/// directly.
	/// </summary>
	private IEnumerator EsperarAQueVuelvaElDado(bool continuar)
	{
		this.ultimoDado = this.dados[this.TurnoJugador];

		if (continuar)
		{
			this.state = ControlGame.State.ComprobarCinco;
		}
		else
		{
			this.SiguienteTurno();
		}

		yield return 0;
	}

	/// <summary>
	/// Marks all 16 pieces as done, which releases the wait in MoverFichaState or
	/// ComprobarCincoState.
	/// </summary>
	public void RecibirMovimientoExterno()
	{
		for (int i = 0; i < 4; i++)
		{
			foreach (Ficha ficha in this.jugadores[i].fichasScripts)
			{
				ficha.SetMovimientoHecho(true);
			}
		}
	}

	/// <summary>
	/// 1 means die 1 was played, 2 means die 2, and 3 means both as a sum. A parked die value
	/// returns into the slot just cleared, or into die 1 when both were used. All pieces are then
	/// marked done.
	/// </summary>
	public void RecibirMovimientoExternoDosDados(int movimiento)
	{
		if (movimiento == 1)
		{
			this.jugadores[this.TurnoJugador].ultimoNumeroSacado = 0;
			if (this.intercanviDauAlternatiu != 0)
			{
				this.jugadores[this.TurnoJugador].ultimoNumeroSacado = this.intercanviDauAlternatiu;
				this.intercanviDauAlternatiu = 0;
			}
		}
		else
		{
			if (movimiento == 2)
			{
				this.jugadores[this.TurnoJugador].ultimoNumeroSacado2 = 0;
				if (this.intercanviDauAlternatiu != 0)
				{
					this.jugadores[this.TurnoJugador].ultimoNumeroSacado2 = this.intercanviDauAlternatiu;
					this.intercanviDauAlternatiu = 0;
				}
			}
			else
			{
				if (movimiento == 3)
				{
					this.jugadores[this.TurnoJugador].ultimoNumeroSacado2 = 0;
					this.jugadores[this.TurnoJugador].ultimoNumeroSacado = 0;
					if (this.intercanviDauAlternatiu != 0)
					{
						this.jugadores[this.TurnoJugador].ultimoNumeroSacado = this.intercanviDauAlternatiu;
						this.intercanviDauAlternatiu = 0;
					}
				}
			}
		}
		this.RecibirMovimientoExterno();
	}

	public void MovimientoOnline(Ficha _ficha)
	{
	}

	public void DesactivarColliders()
	{
		for (int i = 0; i < 4; i++)
		{
			foreach (Ficha ficha in this.jugadores[i].fichasScripts)
			{
				ficha.DesactivarCollider();
			}
		}
	}

	/// <summary>
	/// Remote call for the legacy Unity networking layer that ends the current move.
	/// </summary>
	[RPC]
	public void PasarAlSiguienteTurnoExterno()
	{
		this.SiguienteTurno();
	}

	/// <summary>
	/// Looks up the square for a step on the current seat's path.
	/// </summary>
	public CasillaScript DevuelveCasillaAPartirDeNumero(int numero)
	{
		return this.DevuelveCasillaAPartirDeNumero(numero, this.TurnoJugador);
	}

	/// <summary>
	/// Valid steps are 1..72 of the given seat's colour path. Other steps log an error and return
	/// null, and an unknown seat also returns null.
	/// </summary>
	public CasillaScript DevuelveCasillaAPartirDeNumero(int numero, int jugador)
	{
		if (numero > 0)
		{
			if (numero < 73)
			{

				switch (jugador)
				{
				case 0:
					return this.casillasRojo[numero].GetComponent<CasillaScript>();
				case 1:
					return this.casillasVerde[numero].GetComponent<CasillaScript>();
				case 2:
					return this.casillasAmarillo[numero].GetComponent<CasillaScript>();
				case 3:
					return this.casillasAzul[numero].GetComponent<CasillaScript>();
				default:
					return null;

				}
			}
		}
		UnityEngine.Debug.Log("Error: Ese numero de casilla no existe");
		return null;
	}

	/// <summary>
	/// Linear search of the seat's path for absolute square numeroCasillaAbsoluta, returning its
	/// step. For example, seat 3 with square 1 gives 48, and seat 0 with square 39 gives 1. An
	/// absent square yields 1. All four paths have 73 slots, so the red array's length bounds every
	/// branch.
	/// </summary>
	public int TraductorDeCasillas(int jugador, int numeroCasillaAbsoluta)
	{
		int result = 1;
		switch (jugador)
		{
		case 0:
			for (int i = 1; i < this.casillasRojo.Length; i++)
			{
				if (this.casillasRojo[i].GetComponent<CasillaScript>().numero == numeroCasillaAbsoluta)
				{
					result = i;
					break;
				}
			}
			break;
		case 1:
			for (int j = 1; j < this.casillasRojo.Length; j++)
			{
				if (this.casillasVerde[j].GetComponent<CasillaScript>().numero == numeroCasillaAbsoluta)
				{
					result = j;
					break;
				}
			}
			break;
		case 2:
			for (int k = 1; k < this.casillasRojo.Length; k++)
			{
				if (this.casillasAmarillo[k].GetComponent<CasillaScript>().numero == numeroCasillaAbsoluta)
				{
					result = k;
					break;
				}
			}
			break;
		case 3:
			for (int l = 1; l < this.casillasRojo.Length; l++)
			{
				if (this.casillasAzul[l].GetComponent<CasillaScript>().numero == numeroCasillaAbsoluta)
				{
					result = l;

					break;
				}
			}
			break;
		}

		return result;
	}

	/// <summary>
	/// Replaces the current seat's dice struct.
	/// </summary>
	public void AsignarDadoEnCurso(ControlGame.Dado _dado)
	{
		this.dados[this.TurnoJugador] = _dado;
	}

	public void AsignarUltimaFichaMovida(Ficha _ficha)
	{
		this.jugadores[this.TurnoJugador].ultimaFichaMovida = _ficha;
	}

	/// <summary>
	/// Stores a bonus move for the current seat. It is ignored once a team has won in team play, or
	/// once the seat has four pieces in goal otherwise. Values 10 and 20 show notices 1 and 2, but
	/// only while fewer than four of the seat's pieces stand on goal squares.
	/// </summary>
	public void SetDadoAlternatiu(int valor)
	{
		if (Global.GetJuegoPorEquipos())
		{
			if (this.aGanadoUnEquipo != -1)
			{
				return;
			}
		}
		else
		{
			if (this.jugadores[this.TurnoJugador].fichasEnMeta >= 4)
			{
				return;
			}
		}
		int fichasEnMeta = 0;
		foreach (Ficha ficha in this.jugadores[this.TurnoJugador].fichasScripts)
		{
			if (ficha.DevuelveCasilla() != null)
			{
				if (ficha.DevuelveCasilla().meta)
				{
					fichasEnMeta++;
				}
			}
		}
		if (fichasEnMeta < 4)
		{
			if (valor == 10)
			{
				this.MostrarAvisos(this.TurnoJugador, 1);
			}
			if (valor == 20)
			{
				this.MostrarAvisos(this.TurnoJugador, 2);
			}
		}
		this.dadoAlternatiu = valor;
	}

	/// <summary>
	/// Counts the seat as finished for its team and declares a team win when the counter reaches 0.
	/// The partner is seat + 2 wrapped to 0..3 (0 with 2, 1 with 3). The seat's slot then points at
	/// the partner's Jugador, so that seat's turns move the partner's pieces.
	/// </summary>
	private void JugarConLasFichasDelCompanero(int jugador)
	{
		if (jugador == 0 || jugador == 2)
		{
			this.yellowRedTeam--;
		}
		else
		{
			if (jugador == 1 || jugador == 3)
			{
				this.greenBlueTeam--;
			}
		}
		if (this.yellowRedTeam == 0)
		{
			this.aGanadoUnEquipo = 0;
		}
		else
		{
			if (this.greenBlueTeam == 0)
			{
				this.aGanadoUnEquipo = 1;
			}
		}
		int companyero = jugador;
		companyero += 2;
		if (companyero > 3)
		{
			companyero -= 4;
		}
		this.jugadores[jugador] = this.jugadores[companyero];
	}

	/// <summary>
	/// Flags a seat for handover at the next SiguienteTurno; values outside 0..3 are ignored.
	/// </summary>
	public void CambioConCompanyero(int jugador)
	{
		if (jugador == 0)
		{
			this.jugadorParaCambiarPorCompanyero[0] = 1;
		}
		if (jugador == 1)
		{
			this.jugadorParaCambiarPorCompanyero[1] = 1;
		}
		if (jugador == 2)
		{
			this.jugadorParaCambiarPorCompanyero[2] = 1;
		}
		if (jugador == 3)
		{
			this.jugadorParaCambiarPorCompanyero[3] = 1;
		}
	}

	/// <summary>
	/// Records the winner for SiguienteTurnoState and starts the celebration.
	/// </summary>
	public void HaGanado(int jugador)
	{
		this.aGanadoUnJugador = jugador;
		this.AnimacionAGanado(jugador);
	}

	public void AnimacionAGanado(int jugador)
	{
		base.StartCoroutine("AnimacionGanado", jugador);
	}

	/// <summary>
	/// After a 2 s pause, makes six rounds over the pieces now owned by the winner. Each piece is
	/// punched 20 units in a random direction, with a random 0.5 to 0.7 s gap between pieces.
	/// </summary>
	private IEnumerator AnimacionGanado(int jugador)
	{
		this.audioManager.PlaySoundEffect(11, 0.6f);
		yield return new UnityEngine.WaitForSeconds(2f);
		float min = 0.5f;
		float max = 0.7f;
		for (int i = 0; i < 6; i++)
		{
			foreach (Ficha ficha in this.fichasScripts)
			{
				if (ficha.GetJugador() == jugador)
				{
					ficha.gameObject.PunchPosition(new Vector3(UnityEngine.Random.Range(-10, 10), UnityEngine.Random.Range(-10, 10), 0f).normalized * 20f, 2f, 0f);
					yield return new UnityEngine.WaitForSeconds(UnityEngine.Random.Range(min, max));
				}
			}
		}
	}

	/// <summary>
	/// Forwards each touch that begins or ends to every house and piece, which decide for
	/// themselves whether it hits them; Escape, the Android back key, opens the pause dialog.
	/// </summary>
	private void Update()
	{
		foreach (Touch touch in Input.touches)
		{
			if (touch.phase == TouchPhase.Began)
			{
				foreach (CasaScript casaScript in this.casasScripts)
				{
					casaScript.FingerGestures_OnFingerDown(touch.fingerId, touch.position);
				}
				foreach (Ficha ficha in this.fichasScripts)
				{
					ficha.FingerGestures_OnFingerDown(touch.fingerId, touch.position);
				}
			}
			else
			{
				if (touch.phase == TouchPhase.Ended)
				{
					foreach (CasaScript casaScript in this.casasScripts)
					{
						casaScript.FingerGestures_OnFingerUp(touch.fingerId, touch.position, 0f);
					}
					foreach (Ficha ficha in this.fichasScripts)
					{
						ficha.FingerGestures_OnFingerUp(touch.fingerId, touch.position, 0f);
					}
				}
			}
		}
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			this.PauseMenu();
		}
	}

	public void IntermediarioAvisos(int jugador, int idAviso)
	{
		this.MostrarAvisos(jugador, idAviso);
	}

	/// <summary>
	/// Loads the title scene directly, without the camera reset done in VolverAlMenu.
	/// </summary>
	public void ContinuarYes()
	{
		UnityEngine.Application.LoadLevel("Title");
	}

	/// <summary>
	/// Opposite face of a die, the one whose sum with it is 7; for example, 2 gives 5. 0 stays 0,
	/// and any value outside 1..6 also gives 0.
	/// </summary>
	private int DadoAlReves(int numero)
	{
		int result = 0;
		switch (numero)
		{
		case 0:
			break;
		case 1:
			result = 6;
			break;
		case 2:
			result = 5;
			break;
		case 3:
			result = 4;
			break;
		case 4:
			result = 3;
			break;
		case 5:
			result = 2;
			break;
		case 6:
			result = 1;
			break;
		}
		return result;
	}
}
