// Stands in for Unity's Input: the mouse, keys, axes and touches as settable state (the player stand-in and tests set it); "Down"/"Up" hold for the frame after the change.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase
    {
        Began = 0,
        Moved = 1,
        Stationary = 2,
        Ended = 3,
        Canceled = 4
    }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Tab = 9,
        Return = 13,
        Escape = 27,
        Space = 32,
        Alpha0 = 48, Alpha1 = 49, Alpha2 = 50, Alpha3 = 51, Alpha4 = 52, Alpha5 = 53, Alpha6 = 54, Alpha7 = 55, Alpha8 = 56, Alpha9 = 57,
        A = 97, B = 98, C = 99, D = 100, E = 101, F = 102, G = 103, H = 104, I = 105, J = 106, K = 107, L = 108, M = 109,
        N = 110, O = 111, P = 112, Q = 113, R = 114, S = 115, T = 116, U = 117, V = 118, W = 119, X = 120, Y = 121, Z = 122,
        Keypad0 = 256, Keypad1 = 257, Keypad2 = 258, Keypad3 = 259, Keypad4 = 260, Keypad5 = 261, Keypad6 = 262, Keypad7 = 263, Keypad8 = 264, Keypad9 = 265,
        UpArrow = 273,
        DownArrow = 274,
        RightArrow = 275,
        LeftArrow = 276,
        Mouse0 = 323,
        Mouse1 = 324,
        Mouse2 = 325
    }

    public static class Input
    {
        private static readonly bool[] s_Mouse = new bool[3];
        private static readonly bool[] s_MousePrev = new bool[3];
        private static readonly HashSet<KeyCode> s_Keys = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> s_KeysPrev = new HashSet<KeyCode>();
        private static readonly Dictionary<string, float> s_Axes = new Dictionary<string, float>();
        private static Touch[] s_Touches = new Touch[0];

        public static Vector3 mousePosition { get; private set; }

        public static bool GetMouseButton(int button) { return s_Mouse[button]; }

        public static bool GetKey(KeyCode key) { return s_Keys.Contains(key); }

        public static float GetAxis(string axisName)
        {
            return s_Axes.TryGetValue(axisName, out float v) ? v : 0f;
        }

        public static int touchCount { get { return s_Touches.Length; } }
        public static Touch[] touches { get { return (Touch[])s_Touches.Clone(); } }

        public static Touch GetTouch(int index) { return s_Touches[index]; }

        // ---- setters for the player stand-in and the tests ----

        public static void SetMouse(Vector3 position, bool down) { SetMouse(position, down, 0); }

        public static void SetMouse(Vector3 position, bool down, int button)
        {
            mousePosition = position;
            s_Mouse[button] = down;
        }




        // End of a frame: this frame's state becomes the one the next "Down"/"Up" compare with.
        internal static void EndFrame()
        {
            for (int i = 0; i < s_Mouse.Length; i++) s_MousePrev[i] = s_Mouse[i];
            s_KeysPrev.Clear();
            s_KeysPrev.UnionWith(s_Keys);
        }

        internal static void ResetState()
        {
            for (int i = 0; i < s_Mouse.Length; i++) s_Mouse[i] = s_MousePrev[i] = false;
            s_Keys.Clear();
            s_KeysPrev.Clear();
            s_Axes.Clear();
            s_Touches = new Touch[0];
            mousePosition = Vector3.zero;
        }
    }
}
