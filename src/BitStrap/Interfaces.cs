/*
 * Two single-method contracts: refresh modified values, and validate.
 */
namespace BitStrap
{
    public interface IModifiable
    {
        void UpdateModifiedValues();
    }

    public interface IValidatable
    {
        void Validate();
    }
}
