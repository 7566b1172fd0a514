// Stand-in for Unity's Input and KeyCode (UnityEngine): reads the state that Engine sets.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        private static readonly HashSet<KeyCode> Held = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> Down = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> Up = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> NextDown = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> NextUp = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> Pressed = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> ReleaseAfter = new HashSet<KeyCode>();

        public static Vector3 mousePosition
        {
            get { return Engine.MousePosition; }
        }

        public static bool anyKeyDown
        {
            get { return Down.Count > 0; }
        }

        public static bool anyKey
        {
            get { return Held.Count > 0; }
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return Down.Contains(key);
        }

        public static bool GetKey(KeyCode key)
        {
            return Held.Contains(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return Up.Contains(key);
        }

        public static bool GetMouseButtonDown(int button)
        {
            return Down.Contains(KeyCode.Mouse0 + button);
        }

        public static bool GetMouseButton(int button)
        {
            return Held.Contains(KeyCode.Mouse0 + button);
        }

        public static bool GetMouseButtonUp(int button)
        {
            return Up.Contains(KeyCode.Mouse0 + button);
        }

        private static float _scroll;
        private static float _nextScroll;

        /// <summary>"Mouse ScrollWheel" gives the wheel turned this frame; other axes stay 0.</summary>
        public static float GetAxis(string axisName)
        {
            // Any other axis name gives 0 in this stub, where Unity reads the axes set up in the
            // Input Manager (such as "Horizontal") and throws an ArgumentException for a name that
            // is not set up.
            return axisName == "Mouse ScrollWheel" ? _scroll : 0f;
        }

        internal static void Scroll(float delta)
        {
            _nextScroll = delta;
        }

        internal static void Press(KeyCode key)
        {
            NextDown.Add(key);
            Pressed.Add(key);
        }

        internal static void Hold(KeyCode key)
        {
            NextDown.Add(key);
        }

        internal static void Release(KeyCode key)
        {
            NextUp.Add(key);
        }

        // Called at the start of each frame: what was asked since the last frame happens now.
        internal static void BeginFrame()
        {
            _scroll = _nextScroll;
            _nextScroll = 0;
            Down.Clear();
            Up.Clear();
            foreach (KeyCode key in ReleaseAfter)
            {
                Held.Remove(key);
                Up.Add(key);
            }
            ReleaseAfter.Clear();
            foreach (KeyCode key in NextDown)
            {
                Down.Add(key);
                Held.Add(key);
            }
            foreach (KeyCode key in NextUp)
            {
                if (Held.Remove(key))
                {
                    Up.Add(key);
                }
            }
            NextDown.Clear();
            NextUp.Clear();
            foreach (KeyCode key in Pressed)
            {
                ReleaseAfter.Add(key);
            }
            Pressed.Clear();
        }

        internal static void ResetState()
        {
            _scroll = _nextScroll = 0;
            Held.Clear();
            Down.Clear();
            Up.Clear();
            NextDown.Clear();
            NextUp.Clear();
            Pressed.Clear();
            ReleaseAfter.Clear();
        }
    }

    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Tab = 9,
        Return = 13,
        Escape = 27,
        Space = 32,
        Alpha0 = 48,
        Alpha1 = 49,
        Alpha2 = 50,
        Alpha3 = 51,
        Alpha4 = 52,
        Alpha5 = 53,
        Alpha6 = 54,
        Alpha7 = 55,
        Alpha8 = 56,
        Alpha9 = 57,
        A = 97,
        B = 98,
        C = 99,
        D = 100,
        E = 101,
        F = 102,
        G = 103,
        H = 104,
        I = 105,
        J = 106,
        K = 107,
        L = 108,
        M = 109,
        N = 110,
        O = 111,
        P = 112,
        Q = 113,
        R = 114,
        S = 115,
        T = 116,
        U = 117,
        V = 118,
        W = 119,
        X = 120,
        Y = 121,
        Z = 122,
        UpArrow = 273,
        DownArrow = 274,
        RightArrow = 275,
        LeftArrow = 276,
        Delete = 127,
        Equals = 61,
        Minus = 45,
        PageUp = 280,
        PageDown = 281,
        RightShift = 303,
        LeftShift = 304,
        LeftControl = 306,
        Mouse0 = 323,
        Mouse1 = 324,
        Mouse2 = 325
    }
}
