/*
 * Kinds of value that a parsed JSON node can hold.
 */
namespace Boomlagoon.TextFx.JSON
{
    public enum tfxJSONValueType
    {
        String,
        Number,
        Object,
        Array,
        Boolean,
        Null,
    }
}
