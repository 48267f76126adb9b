using UnityEngine;

public class test3 : MonoBehaviour {
    public BoxCollider colliderPieza;
    public SphereCollider colliderEsfera;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// Only objects named exactly "Cambio" are matched, here and on exit.
    /// </summary>
    private void OnTriggerEnter(Collider other) {
        if (other.gameObject.name == "Cambio") {
            
        }
    }

    private void OnTriggerExit(Collider other) {
        if (other.gameObject.name == "Cambio") {
            
        }
    }
}
