/*
 * Receives pointer clicks through the EventSystems interface and does nothing with them.
 */
using UnityEngine;

namespace ZenreVia.MapTool {
    public class OnClickTrigger : MonoBehaviour, UnityEngine.EventSystems.IPointerClickHandler {
        public void OnPointerClick (UnityEngine.EventSystems.PointerEventData eventData) {
        }
    }
}
