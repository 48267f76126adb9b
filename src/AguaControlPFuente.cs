/*
 * Destroys at start each of the four origin objects whose ori flag is false, and leaves the
 * flagged ones untouched.
 */
using UnityEngine;

public class AguaControlPFuente : MonoBehaviour {
	public bool ori1;
	public bool ori2;
	public bool ori3;
	public bool ori4;
	public GameObject origen1;
	public GameObject origen2;
	public GameObject origen3;
	public GameObject origen4;



	// Use this for initialization
	void Start () {
		if (!ori1) {
			Destroy (origen1);
		}
		if (!ori2) {
			Destroy (origen2);
		}
		if (!ori3) {
			Destroy (origen3);
		}
		if (!ori4) {
			Destroy (origen4);
		}

		
	}
}
