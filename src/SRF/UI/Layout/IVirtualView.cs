/*
 * A virtual view receives its data as an untyped object.
 */
namespace SRF.UI.Layout
{
    public interface IVirtualView
    {
        void SetDataContext(object data);
    }
}
