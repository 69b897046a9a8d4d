// Stand-in for Unity's UnityEngine.Input and KeyCode: no keyboard, mouse or touch, so nothing is ever pressed.
namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0, Escape = 27, Space = 32,
        F1 = 282, F2 = 283, F3 = 284, F4 = 285, F6 = 287, F7 = 288, F8 = 289, F9 = 290, F10 = 291, F11 = 292
    }

    public static class Input
    {
        public static Vector3 mousePosition { get { return Vector3.zero; } }

        public static bool GetKeyDown(KeyCode key) { return false; }
        public static bool GetKeyUp(KeyCode key) { return false; }
        public static bool GetMouseButton(int button) { return false; }
        public static bool GetMouseButtonDown(int button) { return false; }
    }
}
