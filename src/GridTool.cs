using System.Collections.Generic;
using UnityEngine;

namespace ZenreVia.MapTool {
    /// <summary>
    /// Draws grid lines over the camera view and redraws them on every camera move. SnapToGrid goes
    /// through the instance set in Awake, so it needs an Awake to have run.
    /// </summary>
    public class GridTool : MonoBehaviour {
        Grid gridSettings;
        Vectrosity.VectorLine grid;
        float zoom;

        private static GridTool instance;

        void Awake () {
            instance = this;
        }
        void Start () {
            FindObjectOfType<CameraControl> ().OnCamMoveEvent.AddListener (CreateGrid);

            gridSettings = GetComponent<Grid> ();
            grid = new Vectrosity.VectorLine ("Grid", new List<Vector3> (), 1f);

            grid.color = Preferences.GridColour;

            // First draw, around the origin with size 10, before any camera move is reported.
            CreateGrid (0, 0, 10);

            grid.rectTransform.SetParent (transform, worldPositionStays: false);
            grid.rectTransform.position = Vector3.zero;
        }
        void OnDestroy () {
        }

        /// <summary>
        /// Creates grid lines for display.
        /// </summary>
        /// <param name="camX">The x coordinate of the center of the viewport.</param>
        /// <param name="camY">The y coordinate of the center of the viewport.</param>
        /// <param name="camSize">The maximum vertical distance visible from the viewport center.</param>
        void CreateGrid (float camX, float camY, float camSize) {
            zoom = camSize;

            float maxX = camSize * Camera.main.aspect;
            // Line spacing is 1 up to size 30, 5 up to 60 and 10 beyond, e.g. size 45 gives 5.
            int gridRes = zoom > 30 ? (zoom > 60 ? 10 : 5) : 1;

            // Round the grid to centre of camera
            gridSettings.cellSize = Vector3.one * gridRes;
            List<Vector3> points = new List<Vector3> ();
            // Covers the view plus one extra cell. Camera (0,0), size 10, aspect 1.5 gives x from
            // -15 to 16 and y from -10 to 11.
            Rect b = new Rect (camX - maxX, camY - zoom, maxX * 2 + gridRes, zoom * 2 + gridRes);

            for (float x = b.xMin; x < b.xMax; x += gridRes) {
                // WorldToCell floors to a cell index; multiplying by gridRes puts every line on a
                // multiple of the spacing.
                float lineX = gridSettings.WorldToCell (new Vector3 (x, 0f, 0f)).x * gridRes;

                points.Add (new Vector3 (lineX, b.yMin, 0f));
                points.Add (new Vector3 (lineX, b.yMax, 0f));
            }
            for (float y = b.yMin; y < b.yMax; y += gridRes) {
                float lineY = gridSettings.WorldToCell (new Vector3 (0f, y, 0f)).y * gridRes;

                points.Add (new Vector3 (b.xMin, lineY, 0f));
                points.Add (new Vector3 (b.xMax, lineY, 0f));
            }

            grid.points3 = points;
            grid.Draw3D ();
        }

        /// <summary>
        /// Snaps a 2D position to the grid.
        /// </summary>
        /// <param name="xPos">X coordinate to snap.</param>
        /// <param name="yPos">Y coordinate to snap.</param>
        /// <returns>The snapped 2D position.</returns>
        public static Vector2 SnapToGrid (float xPos, float yPos) {
            // Convert to cell coords then scale back to world units
            Vector3Int cellPos = instance.gridSettings.WorldToCell (new Vector3 (Mathf.Round (xPos), Mathf.Round (yPos), 0f));
            // Input is rounded to whole units, then floored by the zoom-dependent cell size. At
            // size 5, x = 7.4 rounds to 7, falls in cell 1 and snaps to 5.
            return new Vector2 (cellPos.x * instance.gridSettings.cellSize.x, cellPos.y * instance.gridSettings.cellSize.y);
        }
        /// <summary>
        /// Snaps a 3D position to the grid and keeps the Z value unchanged.
        /// </summary>
        public static Vector3 SnapToGrid (float xPos, float yPos, float z) {
            Vector2 snapped = SnapToGrid (xPos, yPos);
            return new Vector3 (snapped.x, snapped.y, z);
        }
    }
}
