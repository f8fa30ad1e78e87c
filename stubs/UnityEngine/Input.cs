// Stand-in for UnityEngine.Input: keys, buttons, axes, mouse, touches and acceleration, all set by
// the host (Player or test) between frames. A key's Down or Up holds only in the next frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static readonly HashSet<string> held = new HashSet<string>(), pressed = new HashSet<string>(), released = new HashSet<string>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly List<Touch> touchList = new List<Touch>();

        public static Vector3 mousePosition { get; private set; }
        public static Vector3 acceleration { get; set; }

        // ---- what the host sets ----

        internal static void Reset()
        {
            held.Clear();
            pressed.Clear();
            released.Clear();
            axes.Clear();
            touchList.Clear();
            mousePosition = Vector3.zero;
            acceleration = Vector3.zero;
        }

        /// A key or button by Unity's name ("b", "space", "Fire1"); mouse buttons are "mouse 0"….
        public static void SetKey(string name, bool down)
        {
            name = name.ToLowerInvariant();
            if (down && held.Add(name)) pressed.Add(name);
            if (!down && held.Remove(name)) released.Add(name);
        }

        public static void SetAxis(string name, float value) => axes[name] = value;

        public static void SetMouse(float x, float y, bool? down)
        {
            mousePosition = new Vector3(x, y, 0f);
            if (down.HasValue) SetKey("mouse 0", down.Value);
        }

        public static void SetTouch(int fingerId, float x, float y, TouchPhase phase)
        {
            var position = new Vector2(x, y);
            int index = touchList.FindIndex(t => t.fingerId == fingerId);
            Touch touch = index >= 0 ? touchList[index] : new Touch { fingerId = fingerId, position = position };
            touch.deltaPosition = position - touch.position;
            touch.position = position;
            touch.phase = phase;
            touch.deltaTime = Time.deltaTime;
            if (index >= 0) touchList[index] = touch;
            else touchList.Add(touch);
        }

        internal static void EndFrame()
        {
            pressed.Clear();
            released.Clear();
            touchList.RemoveAll(t => t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled);
            for (int i = 0; i < touchList.Count; i++)
            {
                Touch t = touchList[i];
                t.phase = TouchPhase.Stationary;
                t.deltaPosition = Vector2.zero;
                touchList[i] = t;
            }
        }

        // ---- what the scripts read ----

        static string Name(KeyCode key) => key.ToString().ToLowerInvariant();

        public static bool GetKeyDown(KeyCode key) => pressed.Contains(Name(key));
        /// <summary>
        /// Button names are looked up as key names here, while Unity reads the virtual buttons set
        /// in its input manager.
        /// </summary>
        public static bool GetButtonDown(string buttonName) => pressed.Contains(buttonName.ToLowerInvariant());
        public static bool GetMouseButton(int button) => held.Contains("mouse " + button);
        public static bool GetMouseButtonDown(int button) => pressed.Contains("mouse " + button);
        public static bool GetMouseButtonUp(int button) => released.Contains("mouse " + button);
        /// <summary>
        /// An axis that was never set reads 0 here; Unity throws for an axis its input manager does
        /// not define.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0f;

        public static int touchCount => touchList.Count;
        public static Touch[] touches => touchList.ToArray();

        public static Touch GetTouch(int index) => touchList[index];
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public float deltaTime { get; set; }
        public TouchPhase phase { get; set; }
    }

    public enum TouchPhase
    {
        Began = 0,
        Moved = 1,
        Stationary = 2,
        Ended = 3,
        Canceled = 4
    }

    public enum KeyCode
    {
        B = 98,
        C = 99,
        V = 118,
        X = 120
    }
}
