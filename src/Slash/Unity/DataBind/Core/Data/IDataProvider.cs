/*
 * The generic provider hides the untyped Value with a typed one, and both share one ValueChanged
 * event.
 */
namespace Slash.Unity.DataBind.Core.Data
{
    public delegate void ValueChangedDelegate();

    public interface IDataProvider
    {
        event ValueChangedDelegate ValueChanged;

        object Value { get; }
    }

    public interface IDataProvider<T> : IDataProvider
    {
        new T Value { get; }
    }
}
