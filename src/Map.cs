/*
 * Stores a map as a ScriptableObject asset, created from the editor's asset menu, that holds the
 * map's ordered list of layers.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ZenreVia.MapTool {
    [CreateAssetMenu(fileName = "Map", menuName = "SR Maps/Map", order = 0)]
    public class Map : ScriptableObject {
        [SerializeField]
        List<Layer> layers = new List<Layer> (new Layer[] { new Layer ("BaseLayer") });

        public int LayerCount {
            get {
                return layers.Count;
            }
        }

        public Layer GetLayer (int index) {
            // An index outside 0 to LayerCount - 1 throws ArgumentOutOfRangeException.
            return layers[index];
        }
        public void AddLayer (Layer layer) {
            layers.Add (layer);
        }
        public void DeleteLayer (int index) {
            layers.RemoveAt (index);
        }
        public void DeleteLayer (Layer layer) {
            // Removal is by reference and drops only the first match; an absent layer is ignored.
            layers.Remove (layer);
        }
    }
}
