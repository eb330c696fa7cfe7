/*
 * Links a UI Toggle to the snap-to-grid preference and reports whether snapping applies right now.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ZenreVia.MapTool {
    public class SnapPos : MonoBehaviour {
        Toggle toggle;

        public static bool Snap {
            get {
                // Shift inverts the stored preference: with snapping on and shift held this
                // returns false.
                return Input.GetKey (KeyCode.LeftShift) || Input.GetKey (KeyCode.RightShift) ? !Preferences.SnapPos : Preferences.SnapPos;
            }
        }

        void Start () {
            // The Toggle sits on the parent object, while the GUIHighlighter sits on this object.
            toggle = transform.parent.GetComponent<Toggle> ();

            toggle.isOn = Preferences.SnapPos;
            // Called directly so the preference and highlight match the toggle from the start.
            Toggle (toggle.isOn);
        }

        public void Toggle (bool isOn)
        {
            Preferences.SnapPos = isOn;
            GetComponent<GUIHighlighter>().SetHighlight(isOn);
        }
    }
}
