/*
 * Tracks which pieces sit on one board square and answers the rule questions that depend on them:
 * whether an arriving piece captures another, whether the square holds a bridge (Puente), and
 * whether an exit square still admits a piece. Arrivals and departures are reported through
 * SumaFichasQueAlbergo and RestaFichasQueAlbergo, which keep the count and the ficha slots in
 * step. Reorganizar then tweens the occupants to their spots. Ordinary squares use two slots and
 * two side-by-side spots computed in Start, while goal squares (meta) fill four slots laid out by
 * DevolverPosicionMeta. Team play and multicolour bridges are read from Global in Start.
 */
using System;
using UnityEngine;

public class CasillaScript : MonoBehaviour
{
	/// <summary>
	/// Overwritten from Global in Start; the true default only matters for calls made before Start
	/// runs.
	/// </summary>
	private bool JuegoPorEquipos = true;

	/// <summary>
	/// Piece count, kept separately from the slots. Callers read ficha1 and ficha2 without null
	/// checks whenever it is 2 or more, so the two must stay consistent.
	/// </summary>
	private int fichasQueAlbergo;

	public int numero;

	private float velocidadDeMovimiento = 0.8f;

	public bool horizontal;

	public bool seguro;

	public bool meta;

	private Ficha ficha1;

	private Ficha ficha2;

	private Ficha ficha3;

	private Ficha ficha4;

	/// <summary>
	/// Latest arrival on a non-goal square. TengoFichaParaMatarSalida takes it as the victim when
	/// neither occupant belongs to the mover or a teammate.
	/// </summary>
	private Ficha ultimaFicha;

	/// <summary>
	/// Side-by-side spots 0.5 units either side of the centre, along x for horizontal squares and
	/// along y otherwise. They are fixed from the square's position when Start runs.
	/// </summary>
	private Vector3 posicionFicha1;

	private Vector3 posicionFicha2;

	private bool PuenteMulticolor;

	private ControlGame tablero;
	private EaseType myEaseType = EaseType.easeInOutExpo;
	private UnityEngine.Object thisLock = new UnityEngine.Object();

	private void Start()
	{
		this.JuegoPorEquipos = Global.GetJuegoPorEquipos();
		this.PuenteMulticolor = Global.GetPuentesmulticolor();
		float distancia = 0.5f;
		if (this.horizontal)
		{
			this.posicionFicha1 = new Vector3(distancia, 0f, 0f) + base.transform.position;
			this.posicionFicha2 = new Vector3(-distancia, 0f, 0f) + base.transform.position;
		}
		else
		{
			this.posicionFicha1 = new Vector3(0f, distancia, 0f) + base.transform.position;
			this.posicionFicha2 = new Vector3(0f, -distancia, 0f) + base.transform.position;
		}
		// Needs an object tagged Script that carries ControlGame; with no such object,
		// FindGameObjectWithTag returns null and this line throws.
		this.tablero = GameObject.FindGameObjectWithTag("Script").GetComponent<ControlGame>();
	}

	private void Update()
	{
	}

	/// <summary>
	/// Returns the centre when the square is empty. Otherwise it returns the free spot:
	/// posicionFicha2 if ficha1 is taken, else posicionFicha1.
	/// </summary>
	private Vector3 DevolverPosicionNormal()
	{
		if (this.fichasQueAlbergo == 0)
		{
			return base.transform.position;
		}
		if (this.ficha1 != null)
		{
			return this.posicionFicha2;
		}
		return this.posicionFicha1;
	}

	/// <summary>
	/// A relative position of 0 goes to the exit-square (Salida) rules; any other value uses the
	/// ordinary rules.
	/// </summary>
	public Ficha TengoFichaParaMatar(Ficha _ficha)
	{
		if (_ficha.GetPosicionRelativa() == 0)
		{
			return this.TengoFichaParaMatarSalida(_ficha);
		}
		return this.TengoFichaParaMatarNormal(_ficha);
	}

	/// <summary>
	/// Safe squares, goal squares, empty squares and full (two-piece) squares never yield a victim.
	/// With one occupant, a teammate in team play is spared, another player's piece is returned,
	/// and the mover's own piece yields null.
	/// </summary>
	public Ficha TengoFichaParaMatarNormal(Ficha _ficha)
	{
		if (this.seguro || this.meta)
		{
			return null;
		}
		if (this.fichasQueAlbergo == 0 || this.fichasQueAlbergo == 2)
		{
			return null;
		}
		if (this.ficha1 != null)
		{
			if (this.SonDelMismoEquipo(this.ficha1, _ficha) && this.JuegoPorEquipos)
			{
				return null;
			}
			if (this.ficha1.GetJugador() != _ficha.GetJugador())
			{
				return this.ficha1;
			}
		}
		if (this.ficha2 != null)
		{
			if (this.SonDelMismoEquipo(this.ficha2, _ficha) && this.JuegoPorEquipos)
			{
				return null;
			}
			if (this.ficha2.GetJugador() != _ficha.GetJugador())
			{
				return this.ficha2;
			}
		}
		return null;
	}

	/// <summary>
	/// A capture here needs the square already full. If both occupants are the mover's, nothing is
	/// taken; if one is, the other is taken. Otherwise teammates are counted: two teammates still
	/// lose ficha2, one teammate means the other piece goes, and none means ultimaFicha. Example:
	/// mover is player 0 with team play on and occupants are players 1 and 2. Player 2 is the
	/// teammate, so ficha1 is returned.
	/// </summary>
	public Ficha TengoFichaParaMatarSalida(Ficha _ficha)
	{
		if (this.fichasQueAlbergo < 2)
		{
			return null;
		}
		if (this.ficha1.GetJugador() == _ficha.GetJugador() && this.ficha2.GetJugador() == _ficha.GetJugador())
		{
			return null;
		}
		if (this.ficha1.GetJugador() == _ficha.GetJugador())
		{
			return this.ficha2;
		}
		if (this.ficha2.GetJugador() == _ficha.GetJugador())
		{
			return this.ficha1;
		}
		int companyeros = 0;
		if (this.JuegoPorEquipos && this.SonDelMismoEquipo(this.ficha1, _ficha))
		{
			companyeros++;
		}
		if (this.JuegoPorEquipos && this.SonDelMismoEquipo(this.ficha2, _ficha))
		{
			companyeros++;
		}
		if (companyeros == 2)
		{
			return this.ficha2;
		}
		if (companyeros == 1)
		{
			if (this.SonDelMismoEquipo(this.ficha1, _ficha))
			{
				return this.ficha2;
			}
			return this.ficha1;
		}
		return this.ultimaFicha;
	}

	/// <summary>
	/// Index 0 to 3 gives offsets +0.3, -0.9, -0.3 and +0.9 along the square's axis; any other
	/// index gives the centre.
	/// </summary>
	private Vector3 DevolverPosicionMeta(int numero)
	{
		Vector3 result = base.transform.position;
		switch (numero)
		{
			case 0:
				if (this.horizontal)
				{
					result = base.transform.position + new Vector3(0.3f, 0f, 0f);
				}
				else
				{
					result = base.transform.position + new Vector3(0f, 0.3f, 0f);
				}
				break;
			case 1:
				if (this.horizontal)
				{
					result = base.transform.position + new Vector3(-0.9f, 0f, 0f);
				}
				else
				{
					result = base.transform.position + new Vector3(0f, -0.9f, 0f);
				}
				break;
			case 2:
				if (this.horizontal)
				{
					result = base.transform.position + new Vector3(-0.3f, 0f, 0f);
				}
				else
				{
					result = base.transform.position + new Vector3(0f, -0.3f, 0f);
				}
				break;
			case 3:
				if (this.horizontal)
				{
					result = base.transform.position + new Vector3(0.9f, 0f, 0f);
				}
				else
				{
					result = base.transform.position + new Vector3(0f, 0.9f, 0f);
				}
				break;
		}
		return result;
	}

	/// <summary>
	/// Teams pair players 0 with 2 and 1 with 3. A player is not its own teammate, so callers check
	/// for the same player separately.
	/// </summary>
	private bool SonDelMismoEquipo(Ficha uno, Ficha dos)
	{
		return (uno.GetJugador() == 0 && dos.GetJugador() == 2) || (uno.GetJugador() == 2 && dos.GetJugador() == 0) || (uno.GetJugador() == 1 && dos.GetJugador() == 3) || (uno.GetJugador() == 3 && dos.GetJugador() == 1);
	}

	private bool SonDelMismoEquipoInt(Ficha _ficha, int jugador)
	{
		return (_ficha.GetJugador() == 0 && jugador == 2) || (_ficha.GetJugador() == 2 && jugador == 0) || (_ficha.GetJugador() == 1 && jugador == 3) || (_ficha.GetJugador() == 3 && jugador == 1);
	}

	/// <summary>
	/// On non-goal squares the newcomer fills ficha1 if it is free, otherwise ficha2. A third
	/// arrival overwrites ficha2 and is only logged. On goal squares up to four slots fill in
	/// order, and a fifth piece is counted but not stored.
	/// </summary>
	public void SumaFichasQueAlbergo(Ficha _ficha)
	{
		this.fichasQueAlbergo++;
		if (!this.meta)
		{
			this.ultimaFicha = _ficha;
			if (this.ficha1 == null)
			{
				this.ficha1 = _ficha;
			}
			else
			{
				this.ficha2 = _ficha;
			}
			this.ComprobarCorrecto();
			return;
		}
		if (this.ficha1 == null)
		{
			this.ficha1 = _ficha;
			return;
		}
		if (this.ficha2 == null)
		{
			this.ficha2 = _ficha;
			return;
		}
		if (this.ficha3 == null)
		{
			this.ficha3 = _ficha;
			return;
		}
		if (this.ficha4 == null)
		{
			this.ficha4 = _ficha;
			return;
		}
	}

	/// <summary>
	/// Only logs the count; it does not change it.
	/// </summary>
	private void ComprobarCorrecto()
	{
		if (this.fichasQueAlbergo > 2)
		{
			Debug.Log("WARNING: En esta casilla nian mes de dos fiches, aixo no pot ser " + this.fichasQueAlbergo);
		}
		else if (this.fichasQueAlbergo < 0)
		{
			Debug.Log("WARNING: En esta casilla nian MENOS de 0 fiches, aixo no pot ser " + this.fichasQueAlbergo);
		}
	}

	/// <summary>
	/// When one piece remains, the leaver's slot is cleared and the other piece slides to the
	/// centre over one second. If _ficha is in neither slot, no slot changes. At zero both slots
	/// clear. Goal slots ficha3 and ficha4 are not cleared here.
	/// </summary>
	public void RestaFichasQueAlbergo(Ficha _ficha)
	{
		this.fichasQueAlbergo--;
		if (this.fichasQueAlbergo == 1)
		{
			if (this.ficha1 == _ficha)
			{
				this.ficha1 = null;
				this.ficha2.gameObject.MoveTo(base.transform.position, 1f, 0f);
				this.ficha2.SetLastPosition(base.transform.position);
			}
			else if (this.ficha2 == _ficha)
			{
				this.ficha2 = null;
				this.ficha1.gameObject.MoveTo(base.transform.position, 1f, 0f);
				this.ficha1.SetLastPosition(base.transform.position);
			}
		}
		else if (this.fichasQueAlbergo == 0)
		{
			this.ficha1 = null;
			this.ficha2 = null;
		}
		this.ComprobarCorrecto();
	}

	public int DevolverFichasQueAlbergo()
	{
		return this.fichasQueAlbergo;
	}

	public int DevolverNumero()
	{
		return this.numero;
	}

	/// <summary>
	/// With two occupants, the piece staying behind is moved to the centre by MoverSinAlterar; with
	/// fewer, nothing happens.
	/// </summary>
	public void PrepararParaLaSalida(Ficha _ficha)
	{
		if (this.fichasQueAlbergo == 2)
		{
			if (this.ficha1 == _ficha)
			{
				this.ficha2.MoverSinAlterar(base.transform.position);
			}
			else
			{
				this.ficha1.MoverSinAlterar(base.transform.position);
			}
		}
	}

	/// <summary>
	/// Durations come from Global.CalcularTiempoReal applied to 0.8. On a normal square, two
	/// occupants go to the side spots and a lone one to the centre. Goal squares place each filled
	/// slot at its own offset without recording a last position.
	/// </summary>
	public void Reorganizar()
	{
		if (!this.meta)
		{
			if (this.fichasQueAlbergo == 2)
			{
				this.ficha1.gameObject.MoveTo(this.posicionFicha1, Global.CalcularTiempoReal(this.velocidadDeMovimiento), 0f, myEaseType);
				this.ficha2.gameObject.MoveTo(this.posicionFicha2, Global.CalcularTiempoReal(this.velocidadDeMovimiento), 0f, myEaseType);
				this.ficha1.SetLastPosition(this.posicionFicha1);
				this.ficha2.SetLastPosition(this.posicionFicha2);
			}
			else
			{
				if (this.ficha1 != null)
				{
					this.ficha1.gameObject.MoveTo(base.transform.position, Global.CalcularTiempoReal(this.velocidadDeMovimiento), 0f, myEaseType);
					this.ficha1.SetLastPosition(base.transform.position);
				}
				if (this.ficha2 != null)
				{
					this.ficha2.gameObject.MoveTo(base.transform.position, Global.CalcularTiempoReal(this.velocidadDeMovimiento), 0f, myEaseType);
					this.ficha2.SetLastPosition(base.transform.position);
				}
			}
		}
		else
		{
			if (this.ficha1 != null)
			{
				this.ficha1.gameObject.MoveTo(this.DevolverPosicionMeta(0), Global.CalcularTiempoReal(this.velocidadDeMovimiento), 0f, myEaseType);
			}
			if (this.ficha2 != null)
			{
				this.ficha2.gameObject.MoveTo(this.DevolverPosicionMeta(1), Global.CalcularTiempoReal(this.velocidadDeMovimiento), 0f, myEaseType);
			}
			if (this.ficha3 != null)
			{
				this.ficha3.gameObject.MoveTo(this.DevolverPosicionMeta(2), Global.CalcularTiempoReal(this.velocidadDeMovimiento), 0f, myEaseType);
			}
			if (this.ficha4 != null)
			{
				this.ficha4.gameObject.MoveTo(this.DevolverPosicionMeta(3), Global.CalcularTiempoReal(this.velocidadDeMovimiento), 0f, myEaseType);
			}
		}
	}

	/// <summary>
	/// Scans the slots rather than the count. Own pieces never count as enemies, and in team play
	/// teammates do not either.
	/// </summary>
	public bool HayEnemigoEnEstaCasilla(Ficha _ficha)
	{
		if (this.JuegoPorEquipos)
		{
			if (this.ficha1 != null && _ficha.GetJugador() != this.ficha1.GetJugador() && !this.SonDelMismoEquipo(this.ficha1, _ficha))
			{
				return true;
			}
			if (this.ficha2 != null && _ficha.GetJugador() != this.ficha2.GetJugador() && !this.SonDelMismoEquipo(this.ficha2, _ficha))
			{
				return true;
			}
		}
		else
		{
			if (this.ficha1 != null && _ficha.GetJugador() != this.ficha1.GetJugador())
			{
				return true;
			}
			if (this.ficha2 != null && _ficha.GetJugador() != this.ficha2.GetJugador())
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Unlike TengoPuente, this excludes goal squares. Two pieces form a bridge when multicolour
	/// bridges are on or both belong to one player.
	/// </summary>
	public bool AlbergoPuente()
	{
		if (this.meta)
		{
			return false;
		}
		if (this.fichasQueAlbergo < 2)
		{
			return false;
		}
		if (this.PuenteMulticolor)
		{
			return true;
		}
		if (this.ficha1.GetJugador() != this.ficha2.GetJugador())
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Returns false when the player has no piece at home. It returns true below two occupants and
	/// false only when both occupants are this player's. A mixed pair allows entry, matching the
	/// capture cases in TengoFichaParaMatarSalida.
	/// </summary>
	public bool DevolverFichasQueAlbergoParaCasillaDeSalida(int jugador, int fichasEnCasa)
	{
		if (fichasEnCasa <= 0)
		{
			return false;
		}
		if (this.fichasQueAlbergo < 2)
		{
			return true;
		}
		if (this.ficha1.GetJugador() == jugador && this.ficha2.GetJugador() == jugador)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Same test as AlbergoPuente, but without the goal-square exclusion, and it checks same-player
	/// before the multicolour setting.
	/// </summary>
	public bool TengoPuente()
	{
		if (this.fichasQueAlbergo < 2)
		{
			return false;
		}
		if (this.ficha1.GetJugador() == this.ficha2.GetJugador())
		{
			return true;
		}
		if (this.PuenteMulticolor)
		{
			return true;
		}
		return false;
	}
}
