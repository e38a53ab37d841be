/*
 * Bit flags; All is -1, which sets every bit and so covers every member.
 */
using System;

namespace Slash.Unity.DataBind.Core.Utils
{
    [Flags]
    public enum ContextMemberFilter
    {
        None = 0,
        Methods = 1,
        Properties = 2,
        Fields = 4,
        Contexts = 8,
        Recursive = 16,
        Triggers = 32,
        All = -1,
    }
}
