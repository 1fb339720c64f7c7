/*
 * Drives the engine from typed commands. Ejecutar splits a line into a verb and the rest, resolves
 * names to screen points through Pantalla, and turns each verb into frames. Each frame sets
 * Input's touches and mouse position, then calls Engine.Step. The finger state persists across
 * commands, so down, move and up can come on separate lines. Any frame run while the finger is
 * down, even by wait, key or answer, carries a Stationary touch. Mirar names repeated objects
 * NAME#n by counting in the same scan order that Buscar uses.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Turns typed commands into touches, keys and frames: tap, drag, down, move, up, key Escape,
/// answer, wait, look and quit. One finger, id 0; while it is down each frame carries it.
/// </summary>
public class Mando
{
	/// <summary>
	/// A drag takes 20 Moved frames, then 5 frames held still.
	/// </summary>
	const int pasosArrastre = 20;
	const int pasosQuieto = 5;
	
	bool dedoAbajo;
	Vector2 posicionDedo;
	
	public void Ejecutar(string linea)
	{
		// A split count of 2 keeps everything after the verb as one argument, so answer can take
		// text with spaces. A blank line does nothing, and the Trim on the argument drops extra
		// spaces left between the words.
		string[] partes = linea.Trim().Split(new char[] {' '}, 2, StringSplitOptions.RemoveEmptyEntries);
		if (partes.Length == 0)
			return;
		string argumento = partes.Length > 1 ? partes[1].Trim() : "";
		Vector2 punto;
		Vector2 destino;
		switch (partes[0])
		{
		// A tap leaves dedoAbajo and posicionDedo unchanged.
		case "tap":
			if (Pantalla(argumento, out punto))
			{
				Frame(new Touch(0, punto, TouchPhase.Began));
				Frame(new Touch(0, punto, TouchPhase.Ended));
			}
			break;
		case "drag":
			string[] dos = argumento.Split(new char[] {' '}, StringSplitOptions.RemoveEmptyEntries);
			// Both names must resolve before the finger goes down. A name that fails prints
			// Pantalla's own message, so only a wrong word count gets the usage line.
			if (dos.Length == 2 && Pantalla(dos[0], out punto) && Pantalla(dos[1], out destino))
			{
				Bajar(punto);
				Mover(destino);
				Subir();
			}
			else if (dos.Length != 2)
				Console.WriteLine("drag takes NAME TARGET");
			break;
		// A down while a finger is already down sends a fresh Began at the new point.
		case "down":
			if (Pantalla(argumento, out punto))
				Bajar(punto);
			break;
		case "move":
			if (!dedoAbajo)
				Console.WriteLine("no finger is down");
			else if (Pantalla(argumento, out destino))
				Mover(destino);
			break;
		case "up":
			if (!dedoAbajo)
				Console.WriteLine("no finger is down");
			else
				Subir();
			break;
		case "key":
			if (argumento != "Escape")
			{
				Console.WriteLine("only key Escape");
				break;
			}
			Input.PressKey(KeyCode.Escape);
			Frame();
			break;
		case "answer":
			// The frame runs even when no alert had that button.
			if (!EtceteraAndroid.Answer(argumento))
				Console.WriteLine("no open alert has a button " + argumento);
			Frame();
			break;
		case "wait":
			float segundos;
			// The invariant culture makes "0.5" parse the same under every system locale.
			if (!float.TryParse(argumento, NumberStyles.Float, CultureInfo.InvariantCulture, out segundos))
			{
				Console.WriteLine("wait takes SECONDS");
				break;
			}
			Esperar(segundos);
			break;
		case "look":
			Mirar();
			break;
		case "quit":
			Application.Quit();
			break;
		default:
			Console.WriteLine("commands: tap NAME, drag NAME TARGET, down NAME, move TARGET, up, key Escape, answer TEXT, wait SECONDS, look, quit");
			break;
		}
	}
	
	public void Esperar(float segundos)
	{
		// Frames run at a fixed 60 a second. Wait 0.5 gives 30 frames and wait 0.01 rounds 0.6 up
		// to 1. Zero or a negative time runs none, and the loop stops early once the engine asks
		// to quit.
		for (int i = 0; i < Mathf.Round(segundos * 60) && !Engine.QuitRequested; i++)
			Frame();
	}
	
	/// <summary>
	/// One frame; a finger that is down and not given a touch this frame stays where it is.
	/// </summary>
	void Frame(params Touch[] toques)
	{
		// With no touch given, an empty array is sent unless the finger is down; then a Stationary
		// touch at the last point keeps it held.
		if (toques.Length == 0 && dedoAbajo)
			toques = new Touch[] {new Touch(0, posicionDedo, TouchPhase.Stationary)};
		if (toques.Length > 0)
			Input.mousePosition = toques[0].position;
		Input.SetTouches(toques);
		Engine.Step();
	}
	
	void Bajar(Vector2 punto)
	{
		// posicionDedo is set first, so later Stationary and Moved frames start from this point.
		posicionDedo = punto;
		Frame(new Touch(0, punto, TouchPhase.Began));
		dedoAbajo = true;
	}
	
	void Mover(Vector2 destino)
	{
		Vector2 origen = posicionDedo;
		for (int i = 1; i <= pasosArrastre; i++)
		{
			// Step i is i/20 of the way. From (0,0) to (100,0), the first Moved touch is at (5,0)
			// and the twentieth exactly at (100,0).
			posicionDedo = Vector2.Lerp(origen, destino, i / (float)pasosArrastre);
			Frame(new Touch(0, posicionDedo, TouchPhase.Moved));
		}
		// The finger is down here, so these frames carry a Stationary touch at the destination.
		for (int i = 0; i < pasosQuieto; i++)
			Frame();
	}
	
	void Subir()
	{
		// Clearing the flag first leaves later frames with no touch, while this frame carries the
		// Ended touch it is given.
		dedoAbajo = false;
		Frame(new Touch(0, posicionDedo, TouchPhase.Ended));
	}
	
	/// <summary>
	/// The screen point of a name, NAME#2 for the second of that name, or of world x,y as the
	/// main camera sees it; a name that is not on the screen is refused.
	/// </summary>
	public static bool Pantalla(string nombre, out Vector2 punto)
	{
		punto = Vector2.zero;
		string[] xy = nombre.Split(',');
		float x, y;
		// Exactly two numbers split by a comma count as world coordinates, projected through
		// Camera.main whether it sees them or not. Any other text is a name.
		if (xy.Length == 2 && float.TryParse(xy[0], NumberStyles.Float, CultureInfo.InvariantCulture, out x) && float.TryParse(xy[1], NumberStyles.Float, CultureInfo.InvariantCulture, out y))
		{
			punto = Camera.main.WorldToScreenPoint(new Vector3(x, y, 0));
			return true;
		}
		GameObject go = Buscar(nombre);
		// A found object still fails when no camera Sees its position. Otherwise the first camera
		// in Camera.allCameras that does projects it.
		Camera camara = go == null ? null : QuienLoVe(go);
		if (camara == null)
		{
			Console.WriteLine(nombre + " is not on the screen");
			return false;
		}
		punto = camara.WorldToScreenPoint(go.transform.position);
		return true;
	}
	
	public static GameObject Buscar(string nombre)
	{
		// For "Casilla5#2", the search is for "Casilla5", second match. A '#' at index 0 is not a
		// suffix. A suffix of 0, a negative or a non-number leaves numero at 0 or below, since
		// TryParse writes 0 on failure, so nothing matches and null is returned.
		int numero = 1;
		int almohadilla = nombre.LastIndexOf('#');
		if (almohadilla > 0 && int.TryParse(nombre.Substring(almohadilla + 1), out numero))
			nombre = nombre.Substring(0, almohadilla);
		foreach (Transform t in UnityEngine.Object.FindObjectsOfType(typeof(Transform)))
		{
			// The count drops only on matching names.
			if (t.name == nombre && --numero == 0)
				return t.gameObject;
		}
		return null;
	}
	
	static Camera QuienLoVe(GameObject go)
	{
		foreach (Camera camara in Camera.allCameras)
		{
			if (camara.Sees(go.transform.position))
				return camara;
		}
		return null;
	}
	
	/// <summary>
	/// Lists what the screen shows: each active object with something to see or to touch, its
	/// place, and its text, toggle label, list item, sprite, square or die face.
	/// </summary>
	public static void Mirar()
	{
		Console.WriteLine("-- " + Engine.CurrentScene + " --");
		Dictionary<string, int> vistos = new Dictionary<string, int>();
		foreach (Transform t in UnityEngine.Object.FindObjectsOfType(typeof(Transform)))
		{
			GameObject go = t.gameObject;
			int veces;
			// Every object is counted as the scan meets it, printed or not, so the n shown agrees
			// with Buscar's count for the same name.
			vistos.TryGetValue(go.name, out veces);
			vistos[go.name] = ++veces;
			string detalle = Detalle(go);
			if (detalle == null || QuienLoVe(go) == null)
				continue;
			Vector3 p = t.position;
			// The first of a repeated name gets #1 too, because Buscar finds a second one.
			string nombre = veces > 1 || Buscar(go.name + "#2") != null ? go.name + "#" + veces : go.name;
			Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0} ({1:0.0}, {2:0.0}){3}", nombre, p.x, p.y, detalle));
		}
		if (EtceteraAndroid.OpenAlert != null)
			Console.WriteLine("alert open: " + string.Join(" | ", EtceteraAndroid.OpenAlert));
	}
	
	/// <summary>
	/// What an object shows, or null when it shows nothing and takes no touch.
	/// </summary>
	static string Detalle(GameObject go)
	{
		// A die's children are skipped; the die reports for them.
		if (go.transform.parent != null && go.transform.parent.GetComponent<Die_d6>() != null)
			return null;
		Die_d6 dado = go.GetComponent<Die_d6>();
		if (dado != null)
		{
			// A die whose first child has faded to alpha 0 or below is taken as hidden.
			if (go.transform.GetChild(0).renderer.material.color.a <= 0)
				return null;
			// value is the face pointing into the board, and opposite faces add up to 7, so 7 -
			// value is the face toward the camera: value 1 shows 6. Value 0 means no face lies
			// flat.
			return dado.value == 0 ? " die" : " die " + (7 - dado.value);
		}
		Ficha ficha = go.GetComponent<Ficha>();
		if (ficha != null)
		{
			if (!go.renderer.enabled)
				return null;
			string donde = ficha.DevuelveCasilla() == null ? " home" : " on Casilla" + ficha.DevuelveCasilla().numero;
			// A token's enabled collider marks it as movable.
			return donde + (go.collider.enabled ? " movable" : "");
		}
		string texto = "";
		if (go.GetComponent<SpriteText>() != null)
			texto += " text \"" + go.GetComponent<SpriteText>().Text.Replace("\n", " ").Trim() + "\"";
		if (go.GetComponent<UIButton>() != null && go.GetComponent<UIButton>().Text != "")
			texto += " button \"" + go.GetComponent<UIButton>().Text + "\"";
		UIStateToggleBtn toggle = go.GetComponent<UIStateToggleBtn>();
		if (toggle != null)
			texto += " toggle " + toggle.stateLabels[toggle.StateNum];
		UIScrollList lista = go.GetComponent<UIScrollList>();
		if (lista != null)
		{
			// With 7 items and ScrollPosition 0.5, Round(0.5 * 6) = 3, the fourth item:
			// NumerosColor in a dice list.
			int item = (int)Mathf.Round(lista.ScrollPosition * (lista.Count - 1));
			texto += " list item " + item + " " + lista.gameObject.GetComponentsInChildren<UIListItem>()[item].Text;
		}
		if (go.GetComponent<tk2dSprite>() != null)
			texto += " sprite " + go.GetComponent<tk2dSprite>().spriteId;
		bool seVe = go.renderer != null && go.renderer.enabled && go.renderer.material.color.a > 0;
		// A trigger box does not count as a touch, so a square, which has a trigger box and no
		// renderer, shows nothing.
		bool toca = go.collider != null && go.collider.enabled && !go.collider.isTrigger;
		if (texto == "" && !seVe && !toca)
			return null;
		Vector3 giro = go.transform.eulerAngles;
		// The rotation is printed only when nonzero, in whole degrees.
		if (giro != Vector3.zero)
			texto += string.Format(CultureInfo.InvariantCulture, " turned {0:0},{1:0},{2:0}", giro.x, giro.y, giro.z);
		return texto + (toca ? " touch" : "");
	}
}
