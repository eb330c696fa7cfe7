/*
 * Serializable polyline that keeps vertices, a closed flag and a LineStyle. It draws them through
 * a Vectrosity VectorLine parented under a layer transform. Changes to Vertices are not shown
 * until Update copies them into the VectorLine and redraws. Setting IsClosed or Colour redraws at
 * once.
 */
using System.Collections.Generic;
using UnityEngine;
using Vectrosity;

namespace ZenreVia.MapTool {
    [System.Serializable]
    public class LineStrip {
        [SerializeField]
        List<Vertex> vertices = new List<Vertex> ();
        [SerializeField]
        bool isClosed;
        [SerializeField]
        LineStyle style = new LineStyle ();
        /// <summary>
        /// Not serialized; it exists only once the constructor has run.
        /// </summary>
        VectorLine line;

        public List<Vertex> Vertices {
            get {
                return vertices;
            }
        }
        public bool IsClosed {
            get {
                return isClosed;
            }
            set {
                isClosed = value;
                Update ();
            }
        }
        public LineStyle Style {
            get {
                return style;
            }
            set {
                style = value;
            }
        }
        public float Width {
            get {
                return style.Width;
            }
        }

        public Color Colour {
            get {
                return line.color;
            }
            set {
                line.color = value;
                line.Draw3D ();
            }
        }

        public LineStrip (Transform layer) {
            // The width is taken from the style at construction, 5 by default; changing the style
            // later does not resize this line.
            line = new VectorLine ("Foo", new List<Vector3> (), Width, LineType.Continuous, Joins.Weld);
            line.rectTransform.SetParent (layer, worldPositionStays: false);
            line.rectTransform.position = Vector3.zero;

            line.color = Color.black;
        }

        public void Update () {
            line.points3 = ToVector3List ();
            line.Draw3D ();
        }

        /// <summary>
        /// Every point comes from Pos3D, which places it at z = -1.
        /// </summary>
        public List<Vector3> ToVector3List () {
            List<Vector3> points = new List<Vector3> ();
            foreach (Vertex vertex in vertices) {
                points.Add (vertex.Pos3D);
            }
            // Closing repeats the first vertex at the end: three vertices give four points; an
            // empty strip stays empty.
            if (isClosed && vertices.Count > 0) {
                points.Add (vertices[0].Pos3D);
            }
            return points;
        }
    }
}
