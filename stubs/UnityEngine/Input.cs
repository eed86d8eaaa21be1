// Stands in for Unity's engine: Input, fed by Host.Click and Host.Key.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        internal static readonly Queue<Vector3> clicks = new Queue<Vector3>();
        internal static readonly HashSet<KeyCode> pendingKeys = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static bool down, up, held;

        public static Vector3 mousePosition { get; private set; }
        /// <summary>
        /// Only button 0 ever reports a press in this stub, so any other button gives false, unlike
        /// Unity, which also reports buttons 1 and 2.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);

        /// <summary>A queued click goes down in one frame and up in the next.</summary>
        internal static void NextFrame()
        {
            down = up = false;
            keysDown.Clear();
            keysDown.UnionWith(pendingKeys);
            pendingKeys.Clear();
            if (held) { held = false; up = true; }
            else if (clicks.Count > 0) { mousePosition = clicks.Dequeue(); down = held = true; }
        }

        internal static void Reset()
        {
            clicks.Clear(); pendingKeys.Clear(); keysDown.Clear();
            down = up = held = false;
            mousePosition = Vector3.zero;
        }
    }
}
