using UnityEngine;
using UnityEngine.EventSystems;

namespace ZenreVia.MapTool {
    /// <summary>
    /// The map's pointer area. Hands every pointer event to the selected tool with the pointer's
    /// world position, and marks the event used when the tool used it.
    /// </summary>
    public class MapArea : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler,
        IBeginDragHandler, IDragHandler, IEndDragHandler {
        [SerializeField]
        ToolBase tool;

        /// <summary>
        /// The pointer's world position, snapped to the grid while SnapPos.Snap is on.
        /// </summary>
        public static Vector2 PointerWorldPos {
            get {
                Vector2 pos = Camera.main.ScreenToWorldPoint (Input.mousePosition);
                return SnapPos.Snap ? GridTool.SnapToGrid (pos.x, pos.y) : pos;
            }
        }

        public ToolBase Tool {
            get {
                return tool;
            }
            set {
                tool = value;
                tool.OnToolSelected ();
            }
        }

        void Start () {
            Tool = tool;
        }

        public void OnPointerClick (PointerEventData eventData) {
            if (eventData.button == PointerEventData.InputButton.Left) {
                Send (eventData, tool.OnMapClick);
            }
            else if (eventData.button == PointerEventData.InputButton.Right) {
                Send (eventData, tool.OnMapRightClick);
            }
        }
        public void OnPointerDown (PointerEventData eventData) {
            Send (eventData, tool.OnMapDown);
        }
        public void OnPointerUp (PointerEventData eventData) {
            Send (eventData, tool.OnMapUp);
        }
        public void OnBeginDrag (PointerEventData eventData) {
            Send (eventData, tool.OnMapDragBegin);
        }
        public void OnDrag (PointerEventData eventData) {
            Send (eventData, tool.OnMapDrag);
        }
        public void OnEndDrag (PointerEventData eventData) {
            Send (eventData, tool.OnMapDragEnd);
        }

        void Send (PointerEventData eventData, System.Func<Vector2, bool> handler) {
            if (handler (PointerWorldPos)) {
                eventData.Use ();
            }
        }
    }
}
