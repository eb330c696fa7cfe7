/*
 * Recolours a set of UI images and TextMeshPro labels between a highlighted look and a normal
 * look, using colours read from Preferences. Awake applies the serialized starting state. List
 * items, toggles and toolbars call SetHighlight afterwards.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace ZenreVia.MapTool {
    public class GUIHighlighter : MonoBehaviour {
        [SerializeField]
        bool startHighlighted;
        [SerializeField]
        ImageElement[] images;
        [SerializeField]
        TextMeshProUGUI[] labels;

        public bool StartHighlighted {
            get {
                return startHighlighted;
            }
            set {
                startHighlighted = value;
            }
        }
        public ImageElement[] Images {
            get {
                return images;
            }
            set {
                images = value;
            }
        }
        public TextMeshProUGUI[] Labels {
            get {
                return labels;
            }
            set {
                labels = value;
            }
        }

        void Awake () {
            // Runs in Awake so the colours are set before the first frame is drawn; null arrays
            // would make SetHighlight throw here.
            SetHighlight (startHighlighted);
        }

        /// <summary>
        /// Allows different elements of the GUI to swap between highligted and unhighlighted states.
        /// </summary>
        /// <param name="isOn">Whether the highlighted state triggers.</param>
        public void SetHighlight (bool isOn) {
            foreach (ImageElement imageEl in images) {
                // When highlighted, every image uses TertiaryColour; otherwise each image takes
                // its own ColourPref colour, and an unknown value makes GetColour throw.
                imageEl.Image.color = isOn ? Preferences.TertiaryColour : Preferences.GetColour (imageEl.Colour);
            }
            foreach (TextMeshProUGUI label in labels) {
                // Labels switch between TextColour1 when highlighted and TextColour0 otherwise.
                label.color = isOn ? Preferences.TextColour1 : Preferences.TextColour0;
            }
        }

        /// <summary>
        /// Pairs an image with the colour preference it shows when not highlighted; it is
        /// serializable so pairs can be set in the Inspector.
        /// </summary>
        [System.Serializable]
        public class ImageElement {
            [SerializeField]
            ColourPref colour;
            [SerializeField]
            Image image;
            public ColourPref Colour {
                get {
                    return colour;
                }
                set {
                    colour = value;
                }
            }
            public Image Image {
                get {
                    return image;
                }
                set {
                    image = value;
                }
            }
        }
    }
}
