// Stand-in for the Standard Assets' CrossPlatformInputManager: an axis reads what the touch
// joystick set for it (0 unset).
using System.Collections.Generic;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static float GetAxis(string name) => axes.TryGetValue(name, out float v) ? v : 0;
        public static void SetAxis(string name, float value) => axes[name] = value;
    }
}
