// Stand-in for Unity's UI (UnityEngine.UI): an Image, a Button and a Toggle that keep their state
// and answer clicks; nothing is drawn.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI {
    public class Image : MonoBehaviour {
        public Color color;
    }

    public class Button : MonoBehaviour, IPointerClickHandler {
        public UnityEvent onClick = new UnityEvent ();

        public void OnPointerClick (PointerEventData eventData) {
            onClick.Invoke ();
        }
    }

    public class Toggle : MonoBehaviour, IPointerClickHandler {
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool> ();
        [SerializeField]
        bool m_IsOn = true;

        /// <summary>A new value raises onValueChanged; the same value raises nothing.</summary>
        public bool isOn {
            get {
                return m_IsOn;
            }
            set {
                if (m_IsOn != value) {
                    m_IsOn = value;
                    onValueChanged.Invoke (value);
                }
            }
        }

        public void OnPointerClick (PointerEventData eventData) {
            isOn = !isOn;
        }
    }
}
