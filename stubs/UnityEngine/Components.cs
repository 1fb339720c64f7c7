// Stand-in for Unity's plain output components: Renderer and Material, AudioSource that prints
// what it plays, AudioClip, the legacy particles, and NetworkView and RPC as types only.
using System;

namespace UnityEngine
{
	public enum Space { World, Self }

	public class Material : Object
	{
		public Color color;

		public Material(Color color) { this.color = color; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material(Color.white);
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public class AudioSource : Behaviour
	{
		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			if (clip == null)
			{
				Debug.LogError("PlayOneShot was called with a null AudioClip.");
				return;
			}
			Console.WriteLine("sound: " + clip.name + " " + volumeScale.ToString("0.0#", System.Globalization.CultureInfo.InvariantCulture));
		}
	}

	public class ParticleEmitter : Component
	{
		public bool emit;
	}

	public class ParticleAnimator : Component
	{
		public Color[] colorAnimation = new Color[0];
	}

	public class NetworkView : Behaviour
	{
	}

	[AttributeUsage(AttributeTargets.Method)]
	public class RPCAttribute : Attribute
	{
	}
}
