// Stand-in for the Unity engine's Resources and assets: Load reads src/Resources (copied beside the
// program). A text or JSON file is a TextAsset; a .prefab file lists the component types of a
// prefab, one per line ("child/path: Type" for a child the engine made for a field); art (Texture, Sprite, Material, AudioClip...) is a blank placeholder.
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public class Texture : Object { }
    public class Sprite : Object { }
    public class AudioClip : Object { }

    public class Material : Object
    {
        public Texture mainTexture;
    }

    public static class Resources
    {
        public static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static Object Load(string path, Type type)
        {
            string dir = Path.GetDirectoryName(Path.Combine(Root, path));
            string stem = Path.GetFileName(path);
            string file = Directory.Exists(dir) ? Directory.GetFiles(dir).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == stem) : null;
            if (file != null && file.EndsWith(".prefab") && type.IsAssignableFrom(typeof(GameObject))) return LoadPrefab(file, stem);
            if (file != null && typeof(TextAsset).IsAssignableFrom(type) || file != null && type == typeof(Object))
                return new TextAsset { name = stem, text = File.ReadAllText(file) };
            if (type != typeof(Object) && !typeof(TextAsset).IsAssignableFrom(type) && !typeof(GameObject).IsAssignableFrom(type) && !type.IsAbstract)
            {
                Object blank = (Object)Activator.CreateInstance(type);
                blank.name = stem;
                return blank;
            }
            return null;
        }

        private static GameObject LoadPrefab(string file, string name)
        {
            GameObject prefab = new GameObject(name, true);
            foreach (string line in File.ReadAllLines(file).Select(l => l.Trim()).Where(l => l.Length > 0 && !l.StartsWith("#")))
            {
                // "child/path: Type" adds the component to a child the engine made for a field;
                // "child/path: inactive" makes that child start inactive.
                string[] parts = line.Split(':');
                string typeName = parts[parts.Length - 1].Trim();
                Transform target = prefab.transform;
                if (parts.Length > 1) foreach (string step in parts[0].Trim().Split('/')) target = target.Find(step);
                if (typeName == "inactive")
                {
                    target.gameObject.SetActive(false);
                    continue;
                }
                Type t = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(typeName)).FirstOrDefault(x => x != null);
                if (t == null) throw new InvalidOperationException("Prefab " + name + ": no type " + typeName);
                target.gameObject.AddComponent(t);
            }
            return prefab;
        }
    }
}
