using UnityEngine;

/// <summary>
/// Water source on one side of a normal piece; AguaControl configures it and AguasControl hands it
/// the colour found at that side.
/// </summary>
public class FuenteTest1 : MonoBehaviour {
	public bool esf1, esf2, esf3, esf4, esf6;
	public bool activarFuente = true;
	public int dirPlanoCentro;
	public string tagReceived;
	public GameObject otherObject;

	public void doReceivefromAguas () {
	}
}
