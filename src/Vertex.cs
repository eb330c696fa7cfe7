using UnityEngine;

namespace ZenreVia.MapTool {
    /// <summary>
    /// Serializable 2D position of a point on a line strip.
    /// </summary>
    [System.Serializable]
    public class Vertex {
        [SerializeField]
        Vector2 position;

        public Vector2 Pos2D {
            get {
                return position;
            }
            set {
                position = value;
            }
        }
        /// <summary>
        /// z is fixed at -1, while grid points use z 0; the setter drops z.
        /// </summary>
        public Vector3 Pos3D {
            get {
                return new Vector3 (position.x, position.y, -1);
            }
            set {
                position = new Vector2 (value.x, value.y);
            }
        }
    }
}
