// Stand-in for Unity's engine: input that the host sets (mouse, touches, acceleration).
namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    public class Input
    {
        static readonly bool[] held = new bool[3], down = new bool[3], up = new bool[3];
        static Touch[] current = new Touch[0];

        public static Vector3 mousePosition { get; private set; }
        public static Vector3 acceleration { get; private set; }

        public static bool GetMouseButton(int button) { return held[button]; }
        public static bool GetMouseButtonDown(int button) { return down[button]; }
        public static bool GetMouseButtonUp(int button) { return up[button]; }

        public static Touch[] touches { get { return (Touch[])current.Clone(); } }
        public static int touchCount { get { return current.Length; } }
        public static Touch GetTouch(int index) { return current[index]; }

        // Host side.
        public static void SetMousePosition(Vector3 p) { mousePosition = p; }

        /// <summary>A change sets GetMouseButtonDown/Up for the next frame only.</summary>
        public static void SetMouseButton(int button, bool pressed)
        {
            if (pressed && !held[button]) down[button] = true;
            if (!pressed && held[button]) up[button] = true;
            held[button] = pressed;
        }

        /// <summary>The touches stay, with the phases given, until set again.</summary>
        public static void SetTouches(params Touch[] touches) { current = (Touch[])touches.Clone(); }
        public static void SetAcceleration(Vector3 a) { acceleration = a; }

        /// <summary>Called by PlayerLoop at the end of each frame.</summary>
        internal static void EndFrame()
        {
            System.Array.Clear(down, 0, down.Length);
            System.Array.Clear(up, 0, up.Length);
        }
    }
}
