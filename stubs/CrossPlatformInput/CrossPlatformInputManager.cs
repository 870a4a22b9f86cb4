// Stand-in for the CrossPlatformInput part of Unity Standard Assets.
using System.Collections.Generic;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static float GetAxis(string name)
        {
            float value;
            return axes.TryGetValue(name, out value) ? value : 0f;
        }

        // The on-screen joystick (the host) sets its axes here.
        public static void SetAxis(string name, float value) { axes[name] = value; }
    }
}
