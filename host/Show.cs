// The host's "show": prints the active objects of the scene, indented by depth, each with what its
// components show: texts, sprite names, values, whether buttons are enabled, and the values of
// data-bound contexts.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Host
{
    public static class Show
    {
        /// <summary>
        /// The public members Describe looks for on every component: each is tried as a property
        /// and then as a field, and printed only when its value is neither null nor an array.
        /// </summary>
        private static readonly string[] shown = { "text", "spriteName", "value", "isEnabled" };

        public static void Scene()
        {
            foreach (Transform root in UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == null))
                Print(root, 0);
        }

        private static void Print(Transform t, int depth)
        {
            // An inactive object is left out together with its whole subtree, since its children
            // are never visited.
            if (!t.gameObject.activeInHierarchy) return;
            // Transform is skipped because the indentation already shows the hierarchy; a button
            // might print as "Play  [UIButton isEnabled=True]".
            string parts = string.Join(", ", t.GetComponents().Where(c => !(c is Transform)).Select(Describe));
            Console.WriteLine(new string(' ', depth * 2) + t.name + (parts.Length > 0 ? "  [" + parts + "]" : ""));
            foreach (Transform child in t) Print(child, depth + 1);
        }

        private static string Describe(Component c)
        {
            // A disabled Behaviour is marked " (off)" after its type name.
            string name = c.GetType().Name + (c is Behaviour b && !b.enabled ? " (off)" : "");
            if (c is Slash.Unity.DataBind.Core.Presentation.ContextHolder holder && holder.Context != null)
            {
                // A data-bound view shows its context's values.
                foreach (PropertyInfo p in holder.Context.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public))
                {
                    object v = p.GetValue(holder.Context);
                    // Only strings and value types are printed, so nested objects and collections
                    // on the context are left out.
                    if (v is string || v is ValueType) name += " " + p.Name + "=" + v;
                }
            }
            foreach (string member in shown)
            {
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public;
                // The field is read only when there is no such property or the property returns
                // null.
                object value = c.GetType().GetProperty(member, flags)?.GetValue(c) ?? c.GetType().GetField(member, flags)?.GetValue(c);
                // A Unity object value, such as an atlas, prints by its name rather than by its
                // ToString.
                if (value != null && !(value is Array)) name += " " + member + "=" + (value is UnityEngine.Object o ? o.name : value);
            }
            return name;
        }
    }
}
