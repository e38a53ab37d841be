// Stand-in for the Unity engine's player loop: the game clock in frames of 1/30 s. Each frame runs
// Start (once) and Update on every active behaviour, then LateUpdate, then the coroutines, then the
// per-frame work that other stand-ins register (MEC coroutines, tweens). The host and the tests
// drive it with Frame and Run.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class GameLoop
    {
        public const float FrameTime = 1f / 30f;

        internal static readonly List<Behaviour> behaviours = new List<Behaviour>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<(float at, Action call)> scheduled = new List<(float, Action)>();

        /// <summary>Per-frame work of other stand-ins, run after the coroutines: MEC coroutines first, then tweens.</summary>
        public static readonly List<Action> afterCoroutines = new List<Action>();

        /// <summary>Runs one frame of game time.</summary>
        public static void Frame()
        {
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.realtimeSinceStartup += FrameTime;
            Time.frameCount++;
            SceneManager.inFrame = true;
            try
            {
                Behaviour[] live = behaviours.ToArray();
                foreach (Behaviour b in live)
                    if (!b.started && b.isEnabledNow && !b.isDestroyed && b.isActiveAndEnabled) { b.started = true; Guard(() => b.Call("Start")); }
                foreach (Behaviour b in live) if (b.isEnabledNow && !b.isDestroyed && b.isActiveAndEnabled) Guard(() => b.Call("Update"));
                foreach (Behaviour b in live) if (b.isEnabledNow && !b.isDestroyed && b.isActiveAndEnabled) Guard(() => b.Call("LateUpdate"));
                foreach (var s in scheduled.Where(s => s.at <= Time.time).ToArray())
                {
                    scheduled.Remove(s);
                    Guard(s.call);
                }
                foreach (Coroutine c in coroutines.ToArray())
                    if (!c.done && c.resumeAt <= Time.time && (c.waitingFor == null || c.waitingFor.done)) Guard(() => { try { Step(c); } catch { c.done = true; throw; } });
                coroutines.RemoveAll(c => c.done);
                foreach (Action a in afterCoroutines.ToArray()) a();
            }
            finally
            {
                SceneManager.inFrame = false;
                Input.EndFrame();
            }
            SceneManager.LoadPending();
        }

        /// <summary>As the engine does, an exception in a callback is logged and the frame goes on.</summary>
        public static void Guard(Action call)
        {
            try { call(); }
            catch (Exception e) { Debug.LogException(e); }
        }

        /// <summary>Runs frames for the given seconds of game time.</summary>
        public static void Run(float seconds)
        {
            int frames = Mathf.CeilToInt(seconds / FrameTime - 0.0001f);
            for (int i = 0; i < frames; i++) Frame();
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine(owner, routine);
            coroutines.Add(c);
            Step(c);
            return c;
        }

        private static void Step(Coroutine c)
        {
            c.waitingFor = null;
            while (c.stack.Count > 0)
            {
                if (c.owner != null && (c.owner.isDestroyed || !c.owner.gameObject.activeInHierarchy)) { c.done = true; return; }
                IEnumerator top = c.stack.Peek();
                if (!top.MoveNext()) { c.stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
                if (y is WaitForSeconds w) c.resumeAt = Time.time + w.seconds - 0.0001f;
                else if (y is Coroutine other) c.waitingFor = other;
                else c.resumeAt = Time.time + 0.0001f;
                return;
            }
            c.done = true;
        }

        internal static void StopAll(Behaviour owner)
        {
            foreach (Coroutine c in coroutines) if (ReferenceEquals(c.owner, owner)) c.done = true;
        }

        internal static void Schedule(float at, Action call) { scheduled.Add((at, call)); }

        /// <summary>The player's end: OnApplicationQuit on every behaviour, then PlayerPrefs are written.</summary>
        public static void Quit()
        {
            foreach (Behaviour b in behaviours.ToArray()) if (!b.isDestroyed) Guard(() => b.Call("OnApplicationQuit"));
            PlayerPrefs.Save();
        }

        /// <summary>Destroys every object and clears the clock: a fresh start of the player (for tests).</summary>
        public static void Reset()
        {
            foreach (GameObject g in GameObject.All.ToArray()) if (!g.isDestroyed && g.transform.parent == null) g.DestroyNow();
            GameObject.All.Clear();
            behaviours.Clear();
            coroutines.Clear();
            scheduled.Clear();
            foreach (Action a in resets) a();
            Time.time = 0f;
            Time.timeScale = 1f;
            Time.frameCount = 0;
        }

        /// <summary>What other stand-ins clear on Reset.</summary>
        public static readonly List<Action> resets = new List<Action>();
    }

    public static class Time
    {
        public static float deltaTime = GameLoop.FrameTime;
        public static float time;
        public static float timeScale = 1f;
        public static float realtimeSinceStartup;
        public static int frameCount;
    }
}
