// Stand-in for Unity's UI (namespace UnityEngine.UI): the widgets' state, which the host shows and
// taps; nothing is drawn.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour { public Color color { get; set; } = Color.white; }
    public class Image : Graphic { }
    public class Text : Graphic { public string text { get; set; } = ""; }
    public class Selectable : Behaviour { public bool interactable { get; set; } = true; }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Slider : Selectable
    {
        public float value { get; set; }
        public UnityEvent onValueChanged = new UnityEvent();
    }
}
