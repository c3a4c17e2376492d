// Stand-in for UnityEngine's Input (Unity engine, not rebuilt): the host presses keys with PressKey; a key is down for the next frame.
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

        public static bool GetKeyDown(KeyCode key) => s_Down.Contains(key);

        /// <summary>Host API: the key counts as pressed down during the next frame.</summary>
        public static void PressKey(KeyCode key) => s_Pressed.Add(key);

        internal static void BeginFrame()
        {
            s_Down.Clear();
            s_Down.UnionWith(s_Pressed);
            s_Pressed.Clear();
        }
    }
}
