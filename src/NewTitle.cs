/*
 * Builds a title menu of coloured sprite tiles with text labels from a list of tile specs, after
 * spawning the title prefab at TitlePosition. Each tile is placed from the tile above it and the
 * tile to its left in squares, so specs must be initialized in row-major order starting at row 0,
 * column 0.
 */
using UnityEngine;
using System.Collections.Generic;

public class NewTitle : MonoBehaviour {
	
	
	public float SquareSizeWidth = 6;
	public float SquareSizeHeight = 5;
	public float offSet = 0.5f;
	
	
	public Transform TitlePosition;
	public Vector3 posicionPrimerRoot;
	
	
	/// <summary>
	/// Spawned tiles indexed by row then column; three rows of four slots.
	/// </summary>
	GameObject[][] squares;
	
	
	
	List<Cuadrado> cuadrados;
	
	/// <summary>
	/// Spec for one tile: grid row and column, label text, tint and width in units of
	/// SquareSizeWidth.
	/// </summary>
	class Cuadrado {
		public int fila;
		public int columna;
		public string text;
		public GameObject imagen;
		public Color _color;
		public int EspaciosQueOcupa;
		
		public Cuadrado (int fila, int columna, string text, GameObject imagen, Color _color, int EspaciosQueOcupa){
			this.fila = fila;
			this.columna = columna;
			this.text = text;
			this.imagen = imagen;
			this._color = _color;
			this.EspaciosQueOcupa  = EspaciosQueOcupa;
		}
		
		
		
		
		
	
	}
	
	void Awake() {
		
	}
	
	
	// Use this for initialization
	void Start () {
		
		cuadrados = new List<Cuadrado>();
		
		Instantiate(Resources.Load("Title/TitleRetina", typeof(GameObject)), TitlePosition.position, Quaternion.identity);
		
		cuadrados.Add( new Cuadrado( 0 , 0, "New game", null, Color.red,1 ));
		cuadrados.Add( new Cuadrado (0, 1, "Continue",  null, Color.grey,1));
		
		
		cuadrados.Add( new Cuadrado( 1 , 0, "Credits", null, Color.blue,1 ));
		cuadrados.Add( new Cuadrado (1, 1, "Rankigs",  null, Color.green,1));
		
		squares = new GameObject[3][]{new GameObject[4], new GameObject[4], new GameObject[4]};
		
		
		
		foreach(Cuadrado _cuadrado in cuadrados) {
			InicializarCuadrado(_cuadrado);
		}
	}
	
	
	/// <summary>
	/// Row 0 takes its y and column 0 its x from posicionPrimerRoot; later rows step down by height
	/// plus offSet and later columns step right by the left tile's width plus offSet. With the
	/// defaults, row 1 sits 5.5 below row 0, and a one-unit tile at x 0 puts column 1 at 6.5.
	/// </summary>
	void InicializarCuadrado(Cuadrado _cuadrado) {
		Vector3 vec = Vector3.zero;
		
		if (_cuadrado.fila == 0)
		{
			vec.y = posicionPrimerRoot.y;
		}
		if (_cuadrado.columna == 0)
		{
			vec.x = posicionPrimerRoot.x;
		}
		
		
		if (_cuadrado.fila > 0) 
		{
			vec.y = squares[_cuadrado.fila-1][0].transform.position.y - SquareSizeHeight - offSet;
		}
		
		if (_cuadrado.columna > 0)
		{
			vec.x = squares[_cuadrado.fila][_cuadrado.columna-1].transform.position.x + squares[_cuadrado.fila][_cuadrado.columna-1].GetComponent<PackedSprite>().width + offSet;
		}
				
		
		vec.z = 0;
		
		squares[_cuadrado.fila][_cuadrado.columna] = (GameObject)Instantiate(Resources.Load("ROOT", typeof(GameObject)), vec, Quaternion.identity);
		
		PackedSprite mySprite = squares[_cuadrado.fila][_cuadrado.columna].GetComponent<PackedSprite>();
		mySprite.SetColor(_cuadrado._color);
		if (_cuadrado.EspaciosQueOcupa == 0) Debug.LogError("Un cuadrado no puede ocupar 0 espacios");
		mySprite.SetSize(SquareSizeWidth * _cuadrado.EspaciosQueOcupa, SquareSizeHeight);
		
		
		// The label is shifted offSet right and down from the tile position at 0.1 lower z, and is
		// parented so it moves with the tile.
		GameObject SpriteTextOb = (GameObject) Instantiate(Resources.Load("FONTS/RootLabel", typeof(GameObject)), vec + new Vector3(offSet ,-offSet , -0.1f ), Quaternion.identity);
		
		SpriteText sText = SpriteTextOb.GetComponent<SpriteText>();
		sText.Text = _cuadrado.text ;
		SpriteTextOb.transform.parent = squares[_cuadrado.fila][_cuadrado.columna].transform;
		sText.SetColor(Color.white);
		
	}

	// Update is called once per frame
	void Update () {
	}
}
