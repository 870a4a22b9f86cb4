// Stand-in for Unity's input: mouse and touches are plain state that the host sets each frame.
namespace UnityEngine
{
    public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        public static Vector3 mousePosition { get; set; }
        // Indexed by button (0 left, 1 right, 2 middle); the host clears the Down/Up flags after a frame.
        public static readonly bool[] mouseButtonHeld = new bool[3];
        public static readonly bool[] mouseButtonDown = new bool[3];
        public static readonly bool[] mouseButtonUp = new bool[3];
        public static bool GetMouseButton(int button) => mouseButtonHeld[button];
        public static bool GetMouseButtonDown(int button) => mouseButtonDown[button];
        public static bool GetMouseButtonUp(int button) => mouseButtonUp[button];

        public static Touch[] touches { get; set; } = new Touch[0];
        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];
    }
}
