// Stand-in for Unity's physics, plain and flat: box colliders in x and y, trigger enter and exit,
// and rigid bodies that, thrown, slide and spin over the board, land, and come to rest flat on a
// face before they sleep.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode { Impulse }

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		/// <summary>
		/// The box around the object's position, in x and y.
		/// </summary>
		public Vector2 size = new Vector2(1, 1);
		internal Rigidbody cuerpo;

		internal bool Contiene(Vector3 punto)
		{
			Vector3 p = transform.position;
			return Mathf.Abs(punto.x - p.x) <= size.x / 2 && Mathf.Abs(punto.y - p.y) <= size.y / 2;
		}

		internal bool Solapa(Collider otro)
		{
			Vector3 a = transform.position;
			Vector3 b = otro.transform.position;
			return Mathf.Abs(a.x - b.x) < (size.x + otro.size.x) / 2 && Mathf.Abs(a.y - b.y) < (size.y + otro.size.y) / 2;
		}
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public Vector3 velocity;

		/// <summary>
		/// Degrees a second about each world axis.
		/// </summary>
		public Vector3 angularVelocity;
		public float drag = 2.5f;
		public float angularDrag = 2.5f;
		bool durmiendo = true;
		float enElAire;

		/// <summary>
		/// An impulse sets the body moving; one that lifts it (negative z, toward the camera)
		/// throws it into the air for a moment.
		/// </summary>
		public void AddForce(Vector3 force, ForceMode mode)
		{
			velocity += new Vector3(force.x, force.y, 0);
			if (force.z < 0)
			{
				enElAire = 0.25f - force.z * 0.1f;
			}
			durmiendo = false;
		}

		public void AddTorque(Vector3 torque, ForceMode mode)
		{
			angularVelocity += torque * 200;
			durmiendo = false;
		}

		public bool IsSleeping() { return durmiendo; }

		public void WakeUp() { durmiendo = false; }

		public void Sleep()
		{
			durmiendo = true;
			velocity = Vector3.zero;
			angularVelocity = Vector3.zero;
		}

		internal void Paso(float dt)
		{
			transform.position += velocity * dt;
			Vector3 giro = angularVelocity * dt;
			transform.rotation = Quaternion.AngleAxis(giro.magnitude, giro) * transform.rotation;
			velocity = velocity * Mathf.Exp(-drag * dt);
			angularVelocity = angularVelocity * Mathf.Exp(-angularDrag * dt);
			if (enElAire > 0)
			{
				enElAire -= dt;
				if (enElAire <= 0)
				{
					// Lands; a fast body bounces again.
					gameObject.SendMessage("OnCollisionEnter");
					if (velocity.magnitude > 6)
					{
						enElAire = 0.12f;
					}
				}
			}
			else if (velocity.magnitude < 0.1f && angularVelocity.magnitude < 30)
			{
				// Comes to rest flat on the nearest face.
				Vector3 e = transform.eulerAngles;
				transform.eulerAngles = new Vector3(Mathf.Round(e.x / 90) * 90, Mathf.Round(e.y / 90) * 90, Mathf.Round(e.z / 90) * 90);
				Sleep();
			}
		}
	}

	internal static class Physics
	{
		static readonly HashSet<(Collider, Collider)> contactos = new HashSet<(Collider, Collider)>();

		static int version = -1;
		static readonly List<Collider> colliders = new List<Collider>();
		static readonly List<Rigidbody> cuerpos = new List<Rigidbody>();

		static void Listar()
		{
			if (version == Engine.version)
			{
				return;
			}
			version = Engine.version;
			colliders.Clear();
			cuerpos.Clear();
			foreach (GameObject go in Engine.objetos)
			{
				Collider c = go.GetComponent<Collider>();
				Rigidbody rb = go.GetComponent<Rigidbody>();
				if (c != null)
				{
					c.cuerpo = rb;
					colliders.Add(c);
				}
				if (rb != null)
				{
					cuerpos.Add(rb);
				}
			}
		}

		/// <summary>
		/// The enabled colliders of the scene's active objects.
		/// </summary>
		internal static List<Collider> Colliders()
		{
			Listar();
			return colliders.FindAll(c => c.enabled && c.gameObject.activeInHierarchy);
		}

		internal static void Reiniciar()
		{
			contactos.Clear();
		}

		/// <summary>
		/// Moves the awake bodies, then tells both objects when a trigger starts or stops
		/// overlapping a collider that has a body.
		/// </summary>
		internal static void Paso(float dt)
		{
			Listar();
			foreach (Rigidbody rb in cuerpos.ToArray())
			{
				if (!rb.isKinematic && !rb.IsSleeping() && rb.gameObject.activeInHierarchy && rb != null)
				{
					rb.Paso(dt);
				}
			}
			List<Collider> colliders = Colliders();
			HashSet<(Collider, Collider)> ahora = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i++)
			{
				Collider a = colliders[i];
				if (a.cuerpo == null)
				{
					continue;
				}
				for (int j = 0; j < colliders.Count; j++)
				{
					Collider b = colliders[j];
					if (i != j && (a.isTrigger || b.isTrigger) && (b.cuerpo == null || i < j) && a.Solapa(b))
					{
						ahora.Add((a, b));
					}
				}
			}
			foreach ((Collider, Collider) par in ahora)
			{
				if (!contactos.Contains(par))
				{
					par.Item1.gameObject.SendMessage("OnTriggerEnter", par.Item2);
					par.Item2.gameObject.SendMessage("OnTriggerEnter", par.Item1);
				}
			}
			foreach ((Collider, Collider) par in contactos)
			{
				bool siguen = par.Item1.enabled && par.Item2.enabled && par.Item1 != null && par.Item2 != null;
				if (!ahora.Contains(par) && siguen)
				{
					par.Item1.gameObject.SendMessage("OnTriggerExit", par.Item2);
					par.Item2.gameObject.SendMessage("OnTriggerExit", par.Item1);
				}
			}
			contactos.Clear();
			contactos.UnionWith(ahora);
		}
	}
}
