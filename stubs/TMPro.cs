// Stand-in for TextMesh Pro (TMPro): a label that keeps its text and colour; nothing is drawn.
using UnityEngine;

namespace TMPro {
    public class TextMeshProUGUI : MonoBehaviour {
        public string text;
        public Color color;
    }
}
