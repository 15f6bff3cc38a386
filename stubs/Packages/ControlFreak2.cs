// Stand-in for the touch-controls package: an axis reads the value the start program set for it
// (0 until then).
using UnityEngine;

namespace ControlFreak2
{
    public static class CF2Input
    {
        public static float GetAxis(string axisName) { return Engine.axes.TryGetValue(axisName, out float v) ? v : 0f; }
    }
}

namespace ControlFreak2.Internal { }
namespace ControlFreak2.Demos { }
