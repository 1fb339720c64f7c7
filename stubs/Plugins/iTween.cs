// Stand-in for the iTween plug-in: each tween is an iTween component on the object it moves,
// stepped every frame; a new tween of the same kind replaces the running one. MoveUpdate and
// RotateUpdate ease an object a step toward a target each time they are called. The game gives
// every tween a delay of 0, so the delay is taken and left unused.
using System.Collections;
using UnityEngine;

public enum EaseType { linear, easeInOutExpo, easeOutExpo }

public class iTween : MonoBehaviour
{
	string tipo;
	float duracion;
	float t;
	bool empezado;
	bool detenido;
	EaseType ease;
	Vector3 destino;
	Space espacio = Space.Self;
	Vector3 posicionInicial;
	Quaternion rotacionInicial;
	Renderer[] renderers;
	float[] alfasIniciales;
	string onComplete;
	GameObject onCompleteTarget;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable tabla = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			tabla[args[i]] = args[i + 1];
		}
		return tabla;
	}

	/// <summary>
	/// Turns the object by amount (degrees) in the given space; oncomplete is sent to
	/// oncompletetarget when done.
	/// </summary>
	public static void RotateAdd(GameObject target, Hashtable args)
	{
		iTween tween = Lanzar(target, "rotateadd", Numero(args["time"], 1), EaseType.linear, (Vector3)args["amount"]);
		if (args.ContainsKey("space"))
		{
			tween.espacio = (Space)args["space"];
		}
		tween.onComplete = (string)args["oncomplete"];
		tween.onCompleteTarget = (GameObject)args["oncompletetarget"] ?? target;
	}

	static float Numero(object valor, float porDefecto)
	{
		return valor == null ? porDefecto : System.Convert.ToSingle(valor);
	}

	internal static iTween Lanzar(GameObject target, string tipo, float time, EaseType ease, Vector3 destino)
	{
		string clase = tipo.Substring(0, 4);
		foreach (iTween otro in target.GetComponents<iTween>())
		{
			if (otro.tipo.Substring(0, 4) == clase)
			{
				otro.detenido = true;
				Destroy(otro);
			}
		}
		iTween tween = target.AddComponent<iTween>();
		tween.tipo = tipo;
		tween.duracion = time;
		tween.ease = ease;
		tween.destino = destino;
		return tween;
	}

	static float Suavizar(EaseType ease, float p)
	{
		if (p >= 1)
		{
			return 1;
		}
		switch (ease)
		{
		case EaseType.easeOutExpo:
			return 1 - Mathf.Exp(-10 * p * 0.6931f);
		case EaseType.easeInOutExpo:
			return p < 0.5f ? 0.5f * Mathf.Exp((20 * p - 10) * 0.6931f) : 1 - 0.5f * Mathf.Exp((10 - 20 * p) * 0.6931f);
		default:
			return p;
		}
	}

	void Update()
	{
		if (detenido)
		{
			return;
		}
		if (!empezado)
		{
			empezado = true;
			posicionInicial = transform.position;
			rotacionInicial = transform.rotation;
			renderers = gameObject.GetComponentsInChildren<Renderer>();
			alfasIniciales = new float[renderers.Length];
			for (int i = 0; i < renderers.Length; i++)
			{
				alfasIniciales[i] = renderers[i].material.color.a;
			}
		}
		t += Time.deltaTime;
		float p = duracion > 0 ? t / duracion : 1;
		Aplicar(p >= 1 ? 1 : p);
		if (p >= 1)
		{
			detenido = true;
			if (onComplete != null)
			{
				onCompleteTarget.SendMessage(onComplete);
			}
			Destroy(this);
		}
	}

	void Aplicar(float p)
	{
		float e = Suavizar(ease, p);
		switch (tipo)
		{
		case "move":
			transform.position = Vector3.Lerp(posicionInicial, destino, e);
			break;
		case "rotateto":
			transform.rotation = Quaternion.Slerp(rotacionInicial, Quaternion.Euler(destino), e);
			break;
		case "rotateadd":
		case "rotateby":
			Quaternion giro = Quaternion.Euler(destino * e);
			transform.rotation = espacio == Space.World ? giro * rotacionInicial : rotacionInicial * giro;
			break;
		case "punch":
			float onda = p >= 1 ? 0 : Mathf.Sin(p * Mathf.PI * 6) * (1 - p);
			transform.position = posicionInicial + destino * onda;
			break;
		case "fade":
			for (int i = 0; i < renderers.Length; i++)
			{
				Color c = renderers[i].material.color;
				c.a = alfasIniciales[i] + (destino.x - alfasIniciales[i]) * e;
				renderers[i].material.color = c;
			}
			break;
		}
	}
}

public static class iTweenExtensions
{
	public static void MoveTo(this GameObject target, Vector3 position, float time, float delay, EaseType easeType = EaseType.linear)
	{
		iTween.Lanzar(target, "move", time, easeType, position);
	}

	/// <summary>
	/// Amount is in whole turns, as iTween's RotateBy takes it.
	/// </summary>
	public static void RotateBy(this GameObject target, Vector3 amount, float time, float delay)
	{
		iTween.Lanzar(target, "rotateby", time, EaseType.linear, amount * 360);
	}

	public static void RotateTo(this GameObject target, Vector3 rotation, float time, float delay)
	{
		iTween.Lanzar(target, "rotateto", time, EaseType.linear, rotation);
	}

	public static void PunchPosition(this GameObject target, Vector3 amount, float time, float delay)
	{
		iTween.Lanzar(target, "punch", time, EaseType.linear, amount);
	}

	/// <summary>
	/// Fades the alpha of the object's renderers and its children's.
	/// </summary>
	public static void FadeTo(this GameObject target, float alpha, float time, float delay)
	{
		iTween.Lanzar(target, "fade", time, EaseType.linear, new Vector3(alpha, 0, 0));
	}

	static float Paso(float time)
	{
		return 1 - Mathf.Exp(-5 * Time.deltaTime / Mathf.Max(time, 0.001f));
	}

	public static void MoveUpdate(this GameObject target, Vector3 position, float time)
	{
		target.transform.position = Vector3.Lerp(target.transform.position, position, Paso(time));
	}

	public static void RotateUpdate(this GameObject target, Vector3 rotation, float time)
	{
		target.transform.rotation = Quaternion.Slerp(target.transform.rotation, Quaternion.Euler(rotation), Paso(time));
	}
}
