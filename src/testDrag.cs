/*
 * Lets the mouse drag any clicked object not tagged Map. A press picks the target by raycast and
 * records its screen depth and its offset from the cursor. While the button is held, the target is
 * moved each frame so it keeps that depth and offset.
 */
using UnityEngine;
using UnityEngine.UI;


public class testDrag : MonoBehaviour {
    GameObject getTarget;
    
    Vector3 offsetValue;
    Vector3 positionOfScreen;

    bool isMouseDragging;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        if (Input.GetMouseButtonDown(0)) {
            RaycastHit hit;

            getTarget = ReturnClickedObject(out hit);
            
            
            if (getTarget != null) {
                isMouseDragging = true;

                positionOfScreen = Camera.main.WorldToScreenPoint(getTarget.transform.position);

                // Keeping the offset stops the object's pivot from snapping to the cursor when the
                // drag starts.
                offsetValue = getTarget.transform.position - 
                    Camera.main.ScreenToWorldPoint(new Vector3(
                        Input.mousePosition.x, Input.mousePosition.y, positionOfScreen.z));
            }
        }

        // Release ends the drag. A press that hits nothing leaves isMouseDragging false, so
        // getTarget is never moved while null.
        if (Input.GetMouseButtonUp(0)) {
            isMouseDragging = false;
        }

        if (isMouseDragging) {
            Vector3 trackScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, positionOfScreen.z);

            Vector3 trackWorldPoint = Camera.main.ScreenToWorldPoint(trackScreenPoint) + offsetValue;

            getTarget.transform.position = trackWorldPoint;
        }
    }

    GameObject ReturnClickedObject(out RaycastHit hit) {
        GameObject target = null;
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

        // No distance is given, so the cast has no length limit. The ×10 only scales the direction
        // vector.
        if(Physics.Raycast(ray.origin, ray.direction * 10, out hit)) {
            if (hit.collider.gameObject.tag != "Map") {                
                target = hit.collider.gameObject;
            }
        }

        return target;
    }
}
