/*
 * Runs the map tool as a text program: Main calls Build, runs one frame so the scene wakes, prints
 * the screen, then handles standard input line by line until it ends. Run turns each line into
 * mouse, scroll or key state on Input, or into pointer down, up and click sent to an object found
 * by path, and it runs a frame only when the command was valid. Build leaves what Screen reports
 * in static fields, so Build must run before Run or Screen.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Vectrosity;

namespace ZenreVia.MapTool {
    /// <summary>
    /// The start: builds the scene that Unity would load, takes one typed command a line, runs a
    /// frame after each and prints the screen as text.
    /// </summary>
    public static class ConsoleHost {
        /// <summary>
        /// Set by Build and read by Screen; each Build replaces them, so Screen describes the
        /// newest scene.
        /// </summary>
        static Camera cam;
        static Grid grid;
        static GhostLine ghost;
        static Transform toolbar, layers;
        static GameObject removeBtn;
        static GUIHighlighter snapHighlighter;
        static Toggle snapToggle;

        public static void Main () {
            Build ();
            Player.Frame ();
            Console.WriteLine (Screen ());
            for (string line; (line = Console.ReadLine ()) != null;) {
                Console.WriteLine ("> " + line);
                // Run gives null after a command that ran a frame, and the screen is printed then;
                // otherwise the error is printed in its place and nothing has changed.
                Console.WriteLine (Run (line) ?? Screen ());
            }
        }

        /// <summary>
        /// Builds a new scene, joined as a scene file would join it; the first frame wakes it.
        /// </summary>
        public static void Build () {
            // NewScene empties Player's lists, clears Input and marks the scene unloaded, so the
            // components added below are attached without Awake or OnEnable until Main's first
            // Frame wakes them all, after the wiring is done.
            Player.NewScene ();
            cam = new GameObject ("Main Camera", typeof (Camera)).GetComponent<Camera> ();
            cam.orthographicSize = 10f;
            cam.transform.position = new Vector3 (0f, 0f, -100f);
            cam.gameObject.AddComponent<CameraControl> ().PanSpeed = 0.5f;
            grid = new GameObject ("Grid", typeof (Grid), typeof (GridTool)).GetComponent<Grid> ();
            ghost = new GameObject ("Ghost", typeof (GhostLine)).GetComponent<GhostLine> ();

            GameObject map = new GameObject ("Map", typeof (MapArea), typeof (CreateLineTool));
            // MapArea.Start assigns Tool = tool, which calls OnToolSelected, so this private field
            // must be set before the first frame.
            Serialize (map.GetComponent<MapArea> (), "tool", map.GetComponent<CreateLineTool> ());

            toolbar = new GameObject ("Toolbar", typeof (Toolbar)).transform;
            GameObject line = Child (toolbar, "Line", typeof (Button));
            Highlighted (line, "Line", ColourPref.PRIMARY);
            line.GetComponent<Button> ().onClick.AddListener (() => map.GetComponent<MapArea> ().Tool = map.GetComponent<CreateLineTool> ());

            snapToggle = new GameObject ("Snap", typeof (Toggle)).GetComponent<Toggle> ();
            GameObject snapIcon = Child (snapToggle.transform, "Icon", typeof (SnapPos));
            snapHighlighter = Highlighted (snapIcon, "Snap", ColourPref.PRIMARY);
            // A click flips isOn and passes the new value to SnapPos.Toggle; setting isOn to the
            // value it already has calls nothing.
            snapToggle.onValueChanged.AddListener (snapIcon.GetComponent<SnapPos> ().Toggle);

            GUIListControl list = new GameObject ("LayerList", typeof (GUIListControl)).GetComponent<GUIListControl> ();
            layers = Child (list.transform, "Layers", typeof (OnClickTrigger)).transform;
            list.ListTrans = layers;
            Child (list.transform, "Add", typeof (Button)).GetComponent<Button> ().onClick.AddListener (list.OnAddBtnPressed);
            removeBtn = Child (list.transform, "Remove", typeof (Button));
            removeBtn.GetComponent<Button> ().onClick.AddListener (list.OnRemoveBtnPressed);
            list.RemoveBtn = removeBtn;
            list.AddEvent.AddListener (list.OnListChanged);
            list.RemoveEvent.AddListener (list.OnListChanged);

            // A prefab is no part of the scene: it stays under an inactive object, so it never wakes.
            GameObject prefabs = new GameObject ("Prefabs");
            // Made inactive before anything is added under it, so no frame wakes the Row; a copy
            // made by Instantiate after the first frame takes the Row's own active flag, which is
            // on, and has no parent yet, so the copy wakes at once.
            prefabs.SetActive (false);
            GameObject row = Child (prefabs.transform, "Row", typeof (LayerGUI));
            // LabelTM is the same TextMeshProUGUI that the highlighter colours, so the row's text
            // and its highlight colour sit on one label.
            row.GetComponent<LayerGUI> ().LabelTM = Highlighted (row, "", ColourPref.SECONDARY).Labels[0];
            Toggle visible = Child (row.transform, "Visible", typeof (Toggle)).GetComponent<Toggle> ();
            // When the row is copied by Instantiate, this listener is re-aimed at the copy's
            // LayerGUI, since its target lies inside the copied row, so each row's Visible toggle
            // drives its own row.
            visible.onValueChanged.AddListener (row.GetComponent<LayerGUI> ().OnToggleVisibility);
            list.Prefab = row;

            MapHolder holder = new GameObject ("MapHolder", typeof (MapHolder)).GetComponent<MapHolder> ();
            holder.Map = ScriptableObject.CreateInstance<Map> ();
            Serialize (holder, "layerList", list);
        }

        static GameObject Child (Transform parent, string name, params Type[] components) {
            GameObject child = new GameObject (name, components);
            child.transform.SetParent (parent, false);
            return child;
        }
        static GUIHighlighter Highlighted (GameObject item, string text, ColourPref colour) {
            TextMeshProUGUI label = Child (item.transform, "Label", typeof (TextMeshProUGUI)).GetComponent<TextMeshProUGUI> ();
            label.text = text;
            GUIHighlighter highlighter = item.AddComponent<GUIHighlighter> ();
            GUIHighlighter.ImageElement image = new GUIHighlighter.ImageElement ();
            image.Colour = colour;
            image.Image = item.AddComponent<Image> ();
            highlighter.Images = new[] { image };
            highlighter.Labels = new[] { label };
            return highlighter;
        }
        /// <summary>
        /// Sets a serialized field that only a scene sets.
        /// </summary>
        static void Serialize (object component, string field, object value) {
            // Finds non-public instance fields of the component's type, but not private ones
            // declared on its base classes; a wrong name makes GetField return null, so the call
            // throws NullReferenceException.
            component.GetType ().GetField (field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue (component, value);
        }

        /// <summary>
        /// Applies one command and runs a frame; returns what was wrong with it, or null.
        /// </summary>
        public static string Run (string line) {
            // Only spaces separate words, and repeated spaces collapse, so 'move  640 400' works
            // while a tab stays inside a word.
            string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
            string error = words.Length == 0 ? "empty line" : Apply (words);
            if (error == null) {
                Player.Frame ();
            }
            return error;
        }
        static string Apply (string[] words) {
            string malformed = "malformed command: " + string.Join (' ', words);
            int button = 0;
            switch (words[0]) {
                case "move":
                    // The numbers are screen pixels, with '.' as the decimal point in any culture;
                    // with Build's camera (size 10, 0.025 units per pixel on an 800-pixel-high
                    // screen), 'move 640 400' points at world x 1, y 0.
                    if (words.Length != 3 || !Number (words[1], out float x) || !Number (words[2], out float y)) {
                        return malformed;
                    }
                    Input.mousePosition = new Vector3 (x, y, 0f);
                    return null;
                case "press":
                case "release":
                    if (words.Length != 2 || !MouseButton (words[1], out button)) {
                        return malformed;
                    }
                    // Pressing a button that is not yet held also marks it down for the next frame
                    // only; pressing again without a release marks nothing.
                    Input.SetMouseButton (button, words[0] == "press");
                    return null;
                case "scroll":
                    if (words.Length != 2 || !Number (words[1], out float delta)) {
                        return malformed;
                    }
                    // Input.EndFrame zeroes the delta, so one scroll reaches one frame.
                    Input.mouseScrollDelta = new Vector2 (0f, delta);
                    return null;
                case "shift":
                    if (words.Length != 2 || words[1] != "on" && words[1] != "off") {
                        return malformed;
                    }
                    Input.SetKey (KeyCode.LeftShift, words[1] == "on");
                    return null;
                case "click":
                    // A two-word 'click path' uses button 0, since button starts at 0; '&&' binds
                    // tighter than '||', so the button is parsed only when there are three words.
                    if (words.Length < 2 || words.Length > 3 || words.Length == 3 && !MouseButton (words[2], out button)) {
                        return malformed;
                    }
                    GameObject target = Find (words[1]);
                    if (target == null) {
                        return "nothing to click at " + words[1];
                    }
                    PointerEventData eventData = new PointerEventData { button = (PointerEventData.InputButton) button };
                    // The calls go down, up, then click, each from the target up to the first
                    // object with that handler, and all three share one event object; the world
                    // position that MapArea uses comes from the last move, not from the clicked
                    // object.
                    ExecuteEvents.ExecuteHierarchy<IPointerDownHandler> (target, eventData, (h, e) => h.OnPointerDown (e));
                    ExecuteEvents.ExecuteHierarchy<IPointerUpHandler> (target, eventData, (h, e) => h.OnPointerUp (e));
                    ExecuteEvents.ExecuteHierarchy<IPointerClickHandler> (target, eventData, (h, e) => h.OnPointerClick (e));
                    return null;
                default:
                    return "unknown command: " + words[0];
            }
        }
        static bool Number (string word, out float value) {
            return float.TryParse (word, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
        }
        static bool MouseButton (string word, out int button) {
            return int.TryParse (word, out button) && button >= 0 && button <= 2;
        }
        /// <summary>
        /// An active object by path: a name, then names or child numbers joined by '/'.
        /// </summary>
        static GameObject Find (string path) {
            // 'LayerList/Layers/1' finds the active LayerList, its child Layers, then that child's
            // second child; a part made of digits is always taken as an index, and only the last
            // object must be active in the hierarchy.
            string[] parts = path.Split ('/');
            Transform found = GameObject.Find (parts[0])?.transform;
            foreach (string part in parts.Skip (1)) {
                if (found == null) {
                    return null;
                }
                found = !int.TryParse (part, out int i) ? found.Find (part) : i >= 0 && i < found.childCount ? found.GetChild (i) : null;
            }
            return found != null && found.gameObject.activeInHierarchy ? found.gameObject : null;
        }

        /// <summary>
        /// The screen as text: "highlighted" is read from a label's colour, as a person sees it.
        /// </summary>
        public static string Screen () {
            // Counts two drawn points per grid line: 42 points print as 21 lines.
            List<string> lines = new List<string> {
                "camera x " + Format (cam.transform.position.x) + " y " + Format (cam.transform.position.y) + " size " + Format (cam.orthographicSize),
                "grid spacing " + Format (grid.cellSize.x) + ", " + Line (grid).drawnPoints.Count / 2 + " lines"
            };
            for (int i = 0; i < toolbar.childCount; i++) {
                lines.Add ("toolbar " + toolbar.GetChild (i).name + ": " + Highlight (toolbar.GetChild (i).GetComponent<GUIHighlighter> ()));
            }
            lines.Add ("snap " + (snapToggle.isOn ? "on" : "off") + ": " + Highlight (snapHighlighter));
            for (int i = 0; i < layers.childCount; i++) {
                LayerGUI row = layers.GetChild (i).GetComponent<LayerGUI> ();
                // Pairs row i with child i of the MapHolder instance, so the rows and the holder's
                // children must follow the same order.
                bool shown = MapHolder.Instance.transform.GetChild (i).gameObject.activeSelf;
                lines.Add ("layer " + i + " " + row.Label + ": " + Highlight (row.GetComponent<GUIHighlighter> ()) + ", " + (shown ? "shown" : "hidden"));
            }
            lines.Add ("Remove " + (removeBtn.activeInHierarchy ? "shown" : "hidden"));
            if (Line (ghost).active) {
                lines.Add ("ghost line" + string.Concat (Line (ghost).drawnPoints.Select (p => " (" + Format (p.x) + ", " + Format (p.y) + ")")));
            }
            return string.Join (Environment.NewLine, lines) + Environment.NewLine;
        }
        static string Format (float value) {
            // Up to two decimals, trailing zeros dropped, point as separator: 2.5f prints '2.5',
            // 3f prints '3' and 1.236f prints '1.24'.
            return value.ToString ("0.##", CultureInfo.InvariantCulture);
        }
        static string Highlight (GUIHighlighter highlighter) {
            return highlighter.Labels[0].color.Equals (Preferences.TextColour1) ? "highlighted" : "not highlighted";
        }
        static VectorLine Line (Component owner) {
            // Reads the VectorObject on the owner's first child; GhostLine.Start parents its line
            // there, so for the ghost this holds only after the first frame.
            return owner.transform.GetChild (0).GetComponent<VectorObject> ().vectorLine;
        }
    }
}
