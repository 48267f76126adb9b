using UnityEngine;

public class test1 : MonoBehaviour {
    bool dragging = false;
    float distance;

	private void Start() {

    }

    void Update() {
        Ray rayon = Camera.main.ScreenPointToRay(new Vector3(200, 200, 10));
        Debug.DrawRay(rayon.origin, rayon.direction * 1000, Color.yellow);

        if (dragging) {
            // The distance is measured from the object itself, so it keeps that depth from the
            // camera while following the mouse ray.
            distance = Vector3.Distance(new Vector3(this.transform.position.x, this.transform.position.y, this.transform.position.z), Camera.main.transform.position);

            Ray rayon1 = Camera.main.ScreenPointToRay(Input.mousePosition);
            Debug.DrawRay(rayon1.origin, rayon1.direction * 1000, Color.red);

            Vector3 v3 = rayon1.GetPoint(distance);

            this.transform.position = v3;
        }
    }


    /// <summary>
    /// Dragging lasts from a mouse press on this object's collider until release.
    /// </summary>
    void OnMouseDown(){
        dragging = true;
    }


    void OnMouseUp(){
        dragging = false;
    }
}
