using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Vectrosity;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

namespace ZenreVia.MapTool.Tests {
    /// <summary>
    /// The jobs that need no full scene, each with the few objects it needs.
    /// </summary>
    public class PartTests {
        [Fact]
        public void MapAddsAndDeletesLayers () {
            // A new Map already holds "BaseLayer" at index 0, so the added layer lands at index 1.
            Map map = ScriptableObject.CreateInstance<Map> ();
            Layer roads = new Layer ("Roads");
            map.AddLayer (roads);
            Assert.Equal ("BaseLayer", map.GetLayer (0).Name);
            Assert.Same (roads, map.GetLayer (1));

            // A different Layer object with the same name is not matched, so the count stays at 2.
            map.DeleteLayer (new Layer ("Roads"));
            Assert.Equal (2, map.LayerCount);
            map.DeleteLayer (roads);
            map.DeleteLayer (0);
            Assert.Equal (0, map.LayerCount);
            // Once the map is empty, deleting by index throws instead of doing nothing.
            Assert.Throws<ArgumentOutOfRangeException> (() => map.DeleteLayer (0));
        }

        [Fact]
        public void LayerDrawsItsLineStrips () {
            Player.NewScene ();
            LayerCmp layerCmp = new GameObject ("Layer", typeof (LayerCmp)).GetComponent<LayerCmp> ();
            layerCmp.Layer = new Layer ("Roads");
            // Each AddLineStrip appends a strip to Layer.Lines and a line object as a child of the
            // layer object, so Line can find strip n as child n.
            layerCmp.AddLineStrip ();
            layerCmp.AddLineStrip ();
            List<LineStrip> strips = layerCmp.Layer.Lines;
            strips[0].Vertices.Add (new Vertex { Pos2D = new Vector2 (1f, 2f) });
            strips[0].Vertices.Add (new Vertex { Pos2D = new Vector2 (3f, 4f) });
            strips[1].Vertices.Add (new Vertex { Pos2D = new Vector2 (5f, 6f) });

            // Each 2D vertex is drawn at z = -1, e.g. (1, 2) becomes (1, 2, -1).
            layerCmp.UpdateAllLineStrips ();
            VectorLine first = Line (layerCmp, 0);
            Assert.Equal (new[] { new Vector3 (1f, 2f, -1f), new Vector3 (3f, 4f, -1f) }, first.drawnPoints);
            Assert.Equal (new[] { new Vector3 (5f, 6f, -1f) }, Line (layerCmp, 1).drawnPoints);

            // Setting IsClosed redraws the line at once, with no UpdateAllLineStrips call, and
            // repeats the first point at the end.
            strips[0].IsClosed = true;
            Assert.Equal (new[] { new Vector3 (1f, 2f, -1f), new Vector3 (3f, 4f, -1f), new Vector3 (1f, 2f, -1f) }, first.drawnPoints);

            List<Vector3> drawn = first.drawnPoints;
            // A colour change is copied to the line and also redraws it: Draw3D always builds a
            // new list, so the old reference no longer matches.
            strips[0].Colour = new Color (1f, 0f, 0f);
            Assert.Equal (new Color (1f, 0f, 0f), first.color);
            Assert.NotSame (drawn, first.drawnPoints);
        }

        static VectorLine Line (LayerCmp layerCmp, int index) {
            return layerCmp.transform.GetChild (index).GetComponent<VectorObject> ().vectorLine;
        }

        [Fact]
        public void HighlighterAndPreferencesReadTheShippedAsset () {
            Player.NewScene ();
            GameObject item = new GameObject ("Item", typeof (Image), typeof (TextMeshProUGUI));
            GUIHighlighter highlighter = item.AddComponent<GUIHighlighter> ();
            highlighter.Images = new[] { new GUIHighlighter.ImageElement { Colour = ColourPref.GRID, Image = item.GetComponent<Image> () } };
            highlighter.Labels = new[] { item.GetComponent<TextMeshProUGUI> () };
            // One frame lets the highlighter apply its starting colours.
            Player.Frame ();

            // Unhighlighted, the image takes the GRID colour (0.8 grey in the shipped asset) and
            // the label takes TextColour0.
            Assert.Equal (new Color (0.8f, 0.8f, 0.8f), item.GetComponent<Image> ().color);
            Assert.Equal (Preferences.TextColour0, item.GetComponent<TextMeshProUGUI> ().color);
            highlighter.SetHighlight (true);
            Assert.Equal (Preferences.TertiaryColour, item.GetComponent<Image> ().color);
            Assert.Equal (Preferences.TextColour1, item.GetComponent<TextMeshProUGUI> ().color);
            // The two text colours differ, so the label check above really shows the switch.
            Assert.NotEqual (Preferences.TextColour0, Preferences.TextColour1);

            // A ColourPref value with no colour behind it throws rather than returning a default.
            Assert.Throws<UnityException> (() => Preferences.GetColour ((ColourPref) 6));
        }

        [Fact]
        public void SnapToGridRoundsThenFloorsBySpacing () {
            Player.NewScene ();
            new GameObject ("Main Camera", typeof (Camera), typeof (CameraControl));
            Grid grid = new GameObject ("Grid", typeof (Grid), typeof (GridTool)).GetComponent<Grid> ();
            Player.Frame ();

            // With the default cell size of 1, each coordinate only rounds: 7.4 to 7 and -3.6 to
            // -4.
            Assert.Equal (new Vector2 (7f, -4f), GridTool.SnapToGrid (7.4f, -3.6f));
            grid.cellSize = Vector3.one * 5f;
            // With spacing 5, 7.4 rounds to 7 and floors to 5, while -3.6 rounds to -4 and floors
            // to -5.
            Assert.Equal (new Vector2 (5f, -5f), GridTool.SnapToGrid (7.4f, -3.6f));
            // The three-argument form snaps x and y and keeps z unchanged.
            Assert.Equal (new Vector3 (5f, -5f, 2f), GridTool.SnapToGrid (7.4f, -3.6f, 2f));
        }
    }
}
