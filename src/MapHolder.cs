/*
 * Scene-wide access point to the current Map. Awake stores this object in Instance and fills the
 * layer list with one row per map layer. The static AddLayer and DeleteLayer forward to that
 * instance's map, so they need Awake to have run.
 */
using UnityEngine;

namespace ZenreVia.MapTool {
    public class MapHolder : MonoBehaviour {
        [SerializeField]
        GUIListControl layerList;
        [SerializeField]
        Map map;

        public static MapHolder Instance { get; private set; }

        public Map Map {
            get {
                return map;
            }
            set {
                map = value;
            }
        }

        void Awake () {
            Instance = this;
            LoadMap ();
        }

        public void LoadMap () {
            for (int i = 0, s = map.LayerCount; i < s; i++) {
                // Each row's LayerGUI receives the existing Layer and binds it without adding it
                // to the map again.
                layerList.AddItem (map.GetLayer (i));
            }
        }

        public static void AddLayer (Layer layer) {
            Instance.map.AddLayer (layer);
        }
        public static void DeleteLayer (Layer layer) {
            Instance.map.DeleteLayer (layer);
        }
    }
}
