// Stand-in for the Unity engine's Input: the host or a test sets a key for the next frame, or a
// touch that begins on the next frame and ends after it has been held.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode { None, S, I, Y, Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha9, Escape }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        private static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        private static readonly List<(int frame, Touch touch)> scheduled = new List<(int, Touch)>();

        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
        public static int touchCount { get { return touches.Length; } }
        public static Touch[] touches { get { return scheduled.Where(t => t.frame == Time.frameCount).Select(t => t.touch).ToArray(); } }

        /// <summary>A key pressed on the next frame.</summary>
        public static void PressKey(KeyCode key) { keysDown.Add(key); }

        /// <summary>A touch at (x, y) that begins on the next frame and ends when it has been held for
        /// the given seconds (one frame at the least).</summary>
        public static void Tap(float x, float y, float holdSeconds = 0f)
        {
            Vector2 at = new Vector2(x, y);
            int begin = Time.frameCount + 1;
            int hold = System.Math.Max(1, Mathf.CeilToInt(holdSeconds / GameLoop.FrameTime - 0.0001f));
            scheduled.Add((begin, new Touch { position = at, phase = TouchPhase.Began }));
            scheduled.Add((begin + hold, new Touch { position = at, phase = TouchPhase.Ended }));
        }

        internal static void EndFrame()
        {
            keysDown.Clear();
            scheduled.RemoveAll(t => t.frame <= Time.frameCount);
        }
    }
}
