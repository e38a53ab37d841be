// Stand-in for the Unity engine (UnityEngine): GameObject with its name, active state, parent and
// children (through its Transform) and components, and the engine's lifecycle calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        /// <summary>Every live object of the loaded scenes, prefab assets excluded.</summary>
        internal static readonly List<GameObject> All = new List<GameObject>();

        internal readonly List<Component> components = new List<Component>();
        internal bool keptOnLoad;
        internal bool isAsset;
        private bool _activeSelf = true;

        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, false) { }

        public GameObject(string name, params Type[] components) : this(name, false)
        {
            foreach (Type t in components) AddComponent(t);
        }

        internal GameObject(string name, bool asset)
        {
            this.name = name;
            isAsset = asset;
            components.Add(new Transform { gameObject = this });
            if (!asset) All.Add(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public bool activeSelf { get { return _activeSelf; } }

        public bool activeInHierarchy
        {
            get
            {
                if (isDestroyed || isAsset || !_activeSelf) return false;
                Transform p = transform.parent;
                return p == null || p.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (_activeSelf == value || isDestroyed) return;
            bool was = activeInHierarchy;
            _activeSelf = value;
            bool now = activeInHierarchy;
            if (!was && now) Activated();
            else if (was && !now) Deactivated();
        }

        /// <summary>Awake (once) and OnEnable for this object and its active children, parents first.</summary>
        internal void Activated()
        {
            foreach (Component c in components.ToArray())
            {
                if (!(c is Behaviour b) || b.isDestroyed || !activeInHierarchy) continue;
                b.Wake();
                if (b.enabled && activeInHierarchy) b.Enable();
            }
            foreach (Transform child in transform.children.ToArray())
                if (child.gameObject.activeSelf && activeInHierarchy) child.gameObject.Activated();
        }

        internal void Deactivated()
        {
            foreach (Component c in components.ToArray())
                if (c is Behaviour b)
                {
                    b.Disable();
                    GameLoop.StopAll(b);
                }
            foreach (Transform child in transform.children.ToArray())
                if (child.gameObject.activeSelf) child.gameObject.Deactivated();
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            return AddComponent(type, new HashSet<Type>());
        }

        internal Component AddComponent(Type type, HashSet<Type> filling)
        {
            if (type == typeof(Transform)) return transform;
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type req in new[] { r.m_Type0, r.m_Type1, r.m_Type2 })
                    if (req != null && GetComponent(req) == null) AddComponent(req, filling);
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            c.name = name;
            components.Add(c);
            filling.Add(type);
            FillReferences(c, filling);
            filling.Remove(type);
            if (c is Behaviour b && activeInHierarchy)
            {
                b.Wake();
                if (b.enabled && activeInHierarchy && !b.isDestroyed) b.Enable();
            }
            return c;
        }

        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && !f.IsLiteral && (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && !f.IsDefined(typeof(NonSerializedAttribute), true))
                        yield return f;
        }

        /// <summary>Gives each serialized, still empty reference to a concrete engine object a new object of its own.</summary>
        private void FillReferences(Component c, HashSet<Type> filling)
        {
            foreach (FieldInfo f in SerializedFields(c.GetType()))
            {
                Type ft = f.FieldType;
                if (!typeof(Object).IsAssignableFrom(ft) || ft.IsAbstract || f.GetValue(c) as Object != null) continue;
                // Unity's AddComponent leaves such reference fields null; this stub instead makes
                // a child object named after the field and, for a component type, adds that
                // component to the child.
                if (ft == typeof(GameObject) || typeof(Component).IsAssignableFrom(ft))
                {
                    if (filling.Contains(ft)) continue;
                    GameObject child = new GameObject(f.Name, isAsset);
                    child.transform.SetParent(transform, false);
                    f.SetValue(c, ft == typeof(GameObject) ? (object)child : child.AddComponent(ft, filling));
                }
                else if (ft.GetConstructor(Type.EmptyTypes) != null)
                {
                    Object o = (Object)Activator.CreateInstance(ft);
                    o.name = f.Name;
                    f.SetValue(c, o);
                }
            }
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(c => c as Object); }

        public Component GetComponent(Type type) { return components.FirstOrDefault(c => c && type.IsInstanceOfType(c)); }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> found = new List<T>();
            Collect(found, includeInactive);
            return found.ToArray();
        }

        private void Collect<T>(List<T> found, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) return;
            found.AddRange(components.OfType<T>().Where(c => c as Object));
            foreach (Transform child in transform.children) child.gameObject.Collect(found, includeInactive);
        }

        public T GetComponentInParent<T>()
        {
            // Inactive objects on the way up are searched too, whereas Unity's
            // GetComponentInParent without arguments returns only components on active objects.
            for (Transform t = transform; t != null; t = t.parent)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default(T);
        }

        public static GameObject Find(string name)
        {
            // Only an exact name matches, unlike Unity's GameObject.Find, which also accepts a
            // path of names separated by slashes.
            return All.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        internal void DestroyNow()
        {
            if (isDestroyed) return;
            if (activeInHierarchy) Deactivated();
            foreach (Transform child in transform.children.ToArray()) child.gameObject.DestroyNow();
            foreach (Component c in components.Skip(1).ToArray()) c.DestroyComponent();
            transform.SetParent(null, false);
            transform.isDestroyed = true;
            isDestroyed = true;
            All.Remove(this);
        }

        /// <summary>Instantiate: the same hierarchy and components, serialized fields copied, references
        /// into the original hierarchy pointed at the copy; awakened once it stands in the scene.</summary>
        internal GameObject Clone(Transform parent)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(map);
            copy.name = name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map.ToArray())
            {
                if (!(pair.Key is Component src) || src is Transform) continue;
                foreach (FieldInfo f in SerializedFields(src.GetType()))
                {
                    f.SetValue(pair.Value, CopyValue(f.GetValue(src), map));
                }
            }
            // Local rotation is not carried over here, unlike Unity's Instantiate, which keeps the
            // original's rotation.
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localScale = transform.localScale;
            if (parent != null) copy.transform.SetParent(parent, false);
            copy._activeSelf = false;
            copy.SetActive(_activeSelf);
            return copy;
        }

        /// <summary>A field's value in the copy: references into the copied hierarchy point at the copy,
        /// and lists and arrays are copies of their own, as the engine serializes them.</summary>
        private static object CopyValue(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : v;
            if (v is Array array)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map), i);
                return copy;
            }
            if (v is System.Collections.IList list && v.GetType().IsGenericType)
            {
                System.Collections.IList copy = (System.Collections.IList)Activator.CreateInstance(v.GetType());
                foreach (object item in list) copy.Add(CopyValue(item, map));
                return copy;
            }
            // Any other reference, such as an object of a plain serializable class, is shared with
            // the original here, whereas Unity's Instantiate gives the copy its own.
            return v;
        }

        private GameObject CloneTree(Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(name) { tag = tag, layer = layer, _activeSelf = false };
            map[this] = copy;
            map[transform] = copy.transform;
            foreach (Component c in components.Skip(1))
            {
                Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
                cc.gameObject = copy;
                cc.name = name;
                copy.components.Add(cc);
                map[c] = cc;
            }
            foreach (Transform child in transform.children)
            {
                GameObject cc = child.gameObject.CloneTree(map);
                cc._activeSelf = child.gameObject._activeSelf;
                // The cloned child keeps a default local position, scale and rotation, unlike
                // Unity's Instantiate, which keeps each child's placement under its parent.
                cc.transform.SetParent(copy.transform, false);
            }
            return copy;
        }
    }
}
