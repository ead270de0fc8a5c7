// Stands in for Unity's engine: keys, virtual buttons and axes, as the host presses and sets them.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), heldLastFrame = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        static readonly HashSet<string> buttons = new HashSet<string>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        /// <summary>True only in the frame the key went down.</summary>
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetButton(string buttonName) { return buttons.Contains(buttonName); }
        public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0; }
        public static float GetAxisRaw(string axisName) { return GetAxis(axisName); }

        /// <summary>Not part of Unity's API: the host presses or releases a key, a virtual button or sets an axis.</summary>
        public static void SetKey(KeyCode key, bool pressed)
        {
            if (pressed) held.Add(key);
            else held.Remove(key);
            // Released between frames, so the next press goes down again.
            if (!pressed) heldLastFrame.Remove(key);
        }
        public static void SetButton(string buttonName, bool pressed) { if (pressed) buttons.Add(buttonName); else buttons.Remove(buttonName); }
        public static void SetAxis(string axisName, float value) { axes[axisName] = value; }

        internal static void NewFrame()
        {
            down.Clear();
            foreach (KeyCode k in held) if (!heldLastFrame.Contains(k)) down.Add(k);
            heldLastFrame.Clear();
            heldLastFrame.UnionWith(held);
        }

        internal static void Reset()
        {
            held.Clear(); heldLastFrame.Clear(); down.Clear(); buttons.Clear(); axes.Clear();
        }
    }
}
