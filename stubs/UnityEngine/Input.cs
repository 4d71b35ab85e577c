// Stands in for Unity's Input: the pointer (mouse position and button), set by the player stand-in; no keys, axes or touches.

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
        Keypad3 = 259,
        Keypad4 = 260
    }

    public static class Input
    {
        private static readonly bool[] s_Mouse = new bool[3];

        public static Vector3 mousePosition { get; private set; }

        public static bool GetMouseButton(int button) { return s_Mouse[button]; }

        // No keyboard, axes or touches reach the stand-in: only the pointer, which the player stand-in sets.
        public static bool GetKey(KeyCode key) { return false; }

        public static float GetAxis(string axisName) { return 0f; }

        public static int touchCount { get { return 0; } }
        public static Touch[] touches { get { return new Touch[0]; } }

        public static Touch GetTouch(int index) { return touches[index]; }

        public static void SetMouse(Vector3 position, bool down)
        {
            mousePosition = position;
            s_Mouse[0] = down;
        }

        internal static void ResetState()
        {
            for (int i = 0; i < s_Mouse.Length; i++) s_Mouse[i] = false;
            mousePosition = Vector3.zero;
        }
    }
}
