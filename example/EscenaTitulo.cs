/*
 * Builds the Title and NewTitle scenes as code, for Escenas.Registrar to register by name. Boton
 * gives every control a renderer and a solid 6 by 2.5 box. Interruptor and Lista put a labelled
 * toggle or a list of the dice types on top of that. Titulo places each panel at its own world x
 * and keeps the objects it makes in locals. Only at the end does it hand them to a TraductorScript
 * and a MainMenu through their fields, so every object must exist before those assignments run.
 */
using UnityEngine;

public static partial class Escenas
{
	/// <summary>
	/// The dice types, in the order of the menu's lists and of ControlGame.AsignarDados.
	/// </summary>
	static readonly string[] tiposDeDado = {"PuntosBlanco", "PuntosColor", "NumerosBlanco", "NumerosColor", "PuntosNegro", "NumerosNegro", "PuntosLove"};
	
	/// <summary>
	/// The box is enabled and not a trigger, so Mando.Detalle reports every button, toggle and list
	/// as touchable.
	/// </summary>
	static GameObject Boton(string nombre, float x, float y, Transform padre)
	{
		GameObject boton = Objeto(nombre, x, y, 0, padre);
		boton.AddComponent<Renderer>();
		Caja(boton, 6, 2.5f, false);
		return boton;
	}
	
	static tk2dSprite Sprite(GameObject go, tk2dSpriteCollectionData coleccion, int id)
	{
		tk2dSprite sprite = go.AddComponent<tk2dSprite>();
		sprite.SwitchCollectionAndSprite(coleccion, id);
		return sprite;
	}
	
	/// <summary>
	/// A new UIStateToggleBtn starts in state 0, so the first label is the starting state.
	/// ToggleState then steps through the labels in the order given.
	/// </summary>
	static UIStateToggleBtn Interruptor(string nombre, float x, float y, Transform padre, params string[] estados)
	{
		UIStateToggleBtn interruptor = Boton(nombre, x, y, padre).AddComponent<UIStateToggleBtn>();
		interruptor.stateLabels = estados;
		return interruptor;
	}
	
	static UIScrollList Lista(string nombre, float x, float y, Transform padre)
	{
		GameObject go = Boton(nombre, x, y, padre);
		UIScrollList lista = go.AddComponent<UIScrollList>();
		// Item i sits at y = -i * itemSpacing under the list. With the default spacing of 2, the
		// seventh item, PuntosLove, lands at -12. The item's index is the index into tiposDeDado,
		// which is what a list position selects.
		for (int i = 0; i < tiposDeDado.Length; i++)
			Objeto(tiposDeDado[i], 0, -i * lista.itemSpacing, 1, go.transform).AddComponent<UIListItem>().Text = tiposDeDado[i];
		return lista;
	}
	
	/// <summary>
	/// "Title": a container holding the main camera, which MainMenu moves between the title panel,
	/// the new-game panel and the info panel; the loading and waiting panels lie apart.
	/// </summary>
	public static void Titulo()
	{
		// The container shares the title panel's x, so the camera it holds starts over that panel.
		// The container's z of 10 plus the camera's local -20 puts the camera at world z -10.
		GameObject contenedor = Objeto("Contenedor", -175.6418f, 1, 10, null);
		Camara("Main Camera", "MainCamera", 0, 0, -20, 15, contenedor.transform);
		
		tk2dSpriteCollectionData coleccion = new tk2dSpriteCollectionData();
		coleccion.name = "TitleCollection";
		
		// The title panel.
		Transform titulo = Objeto("PanelTitulo", -175.6418f, 1, 0, null).transform;
		GameObject nuevaPartida = Boton("NewGame", 0, 0, titulo);
		GameObject continuar = Boton("Continue", 0, -4, titulo);
		GameObject info = Boton("Info", 12, -11, titulo);
		GameObject estrella = Objeto("Star", -12, 9, 0, titulo);
		estrella.AddComponent<Renderer>();
		estrella.AddComponent<StarScript>();
		
		// The new-game panel: players and their dice on the left, options on the right.
		Transform nueva = Objeto("PanelNuevaPartida", -388.2647f, 1, 0, null).transform;
		// At z 5 the background lies farther from the camera than the panel's controls at z 0.
		GameObject fondoNuevaPartida = Objeto("FondoNuevaPartida", 0, 0, 5, nueva);
		string[] colores = {"Red", "Green", "Yellow", "Blue"};
		UIStateToggleBtn[] jugadores = new UIStateToggleBtn[4];
		UIScrollList[] listas = new UIScrollList[4];
		// Seat rows stand 5 apart, at y 10, 5, 0 and -5. The colour order fixes which array slot
		// goes to MainMenu's Red, Green, Yellow and Blue fields.
		for (int i = 0; i < 4; i++)
		{
			// The states follow the order of Global's seat types: 0 player, 1 CPU, 2 empty seat.
			jugadores[i] = Interruptor("Toogle" + colores[i], -14, 10 - 5 * i, nueva, "Jugador", "CPU", "--");
			listas[i] = Lista("Scroll" + colores[i], -6, 10 - 5 * i, nueva);
		}
		// The order of this array fixes which toggle goes to which MainMenu option field at the
		// end.
		string[] opciones = {"PuentesMulticolor", "PrimeraFichaFuera", "JuegoPorEquipos", "Autotirar", "seisCuenta7", "superParchis"};
		UIStateToggleBtn[] interruptores = new UIStateToggleBtn[opciones.Length];
		for (int i = 0; i < opciones.Length; i++)
			interruptores[i] = Interruptor(opciones[i], 8, 11 - 3.5f * i, nueva, "[ ]", "[X]");
		GameObject reglas = Boton("InfoSuperParchis", 15, 11 - 3.5f * 5, nueva);
		GameObject laX = Objeto("X", 11, 11 - 3.5f * 5, -1, nueva);
		laX.AddComponent<Renderer>();
		Boton("start", 10, -11, nueva).AddComponent<UIButton>().Text = "OK";
		GameObject atras = Boton("BackToTitleButton", -12, -11, nueva);
		
		// The info panel.
		Transform panelInfo = Objeto("PanelInfo", 39.63365f, 1, 0, null).transform;
		GameObject fondoInfo = Objeto("FondoInfo", 0, 0, 5, panelInfo);
		GameObject wiki = Boton("Wikipedia", 0, -2, panelInfo);
		GameObject atras2 = Boton("BackToTitleButton2", -12, -11, panelInfo);
		
		// Loading, and the countdown while the advert is awaited.
		GameObject cargando = Objeto("Loading", -600, 1, 0, null);
		cargando.AddComponent<Renderer>();
		GameObject esperando = Objeto("BackWaiting", -800, 1, 2, null);
		esperando.AddComponent<Renderer>();
		// The countdown starts empty, as a child of the waiting background.
		SpriteText cuenta = Texto("Countdown", "", 0, -3, -1, esperando.transform).GetComponent<SpriteText>();
		
		TraductorScript traductor = Objeto("Traductor", 0, 0, 0, null).AddComponent<TraductorScript>();
		// The four sprites take ids 0 to 3 from the one run-time collection, which has only its
		// name set.
		traductor.fondoNewGame = Sprite(fondoNuevaPartida, coleccion, 2);
		traductor.fondoInfo = Sprite(fondoInfo, coleccion, 3);
		traductor.buttonNewGame = Sprite(nuevaPartida, coleccion, 1);
		traductor.buttomContinue = Sprite(continuar, coleccion, 0);
		
		// MainMenu is wired last, after every object it receives exists.
		MainMenu menu = Objeto("MainMenu", 0, 0, 0, null).AddComponent<MainMenu>();
		menu.contenedor = contenedor;
		menu.backWaiting = esperando;
		menu.continueTitleButton = continuar;
		menu.infoTitleButton = info;
		menu.newGameTitleButton = nuevaPartida;
		menu.wikiButton = wiki;
		menu.infoSuperParchis = reglas;
		menu.BackToTitleButton = atras;
		menu.BackToTitleButton2 = atras2;
		menu.loading = cargando;
		menu.laX = laX;
		menu.auxText = cuenta;
		menu.ToogleRed = jugadores[0];
		menu.ToogleGreen = jugadores[1];
		menu.ToogleYellow = jugadores[2];
		menu.ToogleBlue = jugadores[3];
		menu.ScrollRed = listas[0];
		menu.ScrollGreen = listas[1];
		menu.ScrollYellow = listas[2];
		menu.ScrollBlue = listas[3];
		menu.PuentesMulticolor = interruptores[0];
		menu.PrimeraFichaFuera = interruptores[1];
		menu.JuegoPorEquipos = interruptores[2];
		menu.Autotirar = interruptores[3];
		menu.seisCuenta7 = interruptores[4];
		menu.superParchis = interruptores[5];
	}
	
	/// <summary>
	/// "NewTitle": NewTitle's grid of tiles under the title graphic.
	/// </summary>
	public static void NuevoTitulo()
	{
		// This camera stands alone, with no container to carry it.
		Camara("Main Camera", "MainCamera", 0, 0, -20, 15, null);
		NewTitle newTitle = Objeto("NewTitle", 0, 0, 0, null).AddComponent<NewTitle>();
		newTitle.TitlePosition = Objeto("TitlePosition", 0, 11, 0, null).transform;
		newTitle.posicionPrimerRoot = new Vector3(-13, 6, 0);
	}
}
