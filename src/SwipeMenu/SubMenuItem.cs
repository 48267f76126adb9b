/*
 * Fires OnClick when a touch ends over this object's collider, but only while Menu.instance
 * reports OwnerMenu as centred. Update checks that gate and then the first touch each frame, and
 * CheckTouch raycasts from the main camera.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SwipeMenu
{
    public class SubMenuItem : MonoBehaviour {
        public MenuItem OwnerMenu;
        public Button.ButtonClickedEvent OnClick;

        void Update() {
            if (!Menu.instance.MenuCentred(OwnerMenu)) {
                return;
            }

            if (Input.touchCount > 0) {
                if (Input.GetTouch(0).phase == TouchPhase.Ended) {
                    CheckTouch(Input.GetTouch(0).position);
                }
            }
        }

        void CheckTouch(Vector3 screenPoint) {
            Ray ray = Camera.main.ScreenPointToRay(screenPoint);
            RaycastHit hit;
            // The return value is ignored. On a miss the hit keeps its default with a null
            // collider, so the check below also covers that case.
            Physics.Raycast(ray, out hit);

            if (hit.collider != null && hit.collider.gameObject.Equals(gameObject)) {
                OnClick.Invoke();
            }
        }
    }
}
