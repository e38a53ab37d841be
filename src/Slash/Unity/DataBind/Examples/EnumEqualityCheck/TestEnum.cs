/*
 * Three-member sample enum with None as 0.
 */
namespace Slash.Unity.DataBind.Examples.EnumEqualityCheck
{
    public enum TestEnum
    {
        None,
        First,
        Second,
    }
}
