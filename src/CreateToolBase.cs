/*
 * Runs a state machine for tools that build a list of points. Each map input event is forwarded to
 * the matching handler of the current CreateToolState through RunState, which switches state when
 * a handler returns one. OnToolSelected creates a fresh points list and passes it to every
 * handler, so all states read and change the same list. OnToolSelected must run before any event
 * handler, since the handlers dereference currentState without a check.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ZenreVia.MapTool {
    public abstract class CreateToolBase : ToolBase
    {
        /// <summary>
        /// Matches the signature of every CreateToolState handler, so RunState can take any of them
        /// as a method group.
        /// </summary>
        public delegate CreateToolState StateFunc(Vector2 worldPosition, List<Vector2> points);

        CreateToolState currentState;

        protected List<Vector2> points;

        public override void OnToolSelected() {
            points = new List<Vector2>();
            currentState = GetInitialState ();
            // No pointer position exists on selection, so the first enter receives Vector2.zero.
            currentState.OnStateEnter (Vector2.zero, points);
        }

        protected abstract CreateToolState GetInitialState();

        public override bool OnMapClick(Vector2 worldPosition)
        {
            RunState(currentState.OnMapClick, worldPosition);
            // Every handler reports the event as handled, whatever the state does with it.
            return true;
        }
        public override bool OnMapRightClick(Vector2 worldPosition)
        {
            RunState(currentState.OnMapRightClick, worldPosition);
            return true;
        }
        public override bool OnMapDown(Vector2 worldPosition)
        {
            RunState(currentState.OnMapDown, worldPosition);
            return true;
        }
        public override bool OnMapUp(Vector2 worldPosition)
        {
            RunState(currentState.OnMapUp, worldPosition);
            return true;
        }
        public override bool OnMapDragBegin(Vector2 worldPosition)
        {
            RunState(currentState.OnMapDragBegin, worldPosition);
            return true;
        }
        public override bool OnMapDrag(Vector2 worldPosition)
        {
            RunState(currentState.OnMapDrag, worldPosition);
            return true;
        }
        public override bool OnMapDragEnd(Vector2 worldPosition)
        {
            RunState(currentState.OnMapDragEnd, worldPosition);
            return true;
        }

        private void RunState(StateFunc func, Vector2 worldPosition)
        {
            // The delegate is bound to the state that was current when the event arrived.
            CreateToolState newState = func.Invoke(worldPosition, points);
            if (newState != null)
            {
                // The order is exit, swap, then enter, so the old state finishes with the list
                // before the new one sees it.
                currentState.OnStateExit(worldPosition, points);
                currentState = newState;
                currentState.OnStateEnter(worldPosition, points);
            }
        }

        void Update () {
            if (currentState != null) {
                // Guarded because Update can run before a tool has been selected.
                currentState.OnUpdate(MapArea.PointerWorldPos, points);
            }
        }
    }
}
