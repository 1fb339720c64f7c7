using UnityEngine;

/// <summary>
/// Turns the star by a degree around z each frame through iTween.
/// </summary>
public class StarScript : MonoBehaviour {

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        iTweenExtensions.RotateUpdate(gameObject,this.transform.eulerAngles + new Vector3(0,0,1),1);
	}
}
