/*
 * Lets a player drag one or two dice by mouse or touch, throw them with physics, and read the
 * result once they come to rest. InicializarCasa or InicializarCasa2 must run first: they fill two
 * die sets and set inicializado. A finger down on this object switches to the other set, places
 * its dice in the house and starts a drag, which Update carries out each frame through Drag while
 * recording the die's velocity. A finger up throws the dice with that velocity and starts a
 * coroutine that enables the rest check 0.5 s later. ComprobarSiSeHaTirado then waits for the dice
 * to sleep and either reports the values to ControlGame or re-throws when a face reads 0.
 */
using UnityEngine;
using System.Collections;

public class CasaScript : MonoBehaviour {	
	/// <summary>
	/// Die set currently in play: it switches between dado1temp and dado2temp on each drag or
	/// external throw, and every drag, throw and result check acts on it.
	/// </summary>
	ControlGame.Dado dado;
	/// <summary>
	/// dado1temp holds the set passed to initialization; dado2temp holds freshly instantiated
	/// copies of its dice with the same casa and jugador.
	/// </summary>
	ControlGame.Dado dado1temp, dado2temp;
	ControlGame _controlGame;
	/// <summary>
	/// Set by the coroutine 0.5 s after a throw and cleared as soon as a result is read, so a
	/// resting die is read only once per throw.
	/// </summary>
	bool comprobarSiDuermeElDado;
	/// <summary>
	/// Gates the result check in Update until one of the initializers has filled the die sets.
	/// </summary>
	bool inicializado = false;
	MyAudioManager audioManager;
	
	/// <summary>
	/// Velocity of the held die in units per second, measured from its movement in the last frame
	/// and used as the throw impulse.
	/// </summary>
	Vector3 motionVector;
	/// <summary>
	/// Die position in the previous frame; reset to the house spawn point before a drag and after a
	/// throw so the first velocity sample starts there.
	/// </summary>
	Vector3 lastTouch;
	
	/// <summary>
	/// World origin at the die's depth; Drag holds the die back from the pointer along the
	/// direction pointing away from this point.
	/// </summary>
	Vector3 posicionCentral;
	
	Camera secondCamera;
	
	/// <summary>
	/// Finger id that started the drag; touch dragging and finger up ignore every other finger.
	/// </summary>
	int dedo;
	/// <summary>
	/// True while a drag is in progress; it enables Drag and makes a second finger down return
	/// early.
	/// </summary>
	bool arrastrable;

	private void Start () {
		_controlGame = GameObject.FindGameObjectWithTag("Script").GetComponent<ControlGame>();

		audioManager = GameObject.FindGameObjectWithTag("AudioManager").GetComponent<MyAudioManager>();
		secondCamera = GameObject.FindGameObjectWithTag("SecondCamera").GetComponent<Camera> ();
		motionVector = Vector3.zero;
	}

	private void Update() {
		if (inicializado)
		{
			ComprobarSiSeHaTirado();
		}
		// Drag runs only while dragging and only when the current set has a die object.
		if(arrastrable && dado.dado != null)
			Drag();
	}
	
	/// <summary>
	/// Moves the current set toward the pointer each frame, spins it, and updates motionVector; it
	/// uses the mouse when there are no touches, otherwise the touch whose id matches dedo.
	/// </summary>
	private void Drag() {

		if(!Global.GetDosDados()) ///UN DADO
		{
			if (Input.touches.Length < 1) {
				Ray ray = secondCamera.ScreenPointToRay(Input.mousePosition);
				// Distance along the ray to the plane z = 0; for an origin at z = -10 and a
				// direction z of 1 this gives 10, so the point lies on that plane before its z is
				// replaced by the die's depth.
				float dist = -ray.origin.z / ray.direction.z;
				Vector3 raywposition = ray.GetPoint(dist);
				raywposition.z = dado.dado.transform.position.z;
				Vector3 DireccionHaciaFueraDelCentro = raywposition - posicionCentral;
				DireccionHaciaFueraDelCentro.Normalize();
				
				// The target sits 2.5 units from the pointer toward posicionCentral, and the Lerp
				// factor deltaTime*6 moves the die about 10% of the gap per frame at 60 fps.
				dado.dado.transform.position = Vector3.Lerp(dado.dado.transform.position,
				                                         (raywposition - DireccionHaciaFueraDelCentro*2.5f),
				                                         Time.deltaTime * 6);
				// Spins 300 degrees per second on each axis while held.
				dado.dado.transform.Rotate (Vector3.one*300*Time.deltaTime);
				
				
				Vector3 currentTouch = dado.dado.transform.position;
				motionVector = currentTouch - lastTouch;
				// Turns displacement into velocity: 0.2 units moved in a 0.02 s frame gives 10
				// units per second.
				motionVector *= 1.0f / Time.deltaTime;
				lastTouch = currentTouch;
			} 
			else {
				Vector3 position = Vector3.zero;
				foreach(Touch rec in Input.touches)
				{
					if(rec.fingerId == dedo)
						position = rec.position;
				}
				// No touch with the dragging finger's id leaves position at zero, and the frame is
				// skipped; a touch exactly at the screen origin is skipped as well.
				if(position == Vector3.zero)
					return;
				Ray ray = secondCamera.ScreenPointToRay(position);
				float dist = -ray.origin.z / ray.direction.z;
				Vector3 raywposition = ray.GetPoint(dist);
				raywposition.z = dado.dado.transform.position.z;
				Vector3 DireccionHaciaFueraDelCentro = raywposition - posicionCentral;
				DireccionHaciaFueraDelCentro.Normalize();
				dado.dado.transform.position = Vector3.Lerp(dado.dado.transform.position,
				                                         (raywposition - DireccionHaciaFueraDelCentro*2.5f),
				                                         Time.deltaTime * 6);
				dado.dado.transform.Rotate (Vector3.one*300*Time.deltaTime);

				Vector3 currentTouch = dado.dado.transform.position;
				motionVector = currentTouch - lastTouch;
				motionVector *= 1.0f / Time.deltaTime;
				lastTouch = currentTouch;
			}
		}
		else ///DOS DADOS
		{
			if (Input.touches.Length < 1) {
				Ray ray = secondCamera.ScreenPointToRay(Input.mousePosition);
				float dist = -ray.origin.z / ray.direction.z;
				Vector3 raywposition = ray.GetPoint(dist);
				raywposition.z = dado.dado.transform.position.z;
				Vector3 DireccionHaciaFueraDelCentro = raywposition - posicionCentral;
				DireccionHaciaFueraDelCentro.Normalize();
				
				dado.dado.transform.position = Vector3.Lerp(dado.dado.transform.position,
				                                         (raywposition - DireccionHaciaFueraDelCentro*2.5f),
				                                         Time.deltaTime * 6);
				dado.dado.transform.Rotate (Vector3.one*300*Time.deltaTime);
				// The second die follows the same target shifted 2 units along negative x.
				dado.dado2.transform.position = Vector3.Lerp(dado.dado2.transform.position,
				                                            (raywposition - DireccionHaciaFueraDelCentro*2.5f)+new Vector3(-2,0,0),
				                                            Time.deltaTime * 6);
				dado.dado2.transform.Rotate (Vector3.one*300*Time.deltaTime);
				
				
				// Velocity is taken from the first die only, and both dice are thrown with it.
				Vector3 currentTouch = dado.dado.transform.position;
				motionVector = currentTouch - lastTouch;
				motionVector *= 1.0f / Time.deltaTime;
				lastTouch = currentTouch;
			} 
			else {
				Vector3 position = Vector3.zero;
				foreach(Touch rec in Input.touches)
				{
					if(rec.fingerId == dedo)
						position = rec.position;
				}
				
				if(position == Vector3.zero)
					return;
				
				Ray ray = secondCamera.ScreenPointToRay(position);
				float dist = -ray.origin.z / ray.direction.z;
				Vector3 raywposition = ray.GetPoint(dist);
				raywposition.z = dado.dado.transform.position.z;
				Vector3 DireccionHaciaFueraDelCentro = raywposition - posicionCentral;
				DireccionHaciaFueraDelCentro.Normalize();
				
				dado.dado.transform.position = Vector3.Lerp(dado.dado.transform.position,
				                                         (raywposition - DireccionHaciaFueraDelCentro*2.5f),
				                                         Time.deltaTime * 6);
				dado.dado.transform.Rotate (Vector3.one*300*Time.deltaTime);
				dado.dado2.transform.position = Vector3.Lerp(dado.dado2.transform.position,
				                                            (raywposition - DireccionHaciaFueraDelCentro*2.5f)+new Vector3(-2,0,0),
				                                            Time.deltaTime * 6);
				dado.dado2.transform.Rotate (Vector3.one*300*Time.deltaTime);
				
				
				Vector3 currentTouch = dado.dado.transform.position;
				motionVector = currentTouch - lastTouch;
				motionVector *= 1.0f / Time.deltaTime;
				lastTouch = currentTouch;
			}
		}
	}
	
	
	
	
	/// <summary>
	/// Runs every frame after initialization but reads values only once the armed flag is set and
	/// every die in play is sleeping.
	/// </summary>
	private void ComprobarSiSeHaTirado()
	{
		if(!Global.GetDosDados())
		{
			if(dado.dado.rigidbody.IsSleeping() && comprobarSiDuermeElDado)
			{
				comprobarSiDuermeElDado = false;
				int resultadoDado = dado.dado.GetComponent<Die_d6>().value;
				resultadoDado = DadoAlReves(resultadoDado);
				// 0 passes through DadoAlReves unchanged, and the die is thrown again from where
				// it lies instead of being reported.
				if(resultadoDado == 0)
				{
					OnMouseDownParaCeroVerdadero();
				}
				else
				{
					_controlGame.RecibirNumeroDeDado(resultadoDado);
					// Freezes the die and disables its collider so it stays put once its value has
					// been reported.
					dado.dado.rigidbody.isKinematic = true;
					dado.dado.collider.enabled = false;
				}
			}
		}
		else
		{
			if(Global.GetDosDados() && dado.dado.rigidbody.IsSleeping() && dado.dado2.rigidbody.IsSleeping() && comprobarSiDuermeElDado)
			{

				comprobarSiDuermeElDado = false;
				int resultadoDado1 = dado.dado.GetComponent<Die_d6>().value;
				int resultadoDado2 = dado.dado2.GetComponent<Die_d6>().value;
				resultadoDado1 = DadoAlReves(resultadoDado1);
				resultadoDado2 = DadoAlReves(resultadoDado2);
				// If either die reads 0, both are thrown again and neither value is reported.
				if(resultadoDado1 == 0 || resultadoDado2 == 0)
				{
					OnMouseDownParaCeroVerdadero();
				}
				else
				{
					_controlGame.RecibirNumeroDeDadoDosDados(resultadoDado1, resultadoDado2);
					dado.dado.rigidbody.isKinematic = true;
					dado.dado.collider.enabled = false;
					dado.dado2.rigidbody.isKinematic = true;
					dado.dado2.collider.enabled = false;
				}
			}
		}
	}


	/// <summary>
	/// Starts a drag only when not already dragging and when the picked object at the touch
	/// position is this one.
	/// </summary>
	public void FingerGestures_OnFingerDown(int finger, Vector2 posicion)
	{
		if(arrastrable)
			return;
		lastTouch = _controlGame.CrearPosicionDentroDeCasaParaDado(dado.jugador);
		GameObject go = SampleBase.PickObject(posicion);
		if(go != gameObject)
			return;


		// Alternates between the two sets, so each new drag uses the set that was not used last
		// time.
		if(dado.dado == dado1temp.dado)
		{
			dado = dado2temp;
		}
		else
		{
			dado = dado1temp;
		}


		dedo = finger;
		arrastrable = true;
		
		
		// Sets the first child's material alpha to 1; in two-die mode the second die is given this
		// same color, RGB included.
		Color ac = dado.dado.transform.GetChild(0).renderer.material.color;
		ac.a = 1;
		dado.dado.transform.GetChild(0).renderer.material.color = ac;
		dado.dado.transform.position = _controlGame.CrearPosicionDentroDeCasaParaDado(dado.jugador);
		dado.dado.rigidbody.WakeUp();
		dado.dado.transform.localEulerAngles = new Vector3(Random.value*360, Random.value*360, Random.value*360);
		
		if(Global.GetDosDados())
		{
			dado.dado2.transform.GetChild(0).renderer.material.color = ac;
			dado.dado2.transform.position = _controlGame.CrearPosicionDentroDeCasaParaDado(dado.jugador);
			dado.dado2.rigidbody.WakeUp();
			dado.dado2.transform.localEulerAngles = new Vector3(Random.value*360, Random.value*360, Random.value*360);
		}
		
		// Tells ControlGame which set is now in play.
		_controlGame.AsignarDadoEnCurso(dado);

	}
	
	
	public void FingerGestures_OnFingerUp(int finger, Vector2 posicion, float time)
	{
		// Only the finger that started the drag can end it.
		if(finger != dedo)
			return;

		if(!arrastrable)
			return;
		arrastrable = false;

		dado.dado.rigidbody.isKinematic = false;
		dado.dado.collider.isTrigger = false;
		dado.dado.collider.enabled = true;
		
		
		Vector3 force = motionVector;
		// z is fixed at -0.7 before clamping; for motionVector (30, 0, z) the magnitude is about
		// 30.008, so it is scaled down to 20.5.
		force.z = -0.7f;
		float magnitudForce = force.magnitude;
		if(magnitudForce > 20.5f)
		{
			force.Normalize();
			force *= 20.5f;
		}
		Debug.Log(force.magnitude);
		dado.dado.rigidbody.AddForce(force,ForceMode.Impulse);
		
		float temp = force.y;
		
		// Turns (x, y) into (y, -x), an axis at right angles to the throw in the xy plane, so the
		// die rolls along its direction of travel.
		force.y = -force.x;
		force.x = temp;
		
		force.z = Random.Range(-0.6f, 0.6f);
		
		// The int overload of Random.Range excludes its maximum, so the torque is scaled by 3 or
		// 4.
		dado.dado.rigidbody.AddTorque(force * Random.Range(3,5),ForceMode.Impulse);
		dado.dado.GetComponent<DiceScript>().PonerACero();
		
		if(Global.GetDosDados())
		{
			dado.dado2.rigidbody.isKinematic = false;
			dado.dado2.collider.isTrigger = false;
			dado.dado2.collider.enabled = true;
			
			
			force = motionVector;
			force.z = -0.7f;
			magnitudForce = force.magnitude;
			if(magnitudForce > 20.5f)
			{
				force.Normalize();
				force *= 20.5f;
			}
			Debug.Log(force.magnitude);
			dado.dado2.rigidbody.AddForce(force,ForceMode.Impulse);
			
			temp = force.y;
			
			force.y = -force.x;
			force.x = temp;
			
			force.z = Random.Range(-0.6f, 0.6f);
			
			dado.dado2.rigidbody.AddTorque(force * Random.Range(3,5),ForceMode.Impulse);
			dado.dado2.GetComponent<DiceScript>().PonerACero();
		}
		
		collider.enabled = false;
		
		motionVector = Vector3.zero;
		// Uses the current set's jugador, so the next velocity sample starts from that house spawn
		// point.
		lastTouch =  _controlGame.CrearPosicionDentroDeCasaParaDado(dado.jugador);
		
		
		
		// Arms the rest check 0.5 s later so a die that has not yet started moving is not read as
		// at rest.
		StartCoroutine("activarComprobacionDuermeDado");
	}
	
	/// <summary>
	/// Throws without a drag: switches set, places the dice in the house, and throws them toward
	/// the world origin with an impulse of 15, since Random.Range(15,16) on ints always returns 15.
	/// </summary>
	private void onMouseDownPaCero()
	{
		if(dado.dado  == dado1temp.dado)
		{
			dado = dado2temp;
		}
		else
		{
			dado = dado1temp;
		}

		_controlGame.AsignarDadoEnCurso(dado);

		Color ac = dado.dado.transform.GetChild(0).renderer.material.color;
		ac.a = 1;
		dado.dado.transform.GetChild(0).renderer.material.color = ac;
		dado.dado.transform.position = _controlGame.CrearPosicionDentroDeCasaParaDado(dado.jugador);
		dado.dado.rigidbody.WakeUp();
		dado.dado.transform.localEulerAngles = new Vector3(Random.value*360, Random.value*360, Random.value*360);
		dado.dado.rigidbody.isKinematic = false;
		dado.dado.collider.isTrigger = false;
		dado.dado.collider.enabled = true;
		
		
		Vector3 force = (Vector3.zero - dado.dado.transform.position).normalized;
		force.z = -0.7f;
		dado.dado.rigidbody.AddForce(force * Random.Range(15,16),ForceMode.Impulse);
		
		float temp = force.y;
		
		force.y = -force.x;
		force.x = temp;
		
		force.z = Random.Range(-0.6f, 0.6f);
		
		dado.dado.rigidbody.AddTorque(force * Random.Range(3,5),ForceMode.Impulse);
		
		
		collider.enabled = false;

		dado.dado.GetComponent<DiceScript>().PonerACero();
		
		if(Global.GetDosDados())
		{
			ac = dado.dado2.transform.GetChild(0).renderer.material.color;
			ac.a = 1;
			dado.dado2.transform.GetChild(0).renderer.material.color = ac;
			// The second die starts 2 units along negative x from the first.
			dado.dado2.transform.position = _controlGame.CrearPosicionDentroDeCasaParaDado(dado.jugador)+new Vector3(-2,0,0);
			dado.dado2.rigidbody.WakeUp();
			dado.dado2.transform.localEulerAngles = new Vector3(Random.value*360, Random.value*360, Random.value*360);
			dado.dado2.rigidbody.isKinematic = false;
			dado.dado2.collider.isTrigger = false;
			dado.dado2.collider.enabled = true;
			
			
			force = (Vector3.zero - dado.dado2.transform.position).normalized;
			force.z = -0.7f;
			dado.dado2.rigidbody.AddForce(force * Random.Range(15,16),ForceMode.Impulse);
			
			temp = force.y;
			
			force.y = -force.x;
			force.x = temp;
			
			force.z = Random.Range(-0.6f, 0.6f);
			
			dado.dado2.rigidbody.AddTorque(force * Random.Range(3,5),ForceMode.Impulse);

			collider.enabled = false;
			
			dado.dado2.GetComponent<DiceScript>().PonerACero();
		}
		
		StartCoroutine("activarComprobacionDuermeDado");
	}

	
	/// <summary>
	/// Re-throws the current set from where the dice lie, with no set switch or repositioning; the
	/// torque z stays at -0.7 here instead of being randomized.
	/// </summary>
	private void OnMouseDownParaCeroVerdadero()
	{
		dado.dado.rigidbody.WakeUp();
		dado.dado.rigidbody.isKinematic = false;
		dado.dado.collider.isTrigger = false;
		dado.dado.collider.enabled = true;
		
		
		Vector3 force = (Vector3.zero - dado.dado.transform.position).normalized;
		force.z = -0.7f;
		dado.dado.rigidbody.AddForce(force * Random.Range(15,16),ForceMode.Impulse);
		
		float temp = force.y;
		
		force.y = -force.x;
		force.x = temp;
		dado.dado.rigidbody.AddTorque(force * Random.Range(3,5),ForceMode.Impulse);
		dado.dado.GetComponent<DiceScript>().PonerACero();
		
		if(Global.GetDosDados())
		{
			dado.dado2.rigidbody.WakeUp();
			dado.dado2.rigidbody.isKinematic = false;
			dado.dado2.collider.isTrigger = false;
			dado.dado2.collider.enabled = true;
			
			
			force = (Vector3.zero - dado.dado2.transform.position).normalized;
			force.z = -0.7f;
			dado.dado2.rigidbody.AddForce(force * Random.Range(15,16),ForceMode.Impulse);
			
			temp = force.y;
			
			force.y = -force.x;
			force.x = temp;
			
			dado.dado2.rigidbody.AddTorque(force * Random.Range(3,5),ForceMode.Impulse);
			
			
			dado.dado2.GetComponent<DiceScript>().PonerACero();
		}
		
		StartCoroutine("activarComprobacionDuermeDado");
	}
	
	/// <summary>
	/// Lets other code choose the set before the house switches away from it and throws.
	/// </summary>
	public void OnMouseDownExterno(ControlGame.Dado _dado)
	{
		dado = _dado;
		onMouseDownPaCero();
	}
	
	

	
	IEnumerator activarComprobacionDuermeDado()
	{
		yield return new WaitForSeconds(0.5f);
		comprobarSiDuermeElDado = true;
	}
	
	//INDICA QUE NÚMERO REAL SALE DEL DADO CUANDO ESTÁ AL REVÉS
	private int DadoAlReves(int numero)
	{
		// Maps face n in 1..6 to 7 - n, its opposite face (2 gives 5); 0 or any value outside 1..6
		// gives 0.
		int resultado = 0;
		switch (numero)
		{
		case 0:
			resultado = 0;
			break;
		case 1:
			resultado = 6;
			break;
		case 2:
			resultado = 5;
			break;
		case 3:
			resultado = 4;
			break;
		case 4:
			resultado = 3;
			break;
		case 5:
			resultado = 2;
			break;
		case 6:
			resultado = 1;
			break;
		}
		return resultado;
	}
	
	
	
	/// <summary>
	/// One-die setup: the passed set becomes both the current set and dado1temp, and dado2temp gets
	/// a copy of its die; both dice get random rotations.
	/// </summary>
	public void InicializarCasa(ControlGame.Dado dadoIn)
	{
		dado = dadoIn;
		dado1temp = dadoIn;
		dado2temp.casa = dadoIn.casa;
		dado2temp.jugador = dadoIn.jugador;
		dado2temp.dado = (GameObject)Instantiate(dadoIn.dado);

		inicializado = true;

		dado.dado.transform.rotation = Quaternion.Euler(new Vector3(Random.value*360, Random.value*360, Random.value*360));
		dado2temp.dado.transform.rotation = Quaternion.Euler(new Vector3(Random.value*360, Random.value*360, Random.value*360));

		// Taken from the first die's depth, which Drag keeps every die at.
		posicionCentral = new Vector3(0,0,dado.dado.transform.position.z);
	}

	/// <summary>
	/// Two-die version of InicializarCasa: both dice of the passed set are copied into dado2temp,
	/// and all four dice get random rotations.
	/// </summary>
	public void InicializarCasa2(ControlGame.Dado dadoIn)
	{
		dado = dadoIn;
		dado1temp = dadoIn;
		dado2temp.casa = dadoIn.casa;
		dado2temp.jugador = dadoIn.jugador;
		dado2temp.dado = (GameObject)Instantiate(dadoIn.dado);
		dado2temp.dado2 = (GameObject)Instantiate(dadoIn.dado2);
		
		inicializado = true;

		dado.dado.transform.rotation = Quaternion.Euler(new Vector3(Random.value*360, Random.value*360, Random.value*360));
		dado.dado2.transform.rotation = Quaternion.Euler(new Vector3(Random.value*360, Random.value*360, Random.value*360));
		dado2temp.dado.transform.rotation = Quaternion.Euler(new Vector3(Random.value*360, Random.value*360, Random.value*360));
		dado2temp.dado2.transform.rotation = Quaternion.Euler(new Vector3(Random.value*360, Random.value*360, Random.value*360));


		posicionCentral = new Vector3(0,0,dado.dado.transform.position.z);

	}
	
}
