using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Unity's part: builds the scene named by the first argument ("Title" unless one is named), then
/// reads commands, one a line, and runs the frames each takes until quit or the end of input.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		Application.persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.DoNotVerify), "Parchis");
		Engine.SceneLoaded += escena => Console.WriteLine("scene: " + escena);
		Escenas.Registrar();
		Engine.LoadScene(args.Length > 0 ? args[0] : "Title");
		Mando mando = new Mando();
		mando.Esperar(0.1f);
		string linea;
		while (!Engine.QuitRequested && (linea = Console.ReadLine()) != null)
		{
			mando.Ejecutar(linea);
		}
	}
}
