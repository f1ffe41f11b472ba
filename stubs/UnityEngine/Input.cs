// Stand-in for UnityEngine.Input (outside code, not in the repository).
// Fed by the host: SetMousePosition, PressKey (the key is down for the next frame only) and ClickMouse (the button
// goes down in the next frame and up in the one after).
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        private static Vector3 sMousePosition;
        private static List<KeyCode> sKeysDown = new List<KeyCode>();
        private static List<KeyCode> sKeysQueued = new List<KeyCode>();
        private static List<int> sButtonsHeld = new List<int>();
        private static List<int> sButtonsDown = new List<int>();
        private static List<int> sButtonsUp = new List<int>();
        private static List<int> sClicksQueued = new List<int>();
        private static List<int> sReleasesQueued = new List<int>();

        public static void SetMousePosition(float x, float y)
        {
            sMousePosition = new Vector3(x, y, 0f);
        }

        public static void PressKey(KeyCode key)
        {
            sKeysQueued.Add(key);
        }

        public static void ClickMouse(int button)
        {
            sClicksQueued.Add(button);
        }

        public static Vector3 mousePosition
        {
            get { return sMousePosition; }
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return sKeysDown.Contains(key);
        }

        public static bool GetMouseButtonDown(int button)
        {
            return sButtonsDown.Contains(button);
        }

        public static bool GetMouseButtonUp(int button)
        {
            return sButtonsUp.Contains(button);
        }

        // A key or mouse button is held this frame.
        public static bool anyKey
        {
            // Unity keeps anyKey true for as long as a key is held; here a key counts only in the
            // one frame that PressKey gives it, and a clicked button counts in its down frame but
            // not in the frame it goes up.
            get { return sKeysDown.Count > 0 || sButtonsHeld.Count > 0; }
        }

        internal static void Reset()
        {
            sMousePosition = Vector3.zero;
            sKeysDown.Clear();
            sKeysQueued.Clear();
            sButtonsHeld.Clear();
            sButtonsDown.Clear();
            sButtonsUp.Clear();
            sClicksQueued.Clear();
            sReleasesQueued.Clear();
        }

        internal static void BeginFrame()
        {
            sKeysDown.AddRange(sKeysQueued);
            sKeysQueued.Clear();
            foreach (int b in sReleasesQueued)
            {
                sButtonsUp.Add(b);
                sButtonsHeld.Remove(b);
            }
            sReleasesQueued.Clear();
            foreach (int b in sClicksQueued)
            {
                sButtonsDown.Add(b);
                sButtonsHeld.Add(b);
                sReleasesQueued.Add(b);
            }
            sClicksQueued.Clear();
        }

        internal static void EndFrame()
        {
            sKeysDown.Clear();
            sButtonsDown.Clear();
            sButtonsUp.Clear();
        }
    }
}
