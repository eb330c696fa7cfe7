/*
 * Implements the line-drawing tool as two states run by CreateToolBase. ReadyState clears the
 * shared point list and takes the first click, then hands over to AddFurtherPointsState. That
 * state appends each further click and redraws a preview line through the pointer every frame.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ZenreVia.MapTool {
    public class CreateLineTool : CreateToolBase
    {
        protected override CreateToolState GetInitialState()
        {
            return new ReadyState();
        }

        public class ReadyState : CreateToolState
        {
            public override void OnStateEnter(Vector2 worldPosition, List<Vector2> points)
            {
                points.Clear();
            }
            public override CreateToolState OnMapClick(Vector2 worldPosition, List<Vector2> points) {
                points.Add (worldPosition);
                // The preview line is switched on as soon as the first point exists.
                GhostLine.Active = true;

                return new AddFurtherPointsState ();
            }
        }
        public class AddFurtherPointsState : CreateToolState
        {
            public override CreateToolState OnMapClick(Vector2 worldPosition, List<Vector2> points)
            {
                points.Add(worldPosition);

                // Returning null keeps this state, so every later click extends the same line.
                return null;
            }
            public override CreateToolState OnMapRightClick(Vector2 worldPosition, List<Vector2> points)
            {
                // A right click also adds a point and stays in this state.
                points.Add(worldPosition);
                return null;
            }
            public override void OnUpdate(Vector2 worldPosition, List<Vector2> points)
            {
                // A copy is used so the pointer position appears in the preview without being
                // stored as a point.
                List<Vector2> copy = new List<Vector2>(points);
                copy.Add(worldPosition);

                GhostLine.UpdateLine(copy);
            }
        }
    }
}
