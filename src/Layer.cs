/*
 * Serializable data for one map layer: a name and the LineStrip objects drawn on it. Lines has no
 * setter, so callers change the list in place.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ZenreVia.MapTool {
    [Serializable]
    public class Layer {
        [SerializeField]
        string name;
        [SerializeField]
        List<LineStrip> lines = new List<LineStrip> ();

        public string Name {
            get {
                return name;
            }
            set {
                name = value;
            }
        }
        public List<LineStrip> Lines {
            get {
                return lines;
            }
        }

        /// <summary>
        /// Only the name is set here; the field initializer starts the line list empty.
        /// </summary>
        public Layer(string name) {
            this.name = name;
        }
    }
}
