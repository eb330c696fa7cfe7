// Stand-in for UnityEngine.EventSystems: the pointer handlers, their event data, and sending an event
// from the object hit up through its parents.
using System;
using System.Linq;

namespace UnityEngine.EventSystems {
    public class PointerEventData {
        public enum InputButton { Left, Right, Middle }

        public InputButton button;
        public bool used { get; private set; }

        public void Use () {
            used = true;
        }
    }

    public interface IPointerClickHandler {
        void OnPointerClick (PointerEventData eventData);
    }
    public interface IPointerDownHandler {
        void OnPointerDown (PointerEventData eventData);
    }
    public interface IPointerUpHandler {
        void OnPointerUp (PointerEventData eventData);
    }
    public interface IBeginDragHandler {
        void OnBeginDrag (PointerEventData eventData);
    }
    public interface IDragHandler {
        void OnDrag (PointerEventData eventData);
    }
    public interface IEndDragHandler {
        void OnEndDrag (PointerEventData eventData);
    }

    public static class ExecuteEvents {
        /// <summary>
        /// Hands the event to the handlers of the first object, from root up through its parents,
        /// that has any, and returns that object; null when none has.
        /// </summary>
        public static GameObject ExecuteHierarchy<T> (GameObject root, PointerEventData eventData, Action<T, PointerEventData> callback) {
            for (Transform t = root.transform; t != null; t = t.parent) {
                T[] handlers = t.gameObject.components.OfType<T> ().ToArray ();
                foreach (T handler in handlers) {
                    callback (handler, eventData);
                }
                if (handlers.Length > 0) {
                    return t.gameObject;
                }
            }
            return null;
        }
    }
}
