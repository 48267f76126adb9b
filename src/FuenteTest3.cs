using UnityEngine;

/// <summary>
/// Water source on one side of a ControlPiezaC piece; AguaControlC configures it and AguasControl3
/// hands it the colour found at that side.
/// </summary>
public class FuenteTest3 : MonoBehaviour {
	public bool esf1, esf2, esf3, esf4, esf6;
	public bool activarFuente = true;
	public int dirPlanoCentro;
	public int dirPlano1, dirPlano2, dirPlano3, dirPlano4;
	public int tipoPieza;
	public string tagReceived;
	public GameObject otherObject;

	public void doReceivefromAguas () {
	}
}
