/*
 * At scene start, each of four cascades is either removed with its sphere or, when flagged,
 * coloured. A coloured cascade's CascadaTest2 gets color, and its sphere gets a matching colorN
 * tag before being activated. Of these tags, the sphere probes in AguasControl and AguasControl3
 * respond only to color1 to color3.
 */
using UnityEngine;

public class AguaControlFuente : MonoBehaviour {
	public bool cascada1;
	public bool cascada2;
	public bool cascada3;
	public bool cascada4;

	public GameObject casc1;
	public GameObject casc2;
	public GameObject casc3;
	public GameObject casc4;

	public GameObject esfera1;
	public GameObject esfera2;
	public GameObject esfera3;
	public GameObject esfera4;

	public int color;
	// Use this for initialization
	void Start () {
		// Each cascade object must hold a CascadaTest2. Each tag used must also be defined in the
		// project's tag list, or the assignment throws.
		if (!cascada1) {
			Destroy (casc1);
			Destroy (esfera1);
		} else {
			CascadaTest2 c1 = casc1.GetComponent <CascadaTest2> ();
			c1.color = color;
			// Colours 1 to 6 map to tags color1 to color6, so color = 3 tags the sphere color3.
			// Any other value, such as 0, leaves the sphere's existing tag but still activates it.
			if (color == 1) {
				esfera1.tag = "color1";
			}
			if (color == 2) {
				esfera1.tag = "color2";
			}
			if (color == 3) {
				esfera1.tag = "color3";
			}
			if (color == 4) {
				esfera1.tag = "color4";
			}
			if (color == 5) {
				esfera1.tag = "color5";
			}
			if (color == 6) {
				esfera1.tag = "color6";
			}
			// Activated after tagging, so the sphere appears already carrying its colour tag.
			esfera1.SetActive (true);

		}
		if (!cascada2) {
			Destroy (casc2);
			Destroy (esfera2);
		} else {
			CascadaTest2 c2 = casc2.GetComponent <CascadaTest2> ();
			c2.color = color;
			if (color == 1) {
				esfera2.tag = "color1";
			}
			if (color == 2) {
				esfera2.tag = "color2";
			}
			if (color == 3) {
				esfera2.tag = "color3";
			}
			if (color == 4) {
				esfera2.tag = "color4";
			}
			if (color == 5) {
				esfera2.tag = "color5";
			}
			if (color == 6) {
				esfera2.tag = "color6";
			}
			esfera2.SetActive (true);

		}
		if (!cascada3) {
			Destroy (casc3);
			Destroy (esfera3);
		} else {
			CascadaTest2 c3 = casc3.GetComponent <CascadaTest2> ();
			c3.color = color;
			if (color == 1) {
				esfera3.tag = "color1";
			}
			if (color == 2) {
				esfera3.tag = "color2";
			}
			if (color == 3) {
				esfera3.tag = "color3";
			}
			if (color == 4) {
				esfera3.tag = "color4";
			}
			if (color == 5) {
				esfera3.tag = "color5";
			}
			if (color == 6) {
				esfera3.tag = "color6";
			}
			esfera3.SetActive (true);

		}
		if (!cascada4) {
			Destroy (casc4);
			Destroy (esfera4);
		} else {
			CascadaTest2 c4 = casc4.GetComponent <CascadaTest2> ();
			c4.color = color;
			if (color == 1) {
				esfera4.tag = "color1";
			}
			if (color == 2) {
				esfera4.tag = "color2";
			}
			if (color == 3) {
				esfera4.tag = "color3";
			}
			if (color == 4) {
				esfera4.tag = "color4";
			}
			if (color == 5) {
				esfera4.tag = "color5";
			}
			if (color == 6) {
				esfera4.tag = "color6";
			}
			esfera4.SetActive (true);

		}

	}
}
