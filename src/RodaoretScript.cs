/*
 * Spinner that shows which player moves. EmpezarRodaoret picks a random starting player from the
 * given list, turns to that player's angle, starts a spin and, four seconds later, starts the game
 * through ControlGame.Empezar. CambiarDeJugador later turns the spinner to another player's angle.
 */
using System.Collections;
using UnityEngine;

public class RodaoretScript : MonoBehaviour
{
    private Vector3[] colores;

    private int jugadorAlQueLetoca;

    private ControlGame _controlGame;

    private int primerJugador;

    void Awake()
    {
        /*
         AMARILLO - 0, 45, 0 - Jugador 0
         AZUL - 0, -45, 0 - Jugador 1
         ROJO - 0, -135, 0 - Jugador 2
         VERDE - 0, -225, 0 - Jugador 3
         */
        colores = new Vector3[4];
        // Angles are indexed by player number, so every value in jugadores must be 0 to 3.
        colores[0] = new Vector3(0, 45, 0);
        colores[1] = new Vector3(0, -45, 0);
        colores[2] = new Vector3(0, -135, 0);
        colores[3] = new Vector3(0, -225, 0);

    }

    public void EmpezarRodaoret(int[] jugadores)
    {
        // Debo mostrar quien será el jugador que empiece la partida

        int indice = Random.Range(0, jugadores.Length);

        // indice comes from integer Random.Range, which excludes the upper bound, so each listed
        // player can be chosen.
        jugadorAlQueLetoca = jugadores[indice];

        transform.localEulerAngles = colores[jugadorAlQueLetoca];

        primerJugador = jugadorAlQueLetoca;

        _controlGame = GameObject.FindGameObjectWithTag("Script").GetComponent<ControlGame>();

        StartCoroutine("EmpezarPartida");
        iTweenExtensions.RotateBy(gameObject, new Vector3(0, 10, 0), 5, 0);

    }

    IEnumerator EmpezarPartida()
    {

        yield return new WaitForSeconds(4);
        _controlGame.Empezar(primerJugador);
        yield return 0;
        
    }

    public void CambiarDeJugador(int jugador)
    {
        iTweenExtensions.RotateTo(gameObject, colores[jugador],1f, 0f);
    }


}
