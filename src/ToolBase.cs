using UnityEngine;

namespace ZenreVia.MapTool {
    /// <summary>
    /// A map tool. MapArea hands it each pointer event with the pointer's world position; a handler
    /// returns true when the tool used the event.
    /// </summary>
    public abstract class ToolBase : MonoBehaviour {
        public abstract void OnToolSelected ();

        public abstract bool OnMapClick (Vector2 worldPosition);
        public abstract bool OnMapRightClick (Vector2 worldPosition);
        public abstract bool OnMapDown (Vector2 worldPosition);
        public abstract bool OnMapUp (Vector2 worldPosition);
        public abstract bool OnMapDragBegin (Vector2 worldPosition);
        public abstract bool OnMapDrag (Vector2 worldPosition);
        public abstract bool OnMapDragEnd (Vector2 worldPosition);
    }
}
