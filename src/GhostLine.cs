using System.Collections.Generic;
using UnityEngine;

namespace ZenreVia.MapTool {
    /// <summary>
    /// Preview of the line being created. Like GridTool, it is reached through the instance set in
    /// Awake, and its line is made in Start, hidden until a tool shows it.
    /// </summary>
    public class GhostLine : MonoBehaviour {
        Vectrosity.VectorLine line;

        private static GhostLine instance;

        public static bool Active {
            get {
                return instance.line.active;
            }
            set {
                instance.line.active = value;
            }
        }

        void Awake () {
            instance = this;
        }
        void Start () {
            line = new Vectrosity.VectorLine ("GhostLine", new List<Vector3> (), 1f, Vectrosity.LineType.Continuous);
            line.rectTransform.SetParent (transform, worldPositionStays: false);
            line.rectTransform.position = Vector3.zero;
            line.active = false;
        }

        /// <summary>
        /// Draws the points as one continuous line.
        /// </summary>
        public static void UpdateLine (List<Vector2> points) {
            List<Vector3> points3 = new List<Vector3> ();
            foreach (Vector2 point in points) {
                points3.Add (point);
            }
            instance.line.points3 = points3;
            instance.line.Draw3D ();
        }
    }
}
