/*
 * Static facade over the PreferencesSO asset. Each property reads or writes the matching value on
 * the loaded asset. GetColour maps a ColourPref value to one of the six colours.
 */
using UnityEngine;

namespace ZenreVia.MapTool {
    public static class Preferences {
        public static Color GridColour {
            get {
                return PreferencesSO.GridColour;
            }
            set {
                PreferencesSO.GridColour = value;
            }
        }
        public static Color PrimaryColour {
            get {
                return PreferencesSO.PrimaryColour;
            }
            set {
                PreferencesSO.PrimaryColour = value;
            }
        }
        public static Color SecondaryColour {
            get {
                return PreferencesSO.SecondaryColour;
            }
            set {
                PreferencesSO.SecondaryColour = value;
            }
        }
        /// <summary>
        /// GUIHighlighter also uses this colour for every highlighted image.
        /// </summary>
        public static Color TertiaryColour {
            get {
                return PreferencesSO.TertiaryColour;
            }
            set {
                PreferencesSO.TertiaryColour = value;
            }
        }
        /// <summary>
        /// TextColour0 is the normal label colour and TextColour1 the highlighted one in
        /// GUIHighlighter.
        /// </summary>
        public static Color TextColour0 {
            get {
                return PreferencesSO.TextColour0;
            }
            set {
                PreferencesSO.TextColour0 = value;
            }
        }
        public static Color TextColour1 {
            get {
                return PreferencesSO.TextColour1;
            }
            set {
                PreferencesSO.TextColour1 = value;
            }
        }
        /// <summary>
        /// This is the stored preference; SnapPos.Snap inverts it while shift is held.
        /// </summary>
        public static bool SnapPos {
            get {
                return PreferencesSO.SnapPos;
            }
            set {
                PreferencesSO.SnapPos = value;
            }
        }
        

        /// <summary>
        /// Example: ColourPref.GRID returns GridColour; any value without a case throws a
        /// UnityException naming that value.
        /// </summary>
        public static Color GetColour (ColourPref colour) {
            switch (colour) {
                case ColourPref.PRIMARY:
                    return PreferencesSO.PrimaryColour;
                case ColourPref.SECONDARY:
                    return PreferencesSO.SecondaryColour;
                case ColourPref.TERTIARY:
                    return PreferencesSO.TertiaryColour;
                case ColourPref.TEXT0:
                    return PreferencesSO.TextColour0;
                case ColourPref.TEXT1:
                    return PreferencesSO.TextColour1;
                case ColourPref.GRID:
                    return PreferencesSO.GridColour;
                default:
                    throw new UnityException ("Couldn't find colour '" + colour.ToString () +
                        "' in Preferences.GetColour ().");
            }
        }
    }
}
