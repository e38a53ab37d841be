// Stand-in for the Unity engine's Animator, Camera and Collider. An Animator plays no clip; it keeps
// the triggers set on it, and, as a clip's animation events would, calls what the scene says a
// state calls after that state has played for its time. A state played by name is logged.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        private readonly Dictionary<int, (float time, Action call)> events = new Dictionary<int, (float, Action)>();
        private readonly HashSet<int> triggers = new HashSet<int>();

        public float speed = 1f;

        public static int StringToHash(string name)
        {
            unchecked
            {
                int hash = (int)2166136261;
                foreach (char c in name) hash = (hash ^ c) * 16777619;
                return hash;
            }
        }

        /// <summary>Says what the state's animation event calls, after the state has played for the time.</summary>
        public void AddEvent(string stateName, float time, Action call) { events[StringToHash(stateName)] = (time, call); }

        public void SetTrigger(int id)
        {
            triggers.Add(id);
            if (events.TryGetValue(id, out var e)) GameLoop.Schedule(Time.time + e.time, () => { if (this && triggers.Remove(id)) e.call(); });
        }

        public void ResetTrigger(string name) { triggers.Remove(StringToHash(name)); }

        public void Play(string stateName, int layer, float normalizedTime) { Debug.Log("Animator " + name + " plays " + stateName); }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;

        /// <summary>The first active camera tagged MainCamera.</summary>
        public static Camera main
        {
            get { return Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.tag == "MainCamera"); }
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }
}
