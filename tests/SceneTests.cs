/*
 * Scene tests that build the whole start scene through ConsoleHost and drive it only with text
 * commands such as move, press, release, scroll, click and shift. They check the text that
 * ConsoleHost.Screen prints, along with a few objects read directly. In these tests 40 screen
 * pixels make one world unit, and (640, 440) is the point (1, 1).
 */
using System.Linq;
using UnityEngine;
using Vectrosity;
using Xunit;

namespace ZenreVia.MapTool.Tests {
    /// <summary>
    /// The jobs of the whole scene, built as the start builds it and driven by its commands.
    /// </summary>
    public class SceneTests {
        /// <summary>
        /// xUnit creates a new instance for each test, so every test starts from a freshly built
        /// scene with snapping off and one frame already run.
        /// </summary>
        public SceneTests () {
            Preferences.SnapPos = false;
            ConsoleHost.Build ();
            Player.Frame ();
        }

        /// <summary>
        /// ConsoleHost.Run returns null on success and a message otherwise, so any message fails
        /// the test at that command.
        /// </summary>
        static string Run (params string[] commands) {
            foreach (string command in commands) {
                Assert.Null (ConsoleHost.Run (command));
            }
            return ConsoleHost.Screen ();
        }

        [Fact]
        public void MiddleDragPansAndWheelZoomsWithTheGridAroundTheView () {
            // While button 2 is held, the pointer moves 200 px left and 100 px down. The camera
            // pans to x 10 y 5 and its size stays at 10.
            Assert.Contains ("camera x 10 y 5 size 10", Run ("move 600 400", "press 2", "move 400 300"));
            // Scrolling by -25 grows the size from 10 to 35. The grid is then rebuilt around the
            // view with spacing 5 and 37 lines.
            string screen = Run ("release 2", "scroll -25");
            Assert.Contains ("camera x 10 y 5 size 35", screen);
            Assert.Contains ("grid spacing 5, 37 lines", screen);
            VectorLine grid = GameObject.Find ("Grid").transform.GetChild (0).GetComponent<VectorObject> ().vectorLine;
            Assert.Equal (new Vector3 (-45f, -30f, 0f), grid.drawnPoints[0]);

            // Large scrolls in either direction stop at size 100 and size 1.
            Assert.Contains ("size 100", Run ("scroll -1000"));
            Assert.Contains ("size 1", Run ("scroll 1000"));
        }

        [Fact]
        public void LayerListAddsSelectsHidesAndRemovesLayers () {
            Map map = MapHolder.Instance.Map;
            Assert.Contains ("layer 0 BaseLayer: not highlighted, shown", ConsoleHost.Screen ());
            // Each Add appends "Layer n". A click without shift selects only the clicked layer, so
            // Layers/2 replaces Layers/0.
            string screen = Run ("click Add", "click Add", "click Layers/0", "click Layers/2");
            Assert.Equal (new[] { "BaseLayer", "Layer 1", "Layer 2" }, Enumerable.Range (0, map.LayerCount).Select (i => map.GetLayer (i).Name));
            Assert.Contains ("layer 0 BaseLayer: not highlighted", screen);
            Assert.Contains ("layer 2 Layer 2: highlighted", screen);

            // With shift held, clicks toggle each layer, so Layer 1 joins and Layer 2 drops out.
            // Clicking Visible switches shown and hidden without changing the highlight.
            screen = Run ("shift on", "click Layers/1", "click Layers/2", "shift off", "click Layers/0/Visible");
            Assert.Contains ("layer 0 BaseLayer: not highlighted, hidden", screen);
            Assert.Contains ("layer 1 Layer 1: highlighted, shown", screen);
            Assert.Contains ("layer 2 Layer 2: not highlighted", screen);
            Assert.Contains ("layer 0 BaseLayer: not highlighted, shown", Run ("click Layers/0/Visible"));

            // Remove deletes the highlighted Layer 1, and the list renumbers Layer 2 to index 1.
            // The holder's child count follows the layer count.
            screen = Run ("click Remove");
            Assert.Contains ("layer 1 Layer 2", screen);
            Assert.Equal (new[] { "BaseLayer", "Layer 2" }, new[] { map.GetLayer (0).Name, map.GetLayer (1).Name });
            Assert.Equal (2, MapHolder.Instance.transform.childCount);

            // Once both layers are removed, the map and the holder are empty and the Remove button
            // is hidden.
            screen = Run ("click Layers/0", "shift on", "click Layers/1", "click Remove");
            Assert.DoesNotContain ("layer 0", screen);
            Assert.Contains ("Remove hidden", screen);
            Assert.Equal (0, map.LayerCount + MapHolder.Instance.transform.childCount);
        }

        [Fact]
        public void ToolbarHighlightsTheLineToolAndItsButtonSelectsIt () {
            Assert.Contains ("toolbar Line: highlighted", ConsoleHost.Screen ());
            // Clicking the Line button drops the unfinished point at (1, 1), so the next map click
            // starts a new line at (2, 0).
            Run ("move 640 440", "click Map", "click Line", "move 680 400", "click Map");
            Assert.Contains ("ghost line (2, 0) (2, 0)", ConsoleHost.Screen ());
        }

        [Fact]
        public void SnapToggleShiftAndMapClickSnapToTheGrid () {
            Assert.Contains ("snap on: highlighted", Run ("click Snap"));
            Assert.True (Preferences.SnapPos);
            Run ("move 700 420");
            // With snapping on, (700, 420) maps to (2, 0); holding shift gives the raw (2.5, 0.5).
            Assert.Equal (new Vector2 (2f, 0f), MapArea.PointerWorldPos);
            Run ("shift on");
            Assert.Equal (new Vector2 (2.5f, 0.5f), MapArea.PointerWorldPos);
            Assert.Contains ("ghost line (2, 0) (1, 1)", Run ("shift off", "click Map", "move 640 430"));

            // Clicking the button's Icon child toggles snapping too.
            Assert.Contains ("snap off: not highlighted", Run ("click Snap/Icon"));
            Assert.False (Preferences.SnapPos);
        }

        [Fact]
        public void LineToolAddsPointsAndThePreviewFollowsThePointer () {
            Assert.DoesNotContain ("ghost", Run ("move 640 440"));
            Assert.Contains ("ghost line (1, 1) (1, 1)", Run ("click Map"));
            // The ghost lists the three placed points and then the live pointer at (0.5, 0), which
            // stays unsnapped because snapping is off.
            Assert.Contains ("ghost line (1, 1) (2, 0) (0, -1) (0.5, 0)", Run ("move 680 400", "click Map", "move 600 360", "click Map 1", "move 620 400"));
        }

        [Fact]
        public void BadLinesAreSaidAndChangeNothing () {
            Assert.Equal ("empty line", ConsoleHost.Run ("  "));
            Assert.Equal ("unknown command: jump", ConsoleHost.Run ("jump"));
            // Button 3 is rejected as malformed.
            Assert.Equal ("malformed command: press 3", ConsoleHost.Run ("press 3"));
            Assert.Equal ("nothing to click at Layers/5", ConsoleHost.Run ("click Layers/5"));
            // After the only layer is removed, Remove is hidden, so clicking it reports that there
            // is nothing there.
            Run ("click Layers/0", "click Remove");
            Assert.Equal ("nothing to click at Remove", ConsoleHost.Run ("click Remove"));
        }
    }
}
