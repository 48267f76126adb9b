using UnityEngine;

/// <summary>
/// Water source on one side of a normal piece; AguaControl configures it and AguasControl hands it
/// the colour found at that side. Coloured water (layer Objeto, tag color1..color6) entering its
/// trigger takes the piece while no side holds it (AguasControl.hayOrigen 0); after espera the
/// spheres of the other sides that carry water (esf flags) show with that colour and their
/// waterfalls take it. When the water leaves, the piece empties and AguasControl looks for another
/// side with water.
/// </summary>
public class FuenteTest1 : MonoBehaviour {
	public bool esf1, esf2, esf3, esf4, esf6;
	public bool activarFuente = true;
	public int dirPlanoCentro;
	public string tagReceived;
	public GameObject otherObject;

	public int origen;
	public GameObject Aguas;
	public GameObject esfera1, esfera2, esfera3, esfera4, esfera6;
	public GameObject Cascada1, Cascada2, Cascada3, Cascada4;
	public GameObject planoCentro;
	public float espera;
	public bool triggered;

	private AguasControl agscr;
	private int color;

	void Awake () {
		agscr = Aguas.GetComponent <AguasControl> ();
	}

	// Update is called once per frame
	void Update () {
		// A destroyed or deactivated object sends no exit, so it is treated as having left here.
		if (triggered && (otherObject == null || !otherObject.activeInHierarchy)) {
			doExit ();
		}
	}

	void OnTriggerEnter (Collider other) {
		if (other.gameObject.layer == LayerMask.NameToLayer ("Objeto") && doColor (other.gameObject.tag) != 0) {
			otherObject = other.gameObject;
			triggered = true;
			// Another side holding the water keeps it; this side waits for AguasControl.
			if (agscr.hayOrigen == 0) {
				tagReceived = other.gameObject.tag;
				doReceivefromAguas ();
			}
		}
	}

	void OnTriggerExit (Collider other) {
		if (triggered && other.gameObject == otherObject) {
			doExit ();
		}
	}

	/// <summary>
	/// tagReceived must be set before calling. Takes the piece's water and lights the other sides
	/// after espera.
	/// </summary>
	public void doReceivefromAguas () {
		color = doColor (tagReceived);
		if (color == 0) {
			return;
		}
		triggered = otherObject != null;
		agscr.hayOrigen = origen;
		agscr.hayColor = tagReceived;
		agscr.llenadoTerminado = false;
		if (activarFuente && planoCentro != null) {
			// Zero keeps the plane as the prefab turns it.
			if (dirPlanoCentro != 0) {
				planoCentro.transform.localRotation = Quaternion.Euler (0, dirPlanoCentro, 0);
			}
			planoCentro.SetActive (true);
		}
		Invoke ("doActivarEsfera", espera);
	}

	void doActivarEsfera () {
		if (agscr.hayOrigen == origen) {
			agscr.llenadoTerminado = true;
			doEsfera (esf1, esfera1, Cascada1);
			doEsfera (esf2, esfera2, Cascada2);
			doEsfera (esf3, esfera3, Cascada3);
			doEsfera (esf4, esfera4, Cascada4);
			doEsfera (esf6, esfera6, null);
		}
	}

	void doEsfera (bool esf, GameObject esfera, GameObject cascada) {
		if (esf) {
			esfera.tag = tagReceived;
			esfera.SetActive (true);
			if (cascada != null) {
				cascada.GetComponent <CascadaTest> ().color = color;
				cascada.SetActive (true);
			}
		}
	}

	/// <summary>
	/// Only the side that holds the water empties the piece; then AguasControl looks for water at
	/// another side.
	/// </summary>
	void doExit () {
		triggered = false;
		otherObject = null;
		if (agscr.hayOrigen == origen) {
			doApagar (esf1, esfera1, Cascada1);
			doApagar (esf2, esfera2, Cascada2);
			doApagar (esf3, esfera3, Cascada3);
			doApagar (esf4, esfera4, Cascada4);
			doApagar (esf6, esfera6, null);
			if (planoCentro != null) {
				planoCentro.SetActive (false);
			}
			agscr.llenadoTerminado = false;
			agscr.doBuscarOrigen ();
		}
	}

	void doApagar (bool esf, GameObject esfera, GameObject cascada) {
		if (esf) {
			esfera.SetActive (false);
			if (cascada != null) {
				cascada.SetActive (false);
			}
		}
	}

	int doColor (string tag) {
		for (int i = 1; i <= 6; i++) {
			if (tag == "color" + i) {
				return i;
			}
		}
		return 0;
	}
}
