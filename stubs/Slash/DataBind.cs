// Stand-in for Slash Data Bind (Slash.Unity.DataBind): a context is a set of properties that views
// bind to, held by a ContextHolder on the view's object; a property holds its value. (The
// plug-in's types that ship in src/ stay there.)
using System;
using UnityEngine;

namespace Slash.Unity.DataBind.Core.Data
{
    public class Context
    {
    }

    public class Property<T>
    {
        public T Value { get; set; }
    }
}

namespace Slash.Unity.DataBind.Core.Presentation
{
    /// <summary>Holds the context of its object, made from the context type on first use.</summary>
    public class ContextHolder : MonoBehaviour
    {
        public Type ContextType;
        private Core.Data.Context context;

        public Core.Data.Context Context
        {
            get { return context ?? (context = ContextType != null ? (Core.Data.Context)Activator.CreateInstance(ContextType) : null); }
            set { context = value; }
        }
    }
}

namespace Slash.Unity.DataBind.Foundation.Providers.Getters
{
    /// <summary>Finds the context of the nearest ContextHolder from its object up.</summary>
    public class ContextGetter : MonoBehaviour
    {
        public Core.Data.Context Context
        {
            get
            {
                Core.Presentation.ContextHolder holder = GetComponentInParent<Core.Presentation.ContextHolder>();
                return holder != null ? holder.Context : null;
            }
        }
    }
}
