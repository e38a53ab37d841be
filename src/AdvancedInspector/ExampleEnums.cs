/*
 * Sample enums: one stored as a byte, one counting up from zero, and one whose values are distinct
 * bits, so they can be OR-ed.
 */
namespace AdvancedInspector
{
    public enum ByteEnum : byte
    {
        One = 1,
        Two = 2,
        Three = 3,
    }

    public enum MyCollectionEnum
    {
        ZeroValue,
        FirstValue,
        SecondValue,
        ThirdValue,
        ForthValue,
    }

    public enum MyEnum
    {
        FirstValue = 1,
        SecondValue = 2,
        ThirdValue = 4,
        ForthValue = 8,
    }
}
