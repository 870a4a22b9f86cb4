// Stand-in for Unity's input: mouse and touches are plain state that the host sets each frame.
namespace UnityEngine
{

    public struct Touch
    {
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
    }

    public static class Input
    {
        public static Vector3 mousePosition { get; set; }
        public static readonly bool[] mouseButtonDown = new bool[3];
        public static readonly bool[] mouseButtonUp = new bool[3];
        /// <summary>
        /// This stays true until the host clears it; in Unity it lasts one frame.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return mouseButtonDown[button]; }
        public static bool GetMouseButtonUp(int button) { return mouseButtonUp[button]; }

        public static Touch[] touches { get; set; } = new Touch[0];
        public static int touchCount { get { return touches.Length; } }
        public static Touch GetTouch(int index) { return touches[index]; }
    }
}
