/*
 * Component that only holds two click events, both set in the inspector.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SwipeMenu
{
    public class MenuItem : MonoBehaviour {
        public Button.ButtonClickedEvent OnClick;
        public Button.ButtonClickedEvent OnOtherMenuClick;
    }
}
