/*
 * Serializable named style for a line, holding its width.
 */
using UnityEngine;

namespace ZenreVia.MapTool {
    [System.Serializable]
    public class LineStyle {
        [SerializeField]
        string name = "LineStyle";
        [SerializeField]
        float width = 5f;

        public string Name {
            get {
                return name;
            }
            set {
                name = value;
            }
        }
        public float Width {
            get {
                return width;
            }
            set {
                // Keeps the width positive: -3 becomes 0.01. Values typed into the Inspector
                // bypass this setter.
                width = Mathf.Max (value, 0.01f);
            }
        }
    }
}
