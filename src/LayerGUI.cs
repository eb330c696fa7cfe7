/*
 * Serves as a list row for one map layer. On creation it makes a LayerCmp GameObject under
 * MapHolder's object. It then either builds and registers a new Layer or binds the Layer passed
 * in. Deleting the row removes its Layer from the map, and destroying the row destroys the
 * LayerCmp object.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace ZenreVia.MapTool {
    public class LayerGUI : GUIListItem {
        [SerializeField]
        TextMeshProUGUI labelTM;
        [SerializeField]
        string label;
        LayerCmp mapLayerCmp;
        Layer layerOnMap;

        public TextMeshProUGUI LabelTM {
            get {
                return labelTM;
            }
            set {
                labelTM = value;
            }
        }
        public string Label {
            get {
                return label;
            }
            set {
                UpdateLabel (value);
            }
        }

        void InitLayer (Layer layer) {
            // The default name set on creation is replaced by the layer's own name.
            Label = layer.Name;

            layerOnMap = layer;
            mapLayerCmp.Layer = layer;
        }

        public override void OnListItemCreate (object args) {
            // Gives a default name from the row's position, e.g. the third row is "Layer 2".
            UpdateLabel ("Layer " + transform.GetSiblingIndex ());
            mapLayerCmp = new GameObject (label, typeof (LayerCmp)).GetComponent<LayerCmp> ();
            mapLayerCmp.transform.SetParent (MapHolder.Instance.transform, worldPositionStays: false);
            // A null argument comes from the add button and registers a new layer with the map;
            // MapHolder.LoadMap passes layers that already exist.
            if (args == null) {
                layerOnMap = new Layer (label);
                MapHolder.AddLayer (layerOnMap);
                mapLayerCmp.Layer = layerOnMap;
                return;
            }
            // An argument that is not a Layer becomes null here and InitLayer throws on
            // layer.Name.
            InitLayer (args as Layer);
        }
        public override void OnListItemDelete () {
            MapHolder.DeleteLayer (layerOnMap);
        }
        public void OnDestroy () {
            if (null != mapLayerCmp) {
                Destroy (mapLayerCmp.gameObject);
            }
        }

        void UpdateLabel (string value) {
            label = value;
            labelTM.text = value;
        }
        public void OnToggleVisibility (bool isOn) {
            // Hides or shows the whole layer object, together with every line under it.
            mapLayerCmp.gameObject.SetActive (isOn);
        }
    }
}
