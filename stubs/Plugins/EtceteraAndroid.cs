// Stand-in for Prime31's Etcetera plug-in for Android: a native alert is printed and stays open
// until the host answers it with one of its buttons' text, which raises alertButtonClickedEvent.
using System;

public static class EtceteraAndroid
{
	/// <summary>
	/// The open alert: title, message and its buttons; null when none is open.
	/// </summary>
	public static string[] OpenAlert { get; set; }

	public static void showAlert(string title, string message, string positiveButton)
	{
		Mostrar(new string[] { title, message, positiveButton });
	}

	public static void showAlert(string title, string message, string positiveButton, string negativeButton)
	{
		Mostrar(new string[] { title, message, positiveButton, negativeButton });
	}

	static void Mostrar(string[] alerta)
	{
		OpenAlert = alerta;
		Console.WriteLine("alert: " + alerta[0] + ": " + alerta[1] + " [" + string.Join("] [", alerta, 2, alerta.Length - 2) + "]");
	}

	/// <summary>
	/// Presses a button of the open alert; false if there is no alert or no such button.
	/// </summary>
	public static bool Answer(string buttonText)
	{
		if (OpenAlert == null || Array.IndexOf(OpenAlert, buttonText, 2) < 0)
		{
			return false;
		}
		OpenAlert = null;
		EtceteraAndroidManager.Pulsar(buttonText);
		return true;
	}
}

public static class EtceteraAndroidManager
{
	public static event Action<string> alertButtonClickedEvent;

	internal static void Pulsar(string buttonText)
	{
		if (alertButtonClickedEvent != null)
		{
			alertButtonClickedEvent(buttonText);
		}
	}
}
