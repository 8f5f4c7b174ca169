// Stand-in for the Unity engine: mouse and keyboard input, fed by the host through its setters.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        Mouse0 = 323,
        Mouse1 = 324
    }

    public static class Input
    {
        private static readonly HashSet<int> buttonsDown = new HashSet<int>();
        private static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static Vector3 mousePosition { get; set; }

        public static bool GetMouseButtonDown(int button)
        {
            return buttonsDown.Contains(button);
        }

        public static bool GetKey(KeyCode key)
        {
            return keys.Contains(key);
        }

        public static float GetAxis(string axisName)
        {
            return axes.TryGetValue(axisName, out float value) ? value : 0;
        }

        // The stand-in's own setters: a button press and the axes last for the next frame only,
        // a key stays held until released.
        public static void SetMouseButtonDown(int button)
        {
            buttonsDown.Add(button);
        }

        public static void SetKey(KeyCode key, bool held)
        {
            if (held)
            {
                keys.Add(key);
            }
            else
            {
                keys.Remove(key);
            }
        }

        public static void SetAxis(string axisName, float value)
        {
            axes[axisName] = value;
        }

        internal static void EndFrame()
        {
            buttonsDown.Clear();
            axes.Clear();
        }
    }
}
