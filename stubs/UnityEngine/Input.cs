// Stand-in for the Unity engine: keyboard, axes and pointer, set from outside by the start and the
// tests in place of a device.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { Space = 32, P = 112 }

    public static class Input
    {
        static readonly Dictionary<string, float> _axes = new Dictionary<string, float>();
        static readonly HashSet<KeyCode> _held = new HashSet<KeyCode>(), _pressed = new HashSet<KeyCode>(), _down = new HashSet<KeyCode>();

        /// <summary>In world units here, not screen pixels.</summary>
        public static Vector3 mousePosition { get; set; }

        public static float GetAxis(string axisName) => _axes.TryGetValue(axisName, out float v) ? v : 0;
        public static bool GetKey(KeyCode key) => _held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => _down.Contains(key);

        public static void SetAxis(string axisName, float value) { _axes[axisName] = value; }

        public static void SetKey(KeyCode key, bool held)
        {
            if (held && _held.Add(key)) _pressed.Add(key);
            if (!held) _held.Remove(key);
        }

        internal static void BeginFrame()
        {
            _down.Clear();
            _down.UnionWith(_pressed);
            _pressed.Clear();
        }

        internal static void Reset()
        {
            _axes.Clear();
            _held.Clear();
            _pressed.Clear();
            _down.Clear();
            mousePosition = default;
        }
    }
}
