// Stand-in for Vectrosity: a line that keeps its points, colour, width and type, and the points it
// last drew; nothing is rendered. Its scene object carries a VectorObject that leads back to it.
using System.Collections.Generic;
using UnityEngine;

namespace Vectrosity {
    public enum LineType { Continuous, Discrete }
    public enum Joins { Weld, None }

    public class VectorLine {
        public List<Vector3> points3;
        public Color color = new Color (1f, 1f, 1f);

        public float lineWidth { get; }
        public LineType lineType { get; }
        /// <summary>The points that the last Draw3D showed.</summary>
        public List<Vector3> drawnPoints { get; private set; } = new List<Vector3> ();
        public Transform rectTransform { get; }
        public bool active {
            get {
                return rectTransform.gameObject.activeSelf;
            }
            set {
                rectTransform.gameObject.SetActive (value);
            }
        }

        public VectorLine (string name, List<Vector3> points, float width, LineType lineType = LineType.Discrete, Joins joins = Joins.None) {
            points3 = points;
            lineWidth = width;
            this.lineType = lineType;
            rectTransform = new GameObject (name, typeof (VectorObject)).transform;
            rectTransform.GetComponent<VectorObject> ().vectorLine = this;
        }

        public void Draw3D () {
            drawnPoints = new List<Vector3> (points3);
        }
    }

    public class VectorObject : MonoBehaviour {
        public VectorLine vectorLine;
    }
}
