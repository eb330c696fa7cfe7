using UnityEngine;
using UnityEngine.UI;

namespace ZenreVia.MapTool {
    /// <summary>
    /// Highlights one child at a time; every child needs a Button and a GUIHighlighter.
    /// </summary>
    public class Toolbar : MonoBehaviour {
        int selection;

        void OnEnable () {
            // Re-enabling always resets the highlight to the first item.
            Select (0);
        }

        void Start () {
            Select (0);

            for (int i = 0, s = transform.childCount; i < s; i++) {
                // Each lambda captures its own copy. Capturing i would give every button the final
                // loop value.
                int index = i;
                transform.GetChild (i).GetComponent<Button> ().onClick.AddListener (() => Select (index));
            }
        }

        /// <summary>
        /// Sets the GUIHighlighter on the selected menu item.
        /// </summary>
        void SetHighlights () {
            for (int i = 0, s = transform.childCount; i < s; i++) {
                transform.GetChild (i).GetComponent<GUIHighlighter> ().SetHighlight (i == selection);
            }
        }

        /// <summary>
        /// Allows selecting an item via a click event.
        /// </summary>
        /// <param name="index">The index of the child to select.</param>
        public void Select (int index) {
            selection = index;
            SetHighlights ();
        }
    }
}
