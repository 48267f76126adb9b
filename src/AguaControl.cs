/*
 * At scene start, keeps only the water origins flagged in ori1 to ori6 and tells each kept
 * origin's FuenteTest1 which other origins exist. Unflagged origins are destroyed, and origins 1
 * to 4 also lose their cascade. The same six flags are then copied to the AguasControl on aguas.
 * Its doBuscarOrigen probes only the flagged sides, so these flags must match the objects left in
 * the scene.
 */
using UnityEngine;

public class AguaControl : MonoBehaviour {
	public bool ori1;
	public bool ori2;
	public bool ori3;
	public bool ori4;
	public bool ori5;
	public bool ori6;

	public GameObject aguas;


	public GameObject origen1;
	public GameObject origen2;
	public GameObject origen3;
	public GameObject origen4;
	public GameObject origen5;
	public GameObject origen6;

	public GameObject cascada1;
	public GameObject cascada2;
	public GameObject cascada3;
	public GameObject cascada4;

	public int dirCentro1;
	public int dirCentro2;
	public int dirCentro3;
	public int dirCentro4;

	public GameObject esferaCentro;
	public bool excepcionMap1;
	public bool activarFuente = true;

	// Use this for initialization
	void Start () {
	// Each kept origin needs a FuenteTest1 component, or the assignments below throw. Origin 1
	// clears its own esf1, so it reports only the other origins.
	if (!ori1) {
			Destroy (origen1);
			Destroy (cascada1);
		} else {
			FuenteTest1 o1 = origen1.GetComponent <FuenteTest1> ();
			o1.esf1 = false;
			o1.esf2 = ori2;
			o1.esf3 = ori3;
			o1.esf4 = ori4;
			o1.esf6 = ori6;
		o1.activarFuente = activarFuente;

		// Zero means no override: the FuenteTest1 keeps whatever dirPlanoCentro it already had.
		if(dirCentro1 != 0){
			o1.dirPlanoCentro = dirCentro1;
		}
		}
		if (!ori2) {
			Destroy (origen2);
			Destroy (cascada2);
		} else {
			FuenteTest1 o2 = origen2.GetComponent <FuenteTest1> ();
			o2.esf1 = ori1;
			o2.esf2 = false;
			o2.esf3 = ori3;
			o2.esf4 = ori4;
			o2.esf6 = ori6;
			o2.activarFuente = activarFuente;
			if(dirCentro2 != 0){
				o2.dirPlanoCentro = dirCentro2;
			}


			}
		if (!ori3) {
			Destroy (origen3);
			Destroy (cascada3);
		} else {
			FuenteTest1 o3 = origen3.GetComponent <FuenteTest1> ();
			o3.esf1 = ori1;
			o3.esf2 = ori2;
			o3.esf3 = false;
			o3.esf4 = ori4;
			o3.esf6 = ori6;
			o3.activarFuente = activarFuente;
			if(dirCentro3 != 0){
				o3.dirPlanoCentro = dirCentro3;
			}


			}
		if (!ori4) {
			Destroy (origen4);
			Destroy (cascada4);
		} else {
			FuenteTest1 o4 = origen4.GetComponent <FuenteTest1> ();
			o4.esf1 = ori1;
			o4.esf2 = ori2;
			o4.esf3 = ori3;
			o4.esf4 = false;
			o4.esf6 = ori6;
			o4.activarFuente = activarFuente;
			if(dirCentro4 != 0){
				o4.dirPlanoCentro = dirCentro4;
			}
			}
		// With no fifth origin the centre sphere is tagged Map1, unless excepcionMap1 opts this
		// piece out.
		if (!ori5) {
			Destroy (origen5);
			if (!excepcionMap1) {
				esferaCentro.tag = "Map1";
			}
		} else {
			FuenteTest1 o5 = origen5.GetComponent <FuenteTest1> ();
			o5.esf1 = ori1;
			o5.esf2 = ori2;
			o5.esf3 = ori3;
			o5.esf4 = ori4;
			o5.esf6 = ori6;



		}
		if (!ori6) {
			Destroy (origen6);
		} else {
			FuenteTest1 o6 = origen6.GetComponent <FuenteTest1> ();
			o6.esf1 = ori1;
			o6.esf2 = ori2;
			o6.esf3 = ori3;
			o6.esf4 = ori4;
			o6.esf6 = true;
		}
			
		// Copied last so AguasControl's origen flags equal ori1 to ori6. Unity's Destroy only
		// takes effect at the end of the frame, so the removed objects still exist during this
		// Start.
		AguasControl ac = aguas.GetComponent <AguasControl>();
		ac.origen1 = ori1;
		ac.origen2 = ori2;
		ac.origen3 = ori3;
		ac.origen4 = ori4;
		ac.origen5 = ori5;
		ac.origen6 = ori6;


	
	}
}
