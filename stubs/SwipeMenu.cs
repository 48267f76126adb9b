// Stand-in for the swipe-menu asset's missing parts (namespace SwipeMenu, and its Helper): the menu
// that is centred, and the pointer's movement along an axis since the last frame.
using UnityEngine;

namespace SwipeMenu
{
    public class Menu : MonoBehaviour
    {
        public static Menu instance;
        public MenuItem[] menuItems;
        public int centred;
        void Awake() { instance = this; }
        public bool MenuCentred(MenuItem item) => menuItems != null && centred >= 0 && centred < menuItems.Length && menuItems[centred] == item;
    }
}

public static class Helper
{
    static Vector3 last, delta;
    static float lastTime = -1;
    // The pointer's move since the frame of the previous call, in screen pixels.
    public static float GetMouseAxis(MouseAxis axis)
    {
        if (Time.time != lastTime)
        {
            delta = lastTime < 0 ? Vector3.zero : Input.mousePosition - last;
            last = Input.mousePosition;
            lastTime = Time.time;
        }
        return axis == MouseAxis.x ? delta.x : delta.y;
    }
}
