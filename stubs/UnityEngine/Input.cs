// Stand-in for the game engine's input: keys, the left mouse button, touches and the device's
// tilt, all fed by the start's events (Engine.PressKey, Click, Touch, Tilt).
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { None, Escape, F2, F4, F5, F6, F11, F12 }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        internal static readonly List<Touch> touches = new List<Touch>();
        internal static Vector2? click;
        internal static bool clickUsed;
        static Vector3 lastMouse;

        public static Vector3 acceleration { get; internal set; }
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKey(KeyCode key) => down.Contains(key);
        public static bool GetMouseButton(int button) => button == 0 && click.HasValue;
        public static int touchCount => touches.Count;

        // An index with no touch gives a default Touch.
        public static Touch GetTouch(int index) => index < touches.Count ? touches[index] : default;

        // Origin bottom left.
        public static Vector3 mousePosition =>
            click.HasValue ? lastMouse = new Vector3(click.Value.x, Screen.height - click.Value.y, 0) : lastMouse;

        internal static void EndFrame()
        {
            down.Clear();
            click = null;
            clickUsed = false;
            touches.RemoveAll(t => t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled);
            for (int i = 0; i < touches.Count; i++) touches[i] = new Touch { fingerId = touches[i].fingerId, position = touches[i].position, phase = TouchPhase.Stationary };
        }
    }
}
