// Stand-in for the Unity engine (UnityEngine): Component, Transform, Behaviour and MonoBehaviour,
// with the lifecycle methods found by name (private ones included) as the engine does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public override string name { get { return gameObject != null ? gameObject.name : base.name; } set { if (gameObject != null) gameObject.name = value; else base.name = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public Component[] GetComponents() { return gameObject.components.Where(c => c).ToArray(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }

        internal virtual void DestroyComponent()
        {
            if (isDestroyed) return;
            isDestroyed = true;
            gameObject.components.Remove(this);
        }
    }

    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform _parent;

        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent { get { return _parent; } set { SetParent(value, true); } }
        public Transform root { get { return _parent == null ? this : _parent.root; } }

        public Vector3 position
        {
            // The parent's offset is simply added, so parent rotation and scale are ignored,
            // unlike Unity, where the world position goes through the parent's full rotation and
            // scale.
            get { return _parent == null ? localPosition : _parent.position + localPosition; }
            set { localPosition = _parent == null ? value : value - _parent.position; }
        }

        public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }


        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            if (newParent == _parent) return;
            bool was = gameObject.activeInHierarchy;
            Vector3 world = position;
            if (_parent != null) _parent.children.Remove(this);
            _parent = newParent;
            if (newParent != null) newParent.children.Add(this);
            // Only the world position is kept here, whereas Unity with worldPositionStays also
            // keeps the world rotation and scale.
            if (worldPositionStays) position = world;
            bool now = gameObject.activeInHierarchy;
            if (!was && now) gameObject.Activated();
            else if (was && !now) gameObject.Deactivated();
        }

        public Transform Find(string childName)
        {
            // Only a direct child with exactly this name matches, unlike Unity's Transform.Find,
            // which also takes a path of names separated by slashes.
            foreach (Transform c in children) if (c.name == childName) return c;
            return null;
        }

        public void SetAsLastSibling()
        {
            if (_parent == null) return;
            _parent.children.Remove(this);
            _parent.children.Add(this);
        }

        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
    }

    public class Behaviour : Component
    {
        private bool _enabled = true;
        internal bool awoken;
        internal bool started;
        internal bool isEnabledNow;

        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                if (gameObject == null || !gameObject.activeInHierarchy || !awoken) return;
                if (value) Enable(); else Disable();
            }
        }

        public bool isActiveAndEnabled { get { return _enabled && gameObject != null && gameObject.activeInHierarchy; } }

        internal void Wake()
        {
            if (awoken) return;
            awoken = true;
            GameLoop.behaviours.Add(this);
            GameLoop.Guard(() => Call("Awake"));
        }

        internal void Enable()
        {
            if (isEnabledNow) return;
            isEnabledNow = true;
            GameLoop.Guard(() => Call("OnEnable"));
        }

        internal void Disable()
        {
            if (!isEnabledNow) return;
            isEnabledNow = false;
            GameLoop.Guard(() => Call("OnDisable"));
        }

        internal override void DestroyComponent()
        {
            if (isDestroyed) return;
            Disable();
            GameLoop.StopAll(this);
            if (awoken) GameLoop.Guard(() => Call("OnDestroy"));
            GameLoop.behaviours.Remove(this);
            base.DestroyComponent();
        }

        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal static MethodInfo Find(Type type, string method)
        {
            if (methods.TryGetValue((type, method), out MethodInfo m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            return methods[(type, method)] = m;
        }

        internal object Call(string method)
        {
            MethodInfo m = Find(GetType(), method);
            if (m == null) return null;
            try { return m.Invoke(this, null); }
            catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); return null; }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) { return GameLoop.StartCoroutine(this, routine); }

        public void Invoke(string methodName, float time)
        {
            GameLoop.Schedule(Time.time + time, () => { if (this) Call(methodName); });
        }

    }

    public sealed class Coroutine
    {
        internal readonly MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal float resumeAt;
        internal Coroutine waitingFor;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
