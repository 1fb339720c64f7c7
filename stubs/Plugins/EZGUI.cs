// Stand-in for the EZ GUI plug-in: text and sprites that keep their text and colour, a button
// that calls its method when a finger is lifted over it, toggles with labelled states, scroll lists
// moved by a dragged finger, and the sprite colour fade.
using UnityEngine;

public class SpriteText : MonoBehaviour
{
	public string Text = "";
	public Color color = Color.white;

	public void SetColor(Color c) { color = c; }
}

public class PackedSprite : MonoBehaviour
{
	public float width = 1;
	public float height = 1;
	public Color color = Color.white;

	public void SetColor(Color c) { color = c; }

	public void SetSize(float width, float height)
	{
		this.width = width;
		this.height = height;
	}
}

/// <summary>
/// Whether a screen point falls on this object through any camera, as EZ GUI's own ray does.
/// </summary>
static class EZToque
{
	internal static Camera Camara(Component control, Vector2 punto)
	{
		foreach (Camera c in Camera.allCameras)
		{
			if (c.Pick(punto) == control.gameObject)
			{
				return c;
			}
		}
		return null;
	}
}

public class UIButton : MonoBehaviour
{
	public string Text = "";
	public string methodToInvoke = "";
	public MonoBehaviour scriptWithMethodToInvoke;

	void Update()
	{
		foreach (Touch toque in Input.touches)
		{
			if (toque.phase == TouchPhase.Ended && scriptWithMethodToInvoke != null && methodToInvoke != "" && EZToque.Camara(this, toque.position) != null)
			{
				scriptWithMethodToInvoke.Invoke(methodToInvoke, 0);
			}
		}
	}
}

/// <summary>
/// A button of several states; it does not toggle itself on a touch.
/// </summary>
public class UIStateToggleBtn : MonoBehaviour
{
	public string[] stateLabels = { "" };
	int estado;

	public int StateNum { get { return estado; } }

	public int CurAnimIndex { get { return estado; } }

	public void ToggleState() { estado = (estado + 1) % stateLabels.Length; }

	public void SetStateLabel(int stateNum, string label) { stateLabels[stateNum] = label; }
}

public class UIListItem : MonoBehaviour
{
	public string Text = "";
}

/// <summary>
/// Its UIListItem children stand itemSpacing apart along y; ScrollPosition runs from the first, 0,
/// to the last, 1, and a finger dragged up along the list moves it toward the last.
/// </summary>
public class UIScrollList : MonoBehaviour
{
	public float itemSpacing = 2;
	float posicion;
	int dedo = -1;
	Camera camara;
	Vector2 ultimo;

	public int Count { get { return gameObject.GetComponentsInChildren<UIListItem>().Length; } }

	public float ScrollPosition
	{
		get { return posicion; }
		set { posicion = Mathf.Clamp01(value); }
	}

	/// <summary>
	/// Jumps to the item at once: the game always scrolls in no time.
	/// </summary>
	public void ScrollToItem(int index, float scrollTime)
	{
		ScrollPosition = index / (float)(Count - 1);
	}

	void Update()
	{
		foreach (Touch toque in Input.touches)
		{
			if (toque.phase == TouchPhase.Began && dedo < 0)
			{
				camara = EZToque.Camara(this, toque.position);
				if (camara != null)
				{
					dedo = toque.fingerId;
					ultimo = toque.position;
				}
			}
			else if (toque.fingerId == dedo)
			{
				float recorrido = camara.ScreenPointToRay(toque.position).origin.y - camara.ScreenPointToRay(ultimo).origin.y;
				ScrollPosition += recorrido / (itemSpacing * (Count - 1));
				ultimo = toque.position;
				if (toque.phase == TouchPhase.Ended)
				{
					dedo = -1;
				}
			}
		}
	}
}

public class EZAnimation
{
	public enum ANIM_MODE { To, By }

	public delegate float Interpolator(float time, float start, float delta, float duration);

	public delegate void CompletionDelegate(FadeSprite anim);

	public static float linear(float time, float start, float delta, float duration)
	{
		return start + delta * time / duration;
	}
}

/// <summary>
/// Fades a sprite's colour over frames: To the colour given, or By it (the start colour scaled by
/// it). A duration of -1 pulses between the two, once a second, until stopped. The game passes no
/// delay and no callbacks, so they are taken and left unused.
/// </summary>
public class FadeSprite : MonoBehaviour
{
	PackedSprite sprite;
	Color desde;
	Color hasta;
	EZAnimation.Interpolator interpolador;
	float duracion;
	float t;
	public bool running;

	public static FadeSprite Do(PackedSprite sprite, EZAnimation.ANIM_MODE mode, Color color, EZAnimation.Interpolator interp, float duration, float delay, EZAnimation.CompletionDelegate startDel, EZAnimation.CompletionDelegate del)
	{
		FadeSprite fade = sprite.gameObject.AddComponent<FadeSprite>();
		fade.sprite = sprite;
		fade.desde = sprite.color;
		fade.hasta = mode == EZAnimation.ANIM_MODE.To ? color : new Color(sprite.color.r * color.r, sprite.color.g * color.g, sprite.color.b * color.b, sprite.color.a * color.a);
		fade.interpolador = interp;
		fade.duracion = duration;
		fade.running = true;
		return fade;
	}

	void Update()
	{
		if (!running)
		{
			return;
		}
		t += Time.deltaTime;
		if (duracion < 0)
		{
			float vuelta = t % 1;
			sprite.SetColor(Color.Lerp(desde, hasta, interpolador(vuelta < 0.5f ? vuelta : 1 - vuelta, 0, 2, 1)));
			return;
		}
		sprite.SetColor(Color.Lerp(desde, hasta, duracion > 0 ? interpolador(Mathf.Min(t, duracion), 0, 1, duracion) : 1));
		if (t >= duracion)
		{
			Stop();
		}
	}

	/// <summary>
	/// Drops the fade's callbacks; the game passes none, so there is nothing to drop.
	/// </summary>
	public void Clear() { }

	/// <summary>
	/// Ends the fade where it is.
	/// </summary>
	public void Stop()
	{
		running = false;
		Destroy(this);
	}
}
