// Stand-in for More Effective Coroutines (MovementEffects): IEnumerator<float> coroutines that run
// on the game clock after the engine's own. A yielded time makes the coroutine wait until then
// (Timing.WaitForSeconds gives now plus the wait); any earlier value waits one frame.
using System.Collections.Generic;
using UnityEngine;

namespace MovementEffects
{
    public enum Segment { Update, FixedUpdate, LateUpdate, RealtimeUpdate }

    /// <summary>
    /// Carries nothing, so a handle identifies no coroutine.
    /// </summary>
    public struct CoroutineHandle { }

    public static class Timing
    {
        private class Routine
        {
            public IEnumerator<float> body;
            public string tag;
            public float resumeAt;
            public bool paused, done;
        }

        private static readonly List<Routine> routines = new List<Routine>();

        public static float LocalTime { get { return Time.time; } }
        public static float DeltaTime { get { return Time.deltaTime; } }

        static Timing()
        {
            GameLoop.afterCoroutines.Insert(0, Tick);
            GameLoop.resets.Add(routines.Clear);
        }

        public static CoroutineHandle RunCoroutine(IEnumerator<float> coroutine) { return RunCoroutine(coroutine, Segment.Update, null); }

        public static CoroutineHandle RunCoroutine(IEnumerator<float> coroutine, string tag) { return RunCoroutine(coroutine, Segment.Update, tag); }

        /// <summary>
        /// segment is ignored: every coroutine steps in the same tick on Time.time, so FixedUpdate,
        /// LateUpdate and RealtimeUpdate ones do not run in their own loop, and RealtimeUpdate does
        /// not use unscaled time as MEC does.
        /// </summary>
        public static CoroutineHandle RunCoroutine(IEnumerator<float> coroutine, Segment segment, string tag)
        {
            Routine r = new Routine { body = coroutine, tag = tag };
            routines.Add(r);
            Step(r);
            return new CoroutineHandle();
        }

        public static float WaitForSeconds(float waitTime) { return LocalTime + waitTime; }

        private static void Step(Routine r)
        {
            if (!r.body.MoveNext()) { r.done = true; return; }
            float at = r.body.Current;
            r.resumeAt = at > LocalTime ? at - 0.0001f : LocalTime + 0.0001f;
        }

        private static void Tick()
        {
            foreach (Routine r in routines.ToArray())
                if (!r.done && !r.paused && r.resumeAt <= LocalTime) GameLoop.Guard(() => { try { Step(r); } catch { r.done = true; throw; } });
            routines.RemoveAll(r => r.done);
        }

        /// <summary>Ends the coroutines with the tag (all of them for null).</summary>
        public static int KillCoroutines(string tag)
        {
            int n = 0;
            foreach (Routine r in routines) if (!r.done && (tag == null || r.tag == tag)) { r.done = true; n++; }
            return n;
        }

        public static int PauseCoroutines(string tag) { return SetPaused(tag, true); }
        public static int ResumeCoroutines(string tag) { return SetPaused(tag, false); }

        private static int SetPaused(string tag, bool paused)
        {
            int n = 0;
            foreach (Routine r in routines) if (r.tag == tag) { r.paused = paused; n++; }
            return n;
        }
    }
}
