// Stand-in for UnityEngine.Input: the host queues key presses, pointer clicks, drags, mouse moves
// with the left or right button held, and wheel turns; a key pressed is down in the next frame
// (GetKeyDown), held for as many frames as asked (GetKey) and up in the frame after (GetKeyUp). A
// click goes where Unity's EventSystem sends it (see EventSystems).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
        RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306, RightAlt = 307, LeftAlt = 308,
        Mouse0 = 323, Mouse1 = 324, Mouse2 = 325
    }

    public partial struct Touch
    {
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
    }

    public static partial class Input
    {
        static readonly Dictionary<KeyCode, int> holdFrames = new Dictionary<KeyCode, int>();
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), held = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static readonly Queue<Action> pointerEvents = new Queue<Action>();
        static readonly Queue<(Vector2 position, bool pressed, int button)> mouseSteps = new Queue<(Vector2, bool, int)>();
        static bool mouseHeld, mouseWasHeld;
        static int mouseButton;
        static float scroll;

        public static Vector3 mousePosition { get; private set; }
        public static Vector2 mouseScrollDelta { get; private set; }
        public static int touchCount => 0;

        public static Touch GetTouch(int index) => throw new ArgumentException("Index out of bounds.");

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
        public static bool GetKey(string name) => GetKey(KeyFromName(name));
        public static bool GetKeyDown(string name) => GetKeyDown(KeyFromName(name));
        public static bool GetKeyUp(string name) => GetKeyUp(KeyFromName(name));

        public static bool GetMouseButton(int button) => button == mouseButton && mouseHeld;
        public static bool GetMouseButtonDown(int button) => button == mouseButton && mouseHeld && !mouseWasHeld;
        public static bool GetMouseButtonUp(int button) => button == mouseButton && !mouseHeld && mouseWasHeld;

        /// <summary>Unity's key names: "a", "1", "space", "escape", "left alt", ...</summary>
        static KeyCode KeyFromName(string name)
        {
            if (string.IsNullOrEmpty(name)) return KeyCode.None;
            if (name.Length == 1 && char.IsDigit(name[0])) return KeyCode.Alpha0 + (name[0] - '0');
            string compact = name.Replace(" ", string.Empty);
            if (Enum.TryParse(compact, true, out KeyCode key)) return key;
            if (name.EndsWith(" arrow") || name == "up" || name == "down" || name == "left" || name == "right")
                Enum.TryParse(name.Split(' ')[0] + "Arrow", true, out key);
            else throw new ArgumentException("Input Key named: " + name + " is unknown");
            return key;
        }

        // ------------------------------------------------------------ host side

        /// <summary>Host side: the key goes down in the next frame and stays held for that many frames.</summary>
        public static void PressKey(KeyCode key, int frames = 1)
        {
            holdFrames[key] = Math.Max(1, frames);
        }

        /// <summary>Host side: a pointer event delivered in the next frame, before Update.</summary>
        internal static void QueuePointerEvent(Action action) => pointerEvents.Enqueue(action);

        /// <summary>Host side: the mouse wheel turns that many notches (up is positive) in the next frame.</summary>
        public static void Scroll(float notches) => scroll += notches;

        /// <summary>Host side: the mouse moves to each position in turn, one a frame, with that button (0 left, 1 right) held down or not.</summary>
        public static void QueueMouse(Vector2 position, bool pressed, int button = 0) => mouseSteps.Enqueue((position, pressed, button));

        internal static void BeginFrame()
        {
            down.Clear();
            up.Clear();
            foreach (KeyCode key in held.ToArray())
            {
                if (holdFrames.TryGetValue(key, out int left) && left > 0) continue;
                held.Remove(key);
                up.Add(key);
            }
            foreach (KeyCode key in holdFrames.Keys.ToArray())
            {
                if (!held.Contains(key))
                {
                    held.Add(key);
                    down.Add(key);
                }
                if (--holdFrames[key] <= 0) holdFrames.Remove(key);
            }
            mouseWasHeld = mouseHeld;
            mouseScrollDelta = new Vector2(0f, scroll);
            scroll = 0f;
            if (mouseSteps.Count > 0)
            {
                var (position, pressed, button) = mouseSteps.Dequeue();
                mousePosition = position;
                mouseHeld = pressed;
                mouseButton = button;
            }
        }

        internal static void DispatchPointerEvents()
        {
            while (pointerEvents.Count > 0) pointerEvents.Dequeue()();
            EventSystems.EventSystem.SendMove();
        }

        internal static void ResetInput()
        {
            holdFrames.Clear();
            down.Clear();
            held.Clear();
            up.Clear();
            pointerEvents.Clear();
            mouseSteps.Clear();
            mouseHeld = mouseWasHeld = false;
            mouseButton = 0;
            scroll = 0f;
            mousePosition = Vector3.zero;
            EventSystems.EventSystem.selected = null;
        }
    }
}
