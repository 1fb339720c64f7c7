using UnityEngine;

/// <summary>
/// Shows the match notices: a label in the seat's corner, in the colour of the seat the notice is
/// about, for two seconds. Nothing shows until Activar, once the match is laid out.
/// </summary>
public class AvisosScript : MonoBehaviour {
	
	// Notice ids 0 to 6: roll again, count 10, count 20, no move possible, open the bridge, a
	// token sent home, a token out.
	static readonly string[] textosEs = {"Vuelve a tirar", "Cuentas 10", "Cuentas 20", "No puedes mover", "Abre el puente", "Ficha a casa", "Sale ficha"};
	static readonly string[] textosCa = {"Torna a tirar", "Comptes 10", "Comptes 20", "No pots moure", "Obre el pont", "Fitxa a casa", "Surt fitxa"};
	static readonly string[] textosEn = {"Roll again", "Count 10", "Count 20", "No move possible", "Open the bridge", "Token sent home", "Token out"};
	
	// Where and how turned MostrarCartelesCPU puts each seat's label.
	static readonly Vector3[] posiciones = {new Vector3(-13.34f, 10f, 0f), new Vector3(-13.34f, -10f, 0f), new Vector3(13.34f, -10f, 0f), new Vector3(13.34f, 10f, 0f)};
	
	const float duracion = 2f;
	
	bool activado = false;
	GameObject[] carteles = new GameObject[4];
	float[] hasta = new float[4];
	ControlGame _controlGame;
	
	void Awake() {
		_controlGame = GameObject.FindGameObjectWithTag("Script").GetComponent<ControlGame>();
	}
	
	public void Activar() {
		activado = true;
	}
	
	/// <summary>
	/// A new notice for a seat replaces the one it is showing.
	/// </summary>
	public void MostrarAviso(int jugador, int idAviso, int color) {
		if (!activado)
			return;
		
		string idioma = Global.GetIdioma();
		string[] textos = textosEn;
		if (idioma == "es")
			textos = textosEs;
		else if (idioma == "ca")
			textos = textosCa;
		
		if (carteles[jugador] != null)
			Destroy(carteles[jugador]);
		
		carteles[jugador] = (GameObject)Instantiate(Resources.Load("FONTS/RootLabel", typeof(GameObject)), posiciones[jugador], Quaternion.Euler(new Vector3(0f, 0f, 90f * jugador)));
		SpriteText sText = carteles[jugador].GetComponent<SpriteText>();
		sText.Text = textos[idAviso];
		sText.SetColor(_controlGame.colores[color]);
		hasta[jugador] = Time.time + duracion;
	}
	
	void Update() {
		for (int i = 0; i < 4; i++)
		{
			if (carteles[i] != null && Time.time >= hasta[i])
			{
				Destroy(carteles[i]);
				carteles[i] = null;
			}
		}
	}
}
