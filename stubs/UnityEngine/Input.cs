// Stand-in for Unity's Input: mouse, axes and buttons, set by the host through the stand-in setters.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static readonly bool[] held = new bool[3];
        static readonly bool[] pressedSince = new bool[3], releasedSince = new bool[3];
        static readonly bool[] down = new bool[3], up = new bool[3];
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly HashSet<string> pressedButtons = new HashSet<string>();
        static HashSet<string> buttonsDown = new HashSet<string>();

        public static Vector3 mousePosition { get; private set; }

        public static bool GetMouseButton(int button) { return held[button]; }
        public static bool GetMouseButtonDown(int button) { return down[button]; }
        public static bool GetMouseButtonUp(int button) { return up[button]; }

        /// <summary>
        /// An axis that was never set reads 0 here; Unity throws an ArgumentException for an axis
        /// that is not set up in the Input Manager.
        /// </summary>
        public static float GetAxis(string axisName)
        {
            float v;
            return axes.TryGetValue(axisName, out v) ? v : 0f;
        }

        /// <summary>
        /// Any name is accepted and reads false until pressed; Unity throws for a button that is
        /// not defined in the Input Manager.
        /// </summary>
        public static bool GetButtonDown(string buttonName) { return buttonsDown.Contains(buttonName); }

        // --- stand-in setters ---

        public static void SetMousePosition(Vector3 position) { mousePosition = position; }

        /// <summary>GetMouseButtonDown/Up read true during the next frame (both, for a press and a
        /// release between two frames).</summary>
        public static void SetMouseButton(int button, bool isHeld)
        {
            if (held[button] == isHeld)
                return;
            held[button] = isHeld;
            if (isHeld)
                pressedSince[button] = true;
            else
                releasedSince[button] = true;
        }

        public static void SetAxis(string axisName, float value) { axes[axisName] = value; }

        /// <summary>GetButtonDown(name) reads true during the next frame only.</summary>
        public static void PressButton(string buttonName) { pressedButtons.Add(buttonName); }

        internal static void BeginFrame()
        {
            for (int i = 0; i < held.Length; i++)
            {
                down[i] = pressedSince[i];
                up[i] = releasedSince[i];
                pressedSince[i] = releasedSince[i] = false;
            }
            buttonsDown = new HashSet<string>(pressedButtons);
            pressedButtons.Clear();
        }

        internal static void Clear()
        {
            for (int i = 0; i < held.Length; i++)
                held[i] = pressedSince[i] = releasedSince[i] = down[i] = up[i] = false;
            axes.Clear();
            pressedButtons.Clear();
            buttonsDown.Clear();
            mousePosition = Vector3.zero;
        }
    }
}
