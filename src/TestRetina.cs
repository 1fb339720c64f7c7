using UnityEngine;

/// <summary>
/// Behaviour with empty Unity callbacks.
/// </summary>
public class TestRetina : MonoBehaviour {
	
		
	void Awake() {
	}
	
	void Start () {
		
	
		
	}
	
	// Update is called once per frame
	void Update () {
	}
}
