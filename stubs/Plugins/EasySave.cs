// Stand-in for the Easy Save plug-in: one text file a key under Application.persistentDataPath.
using System;
using System.IO;
using UnityEngine;

public static class EasySave
{
	static string Ruta(string key)
	{
		return Path.Combine(Application.persistentDataPath, key);
	}

	static void Escribir(string key, string texto)
	{
		Directory.CreateDirectory(Application.persistentDataPath);
		File.WriteAllText(Ruta(key), texto);
	}

	public static void save(int[] value, string key) { Escribir(key, string.Join(",", value)); }

	public static void saveInt(int value, string key) { Escribir(key, value.ToString()); }

	public static void saveBool(bool value, string key) { Escribir(key, value.ToString()); }

	public static bool fileExists(string key) { return File.Exists(Ruta(key)); }

	/// <summary>
	/// A key never saved reads as an empty array, 0 or false.
	/// </summary>
	public static int[] loadIntArray(string key)
	{
		if (!fileExists(key))
		{
			return new int[0];
		}
		return Array.ConvertAll(File.ReadAllText(Ruta(key)).Split(','), int.Parse);
	}

	public static int loadInt(string key) { return fileExists(key) ? int.Parse(File.ReadAllText(Ruta(key))) : 0; }

	public static bool loadBool(string key) { return fileExists(key) && bool.Parse(File.ReadAllText(Ruta(key))); }
}
