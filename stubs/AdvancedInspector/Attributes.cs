// Stand-in for the Advanced Inspector plug-in (AdvancedInspector): its inspector attributes, which
// only change how the editor draws a field and carry no behaviour.
using System;

namespace AdvancedInspector
{
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class GroupAttribute : Attribute
    {
        public int Priority { get; set; }
        public GroupAttribute(string name) { }
    }

    [AttributeUsage(AttributeTargets.All)]
    public class InspectAttribute : Attribute
    {
        public InspectAttribute() { }
        public InspectAttribute(string methodName) { }
    }

    [AttributeUsage(AttributeTargets.All)]
    public class ReadOnlyAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.All)]
    public class RestrictAttribute : Attribute { public RestrictAttribute(string methodName) { } }

    [AttributeUsage(AttributeTargets.All)]
    public class CollectionAttribute : Attribute { public CollectionAttribute(int size) { } }

    [AttributeUsage(AttributeTargets.All)]
    public class DontAllowSceneObjectAttribute : Attribute { }
}
