// Stand-in for the FingerGestures plug-in's sample helpers: what the main camera sees under a
// screen point.
using UnityEngine;

public class SampleBase : MonoBehaviour
{
	/// <summary>
	/// The object whose collider the main camera's ray through the point hits first.
	/// </summary>
	public static GameObject PickObject(Vector2 screenPos)
	{
		return Camera.main == null ? null : Camera.main.Pick(screenPos);
	}

	/// <summary>
	/// The point of the board plane, z = 0, under a screen point.
	/// </summary>
	public static Vector3 GetWorldPos(Vector2 screenPos)
	{
		Ray rayo = Camera.main.ScreenPointToRay(screenPos);
		return rayo.GetPoint(-rayo.origin.z / rayo.direction.z);
	}
}
