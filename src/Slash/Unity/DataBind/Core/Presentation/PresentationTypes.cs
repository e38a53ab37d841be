/*
 * Sources a data binding can take, and a hook for context changes.
 */
namespace Slash.Unity.DataBind.Core.Presentation
{
    public enum DataBindingType
    {
        Context,
        Provider,
        Constant,
        Reference,
    }

    public interface IContextOperator
    {
        void OnContextChanged();
    }
}
