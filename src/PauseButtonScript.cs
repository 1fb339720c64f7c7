/*
 * Slides a pause panel in and out: Update eases the superior and inferior objects each frame
 * toward the open or closed x positions chosen by menuFuera, keeping the z read in Start.
 * PauseMenu rebinds the yes and no buttons by method name, to VolverAlMenu and EsconderMenu, and
 * opens the panel; Start must have run first since it fetches those components.
 */
using UnityEngine;

public class PauseButtonScript : MonoBehaviour {


	public GameObject superior;
	public GameObject inferior;
	public GameObject PauseButton;
	
	
	public GameObject TextoSuperiorContenedor;
	SpriteText TextoSuperior;
	
	public GameObject botonSiContenedor;
	public GameObject botonNoContenedor;
	
	UIButton botonSi; 
	UIButton botonNo;
	
	
	public GameObject ControlGameOb;
	ControlGame _controlGame;
	
	float zPos;
	
	bool menuFuera;
	
	// Use this for initialization
	void Start () {
		
		zPos = superior.transform.position.z;
		
		TextoSuperior = TextoSuperiorContenedor.GetComponent<SpriteText>();
		
		botonSi = botonSiContenedor.GetComponent<UIButton>();
		botonNo = botonNoContenedor.GetComponent<UIButton>();
		
		_controlGame = ControlGameOb.GetComponent<ControlGame>();
	}
	
	// Update is called once per frame
	void Update () {
		if (menuFuera)
		{
			superior.gameObject.MoveUpdate(new Vector3(25, 0, zPos), 1f);
			inferior.gameObject.MoveUpdate(new Vector3(4, 0, zPos), 1);
		}
		else {
			superior.gameObject.MoveUpdate(new Vector3(27.2f, 0, zPos), 1);
			inferior.gameObject.MoveUpdate(new Vector3(2, 0, zPos), 1);
		}
	}
	
	public void SacarMenu() {
		menuFuera = true;
		// The pause button's collider stays off while the panel is open, so it cannot be pressed
		// again until EsconderMenu.
		PauseButton.collider.enabled = false;
	}
	
	public void EsconderMenu() {
		menuFuera = false;
		PauseButton.collider.enabled = true;
	}
	
	public void VolverAlMenu() {
		// Captions are blanked so only the loading text shows while the Title scene loads.
		TextoSuperior.Text = "Loading";
		botonSi.Text = string.Empty;
		botonNo.Text = string.Empty;
		Application.LoadLevel("Title");
	}
	
	
	public void PauseMenu() {
		
		botonNo.methodToInvoke = "EsconderMenu";
		botonNo.scriptWithMethodToInvoke = this;
		
		botonSi.methodToInvoke = "VolverAlMenu";
		botonSi.scriptWithMethodToInvoke = this;
		
		TextoSuperior.Text = "Salir?";
		
		SacarMenu();
	}
}
