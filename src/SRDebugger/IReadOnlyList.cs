/*
 * Read-only indexed list with a count, an indexer and enumeration.
 */
using System.Collections;
using System.Collections.Generic;

namespace SRDebugger
{
    public interface IReadOnlyList<T> : IEnumerable<T>
    {
        int Count { get; }
        T this[int index] { get; }
    }
}
