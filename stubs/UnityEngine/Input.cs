// Stand-in for the Unity engine's Input: the host or a test sets a key or a touch for the next
// frame; it is cleared when that frame ends.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { None, S, I, Y, Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha9, Escape }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        private static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        private static readonly List<Touch> frameTouches = new List<Touch>();
        private static readonly List<Touch> nextTouches = new List<Touch>();

        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
        public static int touchCount { get { return frameTouches.Count; } }
        public static Touch[] touches { get { return frameTouches.ToArray(); } }

        /// <summary>A key pressed on the next frame.</summary>
        public static void PressKey(KeyCode key) { keysDown.Add(key); }

        /// <summary>A touch at (x, y) that begins on the next frame and ends on the one after.</summary>
        public static void Tap(float x, float y)
        {
            Vector2 at = new Vector2(x, y);
            frameTouches.Add(new Touch { position = at, phase = TouchPhase.Began });
            nextTouches.Add(new Touch { position = at, phase = TouchPhase.Ended });
        }

        internal static void EndFrame()
        {
            keysDown.Clear();
            frameTouches.Clear();
            frameTouches.AddRange(nextTouches);
            nextTouches.Clear();
        }
    }
}
