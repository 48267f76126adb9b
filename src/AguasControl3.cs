using UnityEngine;

/// <summary>
/// Same search as AguasControl, driving FuenteTest3 sources.
/// </summary>
public class AguasControl3 : MonoBehaviour {
	public bool activateDebug;
	public int hayOrigen; //Indicar si hay origenes de agua al encender la escena
	public string hayColor;
	public bool llenadoTerminado;

	public bool origen1;
	public bool origen2;
	public bool origen3;
	public bool origen4;
	public bool origen5;
	public bool origen6;
	public bool checkCollision;
	public bool checkCollision1;
	public bool checkCollision2;
	public bool checkCollision3;
	public bool checkCollision4;
	public bool checkCollision5;

	public GameObject orig1;
	public GameObject orig2;
	public GameObject orig3;
	public GameObject orig4;
	public GameObject orig5;
	public GameObject orig6;
	public LayerMask mascaraNoObjeto;
	public LayerMask mascaraObjeto;



	private Vector3 vector2;
	private float distan_x;
	private float distan_z;
	public float sphereRadius = 0.4f;

	private bool encontrado;
	private string tag1;
	private GameObject otherObject;

	// Use this for initialization
	void Start () {

		//Sirve para verificar si hay flujo de agua
		hayOrigen = 0;

	}
	/// <summary>
	/// Resets every flag so only probes made in this call can report a find.
	/// </summary>
	public void doBuscarOrigen(){
		hayOrigen = 0;
		encontrado = false;
		checkCollision = false;
		checkCollision1 = false;
		checkCollision2 = false;
		checkCollision3 = false;
		checkCollision4 = false;
		checkCollision5 = false;

		// Buscar desde Orig1
		//FUENTE V-1
		if(origen1){
			// A side counts as found only on a collider tagged with a colour, which sets the
			// shared checkCollision.
			doCheckCollider1();
			if(checkCollision1){
				encontrado = true;
				FuenteTest3 o1 = orig1.GetComponent <FuenteTest3>();
				o1.tagReceived = tag1;
				// Here side 1 also gets the collider that was hit, as side 5 does; sides 2 to 4
				// get only the tag.
				o1.otherObject = otherObject;
				o1.doReceivefromAguas();
			}
		}

		//FUENTE V-2
		if (!encontrado && origen2) {
			doCheckCollider2();
			if(checkCollision2){
				encontrado = true;
				FuenteTest3 o2 = orig2.GetComponent <FuenteTest3>();
				o2.tagReceived = tag1;
				o2.doReceivefromAguas();
			}
		}

		//FUENTE V-3
		if (!encontrado && origen3) {
			doCheckCollider3();
			if(checkCollision3){
				encontrado = true;
				FuenteTest3 o3 = orig3.GetComponent <FuenteTest3>();
				o3.tagReceived = tag1;
				o3.doReceivefromAguas();
			}
		}

		//FUENTE H-A
		if (!encontrado && origen4) {
			doCheckCollider4();
			if(checkCollision4){
				encontrado = true;
				FuenteTest3 o4 = orig4.GetComponent <FuenteTest3>();
				o4.tagReceived = tag1;
				o4.doReceivefromAguas();
			}
		}
		//FUENTE H2-A1
		if (!encontrado && origen5) {
			doCheckCollider5();
			if(checkCollision5){
				encontrado = true;
				FuenteTest3 o5 = orig5.GetComponent <FuenteTest3>();
				o5.tagReceived = tag1;
				o5.otherObject = otherObject;
				o5.doReceivefromAguas();
			}
		}








	}

	// Esferas de revisión de cada lado
	void doCheckCollider1(){
		distan_x = -8f;
		distan_z = 0f;
		doCheckCollision1 (distan_x, distan_z);
		checkCollision1 = checkCollision;
	}
	void doCheckCollider2(){
		distan_x = 0f;
		distan_z = 8f;
		doCheckCollision1 (distan_x, distan_z);
		checkCollision2 = checkCollision;
	}
	void doCheckCollider3(){
		distan_x = 8f;
		distan_z = 0f;
		doCheckCollision1 (distan_x, distan_z);
		checkCollision3 = checkCollision;
	}
	void doCheckCollider4(){
		distan_x = 0f;
		distan_z = -8f;
		doCheckCollision1 (distan_x, distan_z);
		checkCollision4 = checkCollision;
	}
	void doCheckCollider5(){
		distan_x = 0f;
		distan_z = 0f;
		doCheckCollision1 (distan_x, distan_z);
		checkCollision5 = checkCollision;
	}


	/// <summary>
	/// Only a hit on mascaraObjeto tagged color1 to color3 counts and sets tag1 and otherObject, and
	/// the last such collider found wins.
	/// </summary>
	void doCheckCollision1(float distan_x, float distan_z){
		vector2 = new Vector3 (transform.position.x + distan_x,  transform.position.y,transform.position.z +  distan_z);
		Collider[] hitColliders = Physics.OverlapSphere (vector2, sphereRadius, mascaraObjeto.value);
		for (int i = 0; i < hitColliders.Length; i++) {
			// checkCollision is set on a hit tagged with a colour and only cleared by doBuscarOrigen.
			if (hitColliders [i].tag == "color1") {
				otherObject = hitColliders [i].gameObject;
				tag1 = "color1";
				checkCollision = true;
			}
			if (hitColliders [i].tag == "color2") {
				otherObject = hitColliders [i].gameObject;
				tag1 = "color2";
				checkCollision = true;
			}
			if (hitColliders [i].tag == "color3") {
				otherObject = hitColliders [i].gameObject;
				tag1 = "color3";
				checkCollision = true;
			}
		}
	}
	/// <summary>
	/// A yes/no overlap test that leaves tag1, otherObject and the checkCollision field unchanged.
	/// </summary>
	public bool CheckCollision2(float distan_x, float distan_z){

		vector2 = new Vector3 (transform.position.x + distan_x,  transform.position.y,transform.position.z +  distan_z);
		return Physics.CheckSphere (vector2, sphereRadius, mascaraObjeto.value);
	}
}
