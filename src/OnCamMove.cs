using UnityEngine.Events;

namespace ZenreVia.MapTool {
    /// <summary>
    /// Raised by CameraControl with the camera's x, y and orthographic size.
    /// </summary>
    [System.Serializable]
    public class OnCamMove : UnityEvent<float, float, float> { }
}
