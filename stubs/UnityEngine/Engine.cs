// Stand-in for the Unity player loop: the host registers scene builders and steps frames through
// Engine.Step. It runs the lifecycle as Unity does (Awake, OnEnable, Start, Update, coroutines,
// OnDisable), copies hierarchies for Instantiate and destroys objects at the end of the frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>
		/// Every GameObject of the loaded scene, in the order it was made.
		/// </summary>
		internal static readonly List<GameObject> objetos = new List<GameObject>();
		static readonly List<MonoBehaviour> pendientes = new List<MonoBehaviour>();
		static readonly List<Coroutine> rutinas = new List<Coroutine>();
		static readonly List<Object> porDestruir = new List<Object>();
		static readonly Dictionary<string, Action> escenas = new Dictionary<string, Action>();
		static readonly Dictionary<(Type, string, int), MethodInfo> metodos = new Dictionary<(Type, string, int), MethodInfo>();
		static int construyendo;
		static string escenaPendiente;
		internal static int frame;
		internal static double inicioEscena;

		public static string CurrentScene { get; private set; }

		/// <summary>
		/// Set by Application.Quit: the host ends its loop.
		/// </summary>
		public static bool QuitRequested { get; set; }

		/// <summary>
		/// Exceptions thrown by scripts and errors logged, as Unity's console would show them.
		/// </summary>
		public static int Errors { get; set; }

		public static event Action<string> SceneLoaded;

		public static void RegisterScene(string name, Action builder)
		{
			escenas[name] = builder;
		}

		/// <summary>
		/// Runs a builder as Unity loads a scene: Awake and OnEnable of what it makes wait until it
		/// has made every object and set every field.
		/// </summary>
		public static void Build(Action builder)
		{
			construyendo++;
			try
			{
				builder();
			}
			finally
			{
				construyendo--;
			}
			if (construyendo == 0)
			{
				MonoBehaviour[] lista = pendientes.ToArray();
				pendientes.Clear();
				foreach (MonoBehaviour mb in lista)
				{
					if (!mb.despierto && !mb.destruido && !mb.gameObject.esAsset && mb.gameObject.activeInHierarchy)
					{
						Despertar(mb);
					}
				}
			}
		}

		/// <summary>
		/// Unloads the current scene and builds the named one now.
		/// </summary>
		public static void LoadScene(string name)
		{
			Action builder;
			if (!escenas.TryGetValue(name, out builder))
			{
				Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			foreach (MonoBehaviour mb in Comportamientos())
			{
				if (mb.despierto && mb.enabled && mb.gameObject.activeInHierarchy)
				{
					Llamar(mb, "OnDisable");
				}
			}
			foreach (GameObject go in objetos)
			{
				go.destruido = true;
				foreach (Component c in go.componentes)
				{
					c.destruido = true;
				}
			}
			objetos.Clear();
			version++;
			rutinas.Clear();
			porDestruir.Clear();
			Physics.Reiniciar();
			CurrentScene = name;
			inicioEscena = frame / 60.0;
			if (SceneLoaded != null)
			{
				SceneLoaded(name);
			}
			Build(builder);
		}

		internal static void PedirEscena(string name)
		{
			escenaPendiente = name;
		}

		/// <summary>
		/// One frame of 1/60 s: physics, Start, Update, coroutines, destruction, then a scene that
		/// Application.LoadLevel asked for.
		/// </summary>
		public static void Step()
		{
			frame++;
			Physics.Paso(Time.deltaTime);
			foreach (MonoBehaviour mb in Comportamientos())
			{
				if (mb.despierto && !mb.iniciado && mb.enabled && !mb.destruido && mb.gameObject.activeInHierarchy)
				{
					mb.iniciado = true;
					Llamar(mb, "Start");
				}
			}
			foreach (MonoBehaviour mb in Comportamientos())
			{
				if (mb.iniciado && mb.enabled && !mb.destruido && mb.gameObject.activeInHierarchy)
				{
					Actualizar(mb);
				}
			}
			int cuantas = rutinas.Count;
			for (int i = 0; i < cuantas; i++)
			{
				Coroutine c = rutinas[i];
				if (c.duenyo.destruido || !c.duenyo.gameObject.activeInHierarchy)
				{
					c.terminada = true;
				}
				if (!c.terminada && frame >= c.frameListo && frame / 60.0 + 1e-6 >= c.tiempoListo)
				{
					Avanzar(c);
				}
			}
			rutinas.RemoveAll(c => c.terminada);
			Object[] destruir = porDestruir.ToArray();
			porDestruir.Clear();
			foreach (Object o in destruir)
			{
				DestruirAhora(o);
			}
			Input.FinDeFrame();
			if (escenaPendiente != null)
			{
				string nombre = escenaPendiente;
				escenaPendiente = null;
				LoadScene(nombre);
			}
		}

		/// <summary>
		/// Counts every change to the scene's objects and components, so that the lists made from
		/// them are made again only when they change.
		/// </summary>
		internal static int version;
		static int versionComportamientos = -1;
		static List<MonoBehaviour> comportamientos;

		static List<MonoBehaviour> Comportamientos()
		{
			if (versionComportamientos == version)
			{
				return comportamientos;
			}
			List<MonoBehaviour> lista = new List<MonoBehaviour>();
			foreach (GameObject go in objetos)
			{
				foreach (Component c in go.componentes)
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null)
					{
						lista.Add(mb);
					}
				}
			}
			versionComportamientos = version;
			comportamientos = lista;
			return lista;
		}

		internal static void Registrar(GameObject go)
		{
			version++;
			objetos.Add(go);
		}

		/// <summary>
		/// Takes a prefab out of the scene: it is not found, updated or woken.
		/// </summary>
		internal static void HacerAsset(GameObject go)
		{
			version++;
			go.esAsset = true;
			objetos.Remove(go);
			foreach (Component c in go.componentes)
			{
				pendientes.Remove(c as MonoBehaviour);
			}
			foreach (Transform hijo in go.transform.hijos)
			{
				HacerAsset(hijo.gameObject);
			}
		}

		internal static void ComponenteNuevo(Component c)
		{
			version++;
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null || c.gameObject.esAsset)
			{
				return;
			}
			if (construyendo > 0)
			{
				pendientes.Add(mb);
			}
			else if (c.gameObject.activeInHierarchy)
			{
				Despertar(mb);
			}
		}

		/// <summary>
		/// Update is called every frame, so each behaviour keeps it as a delegate.
		/// </summary>
		static void Actualizar(MonoBehaviour mb)
		{
			if (mb.update == null)
			{
				MethodInfo m = BuscarMetodo(mb.GetType(), "Update", 0);
				mb.update = m == null || m.GetParameters().Length > 0 || m.ReturnType != typeof(void) ? delegate { } : (Action)m.CreateDelegate(typeof(Action), mb);
			}
			try
			{
				mb.update();
			}
			catch (Exception e)
			{
				Excepcion(e);
			}
		}

		static void Despertar(MonoBehaviour mb)
		{
			mb.despierto = true;
			Llamar(mb, "Awake");
			if (mb.enabled && !mb.destruido && mb.gameObject.activeInHierarchy)
			{
				Llamar(mb, "OnEnable");
			}
		}

		/// <summary>
		/// The behaviours of an object and of its children whose activity follows that object's.
		/// </summary>
		static List<MonoBehaviour> Afectados(GameObject go)
		{
			List<MonoBehaviour> lista = new List<MonoBehaviour>();
			foreach (Component c in go.componentes)
			{
				if (c is MonoBehaviour && !c.destruido)
				{
					lista.Add((MonoBehaviour)c);
				}
			}
			foreach (Transform hijo in go.transform.hijos)
			{
				if (hijo.gameObject.activeSelf)
				{
					lista.AddRange(Afectados(hijo.gameObject));
				}
			}
			return lista;
		}

		internal static void CambioDeActividad(GameObject go, bool antes)
		{
			if (go.esAsset || go.destruido || antes == go.activeInHierarchy)
			{
				return;
			}
			foreach (MonoBehaviour mb in Afectados(go))
			{
				if (!antes)
				{
					if (!mb.despierto)
					{
						if (construyendo == 0)
						{
							Despertar(mb);
						}
					}
					else if (mb.enabled)
					{
						Llamar(mb, "OnEnable");
					}
				}
				else if (mb.despierto && mb.enabled)
				{
					Llamar(mb, "OnDisable");
				}
			}
		}

		internal static void CambioDeHabilitado(Behaviour b)
		{
			MonoBehaviour mb = b as MonoBehaviour;
			if (mb != null && mb.despierto && !mb.destruido && mb.gameObject.activeInHierarchy)
			{
				Llamar(mb, mb.enabled ? "OnEnable" : "OnDisable");
			}
		}

		internal static void Destruir(Object o)
		{
			if (!porDestruir.Contains(o))
			{
				porDestruir.Add(o);
			}
		}

		static void DestruirAhora(Object o)
		{
			if (o.destruido)
			{
				return;
			}
			version++;
			GameObject go = o as GameObject;
			if (go == null)
			{
				Component c = (Component)o;
				if (c is MonoBehaviour && ((MonoBehaviour)c).despierto && ((MonoBehaviour)c).enabled && c.gameObject.activeInHierarchy)
				{
					Llamar(c, "OnDisable");
				}
				c.destruido = true;
				c.gameObject.componentes.Remove(c);
				return;
			}
			if (go.activeInHierarchy)
			{
				foreach (MonoBehaviour mb in Afectados(go))
				{
					if (mb.despierto && mb.enabled)
					{
						Llamar(mb, "OnDisable");
					}
				}
			}
			if (go.transform.parent != null)
			{
				go.transform.parent.hijos.Remove(go.transform);
			}
			Marcar(go);
		}

		static void Marcar(GameObject go)
		{
			go.destruido = true;
			objetos.Remove(go);
			foreach (Component c in go.componentes)
			{
				c.destruido = true;
			}
			foreach (Transform hijo in go.transform.hijos)
			{
				Marcar(hijo.gameObject);
			}
		}

		/// <summary>
		/// Copies the hierarchy and its components' fields, then points references inside the copy
		/// at the copies; the copies wake up as Instantiate makes them.
		/// </summary>
		internal static GameObject Clonar(GameObject original)
		{
			Dictionary<Object, Object> mapa = new Dictionary<Object, Object>();
			List<Component> nuevos = new List<Component>();
			GameObject raiz = CopiarArbol(original, null, mapa, nuevos);
			raiz.name = original.name + "(Clone)";
			foreach (Component c in nuevos)
			{
				for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
				{
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						f.SetValue(c, Remapear(f.GetValue(c), mapa));
					}
				}
			}
			foreach (Component c in nuevos)
			{
				ComponenteNuevo(c);
			}
			return raiz;
		}

		static object Remapear(object valor, Dictionary<Object, Object> mapa)
		{
			Object o = valor as Object;
			Object nuevo;
			if (!ReferenceEquals(o, null) && mapa.TryGetValue(o, out nuevo))
			{
				return nuevo;
			}
			if (valor is Material)
			{
				return new Material(((Material)valor).color);
			}
			Array lista = valor as Array;
			if (lista != null)
			{
				Array copia = (Array)lista.Clone();
				if (!copia.GetType().GetElementType().IsValueType)
				{
					for (int i = 0; i < copia.Length; i++)
					{
						copia.SetValue(Remapear(copia.GetValue(i), mapa), i);
					}
				}
				return copia;
			}
			return valor;
		}

		static GameObject CopiarArbol(GameObject original, Transform padre, Dictionary<Object, Object> mapa, List<Component> nuevos)
		{
			GameObject go = new GameObject(original.name);
			go.tag = original.tag;
			go.SetActive(original.activeSelf);
			mapa[original] = go;
			mapa[original.transform] = go.transform;
			go.transform.Colgar(padre);
			go.transform.localPosition = original.transform.localPosition;
			go.transform.localRotation = original.transform.localRotation;
			foreach (Component c in original.componentes)
			{
				if (c is Transform || c.destruido)
				{
					continue;
				}
				Component copia = c.Copiar();
				copia.gameObject = go;
				MonoBehaviour mb = copia as MonoBehaviour;
				if (mb != null)
				{
					mb.despierto = false;
					mb.iniciado = false;
					mb.update = null;
				}
				go.componentes.Add(copia);
				mapa[c] = copia;
				nuevos.Add(copia);
			}
			foreach (Transform hijo in original.transform.hijos)
			{
				CopiarArbol(hijo.gameObject, go.transform, mapa, nuevos);
			}
			return go;
		}

		internal static Coroutine IniciarRutina(MonoBehaviour duenyo, IEnumerator rutina)
		{
			Coroutine c = new Coroutine();
			c.duenyo = duenyo;
			c.rutina = rutina;
			Avanzar(c);
			if (!c.terminada)
			{
				rutinas.Add(c);
			}
			return c;
		}

		static void Avanzar(Coroutine c)
		{
			try
			{
				if (!c.rutina.MoveNext())
				{
					c.terminada = true;
					return;
				}
			}
			catch (Exception e)
			{
				Excepcion(e);
				c.terminada = true;
				return;
			}
			WaitForSeconds espera = c.rutina.Current as WaitForSeconds;
			c.frameListo = frame + 1;
			c.tiempoListo = espera != null ? frame / 60.0 + espera.segundos : 0;
		}

		/// <summary>
		/// Finds a method by name on the type or its bases, public or private, preferring the one
		/// with the given number of parameters.
		/// </summary>
		internal static MethodInfo BuscarMetodo(Type tipo, string nombre, int parametros)
		{
			(Type, string, int) clave = (tipo, nombre, parametros);
			MethodInfo encontrado;
			if (metodos.TryGetValue(clave, out encontrado))
			{
				return encontrado;
			}
			for (Type t = tipo; t != null && encontrado == null; t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					int n = m.GetParameters().Length;
					if (m.Name == nombre && n <= 1 && (encontrado == null || n == parametros))
					{
						encontrado = m;
					}
				}
			}
			metodos[clave] = encontrado;
			return encontrado;
		}

		/// <summary>
		/// Calls a script's message method if it has one; an exception is logged, as Unity does,
		/// and the frame goes on.
		/// </summary>
		internal static void Llamar(Component c, string nombre, object valor = null)
		{
			MethodInfo m = BuscarMetodo(c.GetType(), nombre, valor != null ? 1 : 0);
			if (m == null)
			{
				return;
			}
			try
			{
				m.Invoke(c, m.GetParameters().Length == 1 ? new object[] { valor } : null);
			}
			catch (TargetInvocationException e)
			{
				Excepcion(e.InnerException);
			}
		}

		static void Excepcion(Exception e)
		{
			Errors++;
			Console.WriteLine(e);
		}
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour duenyo;
		internal IEnumerator rutina;
		internal int frameListo;
		internal double tiempoListo;
		internal bool terminada;
	}

	public sealed class WaitForSeconds
	{
		internal readonly float segundos;

		public WaitForSeconds(float seconds) { segundos = seconds; }
	}
}
