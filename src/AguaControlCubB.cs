/*
 * At scene start, destroys each of the five origins whose ori flag is off, together with cascades
 * 1 to 4. Each kept origin's FuenteCubetaB receives the presence of origins 1 to 4, the bucket
 * colour and tipoFuente. The five flags are then copied to the AguasControlB on aguas.
 */
using UnityEngine;

public class AguaControlCubB : MonoBehaviour {
	public bool ori1;
	public bool ori2;
	public bool ori3;
	public bool ori4;
	public bool ori5;
	public GameObject aguas;
	public GameObject origen1;
	public GameObject origen2;
	public GameObject origen3;
	public GameObject origen4;
	public GameObject origen5;
	public GameObject cascada1;
	public GameObject cascada2;
	public GameObject cascada3;
	public GameObject cascada4;
	public int color;
	public int tipoFuente = 1;

	void Start () {



		// Origins 1 to 4 clear their own esf flag. Origin 5 has no esf5 and only receives the
		// other four.
		if (!ori1) {
			Destroy (origen1);
			Destroy (cascada1);
		} else {
			FuenteCubetaB o1 = origen1.GetComponent <FuenteCubetaB> ();
			o1.esf1 = false;
			o1.esf2 = ori2;
			o1.esf3 = ori3;
			o1.esf4 = ori4;
			// Every kept origin gets the same color and tipoFuente, which defaults to 1.
			o1.colorCubeta = color;
			o1.tipoFuente = tipoFuente;

		}
		if (!ori2) {
			Destroy (origen2);
			Destroy (cascada2);
		} else {
			FuenteCubetaB o2 = origen2.GetComponent <FuenteCubetaB> ();
			o2.esf1 = ori1;
			o2.esf2 = false;
			o2.esf3 = ori3;
			o2.esf4 = ori4;
			o2.colorCubeta = color;
			o2.tipoFuente = tipoFuente;
		}
		if (!ori3) {
			Destroy (origen3);
			Destroy (cascada3);
		} else {
			FuenteCubetaB o3 = origen3.GetComponent <FuenteCubetaB> ();
			o3.esf1 = ori1;
			o3.esf2 = ori2;
			o3.esf3 = false;
			o3.esf4 = ori4;
			o3.colorCubeta = color;
			o3.tipoFuente = tipoFuente;
		}
		if (!ori4) {
			Destroy (origen4);
			Destroy (cascada4);
		} else {
			FuenteCubetaB o4 = origen4.GetComponent <FuenteCubetaB> ();
			o4.esf1 = ori1;
			o4.esf2 = ori2;
			o4.esf3 = ori3;
			o4.esf4 = false;
			o4.colorCubeta = color;
			o4.tipoFuente = tipoFuente;
		}
		if (!ori5) {
			Destroy (origen5);

		} else {
			FuenteCubetaB o5 = origen5.GetComponent <FuenteCubetaB>();
			o5.esf1 = ori1;
			o5.esf2 = ori2;
			o5.esf3 = ori3;
			o5.esf4 = ori4;
			o5.colorCubeta = color;
			o5.tipoFuente = tipoFuente;



		}

		AguasControlB ac = aguas.GetComponent <AguasControlB>();
		ac.origen1 = ori1;
		ac.origen2 = ori2;
		ac.origen3 = ori3;
		ac.origen4 = ori4;
		ac.origen5 = ori5;



	}
	/// <summary>
	/// Empty; all work happens once in Start.
	/// </summary>
	void Update () {



	}
}
