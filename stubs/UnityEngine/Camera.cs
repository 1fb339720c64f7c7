// Stand-in for Unity's Camera and Screen: orthographic cameras looking along +z, with the picking
// that the plug-ins and the host use. The screen is 1024x768 unless the host sets it.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Screen
	{
		public static int width = 1024;
		public static int height = 768;
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000;

		/// <summary>
		/// The first active camera tagged MainCamera.
		/// </summary>
		public static Camera main
		{
			get
			{
				foreach (Camera c in allCameras)
				{
					if (c.CompareTag("MainCamera"))
					{
						return c;
					}
				}
				return null;
			}
		}

		public static Camera[] allCameras
		{
			get
			{
				List<Camera> lista = new List<Camera>();
				foreach (GameObject go in Engine.objetos)
				{
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.enabled && go.activeInHierarchy)
					{
						lista.Add(c);
					}
				}
				return lista.ToArray();
			}
		}

		float UnidadesPorPixel { get { return 2 * orthographicSize / Screen.height; } }

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 centro = transform.position;
			Vector3 origen = new Vector3(
				centro.x + (position.x - Screen.width / 2f) * UnidadesPorPixel,
				centro.y + (position.y - Screen.height / 2f) * UnidadesPorPixel,
				centro.z);
			return new Ray(origen, Vector3.forward);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 centro = transform.position;
			return new Vector3(
				(position.x - centro.x) / UnidadesPorPixel + Screen.width / 2f,
				(position.y - centro.y) / UnidadesPorPixel + Screen.height / 2f,
				position.z - centro.z);
		}

		/// <summary>
		/// Whether a point is in the view: on the screen and between the clip planes.
		/// </summary>
		public bool Sees(Vector3 position)
		{
			Vector3 p = WorldToScreenPoint(position);
			return p.x >= 0 && p.x <= Screen.width && p.y >= 0 && p.y <= Screen.height && p.z >= nearClipPlane && p.z <= farClipPlane;
		}

		/// <summary>
		/// The object whose enabled collider the ray through a screen point hits first; of two at
		/// the same depth, the one made last, drawn on top.
		/// </summary>
		public GameObject Pick(Vector3 screenPoint)
		{
			Ray rayo = ScreenPointToRay(screenPoint);
			GameObject mejor = null;
			float distanciaMejor = float.MaxValue;
			foreach (Collider c in Physics.Colliders())
			{
				float distancia = c.transform.position.z - rayo.origin.z;
				if (distancia >= nearClipPlane && distancia <= farClipPlane && distancia <= distanciaMejor && c.Contiene(rayo.origin))
				{
					mejor = c.gameObject;
					distanciaMejor = distancia;
				}
			}
			return mejor;
		}
	}
}
