/*
 * At scene start, keeps only the water origins flagged ori1 to ori6 and destroys the rest, along
 * with the cascades of origins 1 to 4. Each kept origin's FuenteTest3 is told which other origins
 * exist. Origins 1 to 5 also receive all four dirCentro values and tipoPieza, while origin 6
 * receives only the presence flags. Finally the flags go to the AguasControl3 on aguas. Its
 * doBuscarOrigen probes the flagged sides in order 1 to 5 and hands the first coloured hit to that
 * origin's FuenteTest3.
 */
using UnityEngine;

public class AguaControlC : MonoBehaviour {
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

	public int tipoPieza;

	public bool activarFuente = true;
	// Use this for initialization
	void Start () {
		// Origins 1 to 4 clear their own esf flag, while origin 6 sets esf6 true instead.
		if (!ori1) {
			Destroy (origen1);
			Destroy (cascada1);
		} else {
			FuenteTest3 o1 = origen1.GetComponent <FuenteTest3> ();
			o1.esf1 = false;
			o1.esf2 = ori2;
			o1.esf3 = ori3;
			o1.esf4 = ori4;
			o1.esf6 = ori6;
			// All four directions are copied as given, zeros included, unlike dirPlanoCentro
			// below, which is only overwritten when nonzero. For example, dirCentro1 = 0 leaves
			// dirPlanoCentro alone but still sets dirPlano1 to 0.
			o1.dirPlano1 = dirCentro1;
			o1.dirPlano2 = dirCentro2;
			o1.dirPlano3 = dirCentro3;
			o1.dirPlano4 = dirCentro4;
			o1.tipoPieza = tipoPieza;
			o1.activarFuente = activarFuente;
			if(dirCentro1 != 0){
				o1.dirPlanoCentro = dirCentro1;
			}
		}
		if (!ori2) {
			Destroy (origen2);
			Destroy (cascada2);
		} else {
			FuenteTest3 o2 = origen2.GetComponent <FuenteTest3> ();
			o2.esf1 = ori1;
			o2.esf2 = false;
			o2.esf3 = ori3;
			o2.esf4 = ori4;
			o2.esf6 = ori6;
			o2.dirPlano1 = dirCentro1;
			o2.dirPlano2 = dirCentro2;
			o2.dirPlano3 = dirCentro3;
			o2.dirPlano4 = dirCentro4;
			o2.tipoPieza = tipoPieza;
			o2.activarFuente = activarFuente;
			if(dirCentro2 != 0){
				o2.dirPlanoCentro = dirCentro2;
			}


		}
		if (!ori3) {
			Destroy (origen3);
			Destroy (cascada3);
		} else {
			FuenteTest3 o3 = origen3.GetComponent <FuenteTest3> ();
			o3.esf1 = ori1;
			o3.esf2 = ori2;
			o3.esf3 = false;
			o3.esf4 = ori4;
			o3.esf6 = ori6;
			o3.dirPlano1 = dirCentro1;
			o3.dirPlano2 = dirCentro2;
			o3.dirPlano3 = dirCentro3;
			o3.dirPlano4 = dirCentro4;
			o3.tipoPieza = tipoPieza;
			o3.activarFuente = activarFuente;
			if(dirCentro3 != 0){
				o3.dirPlanoCentro = dirCentro3;
			}


		}
		if (!ori4) {
			Destroy (origen4);
			Destroy (cascada4);
		} else {
			FuenteTest3 o4 = origen4.GetComponent <FuenteTest3> ();
			o4.esf1 = ori1;
			o4.esf2 = ori2;
			o4.esf3 = ori3;
			o4.esf4 = false;
			o4.esf6 = ori6;
			o4.dirPlano1 = dirCentro1;
			o4.dirPlano2 = dirCentro2;
			o4.dirPlano3 = dirCentro3;
			o4.dirPlano4 = dirCentro4;
			o4.tipoPieza = tipoPieza;
			o4.activarFuente = activarFuente;
			if(dirCentro4 != 0){
				o4.dirPlanoCentro = dirCentro4;
			}
		}
		// Without a fifth origin the centre sphere gets the Map1 tag, unless excepcionMap1 is set.
		if (!ori5) {
			Destroy (origen5);
			if (!excepcionMap1) {
				esferaCentro.tag = "Map1";
			}
		} else {
			// Origin 5 gets the directions and tipoPieza but not activarFuente or dirPlanoCentro.
			FuenteTest3 o5 = origen5.GetComponent <FuenteTest3> ();
			o5.esf1 = ori1;
			o5.esf2 = ori2;
			o5.esf3 = ori3;
			o5.esf4 = ori4;
			o5.esf6 = ori6;
			o5.dirPlano1 = dirCentro1;
			o5.dirPlano2 = dirCentro2;
			o5.dirPlano3 = dirCentro3;
			o5.dirPlano4 = dirCentro4;
			o5.tipoPieza = tipoPieza;


		}
		if (!ori6) {
			Destroy (origen6);
		} else {
			FuenteTest3 o6 = origen6.GetComponent <FuenteTest3> ();
			o6.esf1 = ori1;
			o6.esf2 = ori2;
			o6.esf3 = ori3;
			o6.esf4 = ori4;
			o6.esf6 = true;
		}

		// The aguas object must carry an AguasControl3, not an AguasControl, since this piece's
		// origins hold FuenteTest3.
		AguasControl3 ac = aguas.GetComponent <AguasControl3>();
		ac.origen1 = ori1;
		ac.origen2 = ori2;
		ac.origen3 = ori3;
		ac.origen4 = ori4;
		ac.origen5 = ori5;
		ac.origen6 = ori6;
	}
}
