/*
 * Base for the states of a create tool: each handler receives the pointer's world position and a
 * list of points, and every body here is empty or returns null. A subclass overrides only the
 * events it reacts to. The map handlers return the next state, while OnStateEnter, OnStateExit and
 * OnUpdate return nothing and can act only on the position and the list.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ZenreVia.MapTool {
    /// <summary>
    /// A state of a CreateToolBase. Every handler does nothing by default; the map handlers return
    /// null, which keeps the tool in this state.
    /// </summary>
    public class CreateToolState {
        public virtual void OnStateEnter (Vector2 worldPosition, List<Vector2> points) {
        }
        public virtual void OnStateExit (Vector2 worldPosition, List<Vector2> points) {
        }
        public virtual void OnUpdate (Vector2 worldPosition, List<Vector2> points) {
        }

        public virtual CreateToolState OnMapClick (Vector2 worldPosition, List<Vector2> points) {
            return null;
        }
        public virtual CreateToolState OnMapRightClick (Vector2 worldPosition, List<Vector2> points) {
            return null;
        }
        public virtual CreateToolState OnMapDown (Vector2 worldPosition, List<Vector2> points) {
            return null;
        }
        public virtual CreateToolState OnMapUp (Vector2 worldPosition, List<Vector2> points) {
            return null;
        }
        public virtual CreateToolState OnMapDragBegin (Vector2 worldPosition, List<Vector2> points) {
            return null;
        }
        public virtual CreateToolState OnMapDrag (Vector2 worldPosition, List<Vector2> points) {
            return null;
        }
        public virtual CreateToolState OnMapDragEnd (Vector2 worldPosition, List<Vector2> points) {
            return null;
        }
    }
}
