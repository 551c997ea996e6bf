// Part of the stand-in for the Unity engine: Input, touches, Screen; the state comes from EngineHost.Input.cs.
namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public enum KeyCode { Escape = 27, Home = 278, Menu = 319 }

    public struct Touch
    {
        public int fingerId { get; internal set; }
        public Vector2 position { get; internal set; }
        public TouchPhase phase { get; internal set; }
    }

    public struct AccelerationEvent
    {
        public Vector3 acceleration { get; internal set; }
        public float deltaTime { get; internal set; }
    }

    public static class Screen
    {
        /// <summary>
        /// The size is fixed at 640 by 960 whatever the device, where Unity reports the real screen
        /// or window size.
        /// </summary>
        public static int width { get { return 640; } }
        public static int height { get { return 960; } }
    }

    public static class Input
    {
        public static int touchCount { get { return EngineHost.frameTouches.Length; } }
        public static Touch[] touches { get { return (Touch[])EngineHost.frameTouches.Clone(); } }
        /// <summary>
        /// This is always empty, so code that reads tilt sees none.
        /// </summary>
        public static AccelerationEvent[] accelerationEvents { get { return new AccelerationEvent[0]; } }
        public static Vector3 mousePosition { get { return new Vector3(EngineHost.mousePos.x, EngineHost.mousePos.y, 0); } }
        public static bool GetMouseButton(int button) { return button == 0 && EngineHost.mouseHeld; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && EngineHost.mouseDown; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && EngineHost.mouseUp; }
        public static bool GetButton(string name) { return EngineHost.frameButtons.Contains(name); }
        public static bool GetButtonDown(string name) { return EngineHost.frameButtonsDown.Contains(name); }
        public static bool GetButtonUp(string name) { return EngineHost.frameButtonsUp.Contains(name); }
        public static float GetAxisRaw(string name) { float v; return EngineHost.axes.TryGetValue(name, out v) ? v : 0; }
        public static bool GetKey(KeyCode key) { return EngineHost.keysHeld.Contains(key); }
    }
}
