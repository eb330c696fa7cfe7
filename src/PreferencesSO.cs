/*
 * Holds the editor's colour and snapping settings as a ScriptableObject. Static properties reach
 * them through a single asset named Preferences, loaded lazily from a Resources folder. The first
 * access loads the asset and later accesses reuse the cached object. If no such asset exists,
 * Resources.Load returns null and every property throws.
 */
using UnityEngine;

namespace ZenreVia.MapTool {
    public class PreferencesSO : ScriptableObject {
        [SerializeField]
        Color gridColour = new Color (0.9f, 0.9f, 0.9f);
        [SerializeField]
        Color primaryColour;
        [SerializeField]
        Color secondaryColour;
        [SerializeField]
        Color tertiaryColour;
        [SerializeField]
        Color textColour0;
        [SerializeField]
        Color textColour1;
        [SerializeField]
        bool snapPos;

        /// <summary>
        /// Caches the loaded asset so Resources.Load runs only when this is null.
        /// </summary>
        static PreferencesSO instance;
        private static PreferencesSO Instance {
            get {
                if (null == instance) {
                    // Unity's null check also treats a destroyed asset as null, so a destroyed
                    // instance is loaded again here.
                    instance = Resources.Load<PreferencesSO> ("Preferences");
                }
                return instance;
            }
        }

        public static Color GridColour {
            get {
                return Instance.gridColour;
            }
            set {
                Instance.gridColour = value;
            }
        }
        public static Color PrimaryColour {
            get {
                return Instance.primaryColour;
            }
            set {
                Instance.primaryColour = value;
            }
        }
        public static Color SecondaryColour {
            get {
                return Instance.secondaryColour;
            }
            set {
                Instance.secondaryColour = value;
            }
        }
        public static Color TertiaryColour {
            get {
                return Instance.tertiaryColour;
            }
            set {
                Instance.tertiaryColour = value;
            }
        }
        public static Color TextColour0 {
            get {
                return Instance.textColour0;
            }
            set {
                Instance.textColour0 = value;
            }
        }
        public static Color TextColour1 {
            get {
                return Instance.textColour1;
            }
            set {
                Instance.textColour1 = value;
            }
        }
        public static bool SnapPos {
            get {
                return Instance.snapPos;
            }
            set {
                Instance.snapPos = value;
            }
        }
    }
}
