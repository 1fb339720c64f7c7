using UnityEngine;

/// <summary>
/// The camera control that ControlGame keeps a field of; nothing calls it.
/// </summary>
public class CamaraControl : MonoBehaviour {
}
