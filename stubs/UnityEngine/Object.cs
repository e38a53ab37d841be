// Stand-in for the Unity engine (UnityEngine): Object, the base of everything the engine owns.
// A destroyed object compares equal to null, as in the engine.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        private string _name = "";
        public virtual string name { get { return _name; } set { _name = value; } }

        internal bool isDestroyed;

        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.isDestroyed; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.isDestroyed;
            bool bNull = ReferenceEquals(b, null) || b.isDestroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && isDestroyed; }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public static void Destroy(Object obj)
        {
            if (!obj) return;
            // A plain Object, neither GameObject nor Component, is marked destroyed during this
            // call and compares equal to null at once; Unity destroys after the current update.
            if (obj is GameObject go) go.DestroyNow();
            else if (obj is Component c) c.DestroyComponent();
            else obj.isDestroyed = true;
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.keptOnLoad = true;
        }

        public static Object Instantiate(Object original)
        {
            if (original is GameObject go) return go.Clone(null);
            if (original is Component c) return c.gameObject.Clone(null).GetComponent(c.GetType());
            return original;
        }

        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            return original.Clone(parent);
        }

        /// <summary>
        /// instantiateInWorldSpace is ignored; in Unity, false places the copy relative to the
        /// parent.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Transform parent, bool instantiateInWorldSpace)
        {
            return original.Clone(parent);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return GameObject.All.Where(g => g.activeInHierarchy)
                .SelectMany(g => g.components).OfType<T>().FirstOrDefault(c => c);
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            return GameObject.All.Where(g => g.activeInHierarchy)
                .SelectMany(g => g.components).Where(c => c && type.IsInstanceOfType(c)).ToArray();
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return GameObject.All.Where(g => g.activeInHierarchy)
                .SelectMany(g => g.components).OfType<T>().Where(c => c).ToArray();
        }
    }
}
