/*
 * On each left-click, moves this object to where the main camera's mouse ray first hits a
 * collider. A miss leaves the object where it was.
 */
using UnityEngine;

public class test2 : MonoBehaviour {
    bool dragging = false;
    float distance;
    Vector3 hitPosition;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // This ray is only drawn for debugging. It is rebuilt when a click happens.
        Ray rayon = Camera.main.ScreenPointToRay(Input.mousePosition);
        Debug.DrawRay(rayon.origin, rayon.direction * 1000, Color.yellow);


        if (Input.GetMouseButtonDown(0)) {
            rayon = Camera.main.ScreenPointToRay(Input.mousePosition);
            Debug.DrawRay(rayon.origin, rayon.direction * 1000, Color.yellow);

            RaycastHit hit;

            if (Physics.Raycast(rayon, out hit)) {
                hitPosition = hit.point;
                this.transform.position = hitPosition;
            }
        }
    }
}
