// Stand-in for Unity's Input: the host sets the touches, the mouse position and the keys pressed
// before each frame; touches and keys last that one frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended }

	public enum KeyCode { Escape }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;

		public Touch(int fingerId, Vector2 position, TouchPhase phase)
		{
			this.fingerId = fingerId;
			this.position = position;
			this.phase = phase;
		}
	}

	public static class Input
	{
		static Touch[] toques = new Touch[0];
		static readonly List<KeyCode> teclas = new List<KeyCode>();

		public static Vector3 mousePosition;

		public static Touch[] touches { get { return (Touch[])toques.Clone(); } }

		public static bool GetKeyDown(KeyCode key) { return teclas.Contains(key); }

		public static void SetTouches(params Touch[] touches) { toques = touches; }

		public static void PressKey(KeyCode key) { teclas.Add(key); }

		internal static void FinDeFrame()
		{
			toques = new Touch[0];
			teclas.Clear();
		}
	}
}
