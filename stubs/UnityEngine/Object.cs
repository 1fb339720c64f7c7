// Stand-in for Unity's object model: Object, GameObject, Component, Transform, Behaviour and
// MonoBehaviour, with Instantiate, Destroy, tags, components and SendMessage. Written from the
// game's calls; the frames and the lifecycle that drive these objects are in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string nombre = "";
		internal bool destruido;

		public virtual string name { get { return nombre; } set { nombre = value; } }

		/// <summary>
		/// Copies a GameObject with its whole hierarchy; references between the copied objects
		/// point at the copies.
		/// </summary>
		public static Object Instantiate(Object original)
		{
			// Here only a GameObject can be copied and anything else throws, unlike Unity, whose
			// Instantiate also takes a component, copies its whole object and returns the copied
			// component.
			GameObject go = original as GameObject;
			if (go == null)
			{
				throw new ArgumentException("Instantiate takes a GameObject: " + original);
			}
			return Engine.Clonar(go);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject copia = (GameObject)Instantiate(original);
			copia.transform.position = position;
			copia.transform.rotation = rotation;
			return copia;
		}

		/// <summary>
		/// The components of that type on the scene's active objects, in the order they were made.
		/// </summary>
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> lista = new List<Object>();
			foreach (GameObject go in Engine.objetos)
			{
				// This stub takes only the first matching component of each object, so a second
				// component of that type on the same object is left out, unlike Unity, which
				// returns every one.
				Component c = go.GetComponent(type);
				if (c != null && go.activeInHierarchy)
				{
					lista.Add(c);
				}
			}
			return lista.ToArray();
		}

		/// <summary>
		/// The object goes at the end of the frame; from then on it equals null.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj != null)
			{
				Engine.Destruir(obj);
			}
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNulo = ReferenceEquals(a, null) || a.destruido;
			bool bNulo = ReferenceEquals(b, null) || b.destruido;
			if (aNulo || bNulo)
			{
				return aNulo && bNulo;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		bool activo = true;
		internal readonly List<Component> componentes = new List<Component>();
		internal bool esAsset;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			componentes.Add(transform);
			Engine.Registrar(this);
		}

		public GameObject() : this("New Game Object") { }

		public Transform transform { get; private set; }

		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return activo; } }

		public bool activeInHierarchy
		{
			get { return activo && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

		public void SetActive(bool value)
		{
			if (activo == value)
			{
				return;
			}
			bool antes = activeInHierarchy;
			activo = value;
			Engine.CambioDeActividad(this, antes);
		}

		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in componentes)
			{
				T encontrado = c as T;
				if (encontrado != null && !c.destruido)
				{
					return encontrado;
				}
			}
			return null;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in componentes)
			{
				if (type.IsInstanceOfType(c) && !c.destruido)
				{
					return c;
				}
			}
			return null;
		}

		public T[] GetComponents<T>() where T : Component
		{
			List<T> lista = new List<T>();
			foreach (Component c in componentes)
			{
				if (c is T && !c.destruido)
				{
					lista.Add((T)c);
				}
			}
			return lista.ToArray();
		}

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			// This stub also collects from inactive objects, itself and its children alike, unlike
			// Unity, whose GetComponentsInChildren without arguments returns components on active
			// objects only.
			List<T> lista = new List<T>(GetComponents<T>());
			foreach (Transform hijo in transform.hijos)
			{
				lista.AddRange(hijo.gameObject.GetComponentsInChildren<T>());
			}
			return lista.ToArray();
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			componentes.Add(c);
			Engine.ComponenteNuevo(c);
			return c;
		}

		/// <summary>
		/// Calls the named method, public or private, on every MonoBehaviour of this object, with
		/// the argument when the method takes one.
		/// </summary>
		public void SendMessage(string methodName, object value)
		{
			foreach (Component c in componentes.ToArray())
			{
				if (c is MonoBehaviour)
				{
					Engine.Llamar(c, methodName, value);
				}
			}
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null); }

		public static GameObject FindGameObjectWithTag(string tag)
		{
			// A tag that no object carries gives null in this stub, even one that was never
			// defined, unlike Unity, which throws for an undefined tag.
			GameObject[] todos = FindGameObjectsWithTag(tag);
			return todos.Length > 0 ? todos[0] : null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> lista = new List<GameObject>();
			foreach (GameObject go in Engine.objetos)
			{
				if (go.tag == tag && go.activeInHierarchy && !go.destruido)
				{
					lista.Add(go);
				}
			}
			return lista.ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public Collider collider { get { return gameObject.collider; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

		public bool CompareTag(string tag) { return gameObject.tag == tag; }

		internal Component Copiar() { return (Component)MemberwiseClone(); }
	}

	public class Behaviour : Component
	{
		bool habilitado = true;

		public bool enabled
		{
			get { return habilitado; }
			set
			{
				if (habilitado != value)
				{
					habilitado = value;
					Engine.CambioDeHabilitado(this);
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool despierto;
		internal bool iniciado;
		internal Action update;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Engine.IniciarRutina(this, routine);
		}

		/// <summary>
		/// Calls the named method of this script now; the stand-in takes no delay.
		/// </summary>
		public void Invoke(string methodName, float time)
		{
			Engine.Llamar(this, methodName);
		}

		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

		/// <summary>
		/// Starts the coroutine method of that name, with the argument when it takes one.
		/// </summary>
		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo metodo = Engine.BuscarMetodo(GetType(), methodName, value != null ? 1 : 0);
			if (metodo == null)
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			object[] argumentos = metodo.GetParameters().Length == 1 ? new object[] { value } : null;
			return StartCoroutine((IEnumerator)metodo.Invoke(this, argumentos));
		}
	}

	public class Transform : Component
	{
		Transform padre;
		internal readonly List<Transform> hijos = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent
		{
			get { return padre; }
			set
			{
				Vector3 posicion = position;
				Quaternion rotacion = rotation;
				if (padre != null)
				{
					padre.hijos.Remove(this);
				}
				Colgar(value);
				position = posicion;
				rotation = rotacion;
			}
		}

		internal void Colgar(Transform p)
		{
			padre = p;
			if (p != null)
			{
				p.hijos.Add(this);
			}
		}

		public Transform GetChild(int index) { return hijos[index]; }

		public Vector3 position
		{
			get { return padre == null ? localPosition : padre.position + padre.rotation * localPosition; }
			set { localPosition = padre == null ? value : Quaternion.Inverse(padre.rotation) * (value - padre.position); }
		}

		public Quaternion rotation
		{
			get { return padre == null ? localRotation : padre.rotation * localRotation; }
			set { localRotation = padre == null ? value : Quaternion.Inverse(padre.rotation) * value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 localEulerAngles
		{
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value); }
		}

		public void Rotate(Vector3 eulerAngles)
		{
			localRotation = localRotation * Quaternion.Euler(eulerAngles);
		}
	}
}
