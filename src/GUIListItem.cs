using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace ZenreVia.MapTool {
    /// <summary>
    /// Makes a list row clickable. A click reports the row's sibling index through onSelect, or
    /// through onToggleSelect when either shift key is held. IsSelected drives the row's
    /// GUIHighlighter. OnListItemCreate and OnListItemDelete are empty virtual hooks that
    /// subclasses override to attach data to the row.
    /// </summary>
    public class GUIListItem : MonoBehaviour, IPointerClickHandler {
        [SerializeField]
        bool isSelected;
        [SerializeField]
        ClickEvent onSelect = new ClickEvent ();
        [SerializeField]
        ClickEvent onToggleSelect = new ClickEvent ();

        public bool IsSelected {
            get {
                return isSelected;
            }
            set {
                ToggleSelect (value);
            }
        }

        public ClickEvent OnSelect {
            get {
                return onSelect;
            }
        }
        public ClickEvent OnToggleSelect {
            get {
                return onToggleSelect;
            }
        }

        public virtual void OnListItemCreate (object args) {
        }
        public virtual void OnListItemDelete () {
        }

        void ToggleSelect (bool toggleOn) {
            // An unchanged value returns early, so the serialized starting isSelected never
            // reaches the highlighter by itself.
            if (isSelected == toggleOn) {
                return;
            }

            isSelected = toggleOn;

            GUIHighlighter highlighter = GetComponent<GUIHighlighter> ();
            // The highlighter is optional; without one, only the flag changes.
            if (null != highlighter) {
                highlighter.SetHighlight (toggleOn);
            }
        }

        public void OnPointerClick (PointerEventData ped) {
            // The index is the row's position among its siblings at click time.
            int index = transform.GetSiblingIndex ();
            if (Input.GetKey (KeyCode.LeftShift) || Input.GetKey (KeyCode.RightShift)) {
                onToggleSelect.Invoke (index);
            }
            else {
                onSelect.Invoke (index);
            }
            // Marks the event as used once a listener has been notified.
            ped.Use ();
        }

        /// <summary>
        /// Allows the delegation of select and toggle-select clicks, with the item's index, to any listener.
        /// </summary>
        public class ClickEvent : UnityEvent<int> { }
    }
}
