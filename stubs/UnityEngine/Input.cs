// Stand-in for Unity's Input: the mouse and keys read a state that the host sets
// (StandIn.Host.SetMouse, SetKey). "Down" and "Up" hold for the first frame after a change.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0,
        Escape = 27
    }

    public class Input
    {
        internal static Vector3 mouse_position;
        internal static readonly bool[] buttons = new bool[3], buttons_before = new bool[3];
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), keys_before = new HashSet<KeyCode>();

        public static Vector3 mousePosition
        {
            get { return mouse_position; }
        }

        public static bool GetMouseButton(int button)
        {
            return buttons[button];
        }

        public static bool GetMouseButtonDown(int button)
        {
            return buttons[button] && !buttons_before[button];
        }

        public static bool GetMouseButtonUp(int button)
        {
            return !buttons[button] && buttons_before[button];
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return keys.Contains(key) && !keys_before.Contains(key);
        }

        internal static void EndFrame()
        {
            buttons.CopyTo(buttons_before, 0);
            keys_before.Clear();
            keys_before.UnionWith(keys);
        }

        internal static void Reset()
        {
            mouse_position = Vector3.zero;
            System.Array.Clear(buttons);
            System.Array.Clear(buttons_before);
            keys.Clear();
            keys_before.Clear();
        }

        /// <summary>
        /// The phone is held in landscape.
        /// </summary>
        public static DeviceOrientation deviceOrientation
        {
            get { return DeviceOrientation.LandscapeLeft; }
        }
    }
}
