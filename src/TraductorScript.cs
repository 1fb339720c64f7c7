/*
 * For English only, swaps the two backgrounds and two buttons to other sprite ids; both buttons
 * take fondoInfo's collection, and any other language keeps the scene's sprites.
 */
using UnityEngine;

public class TraductorScript : MonoBehaviour {

	public tk2dSprite fondoNewGame;
	public tk2dSprite fondoInfo;
	public tk2dSprite buttonNewGame;
	public tk2dSprite buttomContinue;
	
	void Start () {
		if (Global.GetIdioma() == "en")
		{
			fondoNewGame.SwitchCollectionAndSprite(fondoNewGame.collection, 7);
			fondoInfo.SwitchCollectionAndSprite(fondoInfo.collection, 8);
			buttonNewGame.SwitchCollectionAndSprite(fondoInfo.collection, 5);
			buttomContinue.SwitchCollectionAndSprite(fondoInfo.collection, 4);
			
		}
	}
}
