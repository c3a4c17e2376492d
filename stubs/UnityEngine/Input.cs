// Stand-in for UnityEngine's Input (Unity engine, not rebuilt): the host presses keys with PressKey; a key is down for the next frame. The host moves the pointer (mouse button 0) with MovePointer, from the next frame. Axes (GetAxis) hold what the host sets with SetAxis.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0,
        Escape = 27
    }

    public static class Input
    {
        private static readonly HashSet<KeyCode> s_Pressed = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> s_Down = new HashSet<KeyCode>();
        private static readonly Dictionary<string, float> s_Axes = new Dictionary<string, float>();
        private static Vector3 s_NextPointer;
        private static bool s_NextButton;
        private static bool s_Button;
        private static bool s_ButtonDown;
        private static bool s_ButtonUp;

        public static Vector3 mousePosition { get; private set; }

        public static bool GetMouseButtonDown(int button) => button == 0 && s_ButtonDown;
        public static bool GetMouseButtonUp(int button) => button == 0 && s_ButtonUp;

        /// <summary>Host API: the pointer is at the screen position, pressed or not, from the next frame.</summary>
        public static void MovePointer(Vector3 position, bool pressed) => (s_NextPointer, s_NextButton) = (position, pressed);

        public static float GetAxis(string axisName) => s_Axes.TryGetValue(axisName, out var value) ? value : 0f;

        /// <summary>Host API: the axis holds the value until it is set again.</summary>
        public static void SetAxis(string axisName, float value) => s_Axes[axisName] = value;

        public static bool GetKeyDown(KeyCode key) => s_Down.Contains(key);

        /// <summary>Host API: the key counts as pressed down during the next frame.</summary>
        public static void PressKey(KeyCode key) => s_Pressed.Add(key);

        internal static void BeginFrame()
        {
            s_Down.Clear();
            s_Down.UnionWith(s_Pressed);
            s_Pressed.Clear();
            mousePosition = s_NextPointer;
            s_ButtonDown = s_NextButton && !s_Button;
            s_ButtonUp = !s_NextButton && s_Button;
            s_Button = s_NextButton;
        }
    }
}
