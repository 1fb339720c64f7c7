/*
 * Drives the title scene: a container of pages eases toward one of three stored positions, touches
 * are routed by the object they hit, and game options live on toggle buttons and four scroll
 * lists. Start restores those controls from EasySave or sets defaults, and prepares the ads.
 * Pressing the object named start validates seats with ComprobarOpciones, writes every option
 * through UpdateStates, then LookAdAndEnterGame waits for an interstitial or a 25 second countdown
 * before loading the TestDice scene. The ad handlers and that countdown share the waitForAd flag
 * to end the wait.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class MainMenu : MonoBehaviour {
	
	
	/// <summary>
	/// Option toggles; Start restores each by stepping ToggleState until StateNum equals the saved
	/// int, and UpdateStates saves each CurAnimIndex under a key of the same name (superParchis
	/// uses SuperParchis).
	/// </summary>
	public UIStateToggleBtn PuentesMulticolor;
	public UIStateToggleBtn PrimeraFichaFuera;
	public UIStateToggleBtn JuegoPorEquipos;
	public UIStateToggleBtn Autotirar;
	public UIStateToggleBtn seisCuenta7;
	public UIStateToggleBtn superParchis;
	
	public GameObject contenedor;
	public GameObject backWaiting;
	public GameObject continueTitleButton;
	
	
	public GameObject infoTitleButton;
	public GameObject newGameTitleButton;
	public GameObject wikiButton;
	public GameObject infoSuperParchis;
	public GameObject BackToTitleButton;
	public GameObject BackToTitleButton2;
	
	public Color[] coloretes;
	
	
	
	/// <summary>
	/// Dice-type pickers per seat; the selected item is derived from scroll position by
	/// ReturnIndexOfTheScroll and saved in TipoDeDado in the order red, green, yellow, blue.
	/// </summary>
	public UIScrollList ScrollRed;
	public UIScrollList ScrollGreen;
	public UIScrollList ScrollYellow;
	public UIScrollList ScrollBlue;
	
	/// <summary>
	/// Position the contenedor object is eased toward every frame in Update; GoToDos, GoToUno and
	/// GoToCero only change this target.
	/// </summary>
	Vector3 cameraTarget;
	float tiempo = 0;
	
	/// <summary>
	/// Alert captions and text chosen by language in Awake; alertButtonClicked compares the pressed
	/// caption against botonSi.
	/// </summary>
	string botonSi;
	string botonNo;
	
	string titulo;
	string cuerpo;

	
	public GameObject loading;
	

	
	/// <summary>
	/// Seat type toggles for the four colours; their state index is the player code counted in
	/// ComprobarOpciones and saved in TipoDeJugador.
	/// </summary>
	public UIStateToggleBtn ToogleRed;
	public UIStateToggleBtn ToogleGreen;
	public UIStateToggleBtn ToogleYellow;
	public UIStateToggleBtn ToogleBlue;
	
	Vector3 positionTitle;
	Vector3 positionNewGame;
	Vector3 positionInfo;
	
	
	
	AudioSource aSource;

	public GameObject laX;
	
	bool ensenyarAlert = true;
	public SpriteText auxText;
	/// <summary>
	/// Keeps LookAdAndEnterGame waiting; cleared by the dismiss or leave-application ad events, by
	/// UserClosedTheAd or UserClickedInTheAd, or by the countdown passing zero.
	/// </summary>
	bool waitForAd = true;
	
	/// <summary>
	/// The ad events are static, so the same handlers are removed in OnDisable to stop them calling
	/// into a disabled or destroyed menu.
	/// </summary>
	void OnEnable() {
		
		AdMobAndroidManager.interstitialDismissingScreenEvent += interstitialDismissingScreen;
		AdMobAndroidManager.interstitialFailedToReceiveAdEvent += interstitialFailedToReceiveAd;
		AdMobAndroidManager.interstitialLeavingApplicationEvent += interstitialLeavingApplication;
		AdMobAndroidManager.interstitialPresentingScreenEvent += interstitialPresentingScreen;
		AdMobAndroidManager.interstitialReceivedAdEvent += interstitialReceivedAd;
		
	}
	
	
	void OnDisable() {
		AdMobAndroidManager.interstitialDismissingScreenEvent -= interstitialDismissingScreen;
		AdMobAndroidManager.interstitialFailedToReceiveAdEvent -= interstitialFailedToReceiveAd;
		AdMobAndroidManager.interstitialLeavingApplicationEvent -= interstitialLeavingApplication;
		AdMobAndroidManager.interstitialPresentingScreenEvent -= interstitialPresentingScreen;
		AdMobAndroidManager.interstitialReceivedAdEvent -= interstitialReceivedAd;
	}

	public void interstitialDismissingScreen() {
			Debug.Log( "Interstitial Dismising screen: " );
			waitForAd = false;
		}
		
		public void interstitialFailedToReceiveAd( string error )
		{
			Debug.Log( "Interstitial Failed to receive ad: " + error );
			if (error.Contains("successful")) waitForAd = false;
		}
		
		public void interstitialLeavingApplication()
		{
			Debug.Log( "Interstitial Ad make leaving application: " );
			waitForAd = false;
			
		}
		
		public void interstitialPresentingScreen()
		{
			Debug.Log( "Interstitial presenting screen: " );
		}
		
		public void interstitialReceivedAd()
		{
			Debug.Log( "Interstitial received Ad " );
		}

	/// <summary>
	/// The picked object is compared with the fixed page buttons first, each playing its page sound
	/// at volume 0.8 or 0.6 before changing page. Any other hit object plays a click unless it is a
	/// scroll list or list item, flips its state if it is a toggle, and starts the game if it is a
	/// UIButton named start.
	/// </summary>
	void FingerGestures_OnFingerUp(	int finger, Vector2 posicion, float time) {
		GameObject objeto =  SampleBase.PickObject(posicion);
		if(objeto == newGameTitleButton) {
			Debug.Log("Pulsado boton");
			aSource.PlayOneShot((AudioClip)Resources.Load("Audio/PageSounds/2" , typeof(AudioClip)),0.4f * 2);
			GoToDos();
		} else if (objeto == BackToTitleButton || objeto == BackToTitleButton2) {
			aSource.PlayOneShot((AudioClip)Resources.Load("Audio/PageSounds/3" , typeof(AudioClip)),0.4f * 2);
			GoToUno();
		} else if (objeto == infoTitleButton) {
			aSource.PlayOneShot((AudioClip)Resources.Load("Audio/PageSounds/1" , typeof(AudioClip)),0.3f * 2);
			GoToCero();
		} else if (objeto == continueTitleButton) {
			ContinueGame();
		} else if (objeto == wikiButton) {
			Wikipedia();
		} else if (objeto == infoSuperParchis) {
			InfoSuperParchis();
		} else if (objeto != null) {
			if (objeto.GetComponent<UIScrollList>() == null && objeto.GetComponent<UIListItem>() == null)
			aSource.PlayOneShot((AudioClip)Resources.Load("Audio/Buenos/dado-old1" , typeof(AudioClip)),0.2f * 2);
			
			if(objeto.GetComponent<UIStateToggleBtn>() != null) {
				objeto.GetComponent<UIStateToggleBtn>().ToggleState();
				
			}
			
			if(objeto.GetComponent<UIButton>() != null && objeto.name == "start") {
				EnterGame();
			}
			
		}
	}
	
	/// <summary>
	/// Shows the rules alert in Spanish for language es and in English for en; any other language
	/// shows nothing.
	/// </summary>
	void InfoSuperParchis() {
		

		if (Global.GetIdioma() == "es")
		{
			EtceteraAndroid.showAlert("Reglas Superparchis", "- Al sacar un 5 sacas ficha de casa. Si sacas 5 en los dos dados sacaras dos fichas de casa si es posible. \n- Si el jugador saca el mismo número en los dos dados repetirá turno. Si todas la fichas estan fuera de casa contará despues con los numeros que estan en la cara contraria del dado. \n- Si sacas doble 3 veces seguidas la ultima ficha movida ira a casa. \n- Con un doble estas obligado a dehacer un puente. No puedes volver a formar el puente con las mismas fichas moviendo primero una y despues la otra.", "Ok");
		}
		
		else if (Global.GetIdioma() == "en")
		{
			EtceteraAndroid.showAlert("American Edition Rules", "- Each time a five is tossed, the player must start another piece, if viable. \n-  When a double (doubles) is tossed before all four pawns have been entered, the player takes his turn as usual and gains another roll of the dice. In addition they can split the roll between two pawns. When a double is tossed after all four pawns are entered, values on the reverse side of the dice are also used. \n- The third consecutive doublet rolled in one turn is a penalty, the las moved pawn goes back to their nest. \n- When a double (doubles) is tossed and you have a blockade you can only move the pawns from the blockade, you can't make another blockade with the same pawns on the same turn.", "Ok");
		}
	}
	
	/// <summary>
	/// Adds its own AudioSource for the menu sounds, fixes the three page positions, and picks
	/// alert texts in Spanish for es and English otherwise; the camera target starts at the title
	/// page.
	/// </summary>
	void Awake() {
		aSource = gameObject.AddComponent<AudioSource>();
		
		positionTitle = new Vector3(-175.6418f, 1,10);
		positionNewGame = new Vector3(-388.2647f, 1,10);
		positionInfo = new Vector3(39.63365f, 1,10);
		
		string idioma = Global.GetIdioma();
		if (idioma == "es")
		{
			titulo = "Botones bloqueados";
			cuerpo = "En la versión lite no puedes cambiar estas opciones. Compra la versión completa para disfrutar de partidas emocionantes con 4 jugadores.";
			botonSi = "Comprar";
			botonNo = "Probar Lite";
		}
		else
		{
			titulo = "Buttons blocked";
			cuerpo = "You can't change this values in the lite version. Buy the full version to play awesome games with your family and friends";
			botonSi = "Buy!";
			botonNo = "Continue.";
		}
		
		
		cameraTarget = positionTitle;
	}
	
	/// <summary>
	/// Retries ScrollToItem with zero duration once per frame until ReturnIndexOfTheScroll reports
	/// the wanted item, so the list settles even if one call does not land on it.
	/// </summary>
	IEnumerator MoverScroll(UIScrollList _scroll, int _item) {
		while (ReturnIndexOfTheScroll(_scroll) != _item)
		{
			_scroll.ScrollToItem(_item, 0);
			yield return 0;
			
		}
	}
	
	// Use this for initialization
	void Start () {
		// Scales the orthographic view by the height factor; for example size 5 with factor 1.2
		// becomes 6.
		Camera.main.orthographicSize = Camera.main.orthographicSize * Global.GetScaleHeight() ;
		
		
		AdMobAndroid.init("YOUR_ADMOB_PUBLISHER_ID");
		
		// Requesting the interstitial here gives it time to load before LookAdAndEnterGame polls
		// isInterstitalReady.
		AdMobAndroid.requestInterstital("YOUR_ADMOB_INTERSTITIAL_ID");
		
		AdMobAndroid.createBanner(AdMobAndroidAd.smartBanner, AdMobAdPlacement.TopCenter );
		
		// Saved settings: both arrays are read back in the red, green, yellow, blue order
		// UpdateStates writes them, and each toggle is cycled until its state equals the stored
		// value.
		if (EasySave.fileExists("SuperParchis"))
		{
			int[] TipoDeJugador = EasySave.loadIntArray("TipoDeJugador");
			int[] TipoDeDado = EasySave.loadIntArray("TipoDeDado");
			StartCoroutine(MoverScroll(ScrollRed, TipoDeDado[0]));
			StartCoroutine(MoverScroll(ScrollGreen, TipoDeDado[1]));
			StartCoroutine(MoverScroll(ScrollYellow, TipoDeDado[2]));
			StartCoroutine(MoverScroll(ScrollBlue, TipoDeDado[3]));
			while (PuentesMulticolor.StateNum != EasySave.loadInt("PuentesMulticolor"))
			{
				PuentesMulticolor.ToggleState();
			}
			while (PrimeraFichaFuera.StateNum != EasySave.loadInt("PrimeraFichaFuera"))
			{
				PrimeraFichaFuera.ToggleState();
			}
			while (superParchis.StateNum != EasySave.loadInt("SuperParchis"))
			{
				superParchis.ToggleState();
			}
			while (JuegoPorEquipos.StateNum != EasySave.loadInt("JuegoPorEquipos"))
			{
				JuegoPorEquipos.ToggleState();
			}
			while (Autotirar.StateNum != EasySave.loadInt("Autotirar"))
			{
				Autotirar.ToggleState();
			}
			while (seisCuenta7.StateNum != EasySave.loadInt("seisCuenta7"))
			{
				seisCuenta7.ToggleState();
			}
			while (ToogleRed.StateNum != TipoDeJugador[0])
			{
				ToogleRed.ToggleState();
			}
			while (ToogleGreen.StateNum != TipoDeJugador[1])
			{
				ToogleGreen.ToggleState();
			}
			while (ToogleYellow.StateNum != TipoDeJugador[2])
			{
				ToogleYellow.ToggleState();
			}
			while (ToogleBlue.StateNum != TipoDeJugador[3])
			{
				ToogleBlue.ToggleState();
			}
		}
		else
		{
			// No saved settings: yellow gets code 0 (human) and the other seats code 1 (CPU), and
			// every dice list scrolls to item 1.
			while (ToogleYellow.StateNum != 0)
			{
				ToogleYellow.ToggleState();
			}
			
			while (ToogleRed.StateNum != 1)
			{
				ToogleRed.ToggleState();
			}
			
			while (ToogleGreen.StateNum != 1)
			{
				ToogleGreen.ToggleState();
			}
			while (ToogleBlue.StateNum != 1)
			{
				ToogleBlue.ToggleState();
			}
			StartCoroutine(MoverScroll(ScrollRed, 1));
			StartCoroutine(MoverScroll(ScrollGreen, 1));
			StartCoroutine(MoverScroll(ScrollYellow, 1));
			StartCoroutine(MoverScroll(ScrollBlue, 1));
			
		}
		
		
		// Continue is shown only when PartidaGuardada exists and holds true; EnterGame writes
		// false, so starting a new game hides it next time.
		if (EasySave.fileExists("PartidaGuardada")){
			continueTitleButton.active = EasySave.loadBool("PartidaGuardada");
		} else {
			continueTitleButton.active = false;
		}
		
		// Only the state 0 label is replaced for languages other than es; other labels are not
		// changed here.
		if (Global.GetIdioma() != "es") {
			
			ToogleBlue.SetStateLabel(0, "Player");
			ToogleRed.SetStateLabel(0, "Player");
			ToogleGreen.SetStateLabel(0, "Player");
			ToogleYellow.SetStateLabel(0, "Player");
			
		}
		
		
	}
	
	/// <summary>
	/// Returns without saving anything if ComprobarOpciones rejects the seats; otherwise settings
	/// are saved before the saved-game flag is cleared and the ad wait starts.
	/// </summary>
	void EnterGame() {
		Debug.Log("Entrando en juego");
		if (!ComprobarOpciones())
			return ;
		
		
		UpdateStates();
		
		EasySave.saveBool(false ,"PartidaGuardada");
		
		
		StartCoroutine(LookAdAndEnterGame());
		
		
	}
	
	/// <summary>
	/// Hides the banner, moves the camera onto the loading object, then loops once per frame while
	/// waitForAd holds. isLoaded makes the interstitial display at most once even though readiness
	/// is polled every frame. The countdown is 25 seconds from the start of the wait: after 21.3 s
	/// it reads 3.7, printed as 3s, and below 5 a no-connection hint is appended; below 0 the wait
	/// ends. Afterwards the countdown text and backdrop are hidden, loading is shown and TestDice
	/// is loaded.
	/// </summary>
	IEnumerator LookAdAndEnterGame()
		
	{
		
		
		
		AdMobAndroid.hideBanner(true);
		loading.SetActive(false);
		CentrarEnLoading();
		
		bool isLoaded = false;
		float startTime = Time.timeSinceLevelLoad;
		
		while (waitForAd)
		{
		
			if (AdMobAndroid.isInterstitalReady() && !isLoaded) 
			{
				isLoaded = true;
				AdMobAndroid.displayInterstital();
				
				
			}
			
			float segundosRestantes = 25 -( Time.timeSinceLevelLoad - startTime);
			if (Global.GetIdioma() == "es") {
				auxText.Text = "Esperando publicidad \n " + ((int) segundosRestantes).ToString() + "s";
				if (segundosRestantes < 5)   auxText.Text = auxText.Text + " \n\n Sin conexion?";
				
			}else {
				auxText.Text = "Waiting for advertisement \n " + ((int) segundosRestantes).ToString() + "s";
				if (segundosRestantes < 5)   auxText.Text = auxText.Text + " \n\n No internet conexion?";
			}
			
			if (segundosRestantes < 0) waitForAd = false;
			yield return 0;
		}
			
		auxText.gameObject.SetActive(false);
		backWaiting.SetActive(false);	
		loading.SetActive(true);
		
		Application.LoadLevel("TestDice");
		
	}
	
	
	/// <summary>
	/// Both handlers end the ad wait; the ad type argument is not used.
	/// </summary>
	public void UserClosedTheAd (string revMobAdType) {
			waitForAd = false;
        	Debug.Log ("Ad closed.");
    }
    public void UserClickedInTheAd (string revMobAdType) {
			waitForAd = false;
        	Debug.Log ("Ad clicked.");
    }
	
	/// <summary>
	/// Skips ComprobarOpciones and UpdateStates and goes straight to the ad wait and scene load.
	/// </summary>
	void ContinueGame()
	{
		StartCoroutine(LookAdAndEnterGame());
	}
	
	
	/// <summary>
	/// Keeps the camera's z and moves only its x and y onto the loading object, placing the waiting
	/// backdrop at the same spot.
	/// </summary>
	void CentrarEnLoading()
	{
		Camera.main.transform.position = new Vector3(loading.transform.position.x, loading.transform.position.y, Camera.main.transform.position.z);
		backWaiting.transform.position = loading.transform.position;
	}
	
	IEnumerator EnsenyarAlerta() {
		yield return new WaitForSeconds(0.9f);
	}
	
	void alertButtonClicked( string buttonText )
	{
		if( buttonText == botonSi )
		{
			Application.OpenURL("http://itunes.apple.com/us/app/parchis-hd/id379300407?mt=8&uo=4");
		}
	}

	/// <summary>
	/// Reads the current state of every option control and saves it; array slots are red, green,
	/// yellow, blue, matching what Start reads back.
	/// </summary>
	void UpdateStates() {
		int[] TipoDeJugador = new int[4];
		int[] TipoDeDado = new int[4];
		
		TipoDeJugador[0] = ToogleRed.CurAnimIndex;
		TipoDeJugador[1] = ToogleGreen.CurAnimIndex;
		TipoDeJugador[2] = ToogleYellow.CurAnimIndex;
		TipoDeJugador[3] = ToogleBlue.CurAnimIndex;
		
		TipoDeDado[0] = ReturnIndexOfTheScroll(ScrollRed);
		TipoDeDado[1] = ReturnIndexOfTheScroll(ScrollGreen);
		TipoDeDado[2] = ReturnIndexOfTheScroll(ScrollYellow);
		TipoDeDado[3] = ReturnIndexOfTheScroll(ScrollBlue);
		
		EasySave.save(TipoDeJugador, "TipoDeJugador");
		EasySave.save(TipoDeDado, "TipoDeDado");
		EasySave.saveInt(PuentesMulticolor.CurAnimIndex, "PuentesMulticolor");
		EasySave.saveInt(PrimeraFichaFuera.CurAnimIndex, "PrimeraFichaFuera");
		EasySave.saveInt(superParchis.CurAnimIndex, "SuperParchis");
		EasySave.saveInt(JuegoPorEquipos.CurAnimIndex, "JuegoPorEquipos");
		EasySave.saveInt(Autotirar.CurAnimIndex, "Autotirar");
		EasySave.saveInt(seisCuenta7.CurAnimIndex, "seisCuenta7");
	}
	
	/// <summary>
	/// Splits the scroll range into Count bands of width 1/(Count-1) centred on each item. With 3
	/// items the width is 0.5, so item 0 covers -0.25 to 0.25, item 1 0.25 to 0.75 and item 2 0.75
	/// to 1.25; a position of 0.6 gives 1. A position exactly on a boundary or outside every band
	/// returns 0.
	/// </summary>
	int ReturnIndexOfTheScroll(UIScrollList _SL) {
		
		float traductorPosiciones = 1f / (_SL.Count - 1);
		for (int i = 0; i < _SL.Count; i++)
		{
			if (_SL.ScrollPosition > i * traductorPosiciones - traductorPosiciones / 2 && _SL.ScrollPosition < i * traductorPosiciones + traductorPosiciones / 2)
			{
				return i;
			}
		}
		
		return 0;
	
		
		
	}
	
	bool intToBool(int numero) {
		if (numero == 0)
		{
			return false;
		}
		return true;
	}
	
	
	/// <summary>
	/// Switches to the new game page; only the first call also starts EnsenyarAlerta, because
	/// ensenyarAlert is cleared here.
	/// </summary>
	void GoToDos() {
		if (ensenyarAlert)
		{
			
			ensenyarAlert = false;
			StartCoroutine("EnsenyarAlerta");
		}
		
		cameraTarget = positionNewGame;
	}
	
	void GoToUno() {
		
		
		cameraTarget = positionTitle;
	}
	
	void GoToCero()
	{
		cameraTarget = positionInfo;
	}
	
	/// <summary>
	/// Languages es and ca open the Spanish article; every other language opens the English one.
	/// </summary>
	void Wikipedia(){
		string idioma = Global.GetIdioma();
		if (idioma == "es" || idioma == "ca")
		{
			Application.OpenURL("http://es.wikipedia.org/wiki/Parchis");		
		}
		else {
			Application.OpenURL("http://en.wikipedia.org/wiki/Parchis");			
		}
		
		return;
	}
	
	/// <summary>
	/// Player type codes counted here: 0 human, 1 CPU, 2 empty seat. Needs at least one human, at
	/// most two empty seats, and no empty seat in team mode.
	/// </summary>
	bool ComprobarOpciones() {
		
		// Codes outside 0 to 2 fall in no group, and any nonzero team toggle state counts as team
		// mode. The checks run in order and the first failing one shows its alert and returns
		// false: four CPU seats fail the first, three empty seats the second, and team mode with
		// one empty seat the third.
		int[] TipoDeJugador = new int[4];
		
		TipoDeJugador[0] = ToogleRed.CurAnimIndex;
		TipoDeJugador[1] = ToogleGreen.CurAnimIndex;
		TipoDeJugador[2] = ToogleYellow.CurAnimIndex;
		TipoDeJugador[3] = ToogleBlue.CurAnimIndex;
		
		int numeroDeHumanos = 0;
		int numeroDeMaquinas = 0;
		int numeroDeVacios = 0;
		
		bool equipos = intToBool(JuegoPorEquipos.CurAnimIndex);
		
		
		
		foreach (int type in TipoDeJugador) {
			if (type == 0)
			{
				numeroDeHumanos++;
			}
			else if (type == 1)
			{
				numeroDeMaquinas++;
			}
			else if (type == 2)
			{
				numeroDeVacios++;
			}
		}
		
		string idioma = Global.GetIdioma();
		
		if (numeroDeHumanos == 0)
		{
			string textoTodasMaquinas = "";
			if (idioma == "es") {
				textoTodasMaquinas = "Se necesita 1 jugador humano. Ver jugar a la maquina debe ser muy aburrido, ¿No?";
			}
			else {
				textoTodasMaquinas = "Min. 1 human player.";
			}
				
			EtceteraAndroid.showAlert("Info", textoTodasMaquinas, "Ok");
			return false;
			
		}
		if (numeroDeVacios > 2)
		{
			string textoDosJugadores = "";
			if (idioma == "es") {
				textoDosJugadores = "Se necesitan 2 jugadores para jugar";
			}
			else {
				textoDosJugadores = "Min. 2 players required";
			}
				
			EtceteraAndroid.showAlert("Info", textoDosJugadores, "Ok");
			return false;
			
		}
		if (equipos && numeroDeVacios > 0)
		{
			
			string textoEquipos = "";
			if (idioma == "es") {
						textoEquipos = "Para jugar por equipos se requieren 4 jugadores";
			} else {
				textoEquipos = "Team mode requires 4 players";
			}
			EtceteraAndroid.showAlert("Info", textoEquipos, "Ok");
			return false;
			
		}
		return true;
	}

	// Update is called once per frame
	void Update () {
		
		// Each touch that ended this frame is handled as a finger-up, with a time of 0.
		foreach( Touch touch in Input.touches )
		{
			if( touch.phase == TouchPhase.Ended )
				FingerGestures_OnFingerUp( touch.fingerId, touch.position, 0.0f);
		}
		
		// laX follows the superParchis toggle: shown in state 1, hidden in state 0, unchanged in
		// any other state.
		if (superParchis.CurAnimIndex == 1)
		{
			laX.active = true;
		}
		else if (superParchis.CurAnimIndex == 0) {
			laX.active = false;
		}
		
		if(Input.GetKeyDown(KeyCode.Escape))
			Application.Quit();
		
		
		// Eases the page container toward the current target each frame, with 1.5 passed as the
		// time argument.
		contenedor.gameObject.MoveUpdate(cameraTarget, 1.5f);
		
	}
	
	
}
