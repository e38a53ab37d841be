// Stand-in for Slash Data Bind (Slash.Unity.DataBind): a context is a set of properties that views
// bind to; a property holds its value. (The plug-in's interfaces that ship in src/ stay there.)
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
