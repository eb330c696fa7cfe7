/*
 * Scene component that holds a Layer and parents that layer's line strips under its own
 * GameObject.
 */
using UnityEngine;

namespace ZenreVia.MapTool {
    public class LayerCmp : MonoBehaviour {
        [SerializeField]
        Layer layer;

        public Layer Layer {
            get {
                return layer;
            }
            set {
                layer = value;
                // Setting the layer also renames the GameObject to the layer's name; a null value
                // throws here.
                name = layer.Name;
            }
        }

        public void AddLineStrip () {
            // The new strip is drawn under this layer's object.
            layer.Lines.Add (new LineStrip (transform));
        }
        public void UpdateAllLineStrips () {
            // Each strip copies its vertices into its drawn line and redraws.
            foreach (LineStrip lineStrip in layer.Lines) {
                lineStrip.Update ();
            }
        }
    }
}
