/*
 * Empty MonoBehaviour with no fields or methods, so attaching it adds no behaviour.
 */
using UnityEngine;

namespace ZenreVia.MapTool {
    public class LineStripCmp : MonoBehaviour {
    }
}
