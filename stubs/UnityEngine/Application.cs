// Stand-in for Unity's Application, Time, Resources and Debug: scenes load through the builders
// that the host registers, resources are the templates it registers by path, and time is game
// time, 1/60 s a frame, never the clock.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public enum SystemLanguage { Catalan, English, Spanish }

	public static class Application
	{
		public static int targetFrameRate = -1;

		public static string persistentDataPath =
			Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.DoNotVerify), "unity3d");

		/// <summary>
		/// The machine's language, read from LC_ALL or LANG: es gives Spanish, ca Catalan, anything
		/// else English.
		/// </summary>
		public static SystemLanguage systemLanguage
		{
			get
			{
				string idioma = Environment.GetEnvironmentVariable("LC_ALL");
				if (string.IsNullOrEmpty(idioma))
				{
					idioma = Environment.GetEnvironmentVariable("LANG") ?? "";
				}
				if (idioma.StartsWith("es"))
				{
					return SystemLanguage.Spanish;
				}
				return idioma.StartsWith("ca") ? SystemLanguage.Catalan : SystemLanguage.English;
			}
		}

		/// <summary>
		/// The scene is swapped at the end of the frame.
		/// </summary>
		public static void LoadLevel(string name)
		{
			Engine.PedirEscena(name);
		}

		public static void Quit()
		{
			Engine.QuitRequested = true;
		}

		public static void OpenURL(string url)
		{
			Console.WriteLine("OpenURL: " + url);
		}
	}

	public static class Time
	{
		public static float deltaTime { get { return 1f / 60; } }

		public static float time { get { return (float)(Engine.frame / 60.0); } }

		public static float timeSinceLevelLoad { get { return (float)(Engine.frame / 60.0 - Engine.inicioEscena); } }
	}

	public static class Resources
	{
		static readonly SortedDictionary<string, Object> recursos = new SortedDictionary<string, Object>(StringComparer.Ordinal);

		/// <summary>
		/// The host's templates: a GameObject registered here leaves the scene and is only copied.
		/// </summary>
		public static void Register(string path, Object asset)
		{
			asset.name = path.Substring(path.LastIndexOf('/') + 1);
			if (asset is GameObject)
			{
				Engine.HacerAsset((GameObject)asset);
			}
			recursos[path] = asset;
		}

		public static Object Load(string path) { return Load(path, typeof(Object)); }

		public static Object Load(string path, Type systemTypeInstance)
		{
			Object asset;
			return recursos.TryGetValue(path, out asset) && systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
		}

		public static Object[] LoadAll(string path) { return LoadAll(path, typeof(Object)); }

		/// <summary>
		/// The folder's entries in name order.
		/// </summary>
		public static Object[] LoadAll(string path, Type systemTypeInstance)
		{
			List<Object> lista = new List<Object>();
			foreach (KeyValuePair<string, Object> par in recursos)
			{
				if (par.Key.StartsWith(path + "/") && systemTypeInstance.IsInstanceOfType(par.Value))
				{
					lista.Add(par.Value);
				}
			}
			return lista.ToArray();
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogError(object message)
		{
			Engine.Errors++;
			Console.WriteLine("Error: " + message);
		}
	}
}
