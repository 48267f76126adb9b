using UnityEngine;

/// <summary>
/// Water state shared by the sides of a basin piece: which sides exist (origen1..origen5, set by
/// AguaControlCubB/AguaControlCubC) and which side owns the water (hayOrigen, set by FuenteCubetaB).
/// </summary>
public class AguasControlB : MonoBehaviour {
	public bool origen1, origen2, origen3, origen4, origen5;
	public int hayOrigen;
	public string hayColor;
	public bool llenadoTerminado;
	public string colorCubeta;

	// Use this for initialization
	void Start () {
		hayOrigen = 0;
	}

	/// <summary>
	/// 9 means the owning side has emptied (FuenteCubetaB.doExit). The water then goes to a side of
	/// this basin that still holds an object of the basin's colour (colorCubeta), or the basin is
	/// free again (0) for the next one that enters.
	/// </summary>
	void Update () {
		if (hayOrigen == 9) {
			hayOrigen = 0;
			foreach (Transform t in transform.parent) {
				FuenteCubetaB f = t.GetComponent <FuenteCubetaB> ();
				if (f != null && f.Aguas == gameObject && doLado (f.origen) && f.triggered && f.otherObject != null && f.otherObject.activeInHierarchy) {
					f.tagReceived = colorCubeta;
					f.doReceivefromAguas ();
					return;
				}
			}
		}
	}

	bool doLado (int origen) {
		return (origen == 1 && origen1) || (origen == 2 && origen2) || (origen == 3 && origen3) || (origen == 4 && origen4) || (origen == 5 && origen5);
	}
}
