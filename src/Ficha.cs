/*
 * A player's piece: the board turns dice values into relative destination squares here, with 0
 * meaning no move, and activarFichasParaMover makes the piece draggable. A finger-down on it
 * starts a drag, marks the destinations with Estrellita objects and sets the shared Global moving
 * flag. Trigger events record which destination squares the piece overlaps, and finger-up picks
 * the nearest one or sends the piece back. NewMoverACasilla then updates square occupancy,
 * resolves captures and the goal, and its coroutines report the finished move to ControlGame.
 */
using UnityEngine;
using System.Collections;

public class Ficha : MonoBehaviour
{
    /// <summary>
    /// Player index used for every board lookup by relative number; captured or killed pieces are
    /// counted at home under jugadorOriginal instead.
    /// </summary>
    private int jugador;
    private int jugadorOriginal;
    /// <summary>
    /// Square the piece stands on; null while it is at home, which several methods treat as not yet
    /// on the board.
    /// </summary>
    private CasillaScript casilla;
    /// <summary>
    /// Destination square the piece overlaps during a drag, set by OnTriggerEnter when it matches
    /// CasillaDeDestino and cleared by OnTriggerExit; the 2 and 3 fields track the other two dice
    /// options.
    /// </summary>
    private CasillaScript casillaValidaParaIr;
    private CasillaScript casillaValidaParaIr2;
    private CasillaScript casillaValidaParaIr3;
    private CasillaScript casillaDeSalida;

    private GameObject fondoFicha;

    private ControlGame tablero;

    /// <summary>
    /// Position VolverALaUltimaPosicion tweens back to after a cancelled drop; set from outside and
    /// set to the home position when the piece is sent home.
    /// </summary>
    private Vector3 lastPosition;
    /// <summary>
    /// Base duration passed through Global.CalcularTiempoReal for every move tween and coroutine
    /// wait in this class.
    /// </summary>
    private float velocidadDeMovimiento = 0.8f;
    /// <summary>
    /// Starts true; activarFichasParaMover and NewMoverACasilla clear it, and within this class it
    /// becomes true again only when NewMoverACasilla gets a null destination.
    /// </summary>
    private bool movimientoHecho = true;
    private FadeSprite _fadeSprite;

    
    /// <summary>
    /// Position along this player's path: 0 at home, destinations are this value plus a die, and
    /// ComprobarRecorrido caps that sum at 72.
    /// </summary>
    private int numeroDeCasillaEnLaQueEstoyRelativo;

    private PackedSprite _sprite;
    private Color originalColor;
    
    private bool old;

    /// <summary>
    /// Relative target square for each die option; 0 means that option has no legal move.
    /// </summary>
    private int CasillaDeDestino;
    private int CasillaDeDestino2;
    private int CasillaDeDestino3;

    /// <summary>
    /// fichaMovible gates all touch handling and is set by activarFichasParaMover; arrastrando is
    /// true from a finger-down on this piece until the matching finger-up.
    /// </summary>
    private bool fichaMovible;
    private bool arrastrando;
    private bool fichaTocada;

    private MyAudioManager audioManager;

    private GameObject HAZ;

    private ParticleAnimator pAnimator;

    /// <summary>
    /// Chosen destination option, 1 to 3, or 0 for none; OnTriggerExit resets it, and in two-dice
    /// mode it is sent to ControlGame with the move report and then cleared.
    /// </summary>
    private int MovimientoSeleccionado;
    /// <summary>
    /// Finger id that started the drag, so other fingers neither move nor drop the piece.
    /// </summary>
    private int dedo;

    /// <summary>
    /// True while the piece tweens back to lastPosition, which blocks a new pick until
    /// EsperarMovimiento clears it.
    /// </summary>
    private bool moviendo;

    /// <summary>
    /// Needs objects tagged Script and AudioManager in the scene; the lookups are used without null
    /// checks.
    /// </summary>
    void Awake()
    {
        _sprite = GetComponent<PackedSprite>();
        tablero = GameObject.FindGameObjectWithTag("Script").GetComponent<ControlGame>();
        audioManager = GameObject.FindGameObjectWithTag("AudioManager").GetComponent<MyAudioManager>();
        
    }

    /// <summary>
    /// Deteccion del objeto que hemos pulsado
    /// </summary>
    public void FingerGestures_OnFingerDown(int finger, Vector2 posicion)
    {
        // Compruebo que sea movible (es decir, que sea mi turno y haya hecho las comprobaciones para saber es movible)
        if (fichaMovible && !Global.GetMoviendoFicha() && !moviendo)
        {
            // Picks whatever lies under the touch point; the drag only starts if that object is
            // this piece.
            GameObject objetoPulsado = SampleBase.PickObject(posicion);

            // Compruebo que sea esta ficha
            if (objetoPulsado == this.gameObject)
            {
                dedo = finger;
                arrastrando = true;

                // Spawns an Estrellita marker on each legal destination so the drop targets are
                // visible; options of 0 get none. The first two markers take the piece's color and
                // the third is white.
                if (this.CasillaDeDestino > 0)
                {
                    GameObject casillaDestino = (GameObject)Instantiate(Resources.Load("Estrellita"), this.tablero.DevuelveCasillaAPartirDeNumero(this.CasillaDeDestino, this.jugador).transform.position, Quaternion.identity);
                    casillaDestino.GetComponent<PackedSprite>().SetColor(originalColor);
                }
                if (this.CasillaDeDestino2 > 0)
                {
                    GameObject casillaDestino = (GameObject)Instantiate(Resources.Load("Estrellita"), this.tablero.DevuelveCasillaAPartirDeNumero(this.CasillaDeDestino2, this.jugador).transform.position, Quaternion.identity);
                    casillaDestino.GetComponent<PackedSprite>().SetColor(originalColor);
                }
                if (this.CasillaDeDestino3 > 0)
                {
                    GameObject casillaDestino = (GameObject)Instantiate(Resources.Load("Estrellita"), this.tablero.DevuelveCasillaAPartirDeNumero(this.CasillaDeDestino3, this.jugador).transform.position, Quaternion.identity);
                    casillaDestino.GetComponent<PackedSprite>().SetColor(Color.white);
                }
                // The current square is told this piece is leaving before the drag begins.
                casilla.PrepararParaLaSalida(this);

                // Shared flag that makes every piece ignore new finger-downs until this drag ends.
                Global.SetMoviendoFicha(true);
            }
        }
    }

    public void FingerGestures_OnFingerUp(int finger, Vector2 posicion, float time)
    {
        // Only the finger that started the drag can end it.
        if (fichaMovible && this.arrastrando && finger == dedo)
        { 
            arrastrando = false;
            Global.SetMoviendoFicha(false);

            // Slot i holds the overlapped square for option i+1, or null when the piece is not
            // touching that square.
            CasillaScript[] casillas = new CasillaScript[3];

            if (casillaValidaParaIr != null)
            {
                casillas[0] = casillaValidaParaIr;
            }
            if (casillaValidaParaIr2 != null)
            {
                casillas[1] = casillaValidaParaIr2;
            }
            if (casillaValidaParaIr3 != null)
            {
                casillas[2] = casillaValidaParaIr3;
            }

            // Serves as "no candidate yet". Example: options 2 and 3 overlapped at distances 0.4
            // and 0.3 give MovimientoSeleccionado 3; if the starting square is 0.2 away the choice
            // becomes 0 and the piece returns.
            float minDistance = 1000.0f;

            // Ahora hacemos comprobaciones de si las fichas que son buenas están mas cerca de la posición que cualquier otra

            for(int i=0;i<3;i++)
            {
                if(casillas[i]!=null)
                {
                    float distance = Vector3.Distance(transform.position,casillas[i].gameObject.transform.position);
                    if(distance<minDistance)
                    {
                        minDistance = distance;
                        MovimientoSeleccionado = i+1;
                        casillas[i] = null;
                    }
                }
            }

            // The starting square wins if it is nearer than every candidate, which cancels the
            // move; with no candidate the limit stays 1000, so the starting square almost always
            // wins then.
            if(Vector3.Distance(transform.position,casilla.gameObject.transform.position)<minDistance)
            {
                MovimientoSeleccionado = 0;
            }

            // A real selection moves the piece, clears the overlap slots and has the board switch
            // off the colliders.
            if(MovimientoSeleccionado != 0)
            {
                if (Global.GetDosDados())
                {
                    MoverACasillaDeDestinoDosDados();
                }
                else
                { 
                    MoverACasillaDeDestino();
                }
                casillaValidaParaIr = null;
                casillaValidaParaIr2 = null;
                casillaValidaParaIr3 = null;
                // Despues de cambiar la ficha de sitio desactivamos todos los Colliders
                tablero.DesactivarColliders();
            }
            else
            {
                // Cancelled drop: the current square lays out its pieces again and this piece
                // tweens back to lastPosition.
                this.casilla.Reorganizar();
                VolverALaUltimaPosicion();
            }

            // Eliminamos todas las estrellitas que pusimos para saber hacia donde movernos

            DestruirEstrellitas();
        }
    }

    private void CrearHaz()
    {
        Color[] temp = new Color[5];
        for (int i = 0; i < 5; i++)
        {
            temp[i] = originalColor;
        }
    }

    /// <summary>
    /// Moves the piece with the pointer every frame while a drag is active.
    /// </summary>
    void Update()
    {

        if (fichaMovible && arrastrando)
        {
            Drag();
        }
    }

    /// <summary>
    /// Finds every Estrellita-tagged object in the scene, so markers are removed no matter which
    /// piece created them.
    /// </summary>
    private void DestruirEstrellitas()
    {
        GameObject[] Estrellas = GameObject.FindGameObjectsWithTag("Estrellita");

        foreach (GameObject estrella in Estrellas)
        {
            Destroy(estrella);
        }   
    }

    private void Drag()
    {
        // With no touches the mouse drives the drag, which covers desktop input.
        if(Input.touches.Length<1)
        {
            var worldPos = SampleBase.GetWorldPos(Input.mousePosition);
            // Keeps the piece's own depth so that only x and y follow the pointer.
            worldPos.z = transform.position.z;
            transform.position = worldPos;

            iTweenExtensions.MoveUpdate(gameObject, worldPos, 0.5f);
        }
        else
        {
            // Looks for the touch with the drag finger's id; if none is found the vector stays
            // zero and the frame is skipped, so a touch exactly at screen position (0,0) is
            // ignored as well.
            Vector2 posicionDedo = Vector2.zero;
            foreach (Touch touch in Input.touches)
            {
                if (touch.fingerId == dedo)
                    posicionDedo = touch.position;
            }

            if (posicionDedo == Vector2.zero)
                return;

            var worldPos = SampleBase.GetWorldPos(posicionDedo);
            worldPos.z = transform.position.z;
            transform.position = worldPos;

            iTweenExtensions.MoveUpdate(gameObject, worldPos, 0.5f);
        }


    }

    public void ActivarCollider()
    {
        collider.enabled = true;
    }

    /// <summary>
    /// Entering a square's trigger records it as a candidate when its numero matches a resolved
    /// destination; in one-die mode only the first destination is checked.
    /// </summary>
    void OnTriggerEnter(Collider col)
    {
        // Habria que marcar tambien si puede la ficha moverse a mas de una casilla, con el fin de luego utilizar ambas

        if (Global.GetDosDados())
        {

            if (col.CompareTag("Casilla"))
            {
                if (CasillaDeDestino != 0 && col.GetComponent<CasillaScript>().numero == tablero.DevuelveCasillaAPartirDeNumero(CasillaDeDestino, jugador).numero)
                {
                    this.casillaValidaParaIr = col.GetComponent<CasillaScript>();
                }

                if (CasillaDeDestino2 != 0 && col.GetComponent<CasillaScript>().numero == tablero.DevuelveCasillaAPartirDeNumero(CasillaDeDestino2, jugador).numero)
                {
                    this.casillaValidaParaIr2 = col.GetComponent<CasillaScript>();
                }

                if (CasillaDeDestino3 != 0 && col.GetComponent<CasillaScript>().numero == tablero.DevuelveCasillaAPartirDeNumero(CasillaDeDestino3, jugador).numero)
                {
                    this.casillaValidaParaIr3 = col.GetComponent<CasillaScript>();
                }
            }
        }
        else
        {
            // Si el objeto "col" es una casilla y es la que toca, la guardamos como casilla valida
            if (col.CompareTag("Casilla") && col.GetComponent<CasillaScript>().numero == tablero.DevuelveCasillaAPartirDeNumero(CasillaDeDestino, jugador).numero)
            {
                this.casillaValidaParaIr = col.GetComponent<CasillaScript>();
            }
        }
	}

    /// <summary>
    /// Leaving a recorded square clears that candidate and resets MovimientoSeleccionado to 0.
    /// </summary>
    void OnTriggerExit(Collider col)
    {
        if (Global.GetDosDados())
        {

            if (col.CompareTag("Casilla"))
            {

                if (CasillaDeDestino != 0 && col.GetComponent<CasillaScript>().numero == tablero.DevuelveCasillaAPartirDeNumero(CasillaDeDestino, jugador).numero)
                {
                    this.casillaValidaParaIr = null;
                    this.MovimientoSeleccionado = 0;
                }

                if (CasillaDeDestino2 != 0 && col.GetComponent<CasillaScript>().numero == tablero.DevuelveCasillaAPartirDeNumero(CasillaDeDestino2,jugador).numero) 
                {
                    this.casillaValidaParaIr2 = null;
                    this.MovimientoSeleccionado = 0;
                }

                if (CasillaDeDestino3 != 0 && col.GetComponent<CasillaScript>().numero == tablero.DevuelveCasillaAPartirDeNumero(CasillaDeDestino3, jugador).numero)
                {
                    this.casillaValidaParaIr3 = null;
                    this.MovimientoSeleccionado = 0;
                }
            }
        }
        else
        {
            // Por el contrario si es una casilla y es exactamente la que llevo asignada como casilla válida, lo barramos pues es que nos hemos equivocado
            if (col.CompareTag("Casilla") && col.GetComponent<CasillaScript>().numero == tablero.DevuelveCasillaAPartirDeNumero(CasillaDeDestino, jugador).numero)
        {
            this.casillaValidaParaIr = null;
            this.MovimientoSeleccionado = 0;
            }

            
        }
	}

    // Desactivo el collider
    public void DesactivarCollider()
    {
            // Only a piece whose collider is on gets its running fade stopped and a one-second
            // fade back to white. Particle emission stops in either case, so Colorizar must
            // already have set pAnimator.
            if (this.collider.enabled == true)
            {
                this.collider.enabled = false;
                if (_fadeSprite != null && _fadeSprite.running)
                {
                    _fadeSprite.Clear();
                    _fadeSprite.Stop();
                }
                _fadeSprite=FadeSprite.Do(_sprite, EZAnimation.ANIM_MODE.To, Color.white, EZAnimation.linear, 1f, 0f, null, null);
            }
        pAnimator.particleEmitter.emit = false;
        }

    /// <summary>
    /// Sets the square reference only; the square's occupant count is not changed here.
    /// </summary>
    public void AsignarNumeroDeCasilla(CasillaScript casillaIn)
    {
        this.casilla = casillaIn;
    }

    public void AsignarNumeroDeCasillaDeSalida(CasillaScript casillaIn)
    {
        this.casillaDeSalida = casillaIn;
    }

    // Modifica la variable movimientoHecho. Esta nos indica si una ficha ha hecho el movimiento a su casilla de destino o no
    public void SetMovimientoHecho(bool inValue)
    {
        movimientoHecho = inValue;
    }

    public bool GetMovimientoHecho()
    {
        return movimientoHecho;
    }
    /// <summary>
    /// One-die move to CasillaDeDestino; does nothing while the piece is at home or when the die
    /// gave no legal destination.
    /// </summary>
    public void MoverACasillaDeDestino()
    {
        if(casilla!=null && CasillaDeDestino!=0)
        { 
            CasillaScript temporal = tablero.DevuelveCasillaAPartirDeNumero(this.CasillaDeDestino, jugador);
            NewMoverACasilla(temporal, 1);
        }
	}

    public void MoverACasillaDeDestinoDosDados()
    {
        if (casilla==null)
            return;

        // An explicit choice of 1, 2 or 3 maps directly to that option's square.
        if (MovimientoSeleccionado == 1)
        {
            CasillaScript temporal = tablero.DevuelveCasillaAPartirDeNumero(this.CasillaDeDestino, jugador);
            NewMoverACasilla(temporal, 1);
        }
        else if (MovimientoSeleccionado == 2)
        {
            CasillaScript temporal = tablero.DevuelveCasillaAPartirDeNumero(this.CasillaDeDestino2, jugador);
            NewMoverACasilla(temporal, 2);
        }
        else if (MovimientoSeleccionado == 3)
        {
            CasillaScript temporal = tablero.DevuelveCasillaAPartirDeNumero(this.CasillaDeDestino3, jugador);
            NewMoverACasilla(temporal, 3);
        }
        else
        {
            // With no choice, picks by priority: option 1 if it is a safe square holding an enemy,
            // then option 1 if safe, then option 2 with an enemy on a safe square, then option 2
            // if safe, then any existing option 2, and only then any existing option 1.
            if (CasillaDeDestino != 0 && tablero.DevuelveCasillaAPartirDeNumero(this.CasillaDeDestino, jugador).HayEnemigoEnEstaCasilla(this) && tablero.DevuelveCasillaAPartirDeNumero(CasillaDeDestino, jugador).seguro)
            {
                MovimientoSeleccionado = 1;
                CasillaScript temporal = tablero.DevuelveCasillaAPartirDeNumero(this.CasillaDeDestino, jugador);
                NewMoverACasilla(temporal, 1);
            }
            else if (CasillaDeDestino != 0 && tablero.DevuelveCasillaAPartirDeNumero(this.CasillaDeDestino, jugador).seguro)
            {
                MovimientoSeleccionado = 1;
                CasillaScript temporal = tablero.DevuelveCasillaAPartirDeNumero(this.CasillaDeDestino, jugador);
                NewMoverACasilla(temporal, 1);
            }
            else if (CasillaDeDestino2 != 0 && tablero.DevuelveCasillaAPartirDeNumero(this.CasillaDeDestino2, jugador).HayEnemigoEnEstaCasilla(this) && tablero.DevuelveCasillaAPartirDeNumero(CasillaDeDestino2, jugador).seguro)
            {
                MovimientoSeleccionado = 2;
                CasillaScript temporal = tablero.DevuelveCasillaAPartirDeNumero(this.CasillaDeDestino2, jugador);
                NewMoverACasilla(temporal, 2);
            }
            else if (CasillaDeDestino2 != 0 && tablero.DevuelveCasillaAPartirDeNumero(this.CasillaDeDestino2, jugador).seguro)
            {
                MovimientoSeleccionado = 2;
               
                CasillaScript temporal = tablero.DevuelveCasillaAPartirDeNumero(this.CasillaDeDestino2, jugador);
                NewMoverACasilla(temporal, 2);
            }
            else if (CasillaDeDestino2!=0 && tablero.DevuelveCasillaAPartirDeNumero(this.CasillaDeDestino2, jugador)!=null)
            {
                MovimientoSeleccionado = 2;
                CasillaScript temporal = tablero.DevuelveCasillaAPartirDeNumero(this.CasillaDeDestino2, jugador);
                NewMoverACasilla(temporal, 2);

            }
            else if (CasillaDeDestino != 0 && tablero.DevuelveCasillaAPartirDeNumero(this.CasillaDeDestino, jugador) != null)
            {
                MovimientoSeleccionado = 1;
                CasillaScript temporal = tablero.DevuelveCasillaAPartirDeNumero(this.CasillaDeDestino, jugador);
                NewMoverACasilla(temporal, 1);
            }

            else
            {
                Debug.Log("Error: No se ha podido mover a ninguna de las opciones");
            }
        }
    }

    /// <summary>
    /// Places the piece on a square by number for the given player through the normal move path,
    /// using option 1.
    /// </summary>
    public void MoverCasillaAPosicionGuardada(int casillaNumero,int _jugador)
    {
        this.numeroDeCasillaEnLaQueEstoyRelativo = casillaNumero;
        NewMoverACasilla(tablero.DevuelveCasillaAPartirDeNumero(casillaNumero, _jugador),1);
    }



    /// <summary>
    /// Central move routine: frees the old square, takes the new one or captures its victim,
    /// handles the goal, and starts the coroutine that reports completion to ControlGame.
    /// </summary>
    public void NewMoverACasilla(CasillaScript casillaIn, int movimiento)
    {
        SetMovimientoHecho(false);

        // No square for that number: the move counts as done at once and ControlGame is told right
        // away, with no animation.
        if (casillaIn==null)
        {
            SetMovimientoHecho(true);
            
            if(Global.GetDosDados())
            {
                tablero.RecibirMovimientoExternoDosDados(MovimientoSeleccionado);
                MovimientoSeleccionado = 0;
            }else
            {
                tablero.RecibirMovimientoExterno();
            }
    
                return;
        }

        // Asked before any occupancy changes, so a victim is found while it is still counted on
        // casillaIn.
        Ficha fichaMuerta = casillaIn.TengoFichaParaMatar(this);

        // Comprobamos si es la primera vez que esta ficha se mueve
        if (this.casilla!=null)
        {
            // Liberamos los datos de la casilla que estoy abandonando
            this.casilla.RestaFichasQueAlbergo(this);
           // A piece already on the board takes the relative number of the chosen option; e.g. at
           // 10 with option 2 and CasillaDeDestino2 of 15 it becomes 15.
           if (movimiento == 1)
            {
                this.numeroDeCasillaEnLaQueEstoyRelativo = CasillaDeDestino;
            }
            else if (movimiento == 2)
            {
                this.numeroDeCasillaEnLaQueEstoyRelativo = CasillaDeDestino2;
            }
            else if (movimiento == 3)
            {
                this.numeroDeCasillaEnLaQueEstoyRelativo = CasillaDeDestino3;
            }
            else
            {
                Debug.Log("Error: Movimiento no valido en newMoverACasilla");
            }


        }
        else
        {
            // Al principio hay una translación que no tiene que ver con el desplazamiento normal, lo traducimos aqui...
            this.numeroDeCasillaEnLaQueEstoyRelativo = this.tablero.TraductorDeCasillas(this.jugador, casillaIn.numero);

            // A piece leaving home gets its relative number by translating the square's own number
            // for this player; the home-exit sound plays only if this exit captures nothing.
            if (fichaMuerta == null)
            {
                audioManager.PlaySoundEffect(0);
            }


        }

        // Comprobamos si en la casilla de destino tenemos una ficha para matar

        if (fichaMuerta == null)
        {
            
            // No capture: the piece joins the destination square and the square lays out its
            // pieces.
            casillaIn.SumaFichasQueAlbergo(this);
            Debug.Log("CASILLA IN ES META" + casillaIn.meta);
            casillaIn.Reorganizar();

            if (casillaIn.meta)
            {
                Debug.Log("Demtro de meta");
                // casilla still holds the previous square here, so these checks only apply to a
                // piece that was already on the board. With four or more pieces on the goal, a
                // team game swaps to the partner; otherwise the player wins.
                if(casillaIn.DevolverFichasQueAlbergo() >= 4 && Global.GetJuegoPorEquipos() && casilla!=null)
                {
                    tablero.CambioConCompanyero(jugador);
                }
                else if(casillaIn.DevolverFichasQueAlbergo() >= 4 && Global.GetJuegoPorEquipos() == false && casilla!=null)
                {
                    tablero.HaGanado(jugador);
                }

                audioManager.PlaySoundEffect(9, 0.7f);

                // Every arrival at the goal is counted; a piece coming from the board also sets
                // the alternative die value 10.
                tablero.SumarFichaEnMeta(GetJugador());

                if(casilla!=null)
                {
                    tablero.SetDadoAlternatiu(10);
                }
            }
            
            // The board learns the move ended only when this coroutine finishes, not when this
            // method returns.
            StartCoroutine("AnimacionMueveFicha");


           
          }
          else
        {
            // Sacamos la ficha del Albergue de la que ahora sera la casilla anterior a la victima
            fichaMuerta.casilla.RestaFichasQueAlbergo(fichaMuerta);

            // Metemos la ficha del "Asesino" a su nueva casa
            fichaMuerta.casilla.SumaFichasQueAlbergo(this);

            // The killer now occupies the victim's square; the victim is reset to home state, with
            // no square and relative position 0, and its original player's home count goes up.
            this.casilla = casillaIn;
            // Hacemos que la muerta se quede sin casilla y que le sumen en el albergue de casa su ficha
            fichaMuerta.casilla = null;
            fichaMuerta.numeroDeCasillaEnLaQueEstoyRelativo = 0;
            tablero.SumarFichasEnCasa(fichaMuerta.GetJugadorOriginal());

            StartCoroutine("AnimacionMueveFichaMatada", fichaMuerta);

          
        }

        // Runs in both branches. casilla is only updated now so that the checks above could still
        // see the previous square.
        this.tablero.AsignarUltimaFichaMovida(this);
        this.casilla = casillaIn; 
    }
    

    /// <summary>
    /// Timeline: particles on, wait 15% of the scaled move time, step sound unless the new position
    /// is 1, wait another 90%, then report to ControlGame and stop the particles.
    /// </summary>
    private IEnumerator AnimacionMueveFicha()
    {
        if(old==false)
        {
            pAnimator.particleEmitter.emit = true;
        }

        yield return new WaitForSeconds(Global.CalcularTiempoReal(velocidadDeMovimiento) * 0.15f);

        if (GetPosicionRelativa() != 1)
        {
            audioManager.PlaySoundEffect(1, 0.5f);
        }

        yield return new WaitForSeconds(Global.CalcularTiempoReal(velocidadDeMovimiento) * 0.9f);


        // In two-dice mode the chosen option goes back with the report and is then cleared for the
        // next move.
        if(Global.GetDosDados())
        {
            tablero.RecibirMovimientoExternoDosDados(MovimientoSeleccionado);
            MovimientoSeleccionado = 0;
        }else
        {
            tablero.RecibirMovimientoExterno();
        }


        pAnimator.particleEmitter.emit = false; 
    }

    /// <summary>
    /// Capture sequence: the killer tweens onto the victim's position; after 70% of the move time
    /// the capture sound plays, the square relays its pieces and the victim tweens home over 2
    /// seconds with notice 5 for its player. After a further 80%, particles stop, the alternative
    /// die is set to 20 and ControlGame gets the report.
    /// </summary>
    private IEnumerator AnimacionMueveFichaMatada(Ficha muerta)
    {
        Vector3 posicion = muerta.transform.position;
        Vector3 casa = tablero.CrearPosicionDentroDeCasa(muerta.GetJugador());
        Vector3 posAleatoria = (muerta.transform.position - casa) * 0.5f + muerta.transform.position;

        if(!old)
        {
            pAnimator.particleEmitter.emit = true;
        }

        audioManager.PlaySoundEffect(3, 0.7f);


        iTweenExtensions.MoveTo(gameObject,posicion,Global.CalcularTiempoReal(velocidadDeMovimiento),0,EaseType.easeInOutExpo );
        yield return new WaitForSeconds(Global.CalcularTiempoReal(velocidadDeMovimiento) * 0.7f);

        audioManager.PlaySoundEffect(10, 0.7f);

        casilla.Reorganizar();

        iTweenExtensions.MoveTo(muerta.gameObject, casa, 2, 0, EaseType.easeOutExpo);
        tablero.IntermediarioAvisos(muerta.jugador, 5);

        // Home becomes the victim's fallback position, so a later cancelled drag returns it there.
        muerta.SetLastPosition(casa);


        yield return new WaitForSeconds(Global.CalcularTiempoReal(velocidadDeMovimiento) * 0.8f);

        pAnimator.particleEmitter.emit = false;
        
        tablero.SetDadoAlternatiu(20);

        if(Global.GetDosDados())
        {
            tablero.RecibirMovimientoExternoDosDados(MovimientoSeleccionado);
            MovimientoSeleccionado = 0;
        }else
        {
            tablero.RecibirMovimientoExterno();
        }
    }

    /// <summary>
    /// Makes the piece draggable this turn: particles on, touch handling and collider enabled, and
    /// a FadeSprite animation from white that DesactivarCollider stops if it is still running.
    /// </summary>
    public void activarFichasParaMover()
    {
        if (!old)
        {
            pAnimator.particleEmitter.emit = true;
        }
        SetMovimientoHecho(false);
        fichaMovible = true; // Con esto activamos las fichas para ser movidas

        ActivarCollider();
        _sprite.SetColor(Color.white);
        _fadeSprite=FadeSprite.Do(_sprite, EZAnimation.ANIM_MODE.By,new Color(Color.white.r-0.4f,Color.white.g-0.4f,Color.white.b-0.4f), EZAnimation.linear, -1f, 0f, null, null);

        

    }

    // Me devuelve la casilla en la que estoy, así podré accedes a sus datos mas adelante si fuera necesario (Por ej, para comprobar si hay alguien en ella)
    public CasillaScript DevuelveCasilla()
    {
        return this.casilla;
    }

    // Me calcula donde moverme dependiendo del valor del dado
    public void CalcularPosicionDeDestino(int dado)
    {
        // Single die: a legal roll gives current position plus the die, e.g. 10 plus 4 is 14;
        // anything else gives 0. Pieces at home always get 0 here.
        if(casilla!=null && ComprobarRecorrido(dado))
        {
            this.CasillaDeDestino = this.numeroDeCasillaEnLaQueEstoyRelativo + dado;
        }else
        {
            this.CasillaDeDestino=0;
        }
    }

    public void CalcularPosicionDeDestinoDosDados(int dado, int dado2,int dado3)
    {
        // Each of the three options is checked on its own, and a die value of 0 disables that
        // option.
        if(casilla!=null && ComprobarRecorrido(dado) && dado!=0)
        {
            this.CasillaDeDestino = this.numeroDeCasillaEnLaQueEstoyRelativo + dado;
        }else
        {
            this.CasillaDeDestino = 0;
        }

        if (casilla != null && ComprobarRecorrido(dado2) && dado2 != 0)
        {
            this.CasillaDeDestino2 = this.numeroDeCasillaEnLaQueEstoyRelativo + dado2;
        }
        else
        {
            this.CasillaDeDestino2 = 0;
        }

        if (casilla != null && ComprobarRecorrido(dado3) && dado3 != 0)
        {
            this.CasillaDeDestino3 = this.numeroDeCasillaEnLaQueEstoyRelativo + dado3;
        }
        else
        {
            this.CasillaDeDestino3 = 0;
        }

    }

    // Comprueba el recorrido de la ficha en caso de que tenga que pasar por una casilla con varias fichas(Albergue)
    private bool ComprobarRecorrido(int dado)
    {
        // Si el valor del dado es 0, la ficha no se puede mover
        if (dado <= 0)
        {
            return false;
        }

        // Si con el número que me ha tocado me salgo del array es que no puedo avanzar
        if (this.numeroDeCasillaEnLaQueEstoyRelativo + dado > 72)
        {
            return false;
        }

        // Miro las casillas que recorro pues no quiero saltarme ningún albergue de ninguna de las maneras
        for (int i = 1; i <= dado; i++)
        {
            // Checks every square passed, landing square included, so a blocking square anywhere
            // on the way stops the move; from 10 with a 3, squares 11, 12 and 13 are checked.
            if (tablero.DevuelveCasillaAPartirDeNumero(this.numeroDeCasillaEnLaQueEstoyRelativo + i,this.jugador).AlbergoPuente() == true)
            {
                return false;
            }

        }

        CasillaScript temporal = tablero.DevuelveCasillaAPartirDeNumero(this.numeroDeCasillaEnLaQueEstoyRelativo + dado, this.jugador);

        // Además no puedo acabar en una casilla que ya tenga dos fichas, salvo que sea la meta
        if(temporal.DevolverFichasQueAlbergo()>=2 && temporal.meta==false)
        {
            return false;
        }

        // El valor del dado es correcto y avanzaré correctamente, no hay obstáculos

        return true;
    }

    /// <summary>
    /// Devuelve si tiene movimiento posible o no
    /// </summary>
    public bool TieneMovimiento()
    {
        // One die looks only at the first option; two dice accept any of the three.
        if (Global.GetDosDados() == false)
        {
            if (this.CasillaDeDestino != 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        else
        {
            if(this.CasillaDeDestino != 0 || this.CasillaDeDestino2 != 0 || this.CasillaDeDestino3 != 0)
            {
                return true;
            }
        }

        return false;

    }

    // Caso especial, seis para matar
    public void MuertePorSeis(Vector3 casa)
    {

        // Sends this piece home directly: it leaves its square, is reset to position 0 with no
        // square, its player gets notice 5, it tweens to the given home position, which also
        // becomes its fallback, and its original player's home count goes up.
        this.casilla.RestaFichasQueAlbergo(this);

        audioManager.PlaySoundEffect(10, 0.7f);
        this.numeroDeCasillaEnLaQueEstoyRelativo = 0;
        this.casilla = null;

        tablero.IntermediarioAvisos(this.jugador, 5);
		
        MoverSinAlterar(casa);
        SetLastPosition(casa);


        tablero.SumarFichasEnCasa(GetJugadorOriginal());

    }



    public void SetLastPosition(Vector3 _lastPosition)
    {
        this.lastPosition = _lastPosition;
    }

    // Para mover las fichas querer o no desde casa a la casilla de salida
    public void MoverSinAlterar(Vector3 _position)
    {
        // Only tweens the transform; square occupancy and relative position are left unchanged.
        iTweenExtensions.MoveTo(gameObject, _position, Global.CalcularTiempoReal(velocidadDeMovimiento), 0);
    }

    private IEnumerator EsperarMovimiento()
    {
        yield return new WaitForSeconds(Global.CalcularTiempoReal(velocidadDeMovimiento));
        moviendo = false;
    }


    public void VolverALaUltimaPosicion()
    {
        // moviendo stays set for one scaled move time, so the piece cannot be picked again while
        // it returns.
        moviendo = true;
        MoverSinAlterar(lastPosition);
        StartCoroutine(EsperarMovimiento());
    }

    public bool HayEnemigoEnDestino()
    {
        // Option 1 of 0 has no square, so the answer is false; the 2 and 3 variants below follow
        // the same rule for their options.
        if (CasillaDeDestino == 0)
        {
            return false;
        }

        CasillaScript casillaDestino = tablero.DevuelveCasillaAPartirDeNumero(this.CasillaDeDestino, this.jugador);

        if (casillaDestino.HayEnemigoEnEstaCasilla(this))
        {
            return true;
        }


        return false;


    }

    public bool HayEnemigoEnDestino2()
    {
        if (CasillaDeDestino2 == 0)
        {
            return false;
        }

        CasillaScript casillaDestino = tablero.DevuelveCasillaAPartirDeNumero(this.CasillaDeDestino2, this.jugador);

        if (casillaDestino.HayEnemigoEnEstaCasilla(this))
        {
            return true;
        }


        return false;


    }

    public bool HayEnemigoEnDestino3()
    {
        if (CasillaDeDestino3 == 0)
        {
            return false;
        }

        CasillaScript casillaDestino = tablero.DevuelveCasillaAPartirDeNumero(this.CasillaDeDestino3, this.jugador);

        if (casillaDestino.HayEnemigoEnEstaCasilla(this))
        {
            return true;
        }
        return false;


    }

    public bool HaySeguroEnDestino()
    {
        // Whether option 1 lands on a safe square; an option of 0 gives false, as in the variants
        // below.
        if (CasillaDeDestino == 0)
        {
            return false;
        }

        if (tablero.DevuelveCasillaAPartirDeNumero(this.CasillaDeDestino, this.jugador).seguro)
        {
            return true;
        }
        else
        {
            return false;
        }

    }

    public bool HaySeguroEnDestino2()
    {
        if (CasillaDeDestino2 == 0)
        {
            return false;
        }

        if (tablero.DevuelveCasillaAPartirDeNumero(this.CasillaDeDestino2, this.jugador).seguro)
        {
            return true;
        }
        else
        {
            return false;
        }

    }

    public bool HaySeguroEnDestino3()
    {
        if (CasillaDeDestino3 == 0)
        {
            return false;
        }

        if (tablero.DevuelveCasillaAPartirDeNumero(this.CasillaDeDestino3, this.jugador).seguro)
        {
            return true;
        }
        else
        {
            return false;
        }

    }

    public bool EstoyEnSeguro()
    {
        // Requires the piece to be on a square; casilla is null at home.
        if(casilla.seguro)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public void Colorizar(Color color)
    {
        // Stores the piece's color and builds a five-step particle gradient from it, with alpha
        // falling through 0.8, 0.6 and 0.4 to 0 after the first entry. It also caches the first
        // child's ParticleAnimator, which every later particle call needs, so this must run before
        // them.
        originalColor = color;

        Color temporal = originalColor;
        Color temporal2 = originalColor;
        Color temporal3 = originalColor;
        Color temporal4 = originalColor;

        temporal.a = 0.8f;
        temporal2.a = 0.6f;
        temporal3.a = 0.4f;
        temporal4.a = 0f;
        
        Color[] colorsCopi = {originalColor,temporal,temporal2,temporal3,temporal4};
        pAnimator = transform.GetChild(0).gameObject.GetComponent<ParticleAnimator>();
        pAnimator.colorAnimation = colorsCopi;

    }

    public void SetJugadorOriginal(int _jugador)
    {
        jugadorOriginal = _jugador;
    }

    public int GetJugadorOriginal()
    {
        return jugadorOriginal;
    }


    public void SetJugador(int _jugador)
    {
        jugador = _jugador;
    }

    public int GetJugador()
    {
        return jugador;
    }

    public int GetPosicionRelativa()
    {
        // Relative position along this player's path, 0 at home.
        return numeroDeCasillaEnLaQueEstoyRelativo;
    }

    public void seleccionarMovimiento(int movimiento)
    {
        // Presets the option that MoverACasillaDeDestinoDosDados will use instead of its own
        // priority choice.
        MovimientoSeleccionado = movimiento;
    }


}
