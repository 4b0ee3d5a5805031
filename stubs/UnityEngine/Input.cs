// Stand-in for the engine's Input: the host sets the device state (tilt, keys, pointer) between frames.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        static bool mouseWanted;
        static bool mouseHeld;
        static bool mouseWasHeld;

        public static Vector3 acceleration { get; set; }

        public static Vector3 mousePosition { get; private set; }

        // Host: the key is down during the next frame.
        public static void pressKey(KeyCode key)
        {
            pressed.Add(key);
        }

        // Host: the pointer's button state and position from the next frame on.
        public static void setMouse(bool down, Vector3 position)
        {
            mouseWanted = down;
            mousePosition = position;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return down.Contains(key);
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && mouseHeld && !mouseWasHeld;
        }

        public static bool GetMouseButton(int button)
        {
            return button == 0 && mouseHeld;
        }

        internal static void beginFrame()
        {
            down.UnionWith(pressed);
            pressed.Clear();
            mouseWasHeld = mouseHeld;
            mouseHeld = mouseWanted;
        }

        internal static void endFrame()
        {
            down.Clear();
        }

        internal static void clear()
        {
            pressed.Clear();
            down.Clear();
            mouseWanted = mouseHeld = mouseWasHeld = false;
            acceleration = Vector3.zero;
            mousePosition = Vector3.zero;
        }
    }
}
