// Stand-in for the Unity engine, not the engine: keys and axes that the host sets for each frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { Alpha1, Alpha2, Alpha3, Alpha4, E, R, Space, Mouse0 }

    public static class Input
    {
        static HashSet<KeyCode> held = new HashSet<KeyCode>(), last = new HashSet<KeyCode>();
        static Dictionary<string, float> axes = new Dictionary<string, float>();

        /// <summary>Host: the keys held and the axes ("Vertical", "Mouse X", ...) for the frames to come.</summary>
        public static void Set(IEnumerable<KeyCode> keys, Dictionary<string, float> axisValues)
        {
            held = new HashSet<KeyCode>(keys);
            axes = axisValues;
        }

        internal static void NextFrame() => last = new HashSet<KeyCode>(held);

        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var v) ? v : 0;

        public static bool GetKey(KeyCode key) => held.Contains(key);

        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !last.Contains(key);

        public static bool GetKeyUp(KeyCode key) => !held.Contains(key) && last.Contains(key);
    }
}
