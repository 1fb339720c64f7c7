using UnityEngine;

/// <summary>
/// The prefabs and clips that the scripts load from Resources, the plainest that let them run;
/// art and sound are blank placeholders.
/// </summary>
public static class Prefabs
{
	/// <summary>
	/// The dice that ControlGame.AsignarDados loads, by dice type and seat colour.
	/// </summary>
	public static readonly string[] dados = {"PuntosBlanco", "PuntosRojo", "PuntosVerde", "PuntosAmarillo", "PuntosAzul", "NumerosBlanco", "NumerosRojo", "NumerosVerde", "NumerosAmarillo", "NumerosAzul", "PuntosNegro", "NumerosNegro", "PuntosLove"};
	
	// Audio/Buenos in name order: MyAudioManager plays them by index; MainMenu loads dado-old1 by name.
	static readonly string[] buenos = {"00-sale-ficha", "01-voz", "02", "03-captura", "04", "05", "06", "07", "08-empieza", "09-meta", "10-a-casa", "11-victoria", "12-voz", "13-voz", "dado-old1"};
	
	/// <summary>
	/// Called inside Engine.Build, so that the prefabs' scripts never wake.
	/// </summary>
	public static void Registrar()
	{
		foreach (string nombre in new string[] {"FichaRoja", "FichaVerde", "FichaAmarilla", "FichaAzul"})
		{
			GameObject ficha = new GameObject(nombre);
			ficha.AddComponent<Ficha>();
			ficha.AddComponent<PackedSprite>();
			ficha.AddComponent<Renderer>();
			Escenas.Caja(ficha, 0.8f, 0.8f, false).enabled = false;
			ficha.AddComponent<Rigidbody>().isKinematic = true;
			GameObject estela = Escenas.Objeto("Estela", 0, 0, 0, ficha.transform);
			estela.AddComponent<ParticleAnimator>();
			estela.AddComponent<ParticleEmitter>();
			Resources.Register(nombre, ficha);
		}
		foreach (string nombre in dados)
		{
			GameObject dado = new GameObject(nombre);
			dado.AddComponent<Rigidbody>().isKinematic = true;
			Escenas.Caja(dado, 1, 1, false).enabled = false;
			dado.AddComponent<DiceScript>();
			dado.AddComponent<Die_d6>();
			Escenas.Objeto("Cara", 0, 0, 0, dado.transform).AddComponent<Renderer>();
			Resources.Register(nombre, dado);
		}
		GameObject estrellita = new GameObject();
		estrellita.tag = "Estrellita";
		estrellita.AddComponent<PackedSprite>();
		estrellita.AddComponent<Renderer>();
		Resources.Register("Estrellita", estrellita);
		
		Resources.Register("CPULabel", Escenas.Texto("CPULabel", "CPU", 0, 0, 0, null));
		Resources.Register("FONTS/RootLabel", Escenas.Texto("RootLabel", "", 0, 0, 0, null));
		
		GameObject titulo = new GameObject();
		titulo.AddComponent<Renderer>();
		Resources.Register("Title/TitleRetina", titulo);
		
		GameObject root = new GameObject();
		root.AddComponent<Renderer>();
		root.AddComponent<PackedSprite>();
		Resources.Register("ROOT", root);
		
		foreach (string nombre in buenos)
			Resources.Register("Audio/Buenos/" + nombre, new AudioClip(""));
		for (int i = 1; i <= 6; i++)
			Resources.Register("Audio/Dado/dado" + i, new AudioClip(""));
		for (int i = 1; i <= 3; i++)
			Resources.Register("Audio/PageSounds/" + i, new AudioClip(""));
	}
}
