// Stand-in for Unity's Input (no Unity on this machine): keys, mouse, axes and buttons fed by the host.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Members here are numbered in declaration order, unlike Unity's KeyCode, whose values follow
    /// character codes, so casts between KeyCode and int give other numbers.
    /// </summary>
    public enum KeyCode
    {
        None, Backspace, Tab, Return, Escape, Space, Delete,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow, DownArrow, RightArrow, LeftArrow, LeftShift, RightShift, LeftControl, RightControl,
        Mouse0, Mouse1, Mouse2
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>(), pressed = new HashSet<KeyCode>();
        static readonly bool[] mouse = new bool[3], mouseDown = new bool[3], mouseUp = new bool[3];
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly Dictionary<string, bool> buttons = new Dictionary<string, bool>();
        public static Vector3 mousePosition { get; private set; }
        public static bool simulateMouseWithTouches = true;

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
        public static bool GetMouseButton(int button) { return mouse[button]; }
        public static bool GetMouseButtonDown(int button) { return mouseDown[button]; }
        /// <summary>
        /// An axis never set reads 0 here, and a button never set reads false in GetButton below,
        /// unlike Unity, which throws for an axis or button not set up in the Input Manager; set
        /// axis values also come back unsmoothed.
        /// </summary>
        public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out var v) ? v : 0f; }
        public static bool GetButton(string buttonName) { return buttons.TryGetValue(buttonName, out var v) && v; }

        // Host side: a key pressed for the next frame only (down and held that frame).
        public static void PressKey(KeyCode key) { SetKey(key, true); pressed.Add(key); }
        public static void SetKey(KeyCode key, bool isDown)
        {
            if (isDown && held.Add(key)) down.Add(key);
            else if (!isDown && held.Remove(key)) up.Add(key);
        }
        public static void SetMouseButton(int button, bool isDown)
        {
            if (isDown && !mouse[button]) mouseDown[button] = true;
            if (!isDown && mouse[button]) mouseUp[button] = true;
            mouse[button] = isDown;
        }
        public static void SetMousePosition(Vector3 position) { mousePosition = position; }
        public static void SetAxis(string axisName, float value) { axes[axisName] = value; }
        public static void SetButton(string buttonName, bool isDown) { buttons[buttonName] = isDown; }

        internal static void EndFrame()
        {
            down.Clear(); up.Clear();
            for (int i = 0; i < 3; i++) mouseDown[i] = mouseUp[i] = false;
            foreach (var k in pressed) SetKey(k, false);
            pressed.Clear();
        }

        internal static void Reset()
        {
            held.Clear(); down.Clear(); up.Clear(); pressed.Clear(); axes.Clear(); buttons.Clear();
            for (int i = 0; i < 3; i++) mouse[i] = mouseDown[i] = mouseUp[i] = false;
            mousePosition = Vector3.zero;
        }
    }
}
