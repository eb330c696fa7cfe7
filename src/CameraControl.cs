/*
 * Pans and zooms the main orthographic camera from mouse input every frame, and reports the new
 * view through a serialized event. Update reads the middle mouse button and the scroll wheel, then
 * moves or resizes Camera.main. It raises onCamMove with x, y and orthographic size only on frames
 * where the view changed. Start must run before Update, because every step reads the cam field
 * that Start sets.
 */
using UnityEngine;
using UnityEngine.Events;

namespace ZenreVia.MapTool {
    public class CameraControl : MonoBehaviour {
        [SerializeField]
        float minCamSize = 1f;
        [SerializeField]
        float maxCamSize = 100f;
        [SerializeField]
        float zoomSpeed = 5f;
        /// <summary>
        /// The pan multiplier; the Inspector keeps it between 0.1 and 1, but the PanSpeed setter
        /// accepts any value.
        /// </summary>
        [SerializeField, Range (0.1f, 1f)]
        float panSpeed;
        [SerializeField]
        OnCamMove onCamMove = new OnCamMove ();

        public float MinCamSize {
            get {
                return minCamSize;
            }
            set {
                // The value is floored at 1, and nothing checks that it stays below MaxCamSize.
                minCamSize = Mathf.Max (1, value);
            }
        }
        public float MaxCamSize {
            get {
                return maxCamSize;
            }
            set {
                maxCamSize = Mathf.Max (1, value);
            }
        }
        public float ZoomSpeed {
            get {
                return zoomSpeed;
            }
            set {
                zoomSpeed = value;
            }
        }
        public float PanSpeed {
            get {
                return panSpeed;
            }
            set {
                panSpeed = value;
            }
        }
        public OnCamMove OnCamMoveEvent {
            get {
                return onCamMove;
            }
        }

        Camera cam;
        Vector3 oldMousePos;
        Vector3 initialCamPos;
        bool hasCamMoved;
        float Zoom {
            get {
                return cam.orthographicSize;
            }
            set {
                // The clamp applies only when a zoom is written, so changing the min or max later
                // leaves the current size alone until the next scroll.
                cam.orthographicSize = Mathf.Clamp (value, minCamSize, maxCamSize);
            }
        }
        /// <summary>
        /// Gives the current size as a fraction of the maximum, e.g. size 50 with max 100 gives
        /// 0.5, so panning and zooming scale with how far out the view is.
        /// </summary>
        float ZoomFactor {
            get {
                return Zoom / maxCamSize;
            }
        }

        private void Start () {
            cam = Camera.main;
        }
        void Update () {
            hasCamMoved = false;

            // Because this is an else-if chain, scrolling is ignored while the middle button is
            // held.
            if (Input.GetMouseButtonDown (2)) {
                oldMousePos = Input.mousePosition;
                initialCamPos = cam.transform.position;
            }
            else if (Input.GetMouseButton (2)) {
                // Dragging moves the view opposite to the mouse. Example: size 50, max 100,
                // panSpeed 0.5, mouse +100 px in x gives 100 × -0.5 × 0.5 = -25 world units.
                Vector3 mouseDelta = (Input.mousePosition - oldMousePos) * -ZoomFactor * panSpeed;
                // Each frame's offset is applied to the position saved on press rather than
                // accumulated, and z is pinned at -100.
                cam.transform.position = new Vector3 (initialCamPos.x + mouseDelta.x, initialCamPos.y + mouseDelta.y, -100);
                hasCamMoved = true;
            }
            else if (Input.mouseScrollDelta.y != 0f) {
                // Example: size 10, max 100 gives factor 0.1, plus 0.1 makes 0.2; one scroll notch
                // at zoomSpeed 5 subtracts 1, giving 9. The +0.1 keeps zoom moving when the factor
                // is near zero.
                Zoom -= Input.mouseScrollDelta.y * zoomSpeed * (ZoomFactor + 0.1f);
                hasCamMoved = true;
            }

            if (hasCamMoved) {
                onCamMove.Invoke (cam.transform.position.x, cam.transform.position.y, Zoom);
            }
        }
    }
}
